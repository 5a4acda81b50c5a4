/*
 * Tests sign-in and the Parse user behind it, each run played from startup through a Play host.
 * Guest runs quit and restart in the kept data folder to check that the user and values written in
 * one run come back in the next. The key-driven sign-in is checked through the connection mode and
 * the user's fields. The cloud test drives ConnectionManager's commit, load and feedback calls and
 * waits briefly for each callback. The push test sends an alert and checks that the frame still
 * runs.
 */
using System;
using System.IO;
using Parse;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Issue3SignInTests
    {
        [Fact]
        public void GuestSignsUpOnParseAndReachesTheMenu()
        {
            using (var play = new Play())
            {
                play.GuestToMenu();
                var user = ParseUser.CurrentUser;
                // A guest is named with the guest_ prefix and starts with the first unlocked
                // slots.
                Assert.StartsWith("guest_", user.Username);
                Assert.Equal(Settings.FIRST_SLOTS_UNLOCKED, user.Get<string>("unlocked_slots"));
                // The new user's bonuses are dated from the server time, two days back: ready now.
                Assert.True(user.Get<DateTime>("bonus1") < DateTime.UtcNow.AddDays(-1));
            }
        }

        [Fact]
        public void AGuestComingBackLogsInAsTheSameUser()
        {
            string folder, id;
            using (var play = new Play())
            {
                play.GuestToMenu();
                id = ParseUser.CurrentUser.ObjectId;
                // Quitting before the folder is reused lets the second run log in as the same
                // guest.
                play.Run("quit");
                folder = play.DataFolder;
            }
            using (var play = new Play(folder))
            {
                play.GuestToMenu();
                Assert.Equal(id, ParseUser.CurrentUser.ObjectId);
            }
        }

        [Fact]
        public void FacebookSignsInTheLinkedParseUserAndReachesTheMenu()
        {
            using (var play = new Play())
            {
                // F1 takes the Facebook path; the user then has level 1 and linked authData.
                play.Run("key F1");
                play.WaitFor("NewMenu");
                Assert.Equal(ConnectionManager.Modes.Facebook, ConnectionManager.Instance.Mode);
                Assert.Equal(1, ParseUser.CurrentUser.Get<int>("level"));
                Assert.True(ParseUser.CurrentUser.ContainsKey("authData"));
            }
        }

        [Fact]
        public void ASecondStartShowsWhatTheFirstLeft()
        {
            string folder;
            using (var play = new Play())
            {
                play.GuestToMenu();
                Gracz.Instance.Balance = 4321;
                Gracz.Instance.Diamond = 7;
                Gracz.Instance.CompletedDailyTasks[2] = true;
                play.Run("quit");
                folder = play.DataFolder;
            }
            using (var play = new Play(folder))
            {
                play.GuestToMenu();
                Assert.Equal(4321f, Gracz.Instance.Balance);
                Assert.Equal(7f, Gracz.Instance.Diamond);
                Assert.True(Gracz.Instance.CompletedDailyTasks[2]);
            }
        }

        [Fact]
        public void CloudSaveWritesAndReadsTheParseUser()
        {
            using (var play = new Play())
            {
                play.GuestToMenu();
                bool committed = false;
                int thread = 0;
                // The callback records its thread so the test can check where it ran.
                ConnectionManager.Instance.CommitBonus1(() => { committed = true; thread = Environment.CurrentManagedThreadId; });
                play.Run("wait 0.2");
                Assert.True(committed);
                // The callback runs on the main thread, in a frame.
                Assert.Equal(Environment.CurrentManagedThreadId, thread);
                var bonus = ParseUser.CurrentUser.Get<DateTime>("bonus1");
                // The commit dates bonus1 about fifteen minutes ahead. The 14 to 15.1 range allows
                // for the time the test takes.
                Assert.InRange((bonus - DateTime.UtcNow).TotalMinutes, 14, 15.1);

                // A balance of 1 makes the load visible: it must be replaced by the user's stored
                // balance.
                Gracz.Instance.Balance = 1;
                ParseUser loaded = null;
                ConnectionManager.Instance.loadParsePlayer(u => loaded = u);
                play.Run("wait 0.2");
                Assert.NotNull(loaded);
                Assert.Equal(ParseUser.CurrentUser.Get<float>("balance"), Gracz.Instance.Balance);

                ConnectionManager.Instance.sendFeedback("nice tables");
                play.Run("wait 0.2");
                // Feedback is written into the data folder's parse_server.json.
                Assert.Contains("nice tables", File.ReadAllText(Path.Combine(play.DataFolder, "parse_server.json")));
            }
        }

        [Fact]
        public void APushIsHandledWithoutBreakingTheFrame()
        {
            using (var play = new Play())
            {
                play.GuestToMenu();
                Assert.Contains("", ParseInstallation.CurrentInstallation.Channels);
                ParsePush.SendAlertAsync("Your bonus is ready").Wait();
                var shown = play.Run("wait 0.1", "show");
                // The recorded calls must include the push-received handler. The frame output must
                // also hold no exception and still show the menu scene.
                Assert.Contains(AndroidJavaObject.CallsForTest, c => c.Contains("handleParsePushNotificationReceived"));
                Assert.DoesNotContain("Exception", shown);
                Assert.Contains("scene: NewMenu", shown);
            }
        }
    }
}
