// The NewMenu scene as its scene file would hold it. Menu turns on the 3D or the VR object set in its
// Awake: the 3D set is the first-person rig, the top panel (TopPanelPart) and the uGUI layer (the
// joysticks and the 2D menu, Menu2D / Menu2DSlotsSubmenu); the VR set is the Cardboard rig, the VR top
// bar (TopPanelVR), the switch back to 3D (VR3Dswitch) and the older gaze objects of MenuController /
// Menu3DItem (move to, back to 3D). Both modes share the casino: the BlackJack, Poker and Bingo tables
// and the six slot machines (hold or gaze, MenuInteractiveItem_*), the cashier desk (MenuCashier), the
// bonuses (MenuBonusesPart), the tutorial's room triggers (Poradnik and its room parts), the ambient
// parts (screens, signs, visitors, doors) and the "Scripts" object of the older menu components
// (MenuPublicObjects, MenuController). The NGUI root also holds the tutorial window, the dialogs
// (DialogPart) and the VR settings button (SettingsButtonInVR). The player (PosInMenu) stands at the
// menu's start pose. The 2D menu has one button of the host's: nothing in the game loads the
// character creator, so it leads there.
// Assets: the pause canvas (PauseMenu) that Gracz.OnApplicationPause loads from Resources, the two
// characters (CharacterCustomize) that CharacterChoice and CpuPlayer instantiate, and the visitor
// that AiSpawnCharacter spawns.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.Characters.ThirdPerson;

namespace Host
{
    public static class MenuScene
    {
        public const string PauseAsset = "PauseCanvas";
        public const string MaleAsset = "MaleCharacter";
        public const string FemaleAsset = "FemaleCharacter";
        public const string VisitorAsset = "AiVisitor";

        static readonly string[] SlotNames = { "Classic", "Egypt", "Western", "Greece", "Zodiac", "Fruit" };
        static readonly MenuEvents.EventName[] SlotEvents =
        {
            MenuEvents.EventName.ClassicSlots, MenuEvents.EventName.EgiptSlots, MenuEvents.EventName.WesternSlots,
            MenuEvents.EventName.GreeceSlots, MenuEvents.EventName.HollywoodSlots, MenuEvents.EventName.FruitSlots
        };

        public static void Build()
        {
            // First in the scene, so its Awake sets the mode before the rest wakes.
            var menu = Make.Obj<Menu>("Menu");
            var objects3d = new List<GameObject>();
            var objectsVR = new List<GameObject>();

            var eventSystem = Make.Obj<EventSystem>("EventSystem");
            menu.gazeInputModule = eventSystem.gameObject.AddComponent<GazeInputModule>();

            Player(objects3d, objectsVR);

            var uiRoot = Make.Obj<UIRoot>("UI Root").gameObject;
            var topPanel = TopPanelPart.Build(uiRoot);
            objects3d.Add(topPanel);
            objectsVR.Add(TopPanelVR(uiRoot));
            DialogPart.Build(uiRoot);

            var settingsVR = Make.Obj<SettingsButtonInVR>("SettingsInVR", uiRoot);
            settingsVR.settingsButton = Make.Button("SettingsButtonVR", settingsVR.gameObject, settingsVR.SettingsButtonClick, "Settings").gameObject;
            var modeSwitchVR = Make.Obj("ModeSwitchVR", uiRoot, false).AddComponent<VR3Dswitch>();
            EventDelegate.Add(modeSwitchVR.gameObject.AddComponent<UIButton>().onClick, modeSwitchVR.switchGameMode);
            Make.Label("Label", modeSwitchVR.gameObject, "3D");
            objectsVR.Add(modeSwitchVR.gameObject);

            var menu2D = Canvas2D(objects3d);
            var casino = Make.Obj("Casino");
            var rooms = Rooms(casino);
            MenuBonusesPart.Build(casino);
            Ambient(casino);
            OldComponents(uiRoot, objectsVR);
            Tutorial(uiRoot, topPanel, menu2D, casino, rooms);

            menu.objects_3d = objects3d.ToArray();
            menu.objects_vr = objectsVR.ToArray();
        }

