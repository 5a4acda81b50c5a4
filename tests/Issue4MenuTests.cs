/*
 * Tests the casino menu from the player's side. It covers entering games by holding tables and
 * machines, unlocking machines by level or diamonds, the 2D menu, the top panel and its buttons,
 * level-ups and their rewards, the pause menu, the phone VR switch, the character creator, room
 * tutorials and the ambient characters. Each test starts a guest in the menu through Menu, which
 * can reuse a data folder so a second start sees what the first saved before quitting. Helpers
 * find active objects by name, fail with that name when missing, and read NGUI labels or uGUI
 * components.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

namespace Tests
{
    /// <summary>Issue 4: the casino menu (NewMenu), its top panel, pause menu, modes, character and tutorial.</summary>
    public class Issue4MenuTests
    {
        /// <summary>
        /// Fails with the name when no active object has it, instead of a null reference later.
        /// GetComponent can still return null if the object lacks T.
        /// </summary>
        static T Get<T>(string name) where T : Component
        {
            var g = GameObject.Find(name);
            Assert.True(g != null, "no active " + name);
            return g.GetComponent<T>();
        }

        /// <summary>
        /// Reads NGUI UILabel text, not uGUI Text.
        /// </summary>
        static string Text(string name) { return Get<UILabel>(name).text; }

        static Play Menu(string folder = null)
        {
            var play = new Play(folder);
            play.GuestToMenu();
            // A short wait after reaching the menu, before tests read it.
            play.Run("wait 0.1");
            return play;
        }

        /// <summary>The host's click reaches NGUI and uGUI buttons only: a uGUI toggle gets its pointer click here.</summary>
        static void ClickToggle(string name) { Get<Toggle>(name).OnPointerClick(new PointerEventData(null)); }

        [Fact]
        public void HoldingATableOrAMachineFillsTheBarAndEntersItsGame()
        {
            using (var play = Menu())
            {
                play.Run("press PokerTable", "wait 0.6");
                // Released at 0.6 seconds, the bar is partly filled (0.3 to 0.7). Letting go
                // removes the bar and stays in the menu, while the 1.2-second holds below enter
                // the game.
                Assert.InRange(Get<UISprite>("LoadingBar").fillAmount, 0.3f, 0.7f);
                play.Run("release PokerTable", "wait 1");
                Assert.Null(GameObject.Find("LoadingBar"));
                Assert.Equal("NewMenu", play.Scene);

                // Set to the fruit scene first. Pressing SlotsClassic must replace it with the
                // classic scene, checked after the loop.
                Settings.CurrentSlotsToLoad = Settings.SCENE_FRUIT_SLOTS;
                foreach (var (item, scene) in new[] { ("BlackJackTable", "BlackJack"), ("PokerTable", "Poker"), ("BingoTable", "Bingo"), ("SlotsClassic", "SlotsScene") })
                {
                    play.Run("press " + item, "wait 1.2");
                    play.WaitFor(scene);
                    play.Run("click BackButton");
                    play.WaitFor("NewMenu");
                }
                Assert.Equal(Settings.SCENE_CLASSIC_SLOTS, Settings.CurrentSlotsToLoad);
            }
        }

        [Fact]
        public void ALockedMachineUnlocksForDiamondsAndTheNextVisitRemembersIt()
        {
            string folder;
            using (var play = Menu())
            {
                var g = Gracz.Instance;
                // A locked machine stays in the menu and shows the unlock dialog: level 5 or 10
                // diamonds.
                play.Run("press SlotsEgypt", "wait 1.3", "release SlotsEgypt");
                Assert.Equal("NewMenu", play.Scene);
                Assert.Equal("You Need level: 5", Text("UnlockTitle"));
                Assert.Equal("10", Text("UnlockPrice"));

                float diamonds = g.Diamond;
                play.Run("click UnlockBuyButton");
                // A new guest's one diamond is below the price, so nothing is spent and the no
                // funds dialog appears.
                Assert.Equal(diamonds, g.Diamond);
                Assert.Equal("Not enough funds. Do you want to buy more?", Text("NoFoundsText"));
                play.Run("click NoFoundsNoButton");

                g.Diamond = 12;
                play.Run("click UnlockBuyButton", "wait 0.1");
                // 12 minus the price of 10 leaves 2. The dialog closes and the outline turns
                // green.
                Assert.Equal(2f, g.Diamond);
                Assert.Null(GameObject.Find("UnlockTitle"));
                Assert.Equal(Color.green, Get<MeshRenderer>("SlotsEgypt/outline").material.GetColor("_OutlineColor"));
                // Quitting saves the unlock, so the second start enters the machine straight away.
                play.Run("quit");
                folder = play.DataFolder;
            }
            using (var play = Menu(folder))
            {
                play.Run("press SlotsEgypt", "wait 1.2");
                play.WaitFor("SlotsScene");
                Assert.Equal(Settings.SCENE_EGIPT_SLOTS, Settings.CurrentSlotsToLoad);
            }
        }

        [Fact]
        public void AMachineOpensAtItsLevelOrOnceBought()
        {
            using (var play = Menu())
            {
                var g = Gracz.Instance;
                Assert.True(g.checkSlotsUnlocked(Settings.SCENE_CLASSIC_SLOTS));
                Assert.False(g.checkSlotsUnlocked(Settings.SCENE_EGIPT_SLOTS));
                Assert.Equal(Color.red, Get<MeshRenderer>("SlotsEgypt/outline").material.GetColor("_OutlineColor"));

                // Caps 1000, 3000, 5000 and 7000 lie between level 1 and level 5.
                g.Points += 16000;
                // 1000 + 3000 + 5000 + 7000 = 16000, exactly the points added, so the level lands
                // on 5.
                Assert.Equal(5, g.Level);
                Assert.True(g.checkSlotsUnlocked(Settings.SCENE_EGIPT_SLOTS));
                // Western stays locked at level 5.
                Assert.False(g.checkSlotsUnlocked(Settings.SCENE_WESTERN_SLOTS));
                Assert.Equal(Color.green, Get<MeshRenderer>("SlotsEgypt/outline").material.GetColor("_OutlineColor"));
                // Fruit unlocks at level 25 (see the 2D lock text), yet adding it to the unlocked
                // slots opens it now.
                g.AddUnlockedSlots(Settings.SCENE_FRUIT_SLOTS);
                Assert.True(g.checkSlotsUnlocked(Settings.SCENE_FRUIT_SLOTS));

                play.Run("press SlotsEgypt", "wait 1.2");
                play.WaitFor("SlotsScene");
            }
        }

        [Fact]
        public void The2DMenuShowsItsPanelsAndStartsGames()
        {
            using (var play = Menu())
            {
                Assert.False(Get<Image>("MobileJoystickLeft").enabled);
                // The 2D menu button hides GamesPanel and enables the joystick image.
                play.Run("click MenuButton2D");
                Assert.Null(GameObject.Find("GamesPanel"));
                Assert.True(Get<Image>("MobileJoystickLeft").enabled);

                play.Run("click MenuButton2D", "click SlotsButton2D");
                Assert.Null(GameObject.Find("GamesPanel"));
                Assert.Null(GameObject.Find("ClassicButton2D/LockImage"));
                // Locked machines show their unlock level; the classic machine has no lock image.
                Assert.Equal("Unlock at 5 level", Get<Text>("EgyptButton2D/LockImage/LockText").text);
                Assert.Equal("Unlock at 25 level", Get<Text>("FruitButton2D/LockImage/LockText").text);
                play.Run("click EgyptButton2D");
                Assert.Equal("You Need level: 5", Text("UnlockTitle"));
                Assert.Null(GameObject.Find("MainPanel2D"));

                // Cancel, then reopen slots and press back, which returns to GamesPanel.
                play.Run("click UnlockCancelButton", "click MenuButton2D", "click SlotsButton2D", "click SlotsBackButton2D");
                Assert.NotNull(GameObject.Find("GamesPanel"));
                play.Run("click BingoButton2D");
                play.WaitFor("Bingo");
                play.Run("click BackButton");
                play.WaitFor("NewMenu");
                // The wait lets the reloaded menu settle before the 2D buttons are clicked.
                play.Run("wait 0.1", "click SlotsButton2D", "click ClassicButton2D");
                play.WaitFor("SlotsScene");
            }
        }

        [Fact]
        public void TheTopPanelFollowsGraczAndItsButtonsOpenTheirPanels()
        {
            using (var play = Menu())
            {
                var g = Gracz.Instance;
                g.Balance += 500;
                g.Diamond += 2;
                g.LuckyCount = 5;
                g.Points = g.PointCap / 4;
                // 10000 + 500 shows as 10,500 with a floating +500 clone, and 1 + 2 diamonds show
                // 3. A quarter of the cap gives an XP bar of 0.25 after the 1.1-second wait.
                var shown = play.Run("show");
                Assert.Contains("label BalanceLabel: 10,500", shown);
                Assert.Contains("label BalanceLabel(Clone): +500", shown);
                Assert.Contains("label DiamondsLabel: 3", shown);
                Assert.Contains("label LuckyLabel: +5%", shown);
                Assert.Contains("label LevelLabel: 1", shown);
                play.Run("wait 1.1");
                Assert.Equal(0.25f, Get<UIProgressBar>("XPBar").value, 3);
                // The lucky timer shows 14 or 15 minutes left, in hh:mm:ss.
                Assert.Matches("^00:1[45]:[0-9][0-9]$", Text("LuckyTimeLabel"));
                Assert.Equal(g.BonusWheelLabel, Text("WheelTimerLabel"));
                Assert.Equal(g.BonusChestLabel, Text("ChestTimerLabel"));
                // A desktop counts as a tablet: no 3D / VR switch, and no back button in the menu.
                Assert.Null(GameObject.Find("VRSwitchButton"));
                Assert.Null(GameObject.Find("BackButton"));

                // Each top panel button opens its own panel; Settings opens the pause canvas.
                play.Run("click ShopButton");
                Assert.NotNull(GameObject.Find("ShopPanel"));
                play.Run("click ShopCloseButton", "click DailyTasksButton");
                Assert.NotNull(GameObject.Find("DailyTasksPanel"));
                play.Run("click SettingsButton");
                Assert.NotNull(GameObject.Find("PauseCanvas(Clone)"));
                play.Run("click ResumeButton");
                play.EnterGame("Poker");
                play.Run("click BackButton");
                play.WaitFor("NewMenu");
            }
        }

        /// <summary>
        /// The reward is random, so the kind is chosen from what changed: diamonds first, then
        /// lucky count, then balance. The balance text uses n0, e.g. a 2500 win checked as "You win
        /// 2,500".
        /// </summary>
        static void AssertRewardShown(Gracz g, float balance, float diamonds, float lucky)
        {
            string text = Text("InfoLabel");
            if (g.Diamond > diamonds) Assert.Equal(string.Format("You get {0} diamonds", g.Diamond - diamonds), text);
            else if (g.LuckyCount > lucky) Assert.Equal(string.Format("You get {0}% lucky bonus", g.LuckyCount - lucky), text);
            else Assert.Equal(string.Format("You win {0:n0}", g.Balance - balance), text);
        }

        [Fact]
        public void CrossingThePointCapRaisesTheLevelAndGrantsARandomReward()
        {
            using (var play = Menu())
            {
                var g = Gracz.Instance;
                float balance = g.Balance, diamonds = g.Diamond, lucky = g.LuckyCount;
                // Cap plus 10: the extra 10 carries into level 2, whose cap is 3000.
                g.Points += g.PointCap + 10;
                play.Run("wait 0.1");
                Assert.Equal(2, g.Level);
                Assert.Equal(10, g.Points);
                Assert.Equal(3000, g.PointCap);
                Assert.Equal("2", Text("LevelLabel"));
                Assert.Equal("Level up!\nYou reached level 2", Text("InfoLabel"));

                // After 3.2 seconds the level message has given way to the reward message, and 3
                // seconds later the dialog is gone.
                play.Run("wait 3.2");
                Assert.True(g.Balance > balance || g.Diamond > diamonds || g.LuckyCount > lucky);
                AssertRewardShown(g, balance, diamonds, lucky);
                play.Run("wait 3");
                Assert.Null(GameObject.Find("InfoDialog"));
            }
        }

        [Fact]
        public void ALevelUpInAGameShowsAndGrantsItsRewardThere()
        {
            using (var play = Menu())
            {
                play.EnterGame("BlackJack");
                play.Run("wait 0.1");
                var g = Gracz.Instance;
                float balance = g.Balance, diamonds = g.Diamond, lucky = g.LuckyCount;
                // Exactly the cap is enough to reach level 2 inside a game.
                g.Points += g.PointCap;
                play.Run("wait 0.1");
                Assert.Equal("Level up!\nYou reached level 2", Text("InfoLabel"));
                play.Run("wait 3.2");
                AssertRewardShown(g, balance, diamonds, lucky);
            }
        }

        [Fact]
        public void ThePauseMenuSetsSoundLookAndPositionThenResumesOrQuits()
        {
            using (var play = Menu())
            {
                var g = Gracz.Instance;
                var player = GameObject.Find("Player").transform;
                // The player is moved so ResetPositionButton's return to the menu position can be
                // seen.
                player.position = new Vector3(3f, 2.5f, 3f);
                play.Run("pause");
                // Pause stops time, and the 3D menu shows no stereo slider.
                Assert.Equal(0f, Time.timeScale);
                Assert.Null(GameObject.Find("StereoMultiplier"));

                ClickToggle("MusicToggle");
                ClickToggle("SoundToggle");
                Assert.False(g.isMusicOn);
                Assert.False(g.isSfxOn);
                float volume;
                SoundManager.Instance.MainAudioMixer.GetFloat("FpsSoundVolume", out volume);
                // Sound off sets the mixer's FPS volume to -80 dB, the mixer's floor.
                Assert.Equal(-80f, volume);
                play.Run("slide LookSensitivity 1.4");
                Assert.Equal("1.40", Get<Text>("LookSensitivityLabel").text);
                // A slider value of 1.4 is labelled "1.40", while the stored sensitivity and the
                // mouse look's X both become 2.
                Assert.Equal(2f, g.LookSensitivity, 3);
                Assert.Equal(2f, UnityEngine.Object.FindObjectOfType<FirstPersonController>().m_MouseLook.XSensitivity, 3);

                // All pause buttons run in one call. The output must show the achievements UI, the
                // leaderboard UI and both market links opened.
                var shown = play.Run("click ResetPositionButton", "click AchievementsButton", "click LeaderboardButton",
                    "click Game1Button", "click Game2Button", "click ResumeButton", "wait 0.1");
                Assert.Equal(Settings.CurrentPositionInMenu, player.position);
                Assert.Contains("Achievements UI", shown);
                Assert.Contains("Leaderboard UI", shown);
                Assert.Contains("OpenURL " + Settings.GAME1_MARKET_LINK, shown);
                Assert.Contains("OpenURL " + Settings.GAME2_MARKET_LINK, shown);
                Assert.Equal(1f, Time.timeScale);
                Assert.Null(GameObject.Find("PauseCanvas(Clone)"));
                // Music stays muted after resume.
                Assert.Equal(0f, SoundManager.Instance.MusicSource.volume);

                play.Run("click SettingsButton", "click ExitButton");
                // Exit asks the host to quit, and the settings are already saved: a fresh load
                // holds music off and sensitivity 2.
                Assert.True(play.Host.Quit);
                Assert.False(GameData.Load().isMusicOn);
                Assert.Equal(2f, GameData.Load().LookSensitivity, 3);
            }
        }

        [Fact]
        public void OnAPhoneTheSwitchReloadsTheMenuInVRWhereGazeWorksAndBack()
        {
            // The variable makes this run a phone. It is cleared in finally, so later tests keep
            // the desktop layout.
            Environment.SetEnvironmentVariable("GAME_DEVICE", "phone");
            try
            {
                using (var play = Menu())
                {
                    var g = Gracz.Instance;
                    play.Run("click VRSwitchButton", "wait 0.3");
                    // On a phone the switch reloads the menu in VR: no 3D mode, a VR balance
                    // label, a cardboard rig, no FPS controller and gaze input on.
                    Assert.False(g.Is3Dmode);
                    var shown = play.Run("show");
                    Assert.Contains("scene: NewMenu", shown);
                    Assert.Contains("label BalanceVRLabel: 10000", shown);
                    Assert.DoesNotContain("button MenuButton2D", shown);
                    Assert.NotNull(GameObject.Find("CardboardMain"));
                    Assert.Null(GameObject.Find("FPSController"));
                    Assert.True(UnityEngine.Object.FindObjectOfType<GazeInputModule>().enabled);

                    // A 1.3-second gaze at a locked machine shows the level message in the info
                    // label.
                    play.Run("enter SlotsEgypt", "wait 1.3", "exit SlotsEgypt");
                    Assert.Equal("You Need level: 5", Text("InfoLabel"));

                    play.Run("click SettingsButtonVR", "slide StereoMultiplier 0.6");
                    // The slider sets both the controller's and the player's stereo multiplier.
                    // Gaze input is off while settings show and returns on resume.
                    Assert.Equal(0.6f, UnityEngine.Object.FindObjectOfType<StereoController>().stereoMultiplier);
                    Assert.Equal(0.6f, g.StereoMultipler);
                    Assert.False(UnityEngine.Object.FindObjectOfType<GazeInputModule>().enabled);
                    play.Run("click ResumeButton");
                    Assert.True(UnityEngine.Object.FindObjectOfType<GazeInputModule>().enabled);

                    // The older gaze switch (Menu3DItem, MenuController) reloads the menu in 3D.
                    play.Run("enter SwitchTo3D", "wait 1.3");
                    Assert.True(g.Is3Dmode);
                    Assert.NotNull(GameObject.Find("MenuButton2D"));

                    // Back in VR, gazing at the poker table enters poker with 3D mode still off.
                    play.Run("click VRSwitchButton", "wait 0.3", "enter PokerTable", "wait 1.3");
                    play.WaitFor("Poker");
                    Assert.False(g.Is3Dmode);
                }
            }
            finally { Environment.SetEnvironmentVariable("GAME_DEVICE", null); }
        }

        [Fact]
        public void ACreatedCharacterKeepsItsColoursInSetupAndOnItsNextVisit()
        {
            using (var play = Menu())
            {
                play.Run("click CharacterButton2D");
                play.WaitFor("CharacterChoice");
                play.Run("click GenderNextButton");
                // Next without a gender choice stays on the gender panel.
                Assert.NotNull(GameObject.Find("GenderPanel"));
                play.Run("click FemaleButton", "click GenderNextButton", "wait 0.1",
                    "click SkinNextButton", "click SkinNextButton", "click HairNextButton", "click ShoesPrevButton");
                var skin = Get<SkinColorSwitch>("SkinColorSwitch").mColor;
                var shoes = Get<ShoesColorSwitch>("ShoesColorSwitch").mColor;
                // The chosen skin becomes the body's emission colour.
                Assert.Equal(skin, Get<SkinnedMeshRenderer>("FemaleCharacter(Clone)/Body").material.GetColor("_EmissionColor"));
                play.Run("click SaveButton");
                play.WaitFor("Setup");
                // Saving stores the skin as RGBA hex in player prefs and applies skin and shoes in
                // Setup. Colours are compared as hex strings, so tiny float differences do not
                // fail the test.
                Assert.Equal(ColorUtility.ToHtmlStringRGBA(skin), PlayerPrefs.GetString("prefsbodycolor"));
                Assert.Equal(ColorUtility.ToHtmlStringRGBA(skin), ColorUtility.ToHtmlStringRGBA(Get<SkinnedMeshRenderer>("PlayerCharacter/Body").material.GetColor("_EmissionColor")));
                Assert.Equal(ColorUtility.ToHtmlStringRGBA(shoes), ColorUtility.ToHtmlStringRGBA(Get<SkinnedMeshRenderer>("PlayerCharacter/Shoes").material.GetColor("_EmissionColor")));

                play.Run("click HomeButton");
                play.WaitFor("NewMenu");
                play.Run("wait 0.1", "click CharacterButton2D");
                play.WaitFor("CharacterChoice");
                play.Run("click MaleButton");
                // On the next visit, the male character wears the saved shoe colour.
                Assert.Equal(ColorUtility.ToHtmlStringRGBA(shoes), ColorUtility.ToHtmlStringRGBA(Get<SkinnedMeshRenderer>("MaleCharacter(Clone)/Shoes").material.GetColor("_EmissionColor")));
            }
        }

        [Fact]
        public void ARoomTutorialShowsItsStepsOnceAndResetBringsThemBack()
        {
            string folder;
            using (var play = Menu())
            {
                play.Run("trigger BJRoomTrigger", "wait 0.1");
                Assert.Equal("Welcome in the Black Jack room", Text("TutorialMessage"));
                Assert.False(Get<UIButton>("SettingsButton").isEnabled);
                // OK at each step; a step still blinking ignores it.
                for (int i = 0; i < 50 && GameObject.Find("TutorialWindow") != null; i++)
                    play.Run(GameObject.Find("TutorialOKButton") != null ? "click TutorialOKButton" : "wait 0.1", "wait 0.2");
                Assert.Null(GameObject.Find("TutorialWindow"));
                Assert.True(Get<UIButton>("SettingsButton").isEnabled);
                // The BJ room tutorial is marked completed, and its trigger is gone a frame later.
                Assert.True(Gracz.Instance._PoradnikData.Single(p => p.mType == PoradnikData.PoradnikType.RoomBJ).isCompleted);
                play.Run("wait 0.1");
                Assert.Null(GameObject.Find("BJRoomTrigger"));
                play.Run("quit");
                folder = play.DataFolder;
            }
            using (var play = Menu(folder))
            {
                play.Run("wait 0.2");
                Assert.Null(GameObject.Find("BJRoomTrigger"));
                Assert.NotNull(GameObject.Find("PokerRoomTrigger"));
                // Reset tutorial stays in the menu and brings the BJ trigger back.
                play.Run("click SettingsButton", "click ResetTutorialButton", "wait 0.3");
                Assert.Equal("NewMenu", play.Scene);
                play.Run("trigger BJRoomTrigger", "wait 0.1");
                Assert.Equal("Welcome in the Black Jack room", Text("TutorialMessage"));
            }
        }

        [Fact]
        public void TheAmbientPartsRunInTheMenuWithoutBreakingAFrame()
        {
            using (var play = Menu())
            {
                var shown = play.Run("wait 10");
                // Ten seconds of ambient play must log no exception.
                Assert.DoesNotContain("Exception", shown);
                // Five visitors and three computer players, each with AI behaviour.
                Assert.Equal(5, GameObject.FindObjectsOfType<AiCharacterBehaviour>().Count(a => a.name.StartsWith(Host.MenuScene.VisitorAsset)));
                var cpu = GameObject.FindObjectsOfType<CharacterCustomize>();
                Assert.Equal(3, cpu.Length);
                Assert.All(cpu, c => Assert.True(c.isCPU && c.GetComponent<AiCharacterBehaviour>() != null));
                // Computer players wear random colours, not the player's (white when never chosen).
                Assert.All(cpu, c => Assert.Contains(c.hair.GetComponent<SkinnedMeshRenderer>().material.GetColor("_EmissionColor"), Settings.hairColors));
                // Each point of interest is claimed once; a character asking for one more gets none.
                var poi = AiPointsOfInterest.Instance;
                // Claims run on a worker task with a 2-second limit, so a blocking getPOI fails
                // the test instead of hanging it. One more claim is made than there are points.
                var claims = System.Threading.Tasks.Task.Run(() => Enumerable.Range(0, poi.poi.Length + 1).Select(i => poi.getPOI()).ToList());
                Assert.True(claims.Wait(2000), "getPOI never returned");
                // Every point is claimed once (distinct non-null claims equal the point count),
                // and the extra claim gets null.
                Assert.Equal(poi.poi.Length, claims.Result.Where(p => p != null).Distinct().Count());
                Assert.Null(claims.Result.Last());
                // The screen's texture offset has moved away from zero.
                Assert.NotEqual(Vector2.zero, Get<MeshRenderer>("Telebim").materials[0].GetTextureOffset("_MainTex"));
                Assert.Null(GameObject.Find("BingoHall"));
                // The bingo hall appears only after the door trigger. By 2.1 seconds the board has
                // six children and the doors' Open flag is set.
                play.Run("trigger BingoRoomDoors", "wait 2.1");
                Assert.Equal(6, GameObject.Find("MenuBingoBoard").transform.childCount);
                Assert.True(Get<Animator>("BingoDoors").GetBool("Open"));
            }
        }
    }
}
