// Issue 9: the menu bonuses (wheel of fortune, safe, treasure chest, drink bar / lucky time), played
// by holding (3D) or gazing (VR) on their objects in NewMenu; not-ready bonuses reset for diamonds.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Issue9BonusTests
    {
        /// <summary>
        /// Shortcut to the shared Gracz.Instance, whose bonus dates, balance, points and diamonds
        /// the tests read and write directly, so state carries from step to step within one test.
        /// </summary>
        static Gracz G { get { return Gracz.Instance; } }

        /// <summary>
        /// Each test starts here: a fresh Play in a new temporary save folder, signed in as a guest
        /// and left half a second in NewMenu before the test touches its objects.
        /// </summary>
        static Play Menu()
        {
            var play = new Play();
            play.GuestToMenu();
            play.Run("wait 0.5");
            return play;
        }

        /// <summary>The bonus timers run on the wall clock: sets them as a later (or earlier) visit finds them.</summary>
        static void Timers(Play play, double minutesLeft)
        {
            // All three bonus dates get the same moment; the 1.1 s wait then runs frames past the
            // change, so ready flags and countdown labels checked later follow the new dates.
            G.dateFortuneBonus = G.dateSafeBonus = G.dateChestBonus = DateTime.UtcNow.AddMinutes(minutesLeft);
            play.Run("wait 1.1");
        }

        /// <summary>
        /// A tenth of a minute in the past, so all three bonuses count as due when the test plays
        /// them.
        /// </summary>
        static void TimersEnd(Play play) { Timers(play, -0.1); }

        /// <summary>Holds on the object (3D) until its bar fills, lets go, then runs the rest.</summary>
        static string Hold(Play play, string name, params string[] then)
        {
            // Press, wait and release run as one batch whose printout is dropped; only what the
            // follow-up commands print is returned.
            play.Run("press " + name, "wait 1.3", "release " + name);
            return play.Run(then);
        }

        /// <summary>
        /// Positive while a timer still runs, negative once it has passed; a just-restarted
        /// 15-minute timer reads a little under 15 because wall time has elapsed.
        /// </summary>
        static double MinutesLeft(DateTime date) { return (date - DateTime.UtcNow).TotalMinutes; }

        /// <summary>
        /// Shared body of the safe and chest tests: box is the object to hold, timer reads that
        /// bonus's date, minutes its expected restart length, and payAfter the wait after the show
        /// by which the payout must have landed.
        /// </summary>
        static void OpensAndPays(string box, Func<DateTime> timer, int minutes, float payAfter)
        {
            using (var play = Menu())
            {
                TimersEnd(play);
                float balance = G.Balance;
                int points = G.Points;
                // payAfter is formatted with the invariant culture so the wait command always gets
                // a dot as decimal separator.
                string shown = Hold(play, box, "wait 1.3", "show", "wait " + payAfter.ToString(CultureInfo.InvariantCulture));
                // Level 1: 500..1000 x 0.1 is raised to the 100 minimum.
                Assert.Contains("You win 100", shown);
                Assert.Equal(balance + 100, G.Balance);
                // Points rise by a tenth of the win: 100 gives 10.
                Assert.Equal(points + 10, G.Points);
                // The 0.1-minute window allows for wall time spent since the payout; for the safe
                // the date must be 29.9 to 30 minutes ahead.
                Assert.InRange(MinutesLeft(timer()), minutes - 0.1, minutes);
                play.Run("wait 1.1");
                // Only "Safe" and "TreasureChest" are passed in, so anything but "Safe" checks the
                // chest's flag.
                Assert.False(box == "Safe" ? G.bonusSafeReady : G.bonusChestReady);
            }
        }

        [Fact]
        public void WheelSpinPaysTheSectorItStopsOnAndRestartsItsTimer()
        {
            using (var play = Menu())
            {
                TimersEnd(play);
                float balance = G.Balance;
                int points = G.Points;
                // 5.2 s after release is given for the wheel to stop and print its result.
                string shown = Hold(play, "WheelOfFortune", "wait 5.2", "show");
                // The win is read from the printed WheelWinLabel line: "bankrut" means nothing
                // paid, otherwise it parses as a number.
                string won = Regex.Match(shown, "label WheelWinLabel: (.*)").Groups[1].Value;
                float paid = won == "bankrut" ? 0 : float.Parse(won, NumberStyles.Number, CultureInfo.InvariantCulture);
                Assert.Equal(balance + paid, G.Balance);
                // Points are a tenth of the payout, rounded: bankrut gives 0, 500 gives 50.
                Assert.Equal(points + Mathf.RoundToInt(paid * 0.1f), G.Points);
                Assert.InRange(MinutesLeft(G.dateFortuneBonus), 14.9, 15);
                shown = play.Run("wait 1.1", "show");
                Assert.False(G.bonusFortuneReady);
                // Another 1.1 s on, the label reads between 00:14:50 and 00:14:59 left, and the
                // show output must carry that same text.
                Assert.StartsWith("00:14:5", G.BonusWheelLabel);
                Assert.Contains(": " + G.BonusWheelLabel, shown);
            }
        }

        [Fact]
        public void WheelPaysBySectorAndNothingOnBankrupt()
        {
            using (var play = Menu())
            {
                // The component is driven directly: its KoloKurwa rotation is set and animfinish
                // is sent, as if a spin had stopped at that angle.
                var wheel = UnityEngine.Object.FindObjectOfType<MenuInteractiveItem_WheelOfFortune>();
                // Sectors of 15 degrees centred on 0, 15, 30, ...: 0 and 358 are sector 0 (0), 15 is 100, 31 is 500.
                foreach (var stop in new[] { new[] { 0f, 0f }, new[] { 358f, 0f }, new[] { 15f, 100f }, new[] { 31f, 500f } })
                {
                    // Reset to now before each stop, so the 15-minute check below can only pass if
                    // this stop's payout restarted the timer.
                    G.dateFortuneBonus = DateTime.UtcNow;
                    float balance = G.Balance;
                    wheel.KoloKurwa.transform.localRotation = Quaternion.Euler(0, 0, stop[0]);
                    wheel.SendMessage("animfinish");
                    Assert.Equal(balance + stop[1], G.Balance);
                    Assert.InRange(MinutesLeft(G.dateFortuneBonus), 14.9, 15);
                    // Zero shows "bankrut"; other amounts show as float.ToString, so 100f reads
                    // "100".
                    Assert.Equal(stop[1] == 0 ? "bankrut" : stop[1].ToString(), wheel.WinLabel.text);
                }
            }
        }

        [Fact]
        public void WheelCannotBeRestartedWhileItTurns()
        {
            using (var play = Menu())
            {
                TimersEnd(play);
                // A first spin runs to its end before the timers are made due again, so the second
                // spin starts from rest.
                Hold(play, "WheelOfFortune", "wait 7");
                TimersEnd(play);
                // Taken before the second spin, so only its payout is counted.
                float balance = G.Balance;
                // The second spin: a new hold 2 s into it must not start the wheel again.
                Hold(play, "WheelOfFortune", "wait 1");
                // The 1 s wait, this hold's 1.3 s and the 2.8 s wait add to 5.1 s after the second
                // spin's release.
                string shown = Hold(play, "WheelOfFortune", "wait 2.8", "show");
                Assert.InRange(MinutesLeft(G.dateFortuneBonus), 14.9, 15);
                string won = Regex.Match(shown, "label WheelWinLabel: (.*)").Groups[1].Value;
                // Balance grew by exactly the one printed win, so the extra hold paid nothing
                // more.
                Assert.Equal(balance + (won == "bankrut" ? 0 : float.Parse(won, NumberStyles.Number, CultureInfo.InvariantCulture)), G.Balance);
            }
        }

        [Fact]
        public void SafeOpensPaysAndRestartsItsThirtyMinutes()
        {
            // The safe restarts for 30 minutes and gets 4.3 s after the show to pay.
            OpensAndPays("Safe", () => G.dateSafeBonus, 30, 4.3f);
        }

        [Fact]
        public void ChestOpensPaysAndRestartsItsHour()
        {
            // The chest restarts for 60 minutes and gets 3.3 s after the show to pay.
            OpensAndPays("TreasureChest", () => G.dateChestBonus, 60, 3.3f);
        }

        [Fact]
        public void EveryOlderSafeIsReadyAgainAfterOneOfThemPays()
        {
            using (var play = Menu())
            {
                // Two instances of the older safe component on the shared safe labels.
                MenuPublicObjects.Instance.SafeTitle = new GameObject("SafeTitle").AddComponent<UILabel>();
                MenuPublicObjects.Instance.SafeCountdown = new GameObject("SafeCountdown").AddComponent<UILabel>();
                // The shared safe date is made due before the two components are added, and the
                // 1.2 s wait below lets them update.
                G.dateSafeBonus = DateTime.UtcNow.AddMinutes(-0.1);
                var safes = new MenuBonusSafe[2];
                for (int i = 0; i < 2; i++)
                {
                    var g = new GameObject("OldSafe" + i);
                    // Each gets an Animation component and its safe field pointed at its own
                    // GameObject.
                    g.AddComponent<Animation>();
                    safes[i] = g.AddComponent<MenuBonusSafe>();
                    safes[i].safe = g;
                }
                play.Run("wait 1.2");
                float balance = G.Balance;
                // Only the first is held; the second shares the same date.
                Hold(play, "OldSafe0");
                // Its 30 minutes pass (the wall clock) before the countdowns restart.
                for (int i = 0; i < 300 && MinutesLeft(G.dateSafeBonus) < 29; i++) { System.Threading.Thread.Sleep(2); play.Run("wait 0.03"); }
                // Made due again, so after the 3 s wait both components must show available.
                G.dateSafeBonus = DateTime.UtcNow.AddMinutes(-0.1);
                play.Run("wait 3");
                // At least the 100 level-1 minimum seen in the safe test.
                Assert.True(G.Balance >= balance + 100);
                // Both instances, not only the one that paid.
                Assert.All(safes, s => Assert.True(s.bonusAvaible));
            }
        }

        [Fact]
        public void NotReadyBonusOffersATimerResetForDiamonds()
        {
            using (var play = Menu())
            {
                // Ten minutes left on every bonus, so none is ready.
                Timers(play, 10);
                Assert.False(G.bonusChestReady);
                Assert.Equal(1, G.Diamond); // a new guest's
                // Holding a not-ready bonus opens a dialog instead of playing it; its DialogPrice
                // of 1 is the reset's diamond cost.
                string shown = Hold(play, "TreasureChest", "wait 0.2", "show");
                Assert.Contains("label DialogTitle: Treasure Chest Bonus not available yet", shown);
                Assert.Contains("label DialogPrice: 1", shown);
                shown = play.Run("click DialogYesButton", "wait 1.1", "show");
                // Yes with enough diamonds closes the dialog, spends the one diamond and makes
                // only the chest ready.
                Assert.DoesNotContain("DialogTitle", shown);
                Assert.Equal(0, G.Diamond);
                Assert.True(G.bonusChestReady);
                Assert.False(G.bonusSafeReady);

                shown = Hold(play, "Safe", "wait 0.2", "show");
                Assert.Contains("label DialogTitle: Safe Bonus not available yet", shown);
                // With no diamonds left, Yes only reports the shortfall; No then closes the dialog
                // without spending or resetting.
                shown = play.Run("click DialogYesButton", "show");
                Assert.Contains("You need 1 more diamonds", shown);
                shown = play.Run("click DialogNoButton", "wait 1.1", "show");
                Assert.DoesNotContain("DialogTitle", shown);
                Assert.Equal(0, G.Diamond);
                Assert.False(G.bonusSafeReady);

                shown = Hold(play, "WheelOfFortune", "wait 0.2", "show");
                Assert.Contains("label DialogTitle: Wheel Of Fortune Bonus not available yet", shown);
                play.Run("click DialogNoButton");
                Assert.False(G.bonusFortuneReady);
            }
        }

        [Fact]
        public void NotReadyBonusInVRTellsByTheInfoDialog()
        {
            // Set for this test only and cleared in finally, so later tests start without it.
            Environment.SetEnvironmentVariable("GAME_DEVICE", "phone");
            try
            {
                using (var play = Menu())
                {
                    // With Is3Dmode off, bonuses are played by enter and exit on the object rather
                    // than press and release.
                    play.Run("click VRSwitchButton", "wait 0.3");
                    Assert.False(G.Is3Dmode);
                    Timers(play, 10);
                    play.Run("enter Safe", "wait 1.3", "exit Safe");
                    string shown = play.Run("wait 0.2", "show");
                    // In VR the not-ready notice appears as InfoLabel text and no dialog opens, so
                    // no reset is offered.
                    Assert.Contains("label InfoLabel: Safe Bonus not available yet", shown);
                    Assert.DoesNotContain("DialogTitle", shown);
                    // With one diamond held, LuckyDrink3 is refused with a count of 2 more, and
                    // nothing is spent.
                    play.Run("wait 4", "enter LuckyDrink3", "wait 1.3", "exit LuckyDrink3");
                    Assert.Contains("label InfoLabel: You need 2 more diamonds", play.Run("wait 0.2", "show"));
                    Assert.Equal(1, G.Diamond);
                }
            }
            finally { Environment.SetEnvironmentVariable("GAME_DEVICE", null); }
        }

        [Fact]
        public void LuckyDrinkSpendsDiamondsAndLaterWinsGetTheLuckyShare()
        {
            using (var play = Menu())
            {
                // LuckyDrink1 costs the guest's single diamond and gives a 5% share lasting 15
                // minutes.
                string shown = Hold(play, "LuckyDrink1", "wait 0.2", "show");
                Assert.Contains("You get 5% lucky bonus", shown);
                Assert.Equal(0, G.Diamond);
                Assert.Equal(5, G.LuckyCount);
                Assert.InRange(MinutesLeft(G.LuckyTime), 14.9, 15);

                // With no diamonds, LuckyDrink2 reports 2 more needed, and closing the dialog
                // leaves the share unchanged.
                shown = Hold(play, "LuckyDrink2", "wait 0.2", "show");
                Assert.Contains("You need 2 more diamonds", shown);
                play.Run("click DialogNoButton");
                Assert.Equal(5, G.LuckyCount);

                // A chest win of 100 credits 105; experience gets 5% too.
                play.Run("wait 4");
                TimersEnd(play);
                float balance = G.Balance;
                shown = Hold(play, "TreasureChest", "wait 1.3", "show", "wait 3.3");
                Assert.Contains("You win 105", shown);
                Assert.Equal(balance + 105, G.Balance);
                int points = G.Points;
                // Points are read after the chest paid, so only this direct call counts: 100 plus
                // 5% gives 105.
                G.AddExperience(100);
                Assert.Equal(points + 105, G.Points);

                // The lucky time ends (its 15 minutes run on the wall clock): the share is gone.
                G.LuckyTime = DateTime.UtcNow.AddSeconds(-1);
                play.Run("wait 1.1");
                // Once an update sees the past LuckyTime, the share drops to 0.
                Assert.Equal(0, G.LuckyCount);
            }
        }
    }
}
