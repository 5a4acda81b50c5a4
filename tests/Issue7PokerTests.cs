// Issue 7: video poker (Poker scene). Each job is played from the start through the host's typed
// commands; the ranking rows are checked on RanksChecker, the code the payout rests on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Plays the Poker scene through the host's typed commands and checks hand rankings directly on
    /// RanksChecker, whose result the payout assertions are compared against.
    /// </summary>
    public class Issue7PokerTests
    {
        /// <summary>
        /// Builds one Card per suit and rank from the two enums, so a sprite name read off the
        /// table can be mapped back to its Card by ImageName, and a hand code can be turned into
        /// Cards in the theory.
        /// </summary>
        static readonly List<Card> AllCards = ((Card.Suits[])Enum.GetValues(typeof(Card.Suits)))
            .SelectMany(s => ((Card.Ranks[])Enum.GetValues(typeof(Card.Ranks))).Select(r => new Card(s, r))).ToList();

        /// <summary>
        /// Signs in as a guest, opens Poker from the menu and waits briefly so the scene's objects
        /// exist before any lookup.
        /// </summary>
        static Play ToPoker()
        {
            var play = new Play();
            play.GuestToMenu();
            play.EnterGame("Poker");
            play.Run("wait 0.1");
            return play;
        }

        /// <summary>
        /// Reads the sprite shown on Card1 to Card5; before any deal the tests expect "tyl" on
        /// every card.
        /// </summary>
        static string Face(int i) { return GameObject.Find("Card" + i).GetComponent<UISprite>().spriteName; }
        static string[] Faces() { return Enumerable.Range(1, 5).Select(Face).ToArray(); }
        /// <summary>
        /// Returns null when the object is not found, so a test can assert that a label such as
        /// ResultLabel is not showing.
        /// </summary>
        static string Text(string name) { var g = GameObject.Find(name); return g == null ? null : g.GetComponent<UILabel>().text; }
        static float Balance { get { return Gracz.Instance.Balance; } }

        [Fact]
        public void BetIsChosenWithinTheLevelAndShortBalanceOffersNoFunds()
        {
            using (var play = ToPoker())
            {
                // At level 1 only 100 and 200 are offered: stepping up from 200 wraps to 100, and
                // stepping down from 100 wraps to 200.
                Assert.Equal(1, Gracz.Instance.Level);
                Assert.Equal("100", Text("BetLabel"));
                play.Run("click BetUpButton");
                Assert.Equal("200", Text("BetLabel"));
                play.Run("click BetUpButton");   // 300 needs level 2: back to the first bet
                Assert.Equal("100", Text("BetLabel"));
                play.Run("click BetDownButton"); // below the first bet: the highest one allowed
                Assert.Equal("200", Text("BetLabel"));

                // 150 is below the 200 bet now chosen, so the deal opens the no-funds dialog,
                // charges nothing and leaves all five cards at "tyl".
                Gracz.Instance.Balance = 150;
                play.Run("click DealButton", "wait 2");
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<NoFoundsDialog>());
                Assert.Equal(150, Balance);
                Assert.All(Faces(), f => Assert.Equal("tyl", f));
            }
        }

        [Fact]
        public void RaisingTheHighestBetWrapsToTheFirstBet()
        {
            using (var play = ToPoker())
            {
                // At level 15, stepping down from the first bet lands on the highest bet, shown as
                // "500K", and one step up wraps back to 100, which is what the deal then charges.
                Gracz.Instance.Level = 15;
                play.Run("click BetDownButton");
                Assert.Equal("500K", Text("BetLabel"));
                play.Run("click BetUpButton");
                Assert.Equal("100", Text("BetLabel"));
                float before = Balance;
                play.Run("click DealButton", "wait 2");
                Assert.Equal(before - 100, Balance);
            }
        }

        [Fact]
        public void DealShowsFiveCardsAndTakesTheBet()
        {
            using (var play = ToPoker())
            {
                float before = Balance;
                var shown = play.Run("click DealButton", "wait 2", "show");
                Assert.Equal(before - 100, Balance);
                var faces = Faces();
                // Five distinct faces, each matching some Card's ImageName, so the deal produced
                // five real and different cards.
                Assert.Equal(5, faces.Distinct().Count());
                Assert.All(faces, f => Assert.Contains(AllCards, c => c.ImageName == f));
                Assert.Contains("label TapToHold5: TAP TO HOLD", shown);
            }
        }

        [Fact]
        public void HeldCardsStayTheOthersAreReplacedAndTheHandIsRankedAndPaid()
        {
            using (var play = ToPoker())
            {
                Assert.Equal(0, Gracz.Instance.LuckyCount);
                // Hands are random: play until one pays, checking every draw on the way.
                for (int round = 0; ; round++)
                {
                    // Caps the search so an unlucky run fails with a message instead of looping
                    // forever.
                    Assert.True(round < 60, "no paying hand in 60 rounds");
                    // Clicking Card1 and Card2 after the deal holds them for the draw.
                    play.Run("click DealButton", "wait 2", "click Card1", "click Card2");
                    var dealt = Faces();
                    float balance = Balance;
                    int points = Gracz.Instance.Points, level = Gracz.Instance.Level;
                    Assert.Contains("label Held: HELD", play.Run("show"));

                    play.Run("click DealButton", "wait 2");
                    var drawn = Faces();
                    // The two held cards keep their faces, and each of the other three shows a
                    // different card after the draw.
                    Assert.Equal(dealt.Take(2), drawn.Take(2));
                    for (int i = 2; i < 5; i++) Assert.NotEqual(dealt[i], drawn[i]);
                    string name = "";
                    // Maps the drawn faces back to Cards and ranks them: times is the pay
                    // multiplier and name the hand's name, for example 2 and "TWO PAIRS".
                    int times = new RanksChecker().Check(drawn.Select(f => AllCards.First(c => c.ImageName == f)).ToList(), ref name);
                    Assert.Equal(times > 0 ? name : "YOU LOSE", Text("ResultLabel"));
                    // The 100 bet was taken at the deal, so a loss leaves the balance as it was
                    // and a win adds times × 100.
                    Assert.Equal(balance + times * 100, Balance);
                    if (times > 0)
                    {
                        Assert.Equal((times * 100).KiloFormat(), Text("WinAmountLabel"));
                        // Points rise by 24 per multiple, checked only when the level did not
                        // change during the round.
                        if (Gracz.Instance.Level == level) Assert.Equal(points + times * 24, Gracz.Instance.Points);
                        // Exactly one PokerWinTypeAchiv has this multiplier; it is not complete
                        // until the result has been shown, then it reports 100 percent progress.
                        var achievement = AchievementsManager.Instance.AchievementsList.OfType<PokerWinTypeAchiv>().Single(a => a.PokerPoints == times);
                        Assert.False(achievement.isCompleted);
                        play.Run("wait 3");   // reported once the result has been shown
                        Assert.True(achievement.isCompleted);
                        Assert.Equal(100.0, Social.ReportedProgress[achievement.AchievementID]);
                        return;
                    }
                    // Lets the losing round clear before the next deal.
                    play.Run("wait 5");
                }
            }
        }

        [Fact]
        public void TappingAHeldCardDuringTheDrawIsIgnoredAndTheRoundEnds()
        {
            using (var play = ToPoker())
            {
                play.Run("click DealButton", "wait 2", "click Card1");
                var held = Face(1);
                // Card1 is clicked right after the draw starts; the click must not release the
                // hold, so the held face is unchanged.
                play.Run("click DealButton", "click Card1", "wait 2");
                Assert.Equal(held, Face(1));
                Assert.Contains("label Held: HELD", play.Run("show"));
                Assert.NotNull(Text("ResultLabel"));
                play.Run("wait 4");
                // Once the result has been shown, the Deal button is enabled again for the next
                // round.
                Assert.True(GameObject.Find("DealButton").GetComponent<UIButton>().isEnabled);
            }
        }

        [Fact]
        public void NothingHeldReplacesAllFiveAndHomeGoesBackToTheMenu()
        {
            using (var play = ToPoker())
            {
                play.Run("click DealButton", "wait 2");
                var dealt = Faces();
                // The wait covers the draw and the result display; afterwards the result label is
                // gone again.
                play.Run("click DealButton", "wait 7");   // nothing held: all five are replaced
                var drawn = Faces();
                Assert.All(Enumerable.Range(0, 5), i => Assert.NotEqual(dealt[i], drawn[i]));
                Assert.Null(Text("ResultLabel"));

                play.Run("wait 1", "click HomeButton");
                play.WaitFor("NewMenu");
                // Leaving for the menu must log no exception.
                Assert.DoesNotContain("Exception", string.Join("\n", play.Output));
            }
        }

        [Theory]
        [InlineData("SA SK SQ SJ ST", 250, "ROYAL FLUSH")]
        [InlineData("H9 HK HQ HJ HT", 50, "STRAIGHT FLUSH")]
        [InlineData("C7 D7 H7 S7 C2", 25, "FOUR OF A KIND")]
        [InlineData("C3 D3 H3 SK CK", 9, "FULL HOUSE")]
        [InlineData("D2 D9 DJ D4 DK", 6, "FLUSH")]
        [InlineData("C5 D6 H7 S8 C9", 4, "STRAIGHT")]
        [InlineData("CA DA H5 SA C9", 3, "THREE OF A KIND")]
        [InlineData("C4 D4 H9 S9 CK", 2, "TWO PAIRS")]
        [InlineData("CJ DJ H5 S9 C2", 1, "JACKS OR BETTER")]
        [InlineData("CT DT H5 S9 CA", 0, "")]
        [InlineData("C2 D5 H9 SJ CK", 0, "")]
        public void EachPayTableRowIsRankedAndLowHandsPayNothing(string hand, int times, string name)
        {
            // Each code is a suit initial followed by a rank character; the rank is matched by
            // indexing "23456789TJQKA" with the Ranks value, which assumes that enum runs from two
            // at 0 to ace at 12.
            var cards = hand.Split(' ').Select(c => AllCards.First(k =>
                k.Suit.ToString()[0] == c[0] && "23456789TJQKA"[(int)k.Rank] == c[1])).ToList();
            string win = "";
            Assert.Equal(times, new RanksChecker().Check(cards, ref win));
            Assert.Equal(name, win);
        }
    }
}
