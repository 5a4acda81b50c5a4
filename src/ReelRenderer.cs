/*
 * Animates a five-column slot reel on NGUI widgets and then highlights the winning cells of a spin
 * result. OnEnable lays out four sprites per column. Spin starts the columns one after another by
 * setting bits in a shared mask. FixedUpdate scrolls each flagged column, recycles sprites that
 * leave the bottom, writes the result symbols into the last recycled slots and snaps the column
 * when its turn count is reached. Once the last column stops, Spin starts showWins, which cycles
 * through scatter, bonus and paying-line highlights until waitTime is cleared; disableAnimations
 * removes the highlight objects it tracks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReelRenderer : MonoBehaviour {

    public UIAtlas atlas;
    public GameObject spritePrefab;
    public GameObject borderPrefab;
    public GameObject linePrefab;
    /// <summary>
    /// Parent objects for borders, animated copies, reel sprites and pay-line objects; only
    /// reelArea and linesArea are emptied in OnDisable.
    /// </summary>
    public GameObject reelBordersArea;
    public GameObject reelAnimationArea;
    public GameObject reelArea;
    public GameObject linesArea;
    /// <summary>
    /// Symbols of the current spin, indexed [column][row] with row 0 at the top; FixedUpdate copies
    /// rows 2, 1 and 0 into the sprites recycled on turns 22, 23 and 24.
    /// </summary>
    private List<List<Symbol>> resultReel;
    /// <summary>
    /// Speed cap in local units per second; FixedUpdate adds REEL_ACCELERATION each step until it
    /// is reached, so the ramp takes 5000 / 20 = 250 steps.
    /// </summary>
    private static readonly int REEL_SPEED = 5000;
    private static readonly int REEL_ACCELERATION = 20;
    /// <summary>
    /// Sprite recycles per column before it stops; the three recycles before the last carry the
    /// result symbols, and the last carries a random symbol that ends above the visible area.
    /// </summary>
    private static readonly int REEL_TURNS = 25;
    /// <summary>
    /// Seconds between starting consecutive columns in Spin.
    /// </summary>
    private static readonly float REEL_DELAY = 0.2f;
    private static readonly int REEL_COLUMNS = 5;
    /// <summary>
    /// Horizontal gap between columns, used for sprite layout and for line endpoints so both share
    /// one frame.
    /// </summary>
    public float spaceBetween;

    /// <summary>
    /// Per-column current speed and recycle count; reset at the start of each Spin and in
    /// OnDisable.
    /// </summary>
    private int[] reelSpeeds = new int[ReelRenderer.REEL_COLUMNS];
    private int[] turns = new int[ReelRenderer.REEL_COLUMNS];
    private bool displayLines = false;
    /// <summary>
    /// Local y of the bottom edge of the reel panel; a sprite whose top edge falls below it is
    /// recycled.
    /// </summary>
    private float lowerY;
    /// <summary>
    /// Queue that also remembers the most recently enqueued item, so FixedUpdate can place a
    /// recycled sprite directly above the current top one. Its methods hide rather than override
    /// the base ones, so Last is kept up to date only when calls go through a DoubleQueue
    /// reference.
    /// </summary>
    private class DoubleQueue<T> : Queue<T> {

        public T Last { get; private set; }

        public DoubleQueue(int capacity) : base(capacity) {
        }

        public new void Enqueue(T obj) {
            Last = obj;
            base.Enqueue(obj);
        }

        /// <summary>
        /// Clears Last when the only item leaves, so an emptied queue reports no top; with more
        /// items left, Last stays the tail.
        /// </summary>
        public new T Dequeue() {
            if (Count == 1) {
                 Last = default(T);
            }
            return base.Dequeue();
        }

    }
    /// <summary>
    /// One queue per column, front is the lowest sprite and Last the highest; moving the front
    /// sprite to the top and re-enqueueing it keeps queue order equal to vertical order.
    /// </summary>
    private List<DoubleQueue<UISprite>> symbols = new List<DoubleQueue<UISprite>>();
    /// <summary>
    /// Bit mask of moving columns: bit i (value 1 &lt;&lt; i) set means column i scrolls in
    /// FixedUpdate, e.g. 0b10111 means columns 0, 1, 2 and 4.
    /// </summary>
    private int spinning = 0;
    /// <summary>
    /// Non-zero while showWins is running; setting it to 0 makes showWins leave at its next check.
    /// </summary>
    private float waitTime = 0;
    private float spriteSize;

    /// <summary>
    /// Set by Spin after an auto spin stops and cleared by showWins once its single pass is done or
    /// there is nothing to show.
    /// </summary>
    public bool waitForAutoSpinAnim = false;

    /// <summary>
    /// Objects created by showWins for the current highlight; null until the first showWins, which
    /// is why disableAnimations checks each for null.
    /// </summary>
    private List<GameObject> lines   = null;
    private List<GameObject> orgTiles = null;
    private List<GameObject> copyTiles = null;
    private List<GameObject> borders = null;

    /// <summary>
    /// Builds each column as four stacked sprites with random symbols. With a panel height of 300,
    /// spriteSize is 100, lowerY is -150 and the centers are -200, -100, 0 and 100, so the first
    /// sprite hides below the panel and the other three fill the visible rows.
    /// </summary>
    void OnEnable() {
        waitForAutoSpinAnim = false;
        spritePrefab.GetComponent<UISprite>().atlas = atlas;

        float height = reelArea.GetComponent<UIPanel>().height;
        spriteSize = height / 3;

        lowerY = -height / 2;

        // Starts two columns plus two gaps left of center so that column 2 sits at x = 0.
        float columnXPosition = -2 * spriteSize - spaceBetween * 2;
        float lowestYPosition = lowerY - spriteSize / 2;
        for (int i = 0; i < REEL_COLUMNS; i++) {
            DoubleQueue<UISprite> col = new DoubleQueue<UISprite>(REEL_COLUMNS);
            this.symbols.Add(col);
            for (int j = 0; j < 4; j++) {
                var go = Instantiate(spritePrefab);
                UISprite sprite = go.GetComponent<UISprite>();
                col.Enqueue(sprite);
                go.transform.SetParent(reelArea.transform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(columnXPosition, lowestYPosition, reelArea.transform.position.z);
                sprite.width = (int) spriteSize;
                sprite.height = (int) spriteSize;
                sprite.spriteName = SymbolMap.GetRandomSymbol(Settings.GetSlotsIndex(Settings.CurrentSlotsToLoad)).ImageFile;
                lowestYPosition += spriteSize;
            }
            columnXPosition += spriteSize + spaceBetween;
            lowestYPosition = lowerY - spriteSize / 2;
        }
    }

    /// <summary>
    /// Drops the sprite queues and destroys every child of the reel and line areas, then resets the
    /// spin state so a later OnEnable starts from an empty layout.
    /// </summary>
    void OnDisable() {
        symbols.Clear();
        List<GameObject> allToDestroy = new List<GameObject>();
        foreach (Transform tile in reelArea.transform) {
            allToDestroy.Add(tile.gameObject);
        }
        foreach (Transform line in linesArea.transform) {
            allToDestroy.Add(line.gameObject);
        }
        allToDestroy.ForEach((go) => {
            Destroy(go);
        });
        waitTime = 0;
        spinning = 0;
        displayLines = false;
        for (int i = 0; i < REEL_COLUMNS; i++) {
            this.reelSpeeds[i] = 0;
            this.turns[i] = 0;
        }
    }

    /// <summary>
    /// Moves the columns whose bit is set in spinning; Time.deltaTime here is the fixed step, so at
    /// 0.02 s and full speed a column moves 100 units per step.
    /// </summary>
    void FixedUpdate() {
        if (spinning > 0) {
            int columnBit = 1;
            for (int i = 0; i < symbols.Count; i++) {
                DoubleQueue<UISprite> column = symbols[i];
                if ((spinning & columnBit) == columnBit) {
                    if (this.reelSpeeds[i] < REEL_SPEED) {
                        this.reelSpeeds[i] += REEL_ACCELERATION;
                    }
                    foreach (var sprite in column) {
                        Vector3 position = sprite.transform.localPosition;
                        sprite.transform.localPosition = new Vector3(position.x, position.y - this.reelSpeeds[i] * Time.deltaTime, position.z);
                    }

                    Vector3 lowestPos = column.Peek().transform.localPosition;
                    // The front sprite is the lowest; once its top edge passes below lowerY it is
                    // fully out of view and is moved one sprite above the current top, so the
                    // column stays contiguous.
                    if (lowestPos.y + column.Peek().height / 2 < lowerY) {
                        this.turns[i]++;
                        Vector3 topPos = column.Last.transform.localPosition;
                        column.Peek().transform.localPosition = new Vector3(topPos.x, topPos.y + column.Last.height, topPos.z);
                        // Turns 22, 23 and 24 receive result rows 2, 1 and 0 (REEL_TURNS - turns -
                        // 1); every other turn, the final 25th included, gets a random symbol.
                        // Because the three are recycled in sequence, they end up stacked bottom
                        // to top as rows 2, 1, 0.
                        if (this.turns[i] < REEL_TURNS - 3 || this.turns[i] == REEL_TURNS) {
                            column.Peek().spriteName = SymbolMap.GetRandomSymbol(Settings.GetSlotsIndex(Settings.CurrentSlotsToLoad)).ImageFile;
                        } else {
                            column.Peek().spriteName = resultReel[i][REEL_TURNS - this.turns[i] - 1].ImageFile;
                        }
                        // Dequeue before Enqueue keeps Count above one, so Last is not cleared and
                        // then becomes this sprite.
                        column.Enqueue(column.Dequeue());
                    }
                    // On stopping, XOR clears the bit because it is known to be set. The column is
                    // then shifted so the front sprite, holding row 2, is centered in the bottom
                    // row (offset = lowerY + height/2 - y), with rows 1 and 0 above it and the
                    // random 25th sprite above the panel.
                    if (this.turns[i] >= REEL_TURNS) {
                        this.spinning ^= columnBit;
                        float snapOffset = lowerY - column.Peek().transform.localPosition.y + column.Peek().height / 2;
                        foreach (var sprite in column) {
                            Vector3 position = sprite.transform.localPosition;
                            sprite.transform.localPosition = new Vector3(position.x, position.y + snapOffset, position.z);
                            // Each sprite bounces: 0.15 s down 150 units, then back in 0.1 s by
                            // playing the tween in reverse, after which the tween component is
                            // removed.
                            TweenPosition tp = sprite.gameObject.AddComponent<TweenPosition>();
                            Vector3 partPos = sprite.transform.localPosition;
                            tp.from = new Vector3(partPos.x, partPos.y, partPos.z);
                            tp.to = new Vector3(partPos.x, partPos.y - 150, partPos.z);
                            tp.duration = 0.15f;
                            tp.AddOnFinished(() => {
                                tp.duration = 0.1f;
                                tp.PlayReverse();
                                tp.AddOnFinished(() => {
                                    Destroy(tp);
                                });
                            });
                            tp.Play();
                        }
                        if (SoundManager.Instance != null) {
                            SoundManager.Instance.PlayStopSpinSound();
                        }
                    }
                }
                columnBit *= 2;
            }
        }
    }


    /// <summary>
    /// Compares the rounded y of two points: 1 if the first is higher, -1 if lower, 0 if they round
    /// alike, e.g. 10.4 and 9.6 both round to 10 and give 0.
    /// </summary>
    private int checkAnchor(Vector3 first, Vector3 second) {
        int y1 = Mathf.RoundToInt(first.y);
        int y2 = Mathf.RoundToInt(second.y);

        if (y1 > y2) {
            return 1;
        } else if (y1 < y2) {
            return -1;
        } else {
            return 0;
        }
    }

    private enum SymbolAnchor {
        BottomLeft, left, TopLeft, BottomRight, Right, TopRight
    }

    /// <summary>
    /// Returns pos moved half a sprite toward the given corner or side: with pos (0,0) and size
    /// 100, TopRight gives (50,50) and left gives (-50,0).
    /// </summary>
    private Vector3 anchorPos(Vector3 pos, SymbolAnchor val, float spriteSize) {
        Vector3 ret = pos;

        float halfSprite = spriteSize / 2;
        if ((val == SymbolAnchor.BottomLeft || val == SymbolAnchor.left || val == SymbolAnchor.TopLeft)) {
            ret.x = pos.x - halfSprite;
        }
        if (val == SymbolAnchor.BottomRight || val == SymbolAnchor.Right || val == SymbolAnchor.TopRight) {
            ret.x = pos.x + halfSprite;
        }

        if ((val == SymbolAnchor.BottomLeft || val == SymbolAnchor.BottomRight)) {
            ret.y = pos.y - halfSprite;
        }

        if (val == SymbolAnchor.TopLeft || val == SymbolAnchor.TopRight) {
            ret.y = pos.y + halfSprite;
        }
        return ret;
    }

    /// <summary>
    /// Builds a pay-line path from UI objects: for each pair of consecutive positions, one texture
    /// that makeLine stretches over the segment between the two cell centers, plus a dot a tenth of
    /// a sprite wide at the second cell. n positions give 2(n-1) objects, all returned so the
    /// caller can destroy them; fewer than two positions give an empty list.
    /// </summary>
    private List<GameObject> drawLine(PayingGroup group, List<ReelPosition> positions, float spriteSize, Color color) {
        List<ReelPosition> points = new List<ReelPosition>(positions);
        List<GameObject> dots = new List<GameObject>();

        for (int i = 0, len = points.Count - 1; i < len; i++) {
            ReelPosition prevPos = points[i];
            ReelPosition nextPos = points[i + 1];

            GameObject prevDot = Instantiate(linePrefab);
            prevDot.transform.SetParent(linesArea.transform);
            prevDot.transform.localScale = Vector3.one;
            // This position is overwritten by makeLine, which moves the texture to the segment's
            // midpoint.
            prevDot.transform.localPosition = new Vector3((prevPos.Column - 2) * (spriteSize + 32), (-prevPos.Row + 1) * spriteSize, 0);
            UITexture sprPrev = prevDot.GetComponent<UITexture>();
            dots.Add(sprPrev.gameObject);
            sprPrev.color = color;

            // Cell centers in the reel sprites' local frame: x is offset from column 2, and y = (1
            // - Row) * spriteSize, so row 0 is the top row at +spriteSize.
            Vector2 prevAnchor = new Vector2((prevPos.Column - 2) * (spriteSize + spaceBetween), (-prevPos.Row + 1) * spriteSize);
            Vector2 nextAnchor = new Vector2((nextPos.Column - 2) * (spriteSize + spaceBetween), (-nextPos.Row + 1) * spriteSize);
            makeLine(sprPrev, prevAnchor, nextAnchor);

            GameObject nextDot = Instantiate(linePrefab);
            nextDot.transform.SetParent(linesArea.transform);
            nextDot.transform.localScale = Vector3.one;
            nextDot.transform.localPosition = new Vector3((nextPos.Column - 2) * (spriteSize + spaceBetween), (-nextPos.Row + 1) * spriteSize, 0);
            UITexture sprNext = nextDot.GetComponent<UITexture>();
            dots.Add(sprNext.gameObject);
            sprNext.color = color;
            sprNext.height = (int) spriteSize / 10;
            sprNext.width = (int) spriteSize / 10;
        }
        return dots;

    }

    /// <summary>
    /// Flips each object's active state, so two calls restore the original visibility.
    /// </summary>
    private void toggleLinesActive(List<GameObject> lines) {
        foreach (var line in lines) {
            line.SetActive(!line.activeSelf);
        }
    }

    private void removeLines(List<GameObject> lines) {
        foreach (var line in lines) {
            Destroy(line);
        }
    }

    /// <summary>
    /// Clears any win display (waitTime = 0 ends a running showWins at its next check), waits
    /// briefly, then stores the result reel, resets speeds and counts, and sets one column bit
    /// every REEL_DELAY seconds, so column 0 starts after 0.2 s and column 4 after 1.0 s. It then
    /// polls until the last column has made all its turns, waits 0.25 s and starts showWins.
    /// </summary>
    public IEnumerator Spin(SpinResult result, bool isFromAutoSpin) {

        StopCoroutine(showWins(result, isFromAutoSpin));

        disableAnimations();
        waitTime = 0;

        yield return new WaitForSeconds(0.1f);

        this.resultReel = result.Reel;

        for (int i = 0; i < REEL_COLUMNS; i++) {
            this.reelSpeeds[i] = 0;
            this.turns[i] = 0;
        }
        if (SoundManager.Instance != null) {
            SoundManager.Instance.PlaySpinningSound();
        }
        for (int i = 0, columnBit = 1; i < REEL_COLUMNS; i++) {
            yield return new WaitForSeconds(REEL_DELAY);
            this.spinning |= columnBit;
            columnBit *= 2;
        }

        // The last column starts last and follows the same speed ramp as the others, so its
        // reaching REEL_TURNS is taken as the end of the spin.
        while (this.turns[REEL_COLUMNS - 1] != ReelRenderer.REEL_TURNS) {
            yield return new WaitForSeconds(Time.deltaTime);
        }  
        if (SoundManager.Instance != null) {
            SoundManager.Instance.StopSpinningSound();
        }
        yield return new WaitForSeconds(0.25f);
        if (isFromAutoSpin) {
            waitForAutoSpinAnim = true;
        }
        StartCoroutine(showWins(result, isFromAutoSpin));

    }

    /// <summary>
    /// Repeats the win display until waitTime becomes 0: scatter cells, then bonus cells, then each
    /// paying group in turn. Each is shown for 0.5 s (0.2 s on auto spin) and then torn down with
    /// disableAnimations. An auto spin runs the cycle once; a manual spin keeps cycling until Spin
    /// clears waitTime. With no scatter, bonus or paying groups the loop ends at once.
    /// </summary>
    private IEnumerator showWins(SpinResult result, bool isAutoSpin) {
        this.waitTime = 1;

        lines = new List<GameObject>();
        orgTiles = new List<GameObject>();
        copyTiles = new List<GameObject>();
        borders = new List<GameObject>();

        while (this.waitTime != 0) {
            if (result.PayingGroups.Count == 0 && result.ScatterPosition == null && result.BonusPosition == null) {
                waitForAutoSpinAnim = false;
                break;
            }
            if (result.ScatterPosition != null) {

                foreach (ReelPosition pos in result.ScatterPosition) {
                    // Maps a row to a queue element: after the snap the queue holds rows 2, 1, 0
                    // from the front, so row r is reached after 3 - r MoveNext calls; row 0 takes
                    // three and lands on the third sprite.
                    Queue<UISprite>.Enumerator it = symbols[pos.Column].GetEnumerator();
                    for (int i = 0; i < 3 - pos.Row; i++) {
                        it.MoveNext();
                    }
                    orgTiles.Add(it.Current.gameObject);
                }

                foreach (GameObject symbol in orgTiles) {
                    // The originals are hidden and copies in the animation area are animated,
                    // which leaves the reel sprites' own scale untouched.
                    GameObject copy = Instantiate(symbol);
                    copy.transform.SetParent(reelAnimationArea.transform);
                    copy.transform.localPosition = symbol.transform.localPosition;
                    copy.transform.localScale = symbol.transform.localScale;

                    copyTiles.Add(copy);
                    symbol.SetActive(false);
                }

                foreach (GameObject symbol in copyTiles) {
                    // Scaling x from 1 to -1 in ping-pong mirrors the copy back and forth, which
                    // reads as a flip.
                    TweenScale anim = symbol.AddComponent<TweenScale>();
                    anim.from = new Vector3(1f, 1f, 1f);
                    anim.to = new Vector3(-1f, 1f, 1f);
                    anim.duration = 0.5f;
                    anim.ResetToBeginning();
                    anim.style = UITweener.Style.PingPong;
                    anim.method = UITweener.Method.Linear;
                    anim.PlayForward();
                }

                if (this.waitTime == 0) {
                    disableAnimations();
                    yield break;
                }
                if (isAutoSpin) {
                    yield return new WaitForSeconds(0.2f);
                } else {
                    yield return new WaitForSeconds(.5f);
                }

                if (this.waitTime == 0) {
                    disableAnimations();
                    yield break;
                }

                // Reactivating every reel sprite undoes the hiding before disableAnimations
                // destroys the copies.
                for (int i = 0; i < symbols.Count; i++) {
                    DoubleQueue<UISprite> queue = symbols[i];
                    foreach (var symbol in queue) {
                        symbol.gameObject.SetActive(true);
                    }
                }
                yield return new WaitForEndOfFrame();
                disableAnimations();
            }
            if (this.waitTime == 0) {
                yield break;
            }

            // Bonus cells get the same flip as scatter cells, plus a border per cell tinted with
            // the bonus line's color.
            if (result.BonusPosition != null) {
                PayingGroup bonusGroup = result.BonusPosition;

                foreach (ReelPosition pos in bonusGroup.ReelPositions) {
                    Queue<UISprite>.Enumerator it = symbols[pos.Column].GetEnumerator();
                    for (int i = 0; i < 3 - pos.Row; i++) {
                        it.MoveNext();
                    }
                    orgTiles.Add(it.Current.gameObject);
                }

                foreach (GameObject symbol in orgTiles) {
                    GameObject copy = Instantiate(symbol);
                    copy.transform.SetParent(reelAnimationArea.transform);
                    copy.transform.localPosition = symbol.transform.localPosition;
                    copy.transform.localScale = symbol.transform.localScale;

                    copyTiles.Add(copy);
                    symbol.SetActive(false);
                }
                if (waitTime == 0) {
                    disableAnimations();
                    yield break;
                }
                foreach (GameObject symbol in orgTiles) {
                    GameObject border = Instantiate(borderPrefab);
                    border.transform.SetParent(reelBordersArea.transform);
                    border.transform.localPosition = symbol.transform.localPosition;
                    border.transform.localScale = symbol.transform.localScale;
                    border.GetComponent<UI2DSprite>().width = symbol.GetComponent<UISprite>().width;
                    border.GetComponent<UI2DSprite>().height = symbol.GetComponent<UISprite>().height;

                    borders.Add(border);
                    border.GetComponent<UI2DSprite>().color = LinePaths.GetLineColor(bonusGroup.LineNumber);
                }

                foreach (GameObject symbol in copyTiles) {
                    TweenScale anim = symbol.AddComponent<TweenScale>();
                    anim.from = new Vector3(1f, 1f, 1f);
                    anim.to = new Vector3(-1f, 1f, 1f);
                    anim.duration = 0.5f;
                    anim.ResetToBeginning();
                    anim.style = UITweener.Style.PingPong;
                    anim.method = UITweener.Method.Linear;
                    anim.PlayForward();
                }

                if (this.waitTime == 0) {
                    disableAnimations();
                    yield break;
                }
                if (isAutoSpin) {
                    yield return new WaitForSeconds(0.2f);
                } else {
                    yield return new WaitForSeconds(.5f);
                }

                for (int i = 0; i < symbols.Count; i++) {
                    DoubleQueue<UISprite> queue = symbols[i];
                    foreach (var symbol in queue) {
                        symbol.gameObject.SetActive(true);
                    }
                }
                yield return new WaitForEndOfFrame();
                disableAnimations();
            }
            if (waitTime == 0) {
                disableAnimations();
                yield break;
            }

            // Each paying group is shown alone: its line and borders are drawn, and on a manual
            // spin its cells pulse between their scale and 0.1 less. disableAnimations at the end
            // empties orgTiles, so the next group starts with no cells.
            foreach (var group in result.PayingGroups) {
                lines = drawLine(group, LinePaths.GetLine(group.LineNumber), this.spriteSize, LinePaths.GetLineColor(group.LineNumber));
                foreach (ReelPosition pos in group.ReelPositions) {
                    Queue<UISprite>.Enumerator it = symbols[pos.Column].GetEnumerator();
                    for (int i = 0; i < 3 - pos.Row; i++) {
                        it.MoveNext();
                    }
                    orgTiles.Add(it.Current.gameObject);
                }

                if (!isAutoSpin) {
                    foreach (GameObject symbol in orgTiles) {
                        GameObject copy = Instantiate(symbol);
                        copy.transform.SetParent(reelAnimationArea.transform);
                        copy.transform.localPosition = symbol.transform.localPosition;
                        copy.transform.localScale = symbol.transform.localScale;

                        copyTiles.Add(copy);
                        symbol.SetActive(false);
                    }
                }

                if (!isAutoSpin) {
                    foreach (GameObject symbol in copyTiles) {
                        TweenScale anim = symbol.AddComponent<TweenScale>();
                        anim.from = symbol.transform.localScale;
                        anim.to = new Vector3(symbol.transform.localScale.x - .1f, symbol.transform.localScale.y - 0.1f, symbol.transform.localScale.z - .1f);
                        anim.duration = 0.4f;
                        anim.ResetToBeginning();
                        anim.style = UITweener.Style.PingPong;
                        anim.method = UITweener.Method.EaseInOut;
                        anim.PlayForward();
                    }
                }

                foreach (GameObject symbol in orgTiles) {
                    GameObject border = Instantiate(borderPrefab);
                    border.transform.SetParent(reelBordersArea.transform);
                    border.transform.localPosition = symbol.transform.localPosition;
                    border.transform.localScale = symbol.transform.localScale;
                    border.GetComponent<UI2DSprite>().width = symbol.GetComponent<UISprite>().width;
                    border.GetComponent<UI2DSprite>().height = symbol.GetComponent<UISprite>().height;
                    borders.Add(border);
                    border.GetComponent<UI2DSprite>().color = LinePaths.GetLineColor(group.LineNumber);
                }
                if (waitTime == 0) {
                    disableAnimations();
                    yield break;
                }
                if (isAutoSpin) {
                    yield return new WaitForSeconds(0.2f);
                } else {
                    yield return new WaitForSeconds(.5f);
                }
                if (this.waitTime == 0) {
                    disableAnimations();
                    yield break;
                }

                for (int i = 0; i < symbols.Count; i++) {
                    DoubleQueue<UISprite> queue = symbols[i];
                    foreach (var symbol in queue) {
                        symbol.gameObject.SetActive(true);
                    }
                }
                yield return new WaitForEndOfFrame();
                disableAnimations();
            }
            // An auto spin stops after one pass and clears waitForAutoSpinAnim; a manual spin
            // loops back to the first highlight.
            if (isAutoSpin)
            {
                waitTime = 0;
                waitForAutoSpinAnim= false;
            }
        }
    }

    /// <summary>
    /// Removes what a highlight created: it destroys line objects, borders and copies and
    /// reactivates all reel sprites. It empties orgTiles without destroying its entries, since
    /// those are the reel's own sprites.
    /// </summary>
    private void disableAnimations() {
        if (lines != null)
        {
            removeLines(lines);
            lines.Clear();
        }
        if (borders != null)
        {
            foreach (GameObject b in borders)
            {
                if (b != null) {
                    Destroy(b);    
                }
                
            }
            borders.Clear();
        }
        for (int i = 0; i < symbols.Count; i++) {
            DoubleQueue<UISprite> queue = symbols[i];
            foreach (var symbol in queue) {
                symbol.gameObject.SetActive(true);
            }
        }
        if (copyTiles != null)
        {
            foreach (var t in copyTiles)
                {
                    if (t != null) {
                        Destroy(t);
                    }
                    
            }
            copyTiles.Clear();
        }
        if (orgTiles != null) {
            orgTiles.Clear();
        }
    }

    /// <summary>
    /// Turns tex into a segment from 'from' to 'to': its width becomes the distance, it is rotated
    /// about z and placed at the midpoint. Vector3.Angle is unsigned (0 to 180), so the reference
    /// axis is chosen by the sign of dir.y. From (0,0) to (100,100), dir is (-100,-100), giving 45
    /// degrees against left. From (0,100) to (100,0), dir is (-100,100), giving 135 degrees against
    /// right, the same line as -45 degrees.
    /// </summary>
    private void makeLine(UITexture tex, Vector2 from, Vector2 to) {        
        Vector3 vFrom = new Vector3(from.x, from.y, 0);
        Vector3 vTo = new Vector3(to.x, to.y, 0);        

        float distance = Vector3.Distance(vFrom, vTo);
        Vector3 dir = vFrom - vTo;
        float angle = 0.0f;
        if (dir.y < 0) {
            angle = Vector3.Angle(Vector3.left, dir);
        } else {
            angle = Vector3.Angle(Vector3.right, dir);
        }
        
        tex.width = (int) distance;
        // MoveTowards by half the distance yields the midpoint of the segment.
        vFrom = Vector3.MoveTowards(vFrom, vTo, distance/2);
        tex.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
        tex.transform.localPosition = vFrom;
    }

}
