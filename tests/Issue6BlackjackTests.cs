// Issue 6: blackjack. The player enters the BlackJack table and clicks its buttons; the shuffle is
// rigged (the randomizer's generator answers a given card order) so each hand is known.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Issue6BlackjackTests
    {
        /// <summary>A System.Random that answers the given draws first, then random ones.</summary>
        class Scripted : System.Random
        {
            public readonly Queue<double> Draws = new Queue<double>();
            protected override double Sample() { return Draws.Count > 0 ? Draws.Dequeue() : base.Sample(); }
        }

        static Play Enter()
        {
            var play = new Play();
            play.GuestToMenu();
            play.EnterGame("BlackJack");
            play.Run("wait 0.2");
            return play;
        }

        static Gracz Player { get { return Singleton<Gracz>.Instance; } }

        /// <summary>Next cards dealt, e.g. "10", "A", "K" (suits vary so no hand holds one card twice).</summary>
        static void Rig(params string[] cards)
        {
            const BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
            var game = UnityEngine.Object.FindObjectOfType<BlackjackGameController>();
            var randomizer = typeof(BlackjackGameController).GetField("cardRandomizer", f).GetValue(game);
            var gen = typeof(CardRandomizer).GetField("gen", f).GetValue(randomizer);
            var scripted = new Scripted();
            typeof(RandomGenerator).GetField("random", f).SetValue(gen, scripted);
            string ranks = "2 3 4 5 6 7 8 9 10 J Q K A";
            var order = new List<string>(ranks.Split(' '));
            for (int i = 0; i < cards.Length; i++)
            {
                scripted.Draws.Enqueue((i % 4 + 0.5) / 4);
                scripted.Draws.Enqueue((order.IndexOf(cards[i]) + 0.5) / 13);
            }
        }

        static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

        /// <summary>Bets 100 on spot 1 (one click up), deals the rigged cards and waits out the deal.</summary>
        static void Deal(Play play, params string[] cards)
        {
            play.Run("click BetUp1");
            Rig(cards);
            play.Run("click DealButton", "wait 4");
        }

        // Job 1: level-gated bets on one or more spots; the balance is checked at the deal.
        [Fact]
        public void BetsAreLevelGatedAndTheDealChecksTheBalance()
        {
            using (var play = Enter())
            {
                play.Run("click BetUp1", "click BetUp1");
                Assert.Equal("200", Label("Bet1"));
                play.Run("click BetUp1"); // 300 needs level 2: back to no bet
                Assert.Equal("0", Label("Bet1"));
                play.Run("click BetDown1"); // below 0: the highest bet level 1 allows
                Assert.Equal("200", Label("Bet1"));
                play.Run("click BetUp2");
                Assert.Equal("100", Label("Bet2"));

                Player.Balance = 250;
                Assert.DoesNotContain("NoFoundsText", play.Run("show"));
                var shown = play.Run("click DealButton", "wait 3", "show");
                Assert.Contains("label NoFoundsText", shown); // the top panel's no-funds dialog
                Assert.Equal(250f, Player.Balance);
                Assert.Null(GameObject.Find("ScoreDealer"));
                Assert.NotNull(GameObject.Find("BetUp1"));

                Player.Balance = 300;
                Rig("10", "5", "6", "7", "8", "9");
                play.Run("click DealButton", "wait 3");
                Assert.Equal(0f, Player.Balance);
                Assert.NotNull(GameObject.Find("ScoreDealer"));
                Assert.Null(GameObject.Find("BetUp1"));
            }
        }

        // Job 2: deal, hit, stand; the dealer stands on 17; a win pays twice the bet, with points.
        [Fact]
        public void DealHitAndStandWinsAgainstTheDealer()
        {
            using (var play = Enter())
            {
                int points = Player.Points;
                Deal(play, "10", "5", "7", "6", "9");
                Assert.Equal(9900f, Player.Balance);
                Assert.Equal("7", Label("ScoreDealer"));
                Assert.Equal("11", Label("Score1"));
                play.Run("click DealButton", "wait 1"); // now Hit
                Assert.Equal("20", Label("Score1"));
                play.Run("click StandButton", "wait 2");
                Assert.Equal("17", Label("ScoreDealer"));
                Assert.Equal(10100f, Player.Balance);
                Assert.Equal("200", Label("Win1"));
                Assert.True(Player.Points > points);
            }
        }

        // Job 2: a natural is paid 3:2 at once.
        [Fact]
        public void ANaturalIsPaidThreeToTwo()
        {
            using (var play = Enter())
            {
                Deal(play, "10", "A", "7", "K");
                Assert.Equal(10150f, Player.Balance);
                Assert.Equal("250", Label("Win1"));
            }
        }

        // Job 3: double takes a second stake and one card; the doubled hand is paid 2x its bet.
        [Fact]
        public void DoubleDrawsOneCardOnTwiceTheBet()
        {
            using (var play = Enter())
            {
                Deal(play, "10", "5", "7", "6", "9");
                play.Run("click DoubleButton", "wait 2.5");
                Assert.Equal("20", Label("Score1"));
                Assert.Equal(10200f, Player.Balance);
                Assert.Equal("400", Label("Win1"));
            }
        }

        // Job 3: a pair splits into two hands, each with its own stake, played one after the other.
        [Fact]
        public void SplitPlaysThePairAsTwoHands()
        {
            using (var play = Enter())
            {
                Deal(play, "10", "8", "8", "8");
                Rig("3", "10", "9");
                play.Run("click SplitButton", "wait 1");
                Assert.Equal(9800f, Player.Balance);
                Assert.Equal("11", Label("Score1"));
                Assert.Equal("18", Label("Score1Split"));
                play.Run("click DealButton", "wait 1"); // hit the first hand: 20
                Assert.Equal("20", Label("Score1"));
                play.Run("click StandButton", "wait 1", "click StandButton", "wait 3");
                Assert.Equal("18", Label("ScoreDealer"));
                Assert.Equal("200", Label("Win1"));
                Assert.Equal("100", Label("Win1Split")); // push
                Assert.Equal(10100f, Player.Balance);
            }
        }

        // Job 4: the dealer shows an ace; insurance taken against a dealer blackjack pays 2:1.
        [Fact]
        public void InsuranceTakenPaysWhenTheDealerHasBlackjack()
        {
            using (var play = Enter())
            {
                Deal(play, "K", "9", "A", "9");
                Assert.NotNull(GameObject.Find("InsuranceWindow1"));
                play.Run("click InsuranceYes1", "wait 3");
                Assert.Equal("21", Label("ScoreDealer"));
                Assert.Equal(10000f, Player.Balance);
            }
        }

        // Job 4: insurance refused; the dealer has no blackjack and the hand plays on.
        [Fact]
        public void InsuranceRefusedLetsTheHandPlayOn()
        {
            using (var play = Enter())
            {
                Deal(play, "6", "9", "A", "9");
                play.Run("click InsuranceNo1", "wait 2");
                Assert.Null(GameObject.Find("InsuranceWindow1"));
                Assert.Equal(9900f, Player.Balance);
                play.Run("click StandButton", "wait 3");
                Assert.Equal("17", Label("ScoreDealer")); // soft 17 stands
                Assert.Equal(10100f, Player.Balance);
            }
        }

        // Job 4: once the insurance prompt is answered, Double and Split keep their own rules.
        [Fact]
        public void AfterInsuranceDoubleAndSplitFollowTheirRules()
        {
            using (var play = Enter())
            {
                Deal(play, "6", "8", "A", "8");
                play.Run("click InsuranceNo1", "wait 2");
                Assert.True(Enabled("SplitButton"));
                Assert.True(Enabled("DoubleButton"));
                play.Run("click StandButton", "wait 5");
                Player.Balance = 150; // 50 left after the bet: insurance yes, double no
                Rig("6", "7", "A", "8");
                play.Run("click DealButton", "wait 3", "click InsuranceNo1", "wait 2");
                Assert.Equal(50f, Player.Balance);
                Assert.False(Enabled("SplitButton"));
                Assert.False(Enabled("DoubleButton"));
                Assert.True(Enabled("StandButton"));
            }
        }

        // Job 4: a spot that declined is not counted again when another's insurance leaves it
        // unable to insure; the round waits for the prompt still open and charges its insurance.
        [Fact]
        public void InsuranceWaitsForEveryOpenPrompt()
        {
            using (var play = Enter())
            {
                play.Run("click BetUp1", "click BetUp1", "click BetUp2", "click BetUp3");
                Player.Balance = 500; // 100 left after the bets: each spot can insure at first
                Rig("9", "10", "10", "10", "A", "7", "8", "9");
                play.Run("click DealButton", "wait 4", "click InsuranceNo1", "wait 0.5");
                play.Run("click InsuranceYes2", "wait 2"); // 50 left: spot 1 no longer could
                Assert.NotNull(GameObject.Find("InsuranceWindow3"));
                Assert.False(Enabled("StandButton"));
                play.Run("click InsuranceYes3", "wait 2");
                Assert.Equal(0f, Player.Balance);
                Assert.True(Enabled("StandButton"));
            }
        }

        static bool Enabled(string button) { return GameObject.Find(button).GetComponent<UIButton>().isEnabled; }

        // Jobs 2 and 3: a hit to 21, or a double, moves to a last spot holding a natural; that
        // spot is paid and the table resets or the dealer plays, with no player move left open.
        [Fact]
        public void ANaturalOnTheLastSpotLeavesNoMoveAfterHitOrDouble()
        {
            using (var play = Enter())
            {
                play.Run("click BetUp2");
                Deal(play, "9", "10", "10", "7", "5", "A");
                Rig("6");
                play.Run("click DealButton", "wait 2"); // hit: 21, then spot 2's natural
                Assert.Equal(10250f, Player.Balance);
                Assert.Equal("100", Label("Bet1"));
                Assert.False(Enabled("StandButton"));
                Assert.False(Enabled("DoubleButton"));

                Rig("9", "10", "10", "7", "5", "A", "3", "K");
                play.Run("click DealButton", "wait 4", "click DoubleButton", "wait 1");
                Assert.Equal("18", Label("Score1"));
                Assert.False(Enabled("StandButton"));
                Assert.False(Enabled("DealButton"));
                Assert.False(Enabled("DoubleButton"));
                play.Run("wait 5");
                Assert.Equal(10600f, Player.Balance); // the doubled 18 wins 400 on the dealer's 26
            }
        }

        // Job 5: after a round the table resets with the same bet; the home button goes to the menu.
        [Fact]
        public void NewRoundThenHome()
        {
            using (var play = Enter())
            {
                Deal(play, "10", "9", "7", "9");
                play.Run("click StandButton", "wait 5");
                Assert.Equal(10100f, Player.Balance);
                Assert.Null(GameObject.Find("ScoreDealer"));
                Assert.Equal("100", Label("Bet1"));
                Rig("10", "9", "8", "9");
                play.Run("click DealButton", "wait 3");
                Assert.Equal(10000f, Player.Balance);
                Assert.Equal("18", Label("Score1"));
                var shown = play.Run("click HomeButton", "wait 1", "show");
                Assert.Contains("scene: NewMenu", shown);
                Assert.DoesNotContain("Exception", shown);
            }
        }

        // Scoring: an ace counts 11 only where the hand stays at 21 or under (A+A+10 is 12).
        [Fact]
        public void AcesCountElevenOnlyWhereTheHandStaysUnder22()
        {
            using (var play = Enter())
            {
                Deal(play, "10", "A", "7", "A", "10", "9");
                Assert.Equal("12", Label("Score1"));
                play.Run("click DealButton", "wait 1");
                Assert.Equal("12", Label("Score1"));
                play.Run("click DealButton", "wait 1");
                Assert.Equal("21", Label("Score1"));
                Assert.Equal("200", Label("Win1"));
            }
        }

        // Dealer: draws while under 17 and busts; the standing hand wins.
        [Fact]
        public void DealerDrawsUnder17AndABustPaysTheHand()
        {
            using (var play = Enter())
            {
                Deal(play, "10", "10", "6", "2", "9");
                play.Run("click StandButton", "wait 3");
                Assert.Equal("25", Label("ScoreDealer"));
                Assert.Equal("200", Label("Win1"));
                Assert.Equal(10100f, Player.Balance);
            }
        }

        // Payouts: a push returns the stake; a bust loses it.
        [Fact]
        public void PushReturnsTheStakeAndABustLosesIt()
        {
            using (var play = Enter())
            {
                play.Run("click BetUp2");
                Deal(play, "10", "10", "10", "8", "8", "6", "J");
                Assert.Equal("18", Label("Score1"));
                Assert.Equal("16", Label("Score2"));
                play.Run("click StandButton", "wait 1", "click DealButton", "wait 3");
                Assert.Equal("0", Label("Win2"));
                Assert.Equal("100", Label("Win1"));
                Assert.Equal(9900f, Player.Balance);
            }
        }
    }
}