        /// <summary>
        /// The player at the menu's start pose (tag Player, its collider, PosInMenu), with the
        /// first-person rig for 3D and the Cardboard rig for VR; each rig has a camera tagged
        /// MainCamera, which the loading bar overlay follows.
        /// </summary>
        static void Player(List<GameObject> objects3d, List<GameObject> objectsVR)
        {
            var player = Make.Obj<CharacterController>("Player").gameObject;
            player.tag = "Player";
            player.transform.position = Settings.CurrentPositionInMenu;
            player.transform.rotation = Settings.CurrentRotationInMenu;
            player.AddComponent<PosInMenu>();

            var fps = Make.Obj("FPSController", player, false);
            fps.AddComponent<FirstPersonController>();
            Make.Obj<Camera>("FirstPersonCharacter", fps).tag = "MainCamera";
            objects3d.Add(fps);

            var cardboard = Make.Obj("CardboardMain", player, false);
            cardboard.AddComponent<Cardboard>();
            var head = Make.Obj<CardboardHead>("Head", cardboard);
            var cam = Make.Obj<Camera>("Main Camera", head.gameObject);
            cam.tag = "MainCamera";
            cam.gameObject.AddComponent<StereoController>();
            Make.Sprite("GazeReticle", cam.gameObject, "reticle").gameObject.AddComponent<VR_HUD_RotateItem>();
            objectsVR.Add(cardboard);
        }

        /// <summary>The VR top bar: the same counters in the older TopPanelVR form, its 3D button and home button.</summary>
        static GameObject TopPanelVR(GameObject uiRoot)
        {
            var bar = Make.Obj("TopPanelVR", uiRoot, false).AddComponent<TopPanelVR>();
            var g = bar.gameObject;
            bar.balanceLabel = Counter("BalanceVR", g);
            bar.diamondLabel = Counter("DiamondsVR", g);
            bar.levelLabel = Counter("LevelVR", g);
            bar.progressBar = Make.Obj<UIProgressBar>("XPBarVR", g);
            // TopPanelVR pulses the "Image" under the lucky label itself.
            bar.luckyLabel = Make.Label("LuckyVRLabel", g);
            Pulse(bar.luckyLabel.gameObject);
            bar.vrButton = Make.Button("VRButtonVR", g, bar.VRButtonClick, "3D").gameObject;
            bar.homeButton = Make.Button("HomeButtonVR", g, bar.HomeButtonClick, "Home").gameObject;
            return g;
        }

        static UILabel Counter(string name, GameObject parent)
        {
            var group = Make.Obj(name, parent);
            Pulse(group);
            return Make.Label(name + "Label", group);
        }

        static void Pulse(GameObject parent)
        {
            var pulse = Make.Sprite("Image", parent).gameObject.AddComponent<TweenScale>();
            pulse.from = Vector3.one * 1.2f;
            pulse.duration = 0.3f;
            pulse.enabled = false;
        }

