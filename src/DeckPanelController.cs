/*
 * Lays out five card buttons in a grid and plays the deal and redraw flips for a draw-poker hand.
 * Setup builds the cards once. PrepareDeal flips all five face up and then opens them to taps, and
 * Deal flips the marked cards again with new faces and waits until every flip has reported back.
 * The selectedCards bits are shared with the game controller: a set bit means the card at that
 * position is to be replaced, and tapping a card toggles it. Tween finish handlers are added each
 * round and cleared afterward so they do not pile up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeckPanelController : MonoBehaviour 
{
    private BitArray selectedCards;

    public GameObject cardPrefab;
    public UIGrid cardsGrid;

    public GameObject TapToHoldLabels;

    /// <summary>
    /// Counts flip callbacks that have finished setting a face; Deal compares it with the number of
    /// marked cards.
    /// </summary>
    private int animFinished;

    public BitArray SelectedCards
    {
        get
        { 
            return selectedCards;
        }
    }

	public void Setup()
	{
        selectedCards = new BitArray(5);
        for (int i = 0; i < 5; i++)
        {
            GameObject card = NGUITools.AddChild(cardsGrid.gameObject, cardPrefab);
            UIWidget sprite = card.GetComponent<UIWidget>();
            float height = GetComponent<UIPanel>().height;
            height = cardsGrid.cellHeight;
            // Each card is sized to the grid's cell height keeping its aspect ratio, and the cell
            // width adds 20% spacing: with height 200 and aspect 0.7, the card is 140 wide and the
            // cell 140 + 28 = 168.
            float width = sprite.aspectRatio * height;
            sprite.height = (int)height;
            sprite.width = (int)width;
            card.transform.localPosition = new Vector3(0, 0, 0);
            card.transform.localScale = new Vector3(1, 1, 1);
            UIButton button = card.GetComponent<UIButton>();
            setSprite(button, "tyl");

            cardsGrid.cellWidth = width + (int)(0.2 * width);
            cardsGrid.Reposition();
        }

        for(int i = 0; i < 5; i++)
        {
            TapToHoldLabels.transform.GetChild(i).localPosition = cardsGrid.GetChildList()[i].localPosition;
        }
        TapToHoldLabels.SetActive(false);
	}

    public void Cleanup()
    {
        selectedCards = null;
        lockCards(true);

        cardsGrid.GetChildList().Clear();
		List<GameObject> kids = new List<GameObject> ();
		foreach (Transform kid in cardsGrid.transform)
			kids.Add (kid.gameObject);
		kids.ForEach(kid => Destroy(kid));
    }

    public System.Collections.IEnumerator PrepareDeal(List<Card> deck)
    {
        // Every card starts marked for replacement, so a card the player does not tap is redrawn.
        selectedCards.SetAll(true);
        yield return StartCoroutine(firstAnim(deck));
        lockCards(false);
        cleanTweenCallbacks();
    }

    private System.Collections.IEnumerator firstAnim(List<Card> deck)
    {
        float cardDelay = 0.2f;

        for (int i = 0; i < cardsGrid.GetChildList().Count; i++)
        {
            cardsGrid.GetChildList()[i].localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            UIButton button = cardsGrid.GetChildList()[i].GetComponent<UIButton>();
            setSprite(button, "tyl");
        }

        animFinished = 0;

        int itemCount = cardsGrid.GetChildList().Count;
        string[] names = new string[itemCount];

        // Face names are taken before the flips start; the deck must hold at least as many cards
        // as the grid has children.
        for (int i = 0; i < itemCount; i++)
        {
            names[i] = deck[i].ImageName;
        }
        yield return new WaitForSeconds(Time.deltaTime);
        for (int i = 0; i < itemCount; i++)
        {
            UIButton button = cardsGrid.GetChildList()[i].GetComponent<UIButton>();
            TweenRotation[] tweens = button.GetComponents<TweenRotation>();
            // The loop variable is copied so each callback sees its own position, not the last
            // value of i.
            int index = i;
            // Each card prefab needs at least two TweenRotation components; the second one flips
            // the card, and its finish handler puts the face on.
            tweens[1].onFinished.Add(new EventDelegate(() => { 
                setSprite(button, names[index]);
                animFinished++;
            }));
            tweens[1].ResetToBeginning();
            tweens[1].PlayForward();
			if (SoundManager.Instance != null)
				SoundManager.Instance.PlayDealCard ();
            yield return new WaitForSeconds(cardDelay);
        }
        TapToHoldLabels.SetActive(true);
    }

    public System.Collections.IEnumerator Deal(List<Card> deck)
    {
        deal(deck);
        // Taps are locked out while the flips run, so the selection counted below cannot change.
        lockCards(true);
        // Waits until one callback per marked card has run; with two held cards that is three, and
        // with none marked the loop ends at once.
        while (animFinished < selectedCardCount())
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        cleanTweenCallbacks();
        lockCards(true);
    }

    private void deal(List<Card> deck)
    {
        TapToHoldLabels.SetActive(false);
		if (SoundManager.Instance != null)
			SoundManager.Instance.PlayFlipCard ();
        animFinished = 0;
        for (int i = 0; i < cardsGrid.GetChildList().Count; i++)
        {
            if (selectedCards[i]) 
            {
                UIButton button = cardsGrid.GetChildList()[i].GetComponent<UIButton>();
                TweenRotation[] tweens = button.GetComponents<TweenRotation>();

                int index = i;
                // A marked card first runs the first tween with the back showing; when it ends,
                // its tint is reset and the second tween is started, whose end sets the new face
                // and counts toward animFinished.
                tweens[0].onFinished.Add(new EventDelegate(() => 
                    {
                        button.defaultColor = Color.white;
                        tweens[1].onFinished.Add(new EventDelegate(() => 
                            {
                                setSprite(button, deck[index].ImageName);
                                animFinished++;
                            }));
                        tweens[1].ResetToBeginning();
                        tweens[1].PlayForward();
                    }));
                setSprite(button, "tyl");
                tweens[0].ResetToBeginning();
                tweens[0].PlayForward();
            }
        }
    }

    private void cleanTweenCallbacks()
    {
        foreach(Transform t in cardsGrid.GetChildList())
        {
            TweenRotation[] tweens = t.GetComponents<TweenRotation>();
            foreach(TweenRotation tw in tweens)
            {
                tw.onFinished.Clear();
            }
        }
    }

    private int selectedCardCount()
    {
        int result = 0;
        for (int i = 0; i < selectedCards.Count; i++)
        {
            if (selectedCards[i])
                result++;
        }
        return result;
    }

	private void lockCards(bool locked)
	{
        if (locked)
        {
            foreach(Transform t in cardsGrid.GetChildList())
            {
                t.GetComponent<UIButton>().onClick.Clear();
            }
            return;
        }

        for (int i = 0; i < cardsGrid.GetChildList().Count; i++)
        {
            UIButton button = cardsGrid.GetChildList()[i].GetComponent<UIButton>();
            int index = i;
            button.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => 
            {
			if (SoundManager.Instance != null)
				SoundManager.Instance.PlayClickSound();
                // An unmarked card is being marked again, so its background highlight is hidden;
                // otherwise the card becomes held and the highlight is shown 20% larger with the
                // same proportions, so a 140 by 200 card gets a 168 by 240 background.
                if(!selectedCards[index])
                {
                    button.transform.FindChild("Background").GetComponent<UISprite>().enabled = false;
                }
            else
            {
                UISprite cardSprite = button.gameObject.GetComponent<UISprite>();
                UISprite backgroundSprite = button.transform.FindChild("Background").GetComponent<UISprite>();

                button.transform.FindChild("Background").GetComponent<UISprite>().enabled = true;
                int width = cardSprite.width;
                int height = cardSprite.height;

                float newHeight = height + height * 0.2f;
                float newWidth = width * newHeight;
                newWidth /= height;

                backgroundSprite.width = (int)newWidth;
                backgroundSprite.height = (int)newHeight;
            }
            selectedCards[index] = !selectedCards[index];
            }));
        }
	}

    /// <summary>
    /// Only hides the highlights; the bits themselves are reset by the next PrepareDeal.
    /// </summary>
    public void ClearSelection()
    {
        for(int i = 0; i < cardsGrid.GetChildList().Count; i++)
        {
            UIButton button = cardsGrid.GetChildList()[i].GetComponent<UIButton>();
            // Child 1 is the Background sprite that lockCards turns on and off.
            button.transform.GetChild(1).GetComponent<UISprite>().enabled = false;
        }
    }

	private void setSprite(UIButton button, string spriteName)
	{
		UIWidget spriteWidget = button.GetComponent<UIWidget>();
		// The widget size is saved and written back after the sprite names change, so swapping
		// between back and face keeps the card's size.
		int height = spriteWidget.height;
		int width = spriteWidget.width;
		button.normalSprite = spriteName;
		button.hoverSprite = spriteName;
		button.pressedSprite = spriteName;
		spriteWidget.width = width;
		spriteWidget.height = height;
	}
}
