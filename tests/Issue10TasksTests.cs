// Issue 10: daily tasks and achievements. The jobs are played from the start (guest sign-in, the
// top panel's daily tasks button, poker games, the pause menu); a saved game is written or edited
// between starts where a job needs a state that takes long to play (an earlier day, minutes played).
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Issue10TasksTests
    {
        /// <summary>
        /// Achievement ID that the tests expect to be reported and completed after a single poker
        /// game. It is only ever compared against.
        /// </summary>
        const string PokerFirstPlay = "CgkI8Jq8md8EEAIQAw";
        /// <summary>
        /// Achievement ID that must stay unreported at nine minutes of poker and complete once the
        /// poker time total reaches ten.
        /// </summary>
        const string PokerTenMinutes = "CgkI8Jq8md8EEAIQIw";

        /// <summary>
        /// Evaluated through the singleton on every access rather than cached. A test that starts
        /// twice therefore reads whichever manager instance is current.
        /// </summary>
        static RuntimeVariables Counters { get { return AchievementsManager.Instance.GameVariables; } }
        /// <summary>
        /// True once any progress for the ID has reached the social reporting record. Tests that
        /// check reports call Social.ResetForTest first, so reports from earlier runs do not count.
        /// </summary>
        static bool Reported(string id) { return Social.ReportedProgress.ContainsKey(id); }
        /// <summary>
        /// Single throws unless exactly one listed achievement carries the ID. A mistyped or
        /// duplicated ID therefore fails the test instead of quietly reading false.
        /// </summary>
        static bool Completed(string id) { return AchievementsManager.Instance.AchievementsList.Single(a => a.AchievementID == id).isCompleted; }

        /// <summary>Starts (in folder, else a new one), signs in as a guest and waits for the saved game to be set up.</summary>
        static Play Start(string folder = null)
        {
            var play = new Play(folder);
            play.GuestToMenu();
            // The three seconds give the saved game's setup time to finish. The assertion then
            // fails the test if setup is still running, so later counter reads never see a
            // half-loaded state.
            play.Run("wait 3");
            Assert.False(AchievementsManager.Instance.isSetupInProgress);
            return play;
        }

        /// <summary>Writes a saved game holding only the given counters (and claimed flags) for the next start.</summary>
        static string Save(string folder, DateTime day, object counters, bool[] claimed = null)
        {
            // Without a folder, a fresh folder is named with a GUID in N format (32 hex digits).
            // Each call without a folder gets its own save.
            folder = folder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Counters come from the properties of an anonymous object, so the save names only the
            // fields a test needs. CurrentDay is added afterwards and overwrites any property of
            // that name.
            var vars = JObject.FromObject(counters);
            vars["CurrentDay"] = day;
            var save = new JObject { ["GameVariables"] = vars };
            // Claimed flags go under PlayerData only when given. The day test passes a nine-entry
            // array, matching the nine task titles the panel lists.
            if (claimed != null) save["PlayerData"] = new JObject { ["CompletedDailyTasks"] = JArray.FromObject(claimed) };
            // The file is written under the game's save name before Start, so the next start in
            // that folder loads it. Writing again replaces it, which lets one folder be re-saved
            // with a different day.
            File.WriteAllText(Path.Combine(folder, GameData.SAVE_FILE_NAME), save.ToString());
            return folder;
        }

        static void PlayPokerGames(Play play, int games)
        {
            // One game is deal, wait 2, deal again, wait 7. Five calls give the 5/5 games the
            // daily task checks.
            for (int i = 0; i < games; i++) play.Run("click DealButton", "wait 2", "click DealButton", "wait 7");
        }

        [Fact]
        public void DailyTasksFollowPlayAndAFinishedOneIsClaimedOnce()
        {
            using (var play = Start())
            {
                // Poker is entered first so the games played below count toward the panel opened
                // here.
                play.EnterGame("Poker");
                var shown = play.Run("click DailyTasksButton", "show");
                // Counts output lines beginning with the Title label prefix, one per daily task:
                // nine in all.
                Assert.Equal(9, shown.Split('\n').Count(l => l.StartsWith("label Title: ")));
                Assert.Contains("label SubTitle: Completed: 0/5 games", shown);
                // Before any play, no claim button matches DailyTask followed by a digit.
                Assert.DoesNotMatch(@"button DailyTask\d", shown);

                PlayPokerGames(play, 5);
                shown = play.Run("show");
                Assert.Contains("label SubTitle: Completed: 5/5 games", shown);
                Assert.Contains("button DailyTask5", shown);

                // The balance is captured after the games, so the 500 reward is checked as a
                // difference whatever the hands won or lost.
                float balance = Gracz.Instance.Balance;
                // The short wait lets the claim land before the panel is shown again. Task 5 then
                // pays 500, is flagged claimed, logs an analytics line and loses its button.
                shown = play.Run("click DailyTask5", "wait 0.1", "show");
                Assert.Equal(balance + 500, Gracz.Instance.Balance);
                Assert.True(Gracz.Instance.CompletedDailyTasks[5]);
                Assert.Contains("[Analytics] DailyTaskClaimed: Task: 5", shown);
                Assert.DoesNotContain("button DailyTask5", shown);

                // Claimed already, and a task not finished: neither pays.
                play.Run("click DailyTask5", "click DailyTask4", "wait 0.1");
                // Still only +500: the repeat click on task 5 and the click on unfinished task 4
                // paid nothing, and task 4 stays unclaimed.
                Assert.Equal(balance + 500, Gracz.Instance.Balance);
                Assert.False(Gracz.Instance.CompletedDailyTasks[4]);
            }
        }

        [Fact]
        public void AFinishedTaskShowsTheCircleOnTheDailyTasksButtonUntilThePanelOpens()
        {
            using (var play = Start())
            {
                // A new guest's chest is not ready: its one diamond resets the timer, then the chest opens.
                play.Run("press TreasureChest", "wait 1.3", "release TreasureChest", "wait 0.2", "click DialogYesButton", "wait 1.1");
                // After the diamond reset alone, no task is finished, so the button has no circle.
                Assert.DoesNotContain("DailyTasksCircle", play.Run("show"));
                // The second hold opens the chest. The five-second wait ends with the chest task
                // finished and a "!" circle on the button.
                play.Run("press TreasureChest", "wait 1.3", "release TreasureChest", "wait 5");
                Assert.Contains("label DailyTasksCircleLabel: !", play.Run("show"));
                // Opening the panel removes the circle.
                Assert.DoesNotContain("DailyTasksCircle", play.Run("click DailyTasksButton", "show"));
            }
        }

        [Fact]
        public void ALaterDayResetsTheDaysCountersAndClaimsButTheSameDayKeepsThem()
        {
            // Five games and twenty spins both today and in total. Task 5 is marked claimed in the
            // save.
            var counters = new { PokerGamesTotal = 5, PokerGamesCurrentDay = 5, SpinsTotal = 20, SpinsCurrentDay = 20 };
            var claimed = new bool[9];
            claimed[5] = true;
            // Dated today, so the first start must keep both the day's counters and the claim.
            string folder = Save(null, DateTime.Today, counters, claimed);
            using (var play = Start(folder))
            {
                var shown = play.Run("click DailyTasksButton", "show");
                Assert.Contains("label SubTitle: Completed: 5/5 games", shown);
                // Task 3 offers a claim from the saved counters. Task 5's button is hidden because
                // the save flags it as already claimed.
                Assert.Contains("button DailyTask3", shown);
                Assert.DoesNotContain("button DailyTask5", shown);
                Assert.True(Gracz.Instance.CompletedDailyTasks[5]);
            }

            // Same folder and counters, dated yesterday, so the day is the only difference between
            // the two starts.
            Save(folder, DateTime.Today.AddDays(-1), counters, claimed);
            using (var play = Start(folder))
            {
                var shown = play.Run("click DailyTasksButton", "show");
                // The day counters drop to 0 and every claim flag clears. CurrentDay moves to
                // today, while the totals keep 5 and 20.
                Assert.Contains("label SubTitle: Completed: 0/5 games", shown);
                Assert.Contains("label SubTitle: Completed: 0/20 spins", shown);
                Assert.All(Gracz.Instance.CompletedDailyTasks, c => Assert.False(c));
                Assert.Equal(DateTime.Today, Counters.CurrentDay);
                Assert.Equal(5, Counters.PokerGamesTotal);
                Assert.Equal(20, Counters.SpinsTotal);
            }
        }

        [Fact]
        public void PlayCompletesAnAchievementOnceAndTheCompletionSurvivesARestart()
        {
            // Clears reported progress so only this test's reports are seen.
            Social.ResetForTest();
            string folder;
            using (var play = Start())
            {
                // Kept so the second start reads the same saved game.
                folder = play.DataFolder;
                Assert.False(Completed(PokerFirstPlay));
                play.EnterGame("Poker");
                PlayPokerGames(play, 1);
                Assert.Equal(1, Counters.PokerGamesTotal);
                Assert.True(Completed(PokerFirstPlay));
                // Completion reports progress as 100.
                Assert.Equal(100.0, Social.ReportedProgress[PokerFirstPlay]);
                // Quitting before the using block ends lets the completed state reach the save the
                // second start loads.
                play.Run("quit");
            }

            // Reset again, so any report from the second run would show up as new.
            Social.ResetForTest();
            using (var play = Start(folder))
            {
                Assert.True(Completed(PokerFirstPlay));
                play.EnterGame("Poker");
                PlayPokerGames(play, 1);
                Assert.Equal(2, Counters.PokerGamesTotal);
                // The total still grows to 2, but the achievement loaded as completed is not
                // reported again.
                Assert.False(Reported(PokerFirstPlay));
            }
        }

        [Fact]
        public void EachAchievementKindIsReachedAtItsGoalAndNotBefore()
        {
            Social.ResetForTest();
            using (var play = Start())
            {
                var g = Gracz.Instance;
                // step runs an action, then requires the ID to be reported and completed. When a
                // second ID is given, it must still be unreported.
                Action<string, Action, string> step = (id, act, other) =>
                {
                    act();
                    Assert.True(Reported(id) && Completed(id), id);
                    if (other != null) Assert.False(Reported(other), other);
                };
                // before runs an action that stops short of the goal and requires the ID to be
                // still unreported.
                Action<string, Action> before = (id, act) => { act(); Assert.False(Reported(id), id); };

                // Bets must match exactly (1000 reports neither 200 nor 10000).
                before("CgkI8Jq8md8EEAIQCQ", () => { g.CurrentBet = 999; g.BetPlayed(); });
                // A bet of 1000 reports this ID but not the other one checked.
                step("CgkI8Jq8md8EEAIQCQ", () => { g.CurrentBet = 1000; g.BetPlayed(); }, "CgkI8Jq8md8EEAIQCA");
                // A single win of 1000; the total of 10000 is reached by small wins too.
                before("CgkI8Jq8md8EEAIQDw", () => g.CurrentWin = 999);
                step("CgkI8Jq8md8EEAIQDw", () => g.CurrentWin = 1000, "CgkI8Jq8md8EEAIQEA");
                // Sixteen wins of 500 (8000), plus the earlier 999 and 1000, bring the total-win
                // counter to 9999, one short.
                before("CgkI8Jq8md8EEAIQFQ", () => { for (int i = 0; i < 16; i++) g.CurrentWin = 500; });
                Assert.Equal(9999, Counters.WinnedBalanceTotal);
                // One more coin of winnings makes exactly 10000.
                step("CgkI8Jq8md8EEAIQFQ", () => g.CurrentWin = 1, "CgkI8Jq8md8EEAIQFg");
                // Diamonds count gains only: 1 -> 10 -> 5 -> 6 gains 10.
                before("CgkI8Jq8md8EEAIQGw", () => { g.Diamond = 10; g.Diamond = 5; });
                // From 1: going to 10 gains 9, dropping to 5 gains nothing, and 5 to 6 gains 1, so
                // the gains reach 10 here.
                step("CgkI8Jq8md8EEAIQGw", () => g.Diamond = 6, "CgkI8Jq8md8EEAIQHA");
                // A poker hand reports its own rank only.
                step("CgkI8Jq8md8EEAIQNg", () => AchievementsManager.Instance.CheckPokerWinType(RanksChecker.FLUSH), "CgkI8Jq8md8EEAIQNQ");
                // A slot machine unlocked with diamonds, checked at the next level change.
                before("CgkI8Jq8md8EEAIQOw", () => g.AddUnlockedSlots(Settings.SCENE_EGIPT_SLOTS));
                // The unlock alone left the ID unreported. The Level setter's change is what
                // reports it.
                step("CgkI8Jq8md8EEAIQOw", () => g.Level++, "CgkI8Jq8md8EEAIQPA");
                // A one-shot: the first treasure chest, which is also the day's chest task.
                step("CgkI8Jq8md8EEAIQBg", () => g.CommitChestBonus(), null);
                // The single chest commit also counts toward the day's chest task, shown as 1/1.
                Assert.Contains("label SubTitle: Completed: 1/1 chest opened", play.Run("click DailyTasksButton", "show"));
            }
        }

        [Fact]
        public void ThePlayTimerCountsAMinuteForEachMinutePlayed()
        {
            Social.ResetForTest();
            // Both totals start at 9, so one more minute reaches ten.
            string folder = Save(null, DateTime.Today, new { PokerTimeTotal = 9, GameTimeTotal = 9 });
            using (var play = Start(folder))
            {
                play.EnterGame("Poker");
                // Fifty seconds is under a minute, so nothing is counted and no report is made.
                play.Run("wait 50");
                Assert.Equal(9, Counters.PokerTimeTotal);
                Assert.Equal(0, Counters.GameTimeCurrentDay);
                Assert.False(Reported(PokerTenMinutes));

                // Sixty-five seconds in all passes one minute. Poker time goes 9 to 10 in total
                // and 0 to 1 today, and game time today goes to 1.
                play.Run("wait 15");
                Assert.Equal(10, Counters.PokerTimeTotal);
                Assert.Equal(1, Counters.PokerTimeCurrentDay);
                Assert.Equal(1, Counters.GameTimeCurrentDay);
                // Ten minutes completes the achievement, and the daily panel shows 1/10 minutes.
                Assert.True(Completed(PokerTenMinutes));
                Assert.Contains("label SubTitle: Completed: 1/10 minutes", play.Run("click DailyTasksButton", "show"));
            }
        }
    }
}
