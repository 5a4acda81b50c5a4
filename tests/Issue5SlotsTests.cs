// Issue 5: the slots scene (six machines, bet, spin, autospin, free spins, chest bonus, double-up,
// pay tables) played through the host, and the line rules the spins rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the slots scene through the host in six machines, reading state through
    /// GameObject.Find and Gracz.Instance, and checks the line rules directly on LineChecker with
    /// hand-built grids.
    /// </summary>
    public class Issue5SlotsTests
    {
        /// <summary>
        /// Machine name as Settings knows it; Enter turns it into the menu button name
        /// "ClassicButton2D".
        /// </summary>
        const string Classic = "ClassicSlots";

        // ---- the jobs ----

        [Fact]
        public void BetRaisesAndLowersWithinTheLevelsBets()
        {
            using (var play = Enter(Classic))
            {
                // A fresh guest is level 1, whose bets are 100 and 200, so the bet cycles between
                // those two values.
                Assert.Equal(1, Gracz.Instance.Level);
                Assert.Contains("label BetLabel: 100", play.Run("show"));
                Assert.Contains("label BetLabel: 200", play.Run("click BetUpButton", "show"));
                // 300 needs level 2: back to the lowest bet.
                Assert.Contains("label BetLabel: 100", play.Run("click BetUpButton", "show"));
                // Below the lowest bet: the highest bet the level allows.
                Assert.Contains("label BetLabel: 200", play.Run("click BetDownButton", "show"));
                Assert.Contains("label BetLabel: 100", play.Run("click BetDownButton", "show"));

                // A bet above the balance spins nothing and offers the shop.
                Gracz.Instance.Balance = 150;
                // Raising the bet from 100 to 200 puts it above the 150 balance, so the spin must
                // be refused.
                var shown = play.Run("click BetUpButton", "click SpinButton", "wait 0.5", "show");
                Assert.Contains("label NoFoundsText", shown);
                // The refused spin leaves the balance and the spin button as they were, and the
                // shop opens only after the dialog's yes.
                Assert.Equal(150, Gracz.Instance.Balance);
                Assert.True(Button("SpinButton").isEnabled);
                Assert.Null(GameObject.Find("ShopPanel"));
                play.Run("click NoFoundsYesButton", "wait 0.2");
                Assert.NotNull(GameObject.Find("ShopPanel"));
                Assert.Null(GameObject.Find("NoFoundsDialog(Clone)"));
            }
        }

        [Fact]
        public void SpinChargesTheBetShowsTheGridAndPaysItsLines()
        {
            // Without scatters and bonus symbols, so that every spin is a paid one.
            using (new Rig(Classic, (name, reel, weight) => name == SymbolMap.SCATTER || name == SymbolMap.BONUS ? 0 : weight))
            using (var play = Enter(Classic))
            {
                // Six spins in a row, each checked against the grid it leaves on screen.
                for (int i = 0; i < 6; i++)
                {
                    float before = Gracz.Instance.Balance;
                    int points = Gracz.Instance.Points, level = Gracz.Instance.Level;
                    play.Run("click SpinButton", "wait 0.5");
                    // The bet is taken within half a second, while the reels still turn and the
                    // spin button is disabled.
                    Assert.Equal(before - 100, Gracz.Instance.Balance);
                    Assert.False(Button("SpinButton").isEnabled);
                    // Five seconds is enough for the reels to stop and the button to come back.
                    var shown = play.Run("wait 5", "show");
                    Assert.True(Button("SpinButton").isEnabled);
                    // The expected win is recomputed from the visible tiles, so the scene's own
                    // payout has to match the line rules.
                    int win = Payout(ShownGrid());
                    Assert.Contains("label WinLabel: " + win.KiloFormat(), shown);
                    // The win reaches the balance through Gain, so a lucky bonus on top of the raw
                    // win is expected.
                    Assert.Equal(before - 100 + Gain(win), Gracz.Instance.Balance);
                    Assert.Equal(win > 0, shown.Contains("button DoubleUpButton"));
                    // Every spin gives experience: either the points rose or a new level was
                    // reached.
                    Assert.True(Gracz.Instance.Points > points || Gracz.Instance.Level > level);
                    // A level-up's reward comes after its dialog.
                    if (Gracz.Instance.Level > level) play.Run("wait 4");
                }
            }
        }

        [Fact]
        public void AWallPaysEveryLineAndShowsItsBanner()
        {
            // Only SF has weight, so every cell shows SF and all fifty lines hold five of them.
            using (new Rig(Classic, (name, reel, weight) => name == "SF" ? 1 : 0))
            using (var play = Enter(Classic))
            {
                float before = Gracz.Instance.Balance;
                var shown = play.Run("click SpinButton", "wait 5", "show");
                Assert.Contains("label Label: WALL!", shown);
                // One winning line at a time: its four segments (with their dots) and five borders.
                Assert.Equal(8, GameObject.Find("LinesArea").transform.childCount);
                Assert.Equal(5, GameObject.Find("ReelBordersArea").transform.childCount);
                // Five SF pay 100 per line (see AKnownGridPaysTheSumOfItsLines), so 50 lines give
                // 5000.
                Assert.Equal(50 * 100, Payout(ShownGrid()));
                // Balance is compared with the raw 5000, without Gain.
                Assert.Equal(before - 100 + 5000, Gracz.Instance.Balance);
                Assert.Contains("label WinLabel: 5K", shown);
                // The banner is gone two seconds later.
                Assert.DoesNotContain("WALL!", play.Run("wait 2", "show"));
            }
        }

        [Fact]
        public void AutospinCountsDownEachPaidSpinUntilCancelled()
        {
            // Losing gives each reel its own symbol, so no spin pays and each costs exactly the
            // bet.
            using (new Rig(Classic, Losing))
            using (var play = Enter(Classic))
            {
                float start = Gracz.Instance.Balance;
                // Autospin starts at 999; the first spin has already been counted after 1.1 s,
                // leaving 998.
                Assert.Contains("label AutoSpinsLabel: AUTOSPINS LEFT: 998", play.Run("click AutoSpinButton", "wait 1.1", "show"));
                Assert.Equal("cancelauto", Sprite("SpinButton"));
                Assert.False(Button("AutoSpinButton").isEnabled);
                var shown = play.Run("wait 12", "show");
                // Reads the number at the end of "label AutoSpinsLabel: AUTOSPINS LEFT: n".
                int left = int.Parse(shown.Split('\n').First(l => l.StartsWith("label AutoSpinsLabel")).Split(' ').Last());
                Assert.True(left <= 997);
                // Spins taken = 999 - left; for example, left = 990 means nine spins and 900 taken
                // from the balance.
                Assert.Equal(start - 100 * (999 - left), Gracz.Instance.Balance);

                // During autospin the spin button carries the "cancelauto" sprite and stops the
                // series.
                play.Run("click SpinButton");
                // The spin under way still finishes, so the button stays disabled until it does.
                Assert.False(Button("SpinButton").isEnabled);
                shown = play.Run("wait 7", "show");
                Assert.Contains("label AutoSpinsLabel: AUTOSPINS", shown);
                Assert.DoesNotContain("LEFT", shown);
                Assert.True(Button("SpinButton").isEnabled && Button("AutoSpinButton").isEnabled);
                Assert.Equal("spin", Sprite("SpinButton"));
                float stopped = Gracz.Instance.Balance;
                // At most this value, because more spins may have been charged between reading the
                // counter and the cancel.
                Assert.True(stopped <= start - 100 * (999 - left));
                play.Run("wait 6");
                // After the cancel no further spin is charged.
                Assert.Equal(stopped, Gracz.Instance.Balance);
            }
        }

        [Fact]
        public void ASecondTapBeforeTheReelsStartSpinsOnce()
        {
            using (new Rig(Classic, Losing))
            using (var play = Enter(Classic))
            {
                float before = Gracz.Instance.Balance;
                // Both clicks land before the reels start; only one bet is taken.
                play.Run("click SpinButton", "click SpinButton", "wait 5");
                Assert.Equal(before - 100, Gracz.Instance.Balance);
                Assert.True(Button("SpinButton").isEnabled);
            }
        }

        [Fact]
        public void DoubleUpOpenedJustBeforeAnAutospinHoldsItUntilCollected()
        {
            // Reels 0-2 hold only SF: every spin pays its bet back on all fifty lines.
            using (new Rig(Classic, (name, reel, weight) => reel < 3 ? (name == "SF" ? 1 : 0) : Losing(name, reel, weight)))
            using (var play = Enter(Classic))
            {
                play.Run("click AutoSpinButton");
                // Polls for up to ten seconds until an autospin produces a win and its double-up
                // button.
                for (int i = 0; i < 100 && GameObject.Find("DoubleUpButton") == null; i++) play.Run("wait 0.1");
                // The loop has passed its pause check and waits its second before the next spin.
                play.Run("wait 1.5", "click DoubleUpButton");
                float balance = Gracz.Instance.Balance;
                var left = play.Run("show").Split('\n').First(l => l.StartsWith("label AutoSpinsLabel"));
                var shown = play.Run("wait 6", "show");
                // While the double-up game is open, the autospin series takes no further bet.
                Assert.Equal(balance, Gracz.Instance.Balance);
                // The remaining-spins label is unchanged too, so the series is held, not skipped.
                Assert.Contains(left, shown);
                // Three SF on each of the 50 lines at 2 each give 100, the bet back.
                Assert.Contains("label WinLabel: 100", shown);
                play.Run("click CollectButton");
                // Collecting an ungambled win adds nothing, since the spin already credited it.
                Assert.Equal(balance, Gracz.Instance.Balance);
                play.Run("wait 6");
                // Once collected, the held series moves on and the counter changes.
                Assert.DoesNotContain(left, play.Run("show"));
            }
        }

        [Fact]
        public void FiveScattersGiveTwentyFreeSpinsThatCostNothing()
        {
            // Scatters fill reels 0 and 1; the paid spin keeps five of them.
            using (new Rig(Classic, (name, reel, weight) => name == "SCATTER" ? (reel < 2 ? 1000 : 0) : Losing(name, reel, weight)))
            using (var play = Enter(Classic))
            {
                float before = Gracz.Instance.Balance;
                var shown = play.Run("click SpinButton", "wait 5", "show");
                // Five scatters grant 20 free spins and their banner.
                Assert.Contains("label FreeSpinsLabel: 20", shown);
                Assert.Contains("label Label: FREE SPINS", shown);
                Assert.Equal(5, ShownGrid().SelectMany(c => c).Count(s => s.Name == SymbolMap.SCATTER));
                // Only the paid spin's bet was taken.
                Assert.Equal(before - 100, Gracz.Instance.Balance);

                // The bet is fixed while free spins last, and they are not charged.
                shown = play.Run("click BetUpButton", "click SpinButton", "wait 5", "show");
                // The bet-up click is ignored while free spins remain.
                Assert.Contains("label BetLabel: 100", shown);
                // The free spin used one of the twenty and, next line, cost nothing.
                Assert.Contains("label FreeSpinsLabel: 19", shown);
                Assert.True(ShownGrid().SelectMany(c => c).Count(s => s.Name == SymbolMap.SCATTER) <= 2);
                Assert.Equal(before - 100, Gracz.Instance.Balance);
            }
        }

        [Fact]
        public void FiveBonusSymbolsOnALineOpenTheChestGameAndPayThePickedChests()
        {
            // Every cell is BONUS, so all lines carry five bonus symbols.
            using (new Rig(Classic, (name, reel, weight) => name == "BONUS" ? 1 : 0))
            using (var play = Enter(Classic))
            {
                float before = Gracz.Instance.Balance;
                var shown = play.Run("click SpinButton", "wait 7", "show");
                // The chest game opens with five moves.
                Assert.Contains("label BonusMovesLabel: Moves left: 5", shown);
                Assert.Equal(before - 100, Gracz.Instance.Balance);

                float prizes = 0;
                // Six clicks: five use the moves, the sixth comes after they run out.
                for (int i = 1; i <= 6; i++)
                {
                    shown = play.Run("click Chest" + i, "wait 0.3", "show");
                    // Each picked chest shows its prize in its label; the sixth chest's label
                    // stays disabled.
                    if (i <= 5) prizes += float.Parse(GameObject.Find("Chest" + i + "/ChestLabel").GetComponent<UILabel>().text);
                    else Assert.False(GameObject.Find("Chest6/ChestLabel").GetComponent<UILabel>().enabled);
                }
                // The five prizes must add up to at least 250, an average of 50 per chest.
                Assert.True(prizes >= 5 * 50);
                Assert.Contains("label BonusMovesLabel: Moves left: 0", shown);
                Assert.Contains("label BonusWinLabel: " + prizes.KiloFormat(), shown);
                // Prizes are not credited while the chest game is still shown.
                Assert.Equal(before - 100, Gracz.Instance.Balance);

                shown = play.Run("wait 2.5", "show");
                Assert.DoesNotContain("BonusMovesLabel", shown);
                // After it closes, the balance gains the plain sum of the prizes.
                Assert.Equal(before - 100 + prizes, Gracz.Instance.Balance);
            }
        }

        [Fact]
        public void DoubleUpGamblesTheWinOnColourThenSuitAndCollects()
        {
            using (new Rig(Classic, (name, reel, weight) => name == "SF" ? 1 : 0))
            using (var play = Enter(Classic))
            {
                // The win levels the player up; its reward comes after the level-up dialog.
                play.Run("click SpinButton", "wait 5", "wait 4");
                // The balance already includes the 5000 win.
                float balance = Gracz.Instance.Balance;
                var shown = play.Run("click DoubleUpButton", "show");
                Assert.DoesNotContain("button DoubleUpButton", shown);
                // The stake is the 5000 win, with what a colour guess (×2) and a suit guess (×4)
                // would turn it into.
                Assert.Contains("label DoubleUpBetLabel: 5K", shown);
                Assert.Contains("label Win2Label: 10K", shown);
                Assert.Contains("label Win4Label: 20K", shown);

                // Tracks the stake: 5000, then 10000 after a red hit, then 40000 after a club hit.
                int stake = 5000;
                string[] guesses = { "RedButton", "ClubButton" };
                foreach (var guess in guesses)
                {
                    play.Run("click " + guess, "wait 0.5");
                    string card = Sprite("DoubleUpCard");
                    // A red guess matches either of two card sprites; a club guess matches one.
                    bool hit = guess == "RedButton" ? card == "serce" || card == "szalek" : card == "trefl";
                    if (!hit)
                    {
                        // A miss takes the whole win back and closes the game by itself.
                        play.Run("wait 5.5");
                        Assert.Null(GameObject.Find("DoubleUpGame"));
                        // Whichever round the miss comes in, the balance ends 5000 below its value
                        // before the game.
                        Assert.Equal(balance - 5000, Gracz.Instance.Balance);
                        return;
                    }
                    stake *= guess == "RedButton" ? 2 : 4;
                    // Three seconds after a hit the stake label shows the raised stake.
                    Assert.Contains("label DoubleUpBetLabel: " + stake.KiloFormat(), play.Run("wait 3", "show"));
                    // The drawn card moves into the first history slot.
                    Assert.Equal(card, GameObject.Find("DoubleUpCards/Card0").GetComponent<UISprite>().spriteName);
                }
                shown = play.Run("click CollectButton", "show");
                Assert.Null(GameObject.Find("DoubleUpGame"));
                // With both hits the stake is 40000, so the gain is Gain(35000) on top of the 5000
                // already credited.
                Assert.Equal(balance + Gain(stake - 5000), Gracz.Instance.Balance);
                Assert.Contains("label WinLabel: " + stake.KiloFormat(), shown);
            }
        }

        [Fact]
        public void PayTableShowsTheMachinesPayoutsForTheBetAndPayLinesShowTheFiftyLines()
        {
            using (var play = Enter(Classic))
            {
                Assert.Null(GameObject.Find("PayTable"));
                // The bet is raised to 200 before opening, so the table shows payouts scaled by
                // the bet.
                play.Run("click BetUpButton", "click PayTableButton");
                // Only one of the two panels is open at a time.
                Assert.Null(GameObject.Find("PayLines"));
                var rows = Rows("PayTableGrid").Select(r => r.GetComponent<SlotsPaytableItem>()).ToList();
                // One row per symbol, in the map's key order, each showing that symbol's image.
                Assert.Equal(SymbolMap.GetMap(0).Keys.Select(s => s.ImageFile), rows.Select(r => r.Image.spriteName));
                var sf = SymbolMap.GetMap(0).First().Value.Revenue;
                // Revenue[3] is the five-of-a-kind payout at a bet of 100; at 200 it doubles.
                Assert.Equal((sf[3] * 2).ToString(), rows[0].Label5x.text);
                // The last two rows show fixed texts instead of scaled payouts.
                Assert.Equal("20", rows.Last().Label5x.text);
                Assert.Equal("5 chest", rows[rows.Count - 2].Label5x.text);
                // Lowering the bet updates the same row objects while the table stays open.
                play.Run("click BetDownButton");
                Assert.Equal(sf[3].ToString(), rows[0].Label5x.text);

                play.Run("click PayLinesButton");
                // Opening the pay lines closes the pay table.
                Assert.Null(GameObject.Find("PayTable"));
                var lines = Rows("PayLinesGrid").Select(r => r.GetComponent<PayLinesFill>()).ToList();
                Assert.Equal(50, lines.Count);
                for (int i = 0; i < 50; i++)
                {
                    Assert.Equal("Line_" + i, lines[i].name);
                    var cells = new[] { lines[i].TopLine, lines[i].MiddleLine, lines[i].BottomLine };
                    // LinePaths gives each line's five cells as row and column indices into its
                    // three rows.
                    var lit = LinePaths.GetLine(i).Select(p => cells[p.Row][p.Column]).ToList();
                    Assert.All(lit, c => Assert.Equal(LinePaths.GetLineColor(i), c.color));
                    // Of the 15 cells, the 5 on the line take its colour and the other 10 stay
                    // white.
                    Assert.Equal(10, cells.SelectMany(c => c).Count(c => c.color == Color.white && !lit.Contains(c)));
                }
                play.Run("click PayLinesButton");
                // A second click on the pay lines button closes the panel.
                Assert.Null(GameObject.Find("PayTableLines"));
            }
        }

        [Fact]
        public void EachMachineHasItsOwnSymbolMapAndSkin()
        {
            string[] skins = { "Classic", "Egypt", "Western", "Greece", "Zodiac", "Fruit" };
            // Machine index m matches the skin order, so SymbolMap.GetMap(m) is that machine's
            // map.
            for (int m = 0; m < skins.Length; m++)
                using (var play = Enter(skins[m] + "Slots"))
                {
                    var type = UnityEngine.Object.FindObjectOfType<SlotsGameType>();
                    // Atlas, reel material and background are all named after the skin.
                    Assert.Equal(skins[m] + "Atlas", type.defaultAtlas.replacement.name);
                    Assert.Equal(skins[m] + "Reels", type.SlotsMR.materials[1].name);
                    Assert.Equal(skins[m] + "Background", type.SlotsBackground.sprite2D.name);

                    play.Run("click PayTableButton");
                    var first = Rows("PayTableGrid")[0].GetComponent<SlotsPaytableItem>();
                    // At the default bet of 100 the first row's 5x label equals Revenue[3].
                    Assert.Equal(SymbolMap.GetMap(m).First().Value.Revenue[3].ToString(), first.Label5x.text);
                }
        }

        // ---- the rules the spins rest on ----

        [Fact]
        public void LinesPayLeftToRightRunsAndWildsExtendThem()
        {
            // Map and Grid read Settings.CurrentSlotsToLoad, so the machine must be set before the
            // grid is built.
            UseMachine(Classic);
            // Middle row (line 0): SF SF WILD SF CL; the rest SG / TU in a pattern no line pays on.
            var grid = Grid(new[] { "SG", "TU", "SG", "TU", "SG" }, new[] { "SF", "SF", "WILD", "SF", "CL" }, new[] { "TU", "SG", "TU", "SG", "TU" });
            var groups = Lines().FindPayingLines(grid);
            var line0 = groups.Single(g => g.LineNumber == 0);
            // SF SF WILD SF makes a run of four; WILD counts in the run and is recorded among its
            // positions.
            Assert.Equal(4, line0.Count);
            Assert.Single(line0.WildPositions);
            // Revenue is indexed by count minus two: a run of 4 pays Revenue[2].
            Assert.Equal(Map().First().Value.Revenue[2], line0.Payback);
            Assert.DoesNotContain(groups, g => g.LineNumber == 1 || g.LineNumber == 2);

            // Two of a symbol whose first payout is 0 pay nothing; two WS pay.
            grid = Grid(new[] { "WS", "WS", "SG", "TU", "CL" }, new[] { "SF", "SF", "TU", "CL", "SG" }, new[] { "TU", "SG", "CL", "SG", "TU" });
            groups = Lines().FindPayingLines(grid);
            Assert.Equal(5, groups.Single(g => g.LineNumber == 1).Payback);
            Assert.DoesNotContain(groups, g => g.LineNumber == 0);
        }

        [Fact]
        public void ScattersCountAnywhereFromThreeAndBonusNeedsThreeInARowOnALine()
        {
            UseMachine(Classic);
            var grid = Grid(new[] { "SCATTER", "SG", "TU", "SG", "SCATTER" }, new[] { "SF", "BONUS", "BONUS", "SG", "BONUS" }, new[] { "TU", "SG", "CL", "SCATTER", "TU" });
            // Scatters at [0][0], [4][0] and [3][2] count, though no line holds them.
            Assert.Equal(3, Lines().FindScatter(grid).Count);
            // The middle row has BONUS at columns 1 and 2 only, not three in a row.
            Assert.Null(Lines().FindBonus(grid));
            // Putting SG over the bottom scatter of column 3 leaves two, below the three needed.
            grid[3][2] = grid[3][0];
            Assert.Null(Lines().FindScatter(grid));

            grid[3][1] = grid[1][1];
            var bonus = Lines().FindBonus(grid);
            Assert.Equal(4, bonus.Count);
            Assert.Equal(0, bonus.LineNumber);
        }

        [Fact]
        public void AKnownGridPaysTheSumOfItsLines()
        {
            UseMachine(Classic);
            // SF fills the middle row and neighbouring reels share no other symbol: line 0 pays five
            // SF (100), line 29 (three reels along the middle) three SF (2), lines leaving after two nothing.
            var grid = Grid(new[] { "SG", "CL", "TU", "LH", "BO" }, new[] { "SF", "SF", "SF", "SF", "SF" }, new[] { "BU", "LM", "WS", "SG", "CL" });
            Assert.Equal(new[] { 0, 29 }, Lines().FindPayingLines(grid).Select(g => g.LineNumber));
            Assert.Equal(100 + 2, Payout(grid));
        }

        [Fact]
        public void AWallComesAboutOnceIn1234Spins()
        {
            UseMachine(Classic);
            var game = new SlotsGame();
            int walls = 0;
            // 15000 spins on the real weights, counting grids whose 15 cells all show one symbol.
            for (int i = 0; i < 15000; i++)
            {
                var reel = game.Spin(0).Reel;
                if (reel.SelectMany(c => c).Distinct().Count() == 1) walls++;
            }
            // 15000 / 1234 is about 12.
            Assert.InRange(walls, 1, 36);
        }

        // ---- helpers ----

        /// <summary>Signs in as a guest and picks the machine in the menu's 2D slots list.</summary>
        static Play Enter(string machine)
        {
            var play = new Play();
            play.GuestToMenu();
            // "ClassicSlots" becomes "ClassicButton2D", the machine's button in the 2D list.
            string button = machine.Replace("Slots", "Button2D");
            play.Run("wait 0.5", "click SlotsButton2D");
            if (!Gracz.Instance.checkSlotsUnlocked(machine))
            {
                // A locked machine is unlocked for diamonds (as if bought in the shop) in its dialog.
                Gracz.Instance.Diamond += 50;
                // After unlocking, the list is left and reopened before the machine is picked.
                play.Run("click " + button, "wait 0.2", "click UnlockBuyButton", "click MenuButton2D", "click SlotsButton2D");
            }
            play.Run("click " + button);
            // Blocks until the slots scene has loaded.
            play.WaitFor(Settings.SCENE_SLOTS);
            Assert.Equal(machine, Settings.CurrentSlotsToLoad);
            // A short wait so the scene's objects exist before the caller looks them up.
            play.Run("wait 0.2");
            return play;
        }

        static UIButton Button(string name) { return GameObject.Find(name).GetComponent<UIButton>(); }
        static string Sprite(string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }

        static List<Transform> Rows(string grid)
        {
            var t = GameObject.Find(grid).transform;
            // Children in index order, which the callers rely on when comparing with map and line
            // order.
            return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
        }

        /// <summary>The symbols the reels show, [column][row], read from the visible reel tiles.</summary>
        static List<List<Symbol>> ShownGrid()
        {
            // Maps each sprite name to its symbol, so a tile's image identifies its symbol.
            var byImage = Map().Keys.ToDictionary(s => s.ImageFile);
            float top = GameObject.Find("ReelArea").GetComponent<UIPanel>().height / 2;
            // Tiles above half the panel height are off the visible area; the rest are grouped by
            // rounded x into columns, ordered left to right, each read top to bottom.
            return Rows("ReelArea").Where(t => t.localPosition.y < top)
                .GroupBy(t => Mathf.RoundToInt(t.localPosition.x)).OrderBy(g => g.Key)
                .Select(col => col.OrderByDescending(t => t.localPosition.y).Select(t => byImage[t.GetComponent<UISprite>().spriteName]).ToList())
                .ToList();
        }

        /// <summary>
        /// All fifty lines active, as in the scene with every line on.
        /// </summary>
        static LineChecker Lines() { return new LineChecker { ActiveLines = Enumerable.Repeat(true, 50).ToArray() }; }

        /// <summary>A gain as the balance takes it, with the player's lucky bonus.</summary>
        static float Gain(float add)
        {
            // For example, with LuckyCount 10 a gain of 5000 becomes 5000 + 500 = 5500; zero or a
            // loss is passed unchanged.
            return add <= 0 ? add : Mathf.Ceil(add) + Mathf.Ceil(add * Gracz.Instance.LuckyCount / 100);
        }

        /// <summary>
        /// Raw sum of the paying lines' paybacks, without the lucky bonus.
        /// </summary>
        static int Payout(List<List<Symbol>> grid) { return Lines().FindPayingLines(grid).Sum(g => g.Payback); }

        /// <summary>
        /// The slots list has to be loaded before the current machine is set.
        /// </summary>
        static void UseMachine(string machine) { Settings.LoadSlotsList(); Settings.CurrentSlotsToLoad = machine; }

        static Dictionary<Symbol, SymbolInfo> Map() { return SymbolMap.GetMap(Settings.GetSlotsIndex(Settings.CurrentSlotsToLoad)); }

        /// <summary>A grid from its three rows (top, middle, bottom), with the machine's own symbols.</summary>
        static List<List<Symbol>> Grid(string[] top, string[] middle, string[] bottom)
        {
            var symbols = Map().Keys.ToDictionary(s => s.Name);
            // Transposes rows into columns: column c holds its top, middle and bottom symbol.
            return Enumerable.Range(0, 5).Select(c => new List<Symbol> { symbols[top[c]], symbols[middle[c]], symbols[bottom[c]] }).ToList();
        }

        /// <summary>Reel i carries only the i-th low symbol, so no line, scatter or bonus can come.</summary>
        static int Losing(string name, int reel, int weight) { return name == new[] { "SF", "SG", "CL", "TU", "LH" }[reel] ? 1 : 0; }

        /// <summary>Loads the machine's reel strips with chosen weights (per symbol, reel and its own weight) until disposed.</summary>
        sealed class Rig : IDisposable
        {
            /// <summary>
            /// Each symbol's SymbolInfo with the weight array it had before rigging.
            /// </summary>
            readonly List<KeyValuePair<SymbolInfo, int[]>> saved = new List<KeyValuePair<SymbolInfo, int[]>>();

            public Rig(string machine, Func<string, int, int, int> weight)
            {
                Settings.LoadSlotsList();
                foreach (var p in SymbolMap.GetMap(Settings.GetSlotsIndex(machine)))
                {
                    // Keeps the original array; the next line assigns a new array rather than
                    // changing this one.
                    saved.Add(new KeyValuePair<SymbolInfo, int[]>(p.Value, p.Value.Probability));
                    // The callback gets symbol name, reel 0–4 and the original weight, and returns
                    // the new weight for that reel.
                    p.Value.Probability = Enumerable.Range(0, 5).Select(r => weight(p.Key.Name, r, p.Value.Probability[r])).ToArray();
                }
            }

            /// <summary>
            /// Puts every original array back, so later tests see the machine's real weights.
            /// </summary>
            public void Dispose() { foreach (var p in saved) p.Key.Probability = p.Value; }
        }
    }
}