        /// <summary>
        /// The uGUI layer of the 3D mode: the two joysticks and the 2D menu (its switch button, the
        /// games panel and the slots panel with a lock image on each machine).
        /// </summary>
        static Menu2D Canvas2D(List<GameObject> objects3d)
        {
            var canvas = Make.Obj("Canvas2D", null, false);
            canvas.AddComponent<Canvas>();
            objects3d.Add(canvas);
            Make.Obj<Image>("MobileJoystickLeftBackground", canvas);
            Make.Obj<Image>("MobileJoystickLeft", canvas);
            Make.Obj<Image>("MobileJoystickRight", canvas);

            var menu2D = Make.Obj<Menu2D>("Menu2D", canvas);
            var g = menu2D.gameObject;
            menu2D.SwitchPanelButton = Make.UiButton("MenuButton2D", g, menu2D.SwitchMainPanel, "Menu");
            menu2D.SwitchPanelButton.gameObject.AddComponent<Animator>();
            menu2D.SwitchPanelButton.gameObject.AddComponent<Image>();

            menu2D.MainPanel = Make.Obj("MainPanel2D", g);
            menu2D.GamesPanel = Make.Obj("GamesPanel", menu2D.MainPanel);
            menu2D.GamesPanel.AddComponent<Animator>();
            Make.UiButton("BlackJackButton2D", menu2D.GamesPanel, menu2D.BlackJackClick, "Black Jack");
            Make.UiButton("PokerButton2D", menu2D.GamesPanel, menu2D.PokerClick, "Poker");
            Make.UiButton("BingoButton2D", menu2D.GamesPanel, menu2D.BingoClick, "Bingo");
            Make.UiButton("SlotsButton2D", menu2D.GamesPanel, menu2D.SlotsClick, "Slots");
            // Nothing in the game loads the character creator: this button of the host's leads there.
            Make.UiButton("CharacterButton2D", menu2D.GamesPanel, () => SceneManager.LoadScene(CharacterChoiceScene.Name), "Character");

            menu2D.SlotsPanel = Make.Obj("SlotsPanel", menu2D.MainPanel, false);
            menu2D.SlotsPanel.AddComponent<Animator>();
            var slots = menu2D.SlotsPanel.AddComponent<Menu2DSlotsSubmenu>();
            slots.Menu2dController = menu2D;
            var buttons = new Button[SlotNames.Length];
            for (int i = 0; i < SlotNames.Length; i++)
            {
                buttons[i] = Make.UiButton(SlotNames[i] + "Button2D", menu2D.SlotsPanel, null, SlotNames[i]);
                var lockImage = Make.Obj<Image>("LockImage", buttons[i].gameObject).gameObject;
                Make.UiText("LockText", lockImage);
                lockImage.SetActive(false);
            }
            slots.Classic = buttons[0]; slots.Egypt = buttons[1]; slots.Western = buttons[2];
            slots.Greece = buttons[3]; slots.Zodiac = buttons[4]; slots.Fruit = buttons[5];
            Make.UiButton("SlotsBackButton2D", menu2D.SlotsPanel, menu2D.SlotsPanelBackButtonClick, "Back");
            return menu2D;
        }

        /// <summary>
        /// The rooms of the casino with what is held or gazed at to play: two slots rooms of three
        /// machines each (red or green outline child), the BlackJack, Poker and Bingo tables, and
        /// the cashier desk.
        /// Returns the rooms by name for the tutorial's triggers.
        /// </summary>
        static Dictionary<string, GameObject> Rooms(GameObject casino)
        {
            var rooms = new Dictionary<string, GameObject>();
            for (int r = 0; r < 2; r++)
            {
                var room = Make.Obj("SlotsRoom" + (r + 1), casino);
                rooms[room.name] = room;
                for (int i = r * 3; i < r * 3 + 3; i++)
                {
                    var machine = Make.Obj("Slots" + SlotNames[i], room);
                    machine.AddComponent<BoxCollider>();
                    machine.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "SlotsMachine" };
                    Make.Obj<MeshRenderer>("outline", machine).sharedMaterial = new Material { name = "Outline" };
                    machine.AddComponent<MenuInteractiveItem_Slots>().SceneToLoad = SlotEvents[i];
                }
            }
            rooms["BJRoom"] = Table<MenuInteractiveItem_BlackJack>("BJRoom", "BlackJackTable", casino);
            rooms["PokerRoom"] = Table<MenuInteractiveItem_Poker>("PokerRoom", "PokerTable", casino);
            rooms["BingoRoom"] = Table<MenuInteractiveItem_Bingo>("BingoRoom", "BingoTable", casino);
            // The cashier desk (an older MenuBonus object, hold to open the shop).
            Make.Obj<MenuCashier>("MenuCashier", casino).gameObject.AddComponent<BoxCollider>();
            return rooms;
        }

