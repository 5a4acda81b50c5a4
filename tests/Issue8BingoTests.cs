// Issue 8: the Bingo scene. Start (stake, card, draw on the bar and map), marking the card, the
// BINGO claim, the CPU players, a new game and the home button; then the card and draw
// generation and checkPaths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the Bingo scene through the host's commands, then calls the controller's private
    /// card, draw and line-check methods by reflection.
    /// </summary>
    public class Issue8BingoTests
    {
        /// <summary>
        /// The amount each Start takes from the balance.
        /// </summary>
        const int Stake = 500;

        static Play Bingo()
        {
            var play = new Play();
            play.GuestToMenu();
            play.EnterGame("Bingo");
            return play;
        }

        /// <summary>
        /// Looked up on each access, so it always refers to the controller currently in the scene.
        /// </summary>
        static BingoGameController Game { get { return UnityEngine.Object.FindObjectOfType<BingoGameController>(); } }
        static float Balance { get { return Gracz.Instance.Balance; } }
        /// <summary>
        /// Unity's GameObject.Find returns only active objects, so this reports whether an object
        /// is showing.
        /// </summary>
        static bool Active(string name) { return GameObject.Find(name) != null; }

        /// <summary>The card's cells in table order (five per displayed row); "*" is the free centre.</summary>
        static List<UIButton> Cells()
        {
            // Cell i sits at row i / 5 and column i % 5, so index 12 is the centre.
            return GameObject.Find("BingoCard/Table").transform.Cast<Transform>()
                .Select(t => t.GetComponent<UIButton>()).ToList();
        }

        static string Number(UIButton cell) { return cell.transform.Find("Label").GetComponent<UILabel>().text; }

        /// <summary>The numbers the bar shows, as a player reads them.</summary>
        static HashSet<string> Drawn()
        {
            return new HashSet<string>(GameObject.Find("NumbersBar").transform.Cast<Transform>()
                .Select(t => t.Find("Number").GetComponent<UILabel>().text));
        }

        /// <summary>
        /// Null while the result container is hidden, so loops can poll it for the end of a round.
        /// </summary>
        static string Result { get { return GameObject.Find("ResultContainer/WinLabel")?.GetComponent<UILabel>().text; } }

        /// <summary>
        /// Adds the lucky bonus rounded up: gain 124 with LuckyCount 5 gives 124 + ceil(6.2) = 131.
        /// </summary>
        static float WithLuck(float gain) { return gain + Mathf.Ceil(gain * Gracz.Instance.LuckyCount / 100); }

        [Fact]
        public void StartTakesTheStakeDealsTheCardAndDrawsOnBarAndMap()
        {
            using (var play = Bingo())
            {
                float before = Balance;
                // Start charges the stake at once, swaps the Start button for BINGO and lays out
                // 25 cells, each named "Ball" plus its number, before anything is drawn.
                var shown = play.Run("click StartButton", "show");
                Assert.Equal(before - Stake, Balance);
                Assert.Contains("button BingoButton", shown);
                Assert.DoesNotContain("button StartButton", shown);
                var cells = Cells();
                Assert.Equal(25, cells.Count);
                Assert.Contains("button Ball" + Number(cells[0]), shown);
                Assert.Empty(Drawn());

                // The first number appears after about two seconds; its letter is "BINGO"[(n - 1)
                // / 15], so 47 gives index 3, 'G'.
                play.Run("wait 2");
                var drawn = Drawn().Single();
                int n = int.Parse(drawn);
                var tile = GameObject.Find("NumbersBar").transform.GetChild(0);
                Assert.Equal("BINGO"[(n - 1) / 15].ToString(), tile.Find("Letter").GetComponent<UILabel>().text);
                var mapCell = GameObject.Find("NumbersMap/Table").transform.Cast<Transform>()
                    .Single(t => t.Find("Number").GetComponent<UILabel>().text == drawn);
                // Only the drawn number is red on the map, so the other 74 of the 75 are not.
                Assert.Equal(Color.red, mapCell.Find("Background").GetComponent<UISprite>().color);
                Assert.Equal(74, GameObject.Find("NumbersMap/Table").transform.Cast<Transform>()
                    .Count(t => t.Find("Background").GetComponent<UISprite>().color != Color.red));

                // About three seconds later the second number has been drawn.
                play.Run("wait 3");
                Assert.Equal(2, Drawn().Count);
            }
        }

        [Fact]
        public void StartWithTooLittleBalanceOffersTheNoFundsDialogAndLeavesTheBoard()
        {
            using (var play = Bingo())
            {
                // One short of the stake, so Start must change nothing on the board.
                Gracz.Instance.Balance = Stake - 1;
                play.Run("click StartButton", "wait 3");
                Assert.Equal(Stake - 1, Balance);
                Assert.True(Active("StartButton"));
                Assert.False(Active("BingoButton"));
                Assert.Empty(Cells());
                Assert.Empty(Drawn());
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<NoFoundsDialog>());
            }
        }

        [Fact]
        public void ClickingACellMarksAndUnmarksItUntilItsNumberIsDrawnThenLocksIt()
        {
            using (var play = Bingo())
            {
                play.Run("click StartButton");
                // The free centre shows "*" and is disabled from the start.
                var centre = Cells()[12];
                Assert.Equal("*", Number(centre));
                Assert.False(centre.isEnabled);

                var cell = Cells().First(c => c.isEnabled);
                var sprite = cell.GetComponent<UISprite>();
                string name = "Ball" + Number(cell);
                // Before its number is drawn, a cell toggles between "aa2" (marked) and "aa1"
                // (unmarked).
                play.Run("click " + name);
                Assert.Equal("aa2", sprite.spriteName);
                play.Run("click " + name);
                Assert.Equal("aa1", sprite.spriteName);

                // Wait for a drawn number on the card, then mark it: it stays marked for good.
                UIButton hit = null;
                // Polls every three seconds, up to 80 times, for an unlocked cell whose number is
                // on the bar; marking that cell locks it as "aa2".
                for (int i = 0; i < 80 && hit == null; i++)
                {
                    play.Run("wait 3");
                    var drawn = Drawn();
                    hit = Cells().FirstOrDefault(c => c.isEnabled && drawn.Contains(Number(c)));
                }
                Assert.NotNull(hit);
                play.Run("click Ball" + Number(hit));
                Assert.False(hit.isEnabled);
                Assert.Equal("aa2", hit.GetComponent<UISprite>().spriteName);
            }
        }

        /// <summary>Marks every drawn number on the card and claims once a line is full; a CPU may win first.</summary>
        static bool PlayToClaim(Play play)
        {
            // Builds the 12 winning lines as cell indices: five rows, five columns, and the
            // diagonals 0-6-12-18-24 and 4-8-12-16-20.
            var lines = new List<int[]>();
            for (int i = 0; i < 5; i++)
            {
                lines.Add(Enumerable.Range(0, 5).Select(j => i * 5 + j).ToArray());
                lines.Add(Enumerable.Range(0, 5).Select(j => j * 5 + i).ToArray());
            }
            lines.Add(Enumerable.Range(0, 5).Select(j => j * 6).ToArray());
            lines.Add(Enumerable.Range(0, 5).Select(j => j * 4 + 4).ToArray());
            // Stops once a result appears, which here can only be a CPU win, or after 80 draws.
            for (int draw = 0; draw < 80 && Result == null; draw++)
            {
                play.Run("wait 3");
                var drawn = Drawn();
                var cells = Cells();
                foreach (var c in cells.Where(c => c.isEnabled && drawn.Contains(Number(c))))
                    play.Run("click Ball" + Number(c));
                // A click may land just as a CPU wins; then there is nothing left to claim.
                if (Result != null) break;
                // A line is full when each of its cells is disabled, meaning locked after a drawn
                // mark or the free centre.
                if (lines.Any(l => l.All(i => !cells[i].isEnabled)))
                {
                    play.Run("click BingoButton");
                    return true;
                }
            }
            return false;
        }

        [Fact]
        public void BingoOnAFullLinePaysTwiceTheStakeWithPoints()
        {
            using (var play = Bingo())
            {
                // Rounds the player does not win are waited out for 3.5 s, so the next Start finds
                // a reset table.
                for (int round = 0; round < 30; round++) // the player beats the four CPUs about half the time
                {
                    play.Run("click StartButton");
                    float before = Balance;
                    int points = Gracz.Instance.Points;
                    if (PlayToClaim(play))
                    {
                        Assert.Equal("You win", Result);
                        // The win pays WithLuck(2 × 500) and adds WithLuck(2 × 62) points,
                        // truncated to an int.
                        Assert.Equal(before + WithLuck(2 * Stake), Balance);
                        Assert.Equal(points + (int)WithLuck(2 * 62), Gracz.Instance.Points);
                        // A second BINGO click in the same round must not pay again.
                        play.Run("click BingoButton"); // a repeated claim is not paid again
                        Assert.Equal(before + WithLuck(2 * Stake), Balance);
                        // After 3.5 s the result is hidden and Start is offered again.
                        play.Run("wait 3.5");
                        Assert.Null(Result);
                        Assert.True(Active("StartButton"));
                        return;
                    }
                    play.Run("wait 3.5");
                }
                Assert.Fail("the CPUs won thirty rounds in a row");
            }
        }

        [Fact]
        public void BingoWithoutALineEndsTheRoundLost()
        {
            using (var play = Bingo())
            {
                play.Run("click StartButton", "wait 3");
                float before = Balance;
                // Picks a cell whose number has not been drawn, so the claim that follows has no
                // full line.
                var marked = Cells().First(c => c.isEnabled && !Drawn().Contains(Number(c)));
                play.Run("click Ball" + Number(marked), "click BingoButton");
                Assert.Equal("You lose", Result);
                // The stake was taken at Start, so a lost claim leaves the balance unchanged.
                Assert.Equal(before, Balance);
                play.Run("wait 6");
                // Six more seconds pass, yet the bar still holds one number, so the draw stopped
                // when the round ended.
                Assert.Single(Drawn()); // the draw stopped with the round
            }
        }

        [Fact]
        public void ACpuPlayerWinsWhenThePlayerDoesNotClaim()
        {
            using (var play = Bingo())
            {
                play.Run("click StartButton");
                float before = Balance;
                // Reads the private cpus array; get reads any public property of a CPU by name.
                var cpus = ((Array)typeof(BingoGameController).GetField("cpus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game)).Cast<object>();
                Func<object, string, object> get = (cpu, name) => cpu.GetType().GetProperty(name).GetValue(cpu);
                bool line = false;
                for (int i = 0; i < 150 && Result == null; i++)
                {
                    // Each CPU marks every drawn number once, and a full line wins at its next check.
                    Assert.False(line, "a CPU's full line did not win");
                    play.Run("wait 3");
                    var drawn = Drawn().Select(int.Parse).OrderBy(n => n);
                    foreach (var cpu in cpus)
                    {
                        var marks = (BitArray)get(cpu, "CardNumbersBitField");
                        // Each CPU's bit n - 1 is set exactly for the numbers on the bar, no more
                        // and no fewer.
                        Assert.Equal(drawn, Enumerable.Range(1, 75).Where(n => marks[n - 1]));
                        // Passing the marks as both drawn and marked asks whether the CPU already
                        // has a line; if it does and still no result appears after the next wait,
                        // the assertion at the top of the loop fails.
                        line |= Result == null && (bool)Call("checkPaths", get(cpu, "CardNumbers"), marks, marks);
                    }
                }
                // The result names the winning CPU, one of four, and the player's balance stays
                // where Start left it.
                Assert.Matches("^You lose CPU[1-4] wins$", Result);
                Assert.Equal(before, Balance);
                play.Run("wait 3.5");
                Assert.True(Active("StartButton"));
                Assert.False(Active("BingoButton"));
            }
        }

        [Fact]
        public void NewGameAfterTheResultThenHomeToTheMenu()
        {
            using (var play = Bingo())
            {
                // An early claim ends the round, and after 3.5 s the result container is hidden.
                play.Run("click StartButton", "wait 5", "click BingoButton", "wait 3.5");
                Assert.False(Active("ResultContainer"));
                var oldCells = Cells();
                play.Run("click StartButton");
                // Unity's == reports destroyed objects as null, so this checks that the old card's
                // cells were destroyed when the new card was dealt.
                Assert.All(oldCells, c => Assert.True(c == null));
                Assert.Equal(25, Cells().Count);

                play.Run("click HomeButton");
                play.WaitFor("NewMenu");
            }
        }

        // ---- the rules the jobs rest on

        static object Call(string method, params object[] args)
        {
            // Invokes a private instance method on the controller currently in the scene.
            var m = typeof(BingoGameController).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
            return m.Invoke(Game, args);
        }

        [Fact]
        public void CardsHoldDistinctNumbersInTheirRowRangesAndTheDrawIsAPermutation()
        {
            using (var play = Bingo())
            {
                // 200 cards and draws from one generator test the ranges over many random
                // outcomes.
                var gen = new RandomGenerator();
                for (int k = 0; k < 200; k++)
                {
                    var card = (int[,])Call("generateCardNumbers", gen);
                    // The centre holds 0, and row r holds distinct numbers from r × 15 + 1 to r ×
                    // 15 + 15, so row 1 lies in 16 to 30.
                    Assert.Equal(0, card[2, 2]);
                    for (int r = 0; r < 5; r++)
                    {
                        var row = Enumerable.Range(0, 5).Where(c => r != 2 || c != 2).Select(c => card[r, c]).ToList();
                        Assert.Equal(row.Count, row.Distinct().Count());
                        Assert.All(row, v => Assert.InRange(v, r * 15 + 1, r * 15 + 15));
                    }
                    var draw = (int[])Call("generateGameNumbers", gen);
                    // The draw sorts to exactly 1..75, so every number appears once.
                    Assert.Equal(Enumerable.Range(1, 75), draw.OrderBy(v => v));
                }
            }
        }

        [Fact]
        public void CheckPathsAcceptsOnlyAFullLineOfDrawnMarks()
        {
            using (var play = Bingo())
            {
                // Row r gets r × 15 + c + 1, so row 0 is 1 to 5 and the column through the centre
                // is 3, 18, 48, 63 with 0 in the centre.
                var card = new int[5, 5];
                for (int r = 0; r < 5; r++)
                    for (int c = 0; c < 5; c++) card[r, c] = r * 15 + c + 1;
                card[2, 2] = 0;
                Func<int[], int[], bool> check = (drawn, marked) =>
                {
                    // Bit n - 1 stands for number n, in both the drawn and the marked set.
                    var d = new BitArray(75);
                    var m = new BitArray(75);
                    foreach (var n in drawn) d.Set(n - 1, true);
                    foreach (var n in marked) m.Set(n - 1, true);
                    return (bool)Call("checkPaths", card, d, m);
                };
                var all = Enumerable.Range(1, 75).ToArray();
                Assert.True(check(all, new[] { 1, 2, 3, 4, 5 }));         // a row
                Assert.True(check(all, new[] { 3, 18, 48, 63 }));         // a column, through the centre
                Assert.True(check(all, new[] { 1, 17, 49, 65 }));         // a diagonal
                Assert.True(check(all, new[] { 5, 19, 47, 61 }));         // the other diagonal
                Assert.True(check(all, new[] { 31, 32, 34, 35 }));        // the centre row
                Assert.False(check(all, new[] { 1, 2, 3, 4 }));           // one short
                Assert.False(check(all, new[] { 1, 2, 3, 4, 20 }));       // scattered
                // The row is marked but 5 was never drawn, so it does not count.
                Assert.False(check(new[] { 1, 2, 3, 4 }, new[] { 1, 2, 3, 4, 5 }));      // 5 not drawn
                // A full drawn row still fails when 75 is marked but was not drawn.
                Assert.False(check(new[] { 1, 2, 3, 4, 5 }, new[] { 1, 2, 3, 4, 5, 75 })); // a stray mark
            }
        }
    }
}