        static GameObject Table<T>(string roomName, string name, GameObject casino) where T : MenuInteractiveItem
        {
            var room = Make.Obj(roomName, casino);
            var table = Make.Obj(name, room);
            table.AddComponent<BoxCollider>();
            table.AddComponent<T>();
            return room;
        }

        /// <summary>
        /// Parts that only make the casino alive: the big screen, a flipbook sign, a scrolling rack,
        /// a turning coin, the bingo room's doors and the board drawing numbers in it, walking
        /// visitors and CPU players, the points of interest, the fade-in, and two idle helpers.
        /// </summary>
        static void Ambient(GameObject casino)
        {
            var ambient = Make.Obj("Ambient", casino);
            Make.Obj<MeshRenderer>("Telebim", ambient).sharedMaterial = new Material { name = "Telebim" };
            ambient.transform.Find("Telebim").gameObject.AddComponent<TelebimSwitch>();

            var sign = Make.Obj<MeshRenderer>("NeonSign", ambient);
            sign.sharedMaterials = new[] { new Material { name = "Neon" } };
            var flip = sign.gameObject.AddComponent<TextureSwitch>();
            flip.tekstury = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4), new Texture2D(4, 4) };

            Make.Obj<StelazAnimacja>("Stelaz", ambient).mMaterial = new Material { name = "Stelaz" };
            Make.Obj<MC_AutoRotate>("SpinningCoin", ambient).rotation = new Vector3(0f, 90f, 0f);
            Make.Obj<BorderTextureScript>("BorderTexture", ambient).gameObject.AddComponent<UITexture>();

            // The bingo room's doors show its hall (with the board drawing numbers) while the player is inside.
            var doors = Make.Obj<HideUnHideRoom>("BingoRoomDoors", ambient);
            doors.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            doors.room = Make.Obj("BingoHall", ambient);
            doors.doorsAnimator = Make.Obj<Animator>("BingoDoors", ambient);
            var bingoAsset = (GameObject)Engine.Asset("BingoBarNumber");
            if (bingoAsset != null)
            {
                var board = Make.Obj<UIWidget>("MenuBingoBoard", doors.room);
                board.width = 600;
                board.height = 60;
                board.gameObject.AddComponent<NumbersBarController>().numberPrefab = bingoAsset;
                board.gameObject.AddComponent<MenuBingoNumbersAnimation>();
            }

            var spawner = Make.Obj<AiSpawnCharacter>("AiSpawner", ambient);
            spawner.maxAiChars = 5;
            spawner.AiPrefab = new[] { (GameObject)Engine.Asset(VisitorAsset) };
            spawner.spawnPoints = new[]
            {
                new Vector3(-5f, 0f, 5f), new Vector3(5f, 0f, 5f), new Vector3(-5f, 0f, -5f),
                new Vector3(5f, 0f, -5f), new Vector3(0f, 0f, 10f), new Vector3(0f, 0f, -10f)
            };
            var cpu = Make.Obj<CpuPlayer>("CpuPlayers", ambient);
            cpu.prefabs = new[] { (GameObject)Engine.Asset(MaleAsset), (GameObject)Engine.Asset(FemaleAsset) };
            cpu.maxCpuPlayers = 3;

            var poi = Make.Obj<AiPointsOfInterest>("AiPointsOfInterest", ambient);
            for (int i = 0; i < 3; i++) Make.Obj("AiPOI" + i, poi.gameObject).tag = "AiPOI";

            var fade = Make.Obj("FadeCanvas");
            fade.AddComponent<Canvas>();
            Make.Obj<Image>("CameraFade", fade).gameObject.AddComponent<CameraFade>();

            var scripts = Make.Obj("Helpers", ambient);
            scripts.AddComponent<LightsCalibration>();
            scripts.AddComponent<DefaultControlSystem>();
        }

        /// <summary>
        /// The older menu components, held where they still work: "Scripts" with MenuPublicObjects
        /// (its progress bars and bonus labels) and MenuController (its hold bars), and in the VR set
        /// two gaze objects (Menu3DItem): a spot to move to and a switch back to 3D.
        /// </summary>
        static void OldComponents(GameObject uiRoot, List<GameObject> objectsVR)
        {
            var scripts = Make.Obj("Scripts");
            var controller = scripts.AddComponent<MenuController>();
            controller.loadingBar = Make.Sprite("HoldBar", uiRoot, "loading_fill").gameObject;
            controller.loadingBarVR = Make.Sprite("HoldBarVR", uiRoot, "loading_fill").gameObject;
            var objects = scripts.AddComponent<MenuPublicObjects>();
            objects.progressBar3D = Make.Sprite("BonusProgress3D", uiRoot, "loading_fill").gameObject;
            objects.progressBarVR = Make.Sprite("BonusProgressVR", uiRoot, "loading_fill").gameObject;
            objects.progressBar3D.SetActive(false);
            objects.progressBarVR.SetActive(false);
            objects.BonusWinLabel3D = Make.Label("BonusWinLabel3D", uiRoot).gameObject;
            objects.BonusWinLabel3D.AddComponent<BonusWinLabel>();
            objects.BonusWinLabelVR = Make.Label("BonusWinLabelVR", uiRoot).gameObject;
            objects.BonusWinLabelVR.AddComponent<BonusWinLabel>();

            var gaze = Make.Obj("GazePoints", null, false);
            objectsVR.Add(gaze);
            var moveTo = Make.Obj<Menu3DItem>("MoveToBar", gaze);
            moveTo.myEventName = MenuEvents.EventName.MoveTo;
            moveTo.transform.position = new Vector3(6f, 0f, 8f);
            Make.Obj<Menu3DItem>("SwitchTo3D", gaze).myEventName = MenuEvents.EventName.VR3DSwitch;
        }

        /// <summary>
        /// The tutorial: its window (message, OK and Cancel), the blinking loading bar and lucky
        /// icon, and the trigger of each room and bonus (with its tutorial camera and outlines)
        /// whose entry starts that room's steps on Poradnik.
        /// </summary>
        static void Tutorial(GameObject uiRoot, GameObject topPanel, Menu2D menu2D, GameObject casino, Dictionary<string, GameObject> rooms)
        {
            var poradnik = Make.Obj<Poradnik>("Poradnik");
            poradnik.Menu2dController = menu2D;
            poradnik.UiButtons = topPanel.GetComponentsInChildren<UIButton>(true);
            poradnik.MainTutorial = Make.Sprite("TutorialWindow", uiRoot, "window").gameObject;
            poradnik.Message = Make.Label("TutorialMessage", poradnik.MainTutorial);
            poradnik.ButtonOK = Make.Button("TutorialOKButton", poradnik.MainTutorial, null, "OK");
            poradnik.ButtonCancel = Make.Button("TutorialCancelButton", poradnik.MainTutorial, null, "Cancel");
            poradnik.LoadingBarTut = Make.Sprite("LoadingBarTut", uiRoot, "loading_fill").gameObject;
            poradnik.LuckyIconTut = Make.Sprite("LuckyIconTut", uiRoot, "clover").gameObject;

            poradnik.SlotsRoom1 = Trigger<PoradnikSlotsRoom>(rooms["SlotsRoom1"], poradnik, "StartSlotsRoom1Tutorial");
            poradnik.SlotsRoom2 = Trigger<PoradnikSlotsRoom>(rooms["SlotsRoom2"], poradnik, "StartSlotsRoom2Tutorial");
            poradnik.BlackJackRoom = Trigger<PoradnikBJRoom>(rooms["BJRoom"], poradnik, "StartBlackJackRoomTutorial");
            poradnik.PokerRoom = Trigger<PoradnikBJRoom>(rooms["PokerRoom"], poradnik, "StartPokerRoomTutorial");
            poradnik.BingoRoom = Trigger<PoradnikBJRoom>(rooms["BingoRoom"], poradnik, "StartBingoRoomTutorial");
            foreach (var room in new[] { poradnik.SlotsRoom1, poradnik.SlotsRoom2 })
            {
                room.GreenOutline = new[] { Make.Obj("GreenOutline", room.gameObject, false) };
                room.RedOutline = new[] { Make.Obj("RedOutline", room.gameObject, false) };
                room.TutCam.gameObject.AddComponent<Animator>();
            }
            foreach (var room in new[] { poradnik.BlackJackRoom, poradnik.PokerRoom, poradnik.BingoRoom })
                room.GreenOutline = new[] { Make.Obj("GreenOutline", room.gameObject, false) };

            poradnik.WheelBonus = Trigger<PoradnikBonus>(Make.Obj("WheelArea", casino), poradnik, "StartWheelBonusTutorial");
            poradnik.SafeBonus = Trigger<PoradnikBonus>(Make.Obj("SafeArea", casino), poradnik, "StartSafeBonusTutorial");
            poradnik.ChestBonus = Trigger<PoradnikBonus>(Make.Obj("ChestArea", casino), poradnik, "StartChestBonusTutorial");
            foreach (var bonus in new[] { poradnik.WheelBonus, poradnik.SafeBonus, poradnik.ChestBonus })
                bonus.GreenOutline = new[] { Make.Obj("GreenOutline", bonus.gameObject, false) };
            poradnik.Bar = Trigger<PoradnikBar>(Make.Obj("BarArea", casino), poradnik, "StartBarTutorial");
            poradnik.Bar.Drinki = Make.Obj("Drinki", poradnik.Bar.gameObject);

            poradnik._SlotsRoom1 = poradnik.SlotsRoom1.gameObject;
            poradnik._SlotsRoom2 = poradnik.SlotsRoom2.gameObject;
            poradnik._BJRoom = poradnik.BlackJackRoom.gameObject;
            poradnik._PokerRoom = poradnik.PokerRoom.gameObject;
            poradnik._BingoRoom = poradnik.BingoRoom.gameObject;
            poradnik._WheelBonus = poradnik.WheelBonus.gameObject;
            poradnik._SafeBonus = poradnik.SafeBonus.gameObject;
            poradnik._ChestBonus = poradnik.ChestBonus.gameObject;
            poradnik._Bar = poradnik.Bar.gameObject;
        }

        /// <summary>A room's tutorial trigger (a trigger collider the player walks into) with its tutorial camera.</summary>
        static T Trigger<T>(GameObject room, Poradnik poradnik, string start) where T : MonoBehaviour
        {
            var trigger = Make.Obj(room.name + "Trigger", room);
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            var part = trigger.AddComponent<T>();
            var cam = Make.Obj<Camera>(room.name + "TutCam", trigger);
            var toRun = new List<EventDelegate> { new EventDelegate(poradnik, start) };
            switch (part)
            {
                case PoradnikSlotsRoom s: s.TutCam = cam; s.ToRun = toRun; break;
                case PoradnikBJRoom b: b.TutCam = cam; b.ToRun = toRun; break;
                case PoradnikBonus b: b.TutCam = cam; b.ToRun = toRun; break;
                case PoradnikBar b: b.TutCam = cam; b.ToRun = toRun; break;
            }
            return part;
        }

        public static void RegisterAssets()
        {
            Engine.RegisterAsset(PauseAsset, PauseCanvas);
            Engine.RegisterAsset(MaleAsset, () => Character(MaleAsset, false));
            Engine.RegisterAsset(FemaleAsset, () => Character(FemaleAsset, true));
            Engine.RegisterAsset(VisitorAsset, () =>
            {
                var visitor = Make.Obj(VisitorAsset);
                visitor.AddComponent<NavMeshAgent>();
                visitor.AddComponent<AICharacterControl>();
                visitor.AddComponent<AiCharacterBehaviour>();
                return visitor;
            });
        }

        /// <summary>
        /// The pause and settings canvas: resume, save and quit, achievements, leaderboards, the two
        /// other games, music and sound toggles, the stereo multiplier (VR) and look sensitivity (3D)
        /// sliders with their value texts, and the menu's reset position and reset tutorial buttons.
        /// </summary>
        static GameObject PauseCanvas()
        {
            var root = Make.Obj(PauseAsset);
            root.AddComponent<Canvas>();
            var pause = root.AddComponent<PauseMenu>();
            pause.Background = Make.Obj<Image>("PauseBackground", root);
            pause.Background.color = new Color(0f, 0f, 0f, 1f);
            var panel = pause.PausePanel = Make.Obj("PausePanel", root);
            Make.UiText("PauseTitle", panel, "Settings");
            Make.UiButton("ResumeButton", panel, pause.ResumeButton, "Resume");
            Make.UiButton("ExitButton", panel, pause.ExitButton, "Save and quit");
            Make.UiButton("AchievementsButton", panel, pause.AchievementsClick, "Achievements");
            Make.UiButton("LeaderboardButton", panel, pause.LeaderboardClick, "Leaderboard");
            Make.UiButton("Game1Button", panel, pause.Game1Click, "Game 1");
            Make.UiButton("Game2Button", panel, pause.Game2Click, "Game 2");

            pause.MusicToggle = Make.Obj<Toggle>("MusicToggle", panel);
            Make.UiText("Text", pause.MusicToggle.gameObject, "Music");
            pause.MusicToggle.onValueChanged.AddListener(pause.MusicToggleValueChange);
            pause.SfxToggle = Make.Obj<Toggle>("SoundToggle", panel);
            Make.UiText("Text", pause.SfxToggle.gameObject, "Sound");
            pause.SfxToggle.onValueChanged.AddListener(pause.SfxToggleValueChange);

            var stereo = Make.Obj<Slider>("StereoMultiplier", panel);
            stereo.minValue = 0f;
            stereo.maxValue = 1f;
            stereo.onValueChanged.AddListener(pause.StereoMultiplerChange);
            pause.VRMultipler = stereo.gameObject;
            pause.StereoMultiplerLabel = Make.UiText("StereoMultiplierLabel", stereo.gameObject);
            var look = Make.Obj<Slider>("LookSensitivity", panel);
            look.minValue = 0f;
            look.maxValue = 2f;
            look.onValueChanged.AddListener(pause.LookSensitivityChange);
            pause.LookSensitivity = look.gameObject;
            pause.LookSensitivityLabel = Make.UiText("LookSensitivityLabel", look.gameObject);

            pause.ResetPlayerPositionButton = Make.UiButton("ResetPositionButton", panel, pause.ResetPlayerPosition, "Reset position").gameObject;
            pause.ResetTutorialButton = Make.UiButton("ResetTutorialButton", panel, pause.ResetTutorial, "Reset tutorial").gameObject;
            return root;
        }

        /// <summary>A character whose body, hair and shoes (and a dress) CharacterCustomize colours; it can walk (NavMeshAgent, AICharacterControl).</summary>
        public static GameObject Character(string name, bool dress)
        {
            var root = Make.Obj(name);
            var custom = root.AddComponent<CharacterCustomize>();
            custom.body = Part("Body", root);
            custom.hair = Part("Hair", root);
            custom.shoes = Part("Shoes", root);
            if (dress) custom.dress = Part("Dress", root);
            root.AddComponent<NavMeshAgent>();
            root.AddComponent<AICharacterControl>();
            return root;
        }

        static GameObject Part(string name, GameObject parent)
        {
            var part = Make.Obj<SkinnedMeshRenderer>(name, parent);
            part.sharedMaterial = new Material { name = name };
            return part.gameObject;
        }
    }
}
