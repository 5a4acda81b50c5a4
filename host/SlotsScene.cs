// The SlotsScene scene: the slot machine named by Settings.CurrentSlotsToLoad. Its NGUI screen
// (Ekran) holds the reels, the bet / spin / autospin / double-up / pay table buttons, the win
// banners, the free spins box, the double-up game and the pay table panels; the top panel sits
// above it. The chest bonus game, the reel tiles, the pay table rows and the double-up cards are
// prefabs the code instantiates.
using UnityEngine;

namespace Host
{
    public static class SlotsScene
    {
        /// <summary>
        /// Machine skins in index order. Machine fills every per-machine array of SlotsGameType at
        /// the same index from this list, and RegisterAssets registers one "&lt;name&gt;Atlas"
        /// asset per entry, so both stay in step. For example, index 1 yields EgyptAtlas,
        /// EgyptAtlasMat, EgyptReels, EgyptBody and EgyptBackground.
        /// </summary>
        static readonly string[] Machines = { "Classic", "Egypt", "Western", "Greece", "Zodiac", "Fruit" };

        /// <summary>
        /// The UI root comes first because the top panel, the dialog part and Ekran hang under it.
        /// The controller is made before the reels and buttons because their handlers and bindings
        /// point at its methods and properties.
        /// </summary>
        public static void Build()
        {
            var uiRoot = Make.Obj("UI Root");
            uiRoot.AddComponent<UIRoot>();
            TopPanelPart.Build(uiRoot);
            DialogPart.Build(uiRoot);

            // The player's VR rig in front of the machine.
            var cardboard = Make.Obj("CardboardMain");
            // The camera is a child of the CardboardMain rig, and the controller gets the rig's
            // transform, so moving the rig carries the camera with it.
            var cam = Make.Obj<Camera>("Main Camera", cardboard);
            cam.gameObject.tag = "MainCamera";

            var ekran = Make.Obj("Ekran", uiRoot);
            var controllerObj = Make.Obj("SlotsGameController", ekran);
            // The controller sits on its own child of Ekran, while InGameController goes on Ekran
            // itself.
            var game = controllerObj.AddComponent<SlotsGameController>();
            game.inGameController = ekran.AddComponent<InGameController>();
            game.CardboardTransform = cardboard.transform;
            game.Ekran = ekran;
            // This is the object the "BonusGame" factory in RegisterAssets returns; the cast holds
            // because that factory returns bonus.gameObject.
            game.bonusGameContainer = (GameObject)Engine.Asset("BonusGame");

            // Reels must run before Machine, which reads reels.atlas and reels.transform.parent.
            var reels = Reels(ekran);
            game.reelRenderer = reels.gameObject;
            Machine(reels);

            // The machine's buttons and the bet / win readouts.
            var bottom = Make.Obj("BottomPanel", ekran);
            game.spinButton = Make.Button("SpinButton", bottom, game.StartSpin);
            game.spinButton.gameObject.AddComponent<UISprite>().spriteName = "spin";
            game.autoSpinButton = Make.Button("AutoSpinButton", bottom, game.StartAutospin);
            game.autoSpinButton.gameObject.AddComponent<UISprite>().spriteName = "autospin";
            // The popup list on the autospin button reports the chosen count through
            // OnAutoSpinValueChange.
            var popup = game.autoSpinButton.gameObject.AddComponent<UIPopupList>();
            EventDelegate.Add(popup.onChange, game.OnAutoSpinValueChange);
            // Bindings name controller properties by string, so renaming a property such as
            // AutoSpinsText leaves its label silently unbound.
            Bind(Make.Label("AutoSpinsLabel", game.autoSpinButton.gameObject), game, "AutoSpinsText");
            Make.Button("BetUpButton", bottom, game.IncreaseBet, "+");
            Make.Button("BetDownButton", bottom, game.DecreaseBet, "-");
            Bind(Make.Label("BetLabel", bottom), game, "BetText");
            Bind(Make.Label("WinLabel", bottom), game, "WinText");
            game.doubleUpButton = Make.Button("DoubleUpButton", bottom, game.StartDoubleUpGame, "Double up");
            Make.Button("PayTableButton", bottom, game.PayTableClick, "Pay table");
            Make.Button("PayLinesButton", bottom, game.PayLinesClick, "Pay lines");

            // The third argument false makes the box start hidden, as for the banners, the
            // double-up panel and the pay tables.
            game.freeSpinContainer = Make.Obj("FreeSpins", ekran, false);
            Make.Label("FreeSpinsTitle", game.freeSpinContainer, "FREE SPINS");
            Bind(Make.Label("FreeSpinsLabel", game.freeSpinContainer), game, "FreeSpinsText");

            var banners = Make.Obj<SlotsWinInfoSprite>("WinInfo", ekran);
            banners.wall = Banner("WallBanner", banners.gameObject, "WALL!");
            banners.five = Banner("FiveBanner", banners.gameObject, "FIVE OF A KIND");
            banners.big = Banner("BigWinBanner", banners.gameObject, "BIG WIN");
            banners.mega = Banner("MegaWinBanner", banners.gameObject, "MEGA WIN");
            banners.free = Banner("FreeSpinsBanner", banners.gameObject, "FREE SPINS");
            game.winInfoSprite = banners;

            game.doubleUpGameContainer = DoubleUp(ekran);
            PayTables(ekran, game);
        }

        /// <summary>The reel screen: a clipped panel three symbols high, with the areas for the pulsing copies, borders and lines.</summary>
        static ReelRenderer Reels(GameObject ekran)
        {
            var reels = Make.Obj<ReelRenderer>("Reels", ekran);
            // This shared atlas is also what Machine hands to SlotsGameType as the default atlas.
            reels.atlas = ((GameObject)Engine.Asset("SlotsAtlas")).GetComponent<UIAtlas>();
            reels.spritePrefab = (GameObject)Engine.Asset("SlotSymbol");
            reels.borderPrefab = (GameObject)Engine.Asset("SlotBorder");
            reels.linePrefab = (GameObject)Engine.Asset("SlotLine");
            reels.spaceBetween = 10f;
            // The reel area is a UIPanel 450 units high; the animation, border and line areas are
            // siblings, not children of it.
            var area = Make.Obj<UIPanel>("ReelArea", reels.gameObject);
            area.height = 450f;
            reels.reelArea = area.gameObject;
            reels.reelAnimationArea = Make.Obj("ReelAnimationArea", reels.gameObject);
            reels.reelBordersArea = Make.Obj("ReelBordersArea", reels.gameObject);
            reels.linesArea = Make.Obj("LinesArea", reels.gameObject);
            return reels;
        }

        /// <summary>The 3D machine body and the screen background, re-skinned by SlotsGameType for the chosen machine.</summary>
        static void Machine(ReelRenderer reels)
        {
            // The machine body is made at the scene root, outside the UI root.
            var machine = Make.Obj("SlotMachine");
            var type = machine.AddComponent<SlotsGameType>();
            var mr = machine.AddComponent<MeshRenderer>();
            // Two material slots in order, body first, then reels, each named for what it holds.
            mr.materials = new[] { new Material { name = "Body" }, new Material { name = "Reels" } };
            type.SlotsMR = mr;
            type.defaultAtlas = reels.atlas;
            type.mReelRenderer = reels;
            // All five arrays take Machines.Length, so index i in each one refers to the same
            // machine.
            type.SlotsAtlases = new UIAtlas[Machines.Length];
            type.SlotsAtlasesMat = new Material[Machines.Length];
            type.SlotsMaterials = new Material[Machines.Length];
            type.SlotsBodyMaterials = new Material[Machines.Length];
            type.SlotsBackgroundSprites = new Sprite[Machines.Length];
            for (int i = 0; i < Machines.Length; i++)
            {
                type.SlotsAtlases[i] = ((GameObject)Engine.Asset(Machines[i] + "Atlas")).GetComponent<UIAtlas>();
                type.SlotsAtlasesMat[i] = new Material { name = Machines[i] + "AtlasMat" };
                type.SlotsMaterials[i] = new Material { name = Machines[i] + "Reels" };
                type.SlotsBodyMaterials[i] = new Material { name = Machines[i] + "Body" };
                type.SlotsBackgroundSprites[i] = new Sprite { name = Machines[i] + "Background" };
            }
            // The background is parented to the reels' parent, Ekran, so it sits beside the reel
            // area rather than inside its clipped panel.
            type.SlotsBackground = Make.Obj<UI2DSprite>("SlotsBackground", reels.transform.parent.gameObject);
        }

        /// <summary>The double-up panel (hidden until a win is gambled): colour and suit buttons, collect, the card and the last cards.</summary>
        static GameObject DoubleUp(GameObject ekran)
        {
            var panel = Make.Obj("DoubleUpGame", ekran, false);
            var du = panel.AddComponent<DoubleUpGameController>();
            Bind(Make.Label("DoubleUpBetLabel", panel), du, "BetText");
            Bind(Make.Label("Win2Label", panel), du, "Win2Text");
            Bind(Make.Label("Win4Label", panel), du, "Win4Text");
            Make.Button("RedButton", panel, du.Win2Red, "Red");
            Make.Button("BlackButton", panel, du.Win2Black, "Black");
            Make.Button("ClubButton", panel, du.Win4Club, "Club");
            Make.Button("HeartButton", panel, du.Win4Heart, "Heart");
            Make.Button("SpadeButton", panel, du.Win4Spade, "Spade");
            Make.Button("DiamondButton", panel, du.Win4Diamond, "Diamond");
            Make.Button("CollectButton", panel, du.Back, "Collect");
            // winContainer and winSprite are plain children of the panel, with no button wired to
            // them.
            du.winContainer = Make.Obj("DoubleUpWin", panel);
            du.winSprite = Make.Sprite("DoubleUpCard", panel);
            // The card history is a grid with 120-unit rows; DoubleUpGameCards receives the
            // registered history card as its prefab.
            var history = Make.Obj<UIGrid>("DoubleUpCards", panel);
            history.cellHeight = 120f;
            history.gameObject.AddComponent<DoubleUpGameCards>().cardPrefab = (GameObject)Engine.Asset("DoubleUpHistoryCard");
            return panel;
        }

        /// <summary>The pay table and pay lines panels in one container, hidden until asked for.</summary>
        static void PayTables(GameObject ekran, SlotsGameController game)
        {
            // Pay table and pay lines share one hidden container with a single close button.
            var container = Make.Obj("PayTableLines", ekran, false);
            Make.Button("PayTableCloseButton", container, game.PayTableLinesClose, "Close");
            var table = Make.Obj<SlotsPaytable>("PayTable", container);
            table.SymbolTilePrefab = (GameObject)Engine.Asset("PayTableSymbol");
            table.PayTableGrid = Make.Obj<UIGrid>("PayTableGrid", table.gameObject);
            var lines = Make.Obj<SlotsLinesPaytable>("PayLines", container);
            // Pay lines start hidden inside the container, so showing the container alone shows
            // only the pay table.
            lines.gameObject.SetActive(false);
            lines.LinePrefab = (GameObject)Engine.Asset("PayLine");
            lines.PayTableLinesGrid = Make.Obj<UIGrid>("PayLinesGrid", lines.gameObject);
            game.PayTableLinesContainer = container;
            game.PayTable = table.gameObject;
            game.PayLines = lines.gameObject;
        }

        public static void RegisterAssets()
        {
            // Each asset is a factory lambda, so its object is built only when Engine.Asset asks
            // for that name.
            Engine.RegisterAsset("SlotsAtlas", () => Make.Obj<UIAtlas>("SlotsAtlas").gameObject);
            foreach (var m in Machines)
                Engine.RegisterAsset(m + "Atlas", () => Make.Obj<UIAtlas>(m + "Atlas").gameObject);
            // A null parent leaves these template objects at the root.
            Engine.RegisterAsset("SlotSymbol", () => Make.Sprite("SlotSymbol", null).gameObject);
            Engine.RegisterAsset("SlotBorder", () => Make.Obj<UI2DSprite>("SlotBorder").gameObject);
            Engine.RegisterAsset("SlotLine", () => Make.Obj<UITexture>("SlotLine").gameObject);
            Engine.RegisterAsset("DoubleUpHistoryCard", () => Make.Sprite("DoubleUpHistoryCard", null).gameObject);

            Engine.RegisterAsset("PayTableSymbol", () =>
            {
                // The pay table row has one image and one label per count of matching symbols, two
                // to five.
                var item = Make.Obj<SlotsPaytableItem>("PayTableSymbol");
                item.Image = Make.Sprite("Image", item.gameObject);
                item.Label2x = Make.Label("Label2x", item.gameObject);
                item.Label3x = Make.Label("Label3x", item.gameObject);
                item.Label4x = Make.Label("Label4x", item.gameObject);
                item.Label5x = Make.Label("Label5x", item.gameObject);
                return item.gameObject;
            });

            // A pay line tile holds three rows of five cells each, filled by PayLinesFill.
            Engine.RegisterAsset("PayLine", () =>
            {
                var fill = Make.Obj<PayLinesFill>("PayLine");
                fill.TopLine = Row(fill.gameObject, "Top");
                fill.MiddleLine = Row(fill.gameObject, "Middle");
                fill.BottomLine = Row(fill.gameObject, "Bottom");
                return fill.gameObject;
            });

            // The chest bonus game: eight chests to pick from, the moves left and the win so far.
            Engine.RegisterAsset("BonusGame", () =>
            {
                var bonus = Make.Obj<BonusGameController>("BonusGame");
                var grid = Make.Obj<UIGrid>("ChestsGrid", bonus.gameObject);
                // With four per line, the eight chests form two rows of four.
                grid.maxPerLine = 4;
                // NumberedChildren renames the chest clones Chest1, Chest2 and so on, so each can
                // be picked by name.
                grid.gameObject.AddComponent<NumberedChildren>().Prefix = "Chest";
                bonus.ChestsGrid = grid;
                Make.Label("BonusTitle", bonus.gameObject, "Pick the chests");
                Bind(Make.Label("BonusMovesLabel", bonus.gameObject), bonus, "MovesText");
                Bind(Make.Label("BonusWinLabel", bonus.gameObject), bonus, "WinText");
                // The chest template is built once, each time this factory runs, and becomes the
                // bonus game's ChestPrefab.
                bonus.ChestPrefab = Chest();
                return bonus.gameObject;
            });
        }

        static GameObject Chest()
        {
            var chest = Make.Obj<UIButton>("Chest");
            chest.gameObject.AddComponent<UISprite>().spriteName = "chestClosed";
            // The BoxCollider lets the chest's button receive clicks.
            chest.gameObject.AddComponent<BoxCollider>();
            Make.Label("ChestLabel", chest.gameObject);
            return chest.gameObject;
        }

        static UISprite[] Row(GameObject parent, string name)
        {
            // Cells are named with the row name and index, e.g. Top0 to Top4.
            var row = new UISprite[5];
            for (int i = 0; i < 5; i++) row[i] = Make.Sprite(name + i, parent, "cell");
            return row;
        }

        static GameObject Banner(string name, GameObject parent, string text)
        {
            // Banners start hidden and carry only a fixed label.
            var banner = Make.Obj(name, parent, false);
            Make.Label("Label", banner, text);
            return banner;
        }

        /// <summary>An NGUI label showing a property of a component (NGUI PropertyBinding), as the scene binds them.</summary>
        static void Bind(UILabel label, Component source, string property)
        {
            // Copies the source property into the label's text.
            var binding = label.gameObject.AddComponent<PropertyBinding>();
            binding.source = new PropertyReference(source, property);
            binding.target = new PropertyReference(label, "text");
        }
    }

    /// <summary>
    /// Gives the copies the game adds under this object names of their own (Prefix1, Prefix2, ...
    /// in sibling order), so a player can click each one by name.
    /// </summary>
    public class NumberedChildren : MonoBehaviour
    {
        /// <summary>
        /// Name stem for the clones, e.g. "Chest" gives Chest1, Chest2.
        /// </summary>
        public string Prefix;

        /// <summary>
        /// Runs after the frame's Update calls, so clones added during Update are renamed in the
        /// same frame.
        /// </summary>
        void LateUpdate()
        {
            // Numbering uses sibling position plus one. With children [Chest(Clone), Chest(Clone)]
            // they become Chest1 and Chest2; a non-clone child in front shifts the numbers by one.
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i).gameObject;
                // Only names still ending in "(Clone)" are renamed, so a renamed child keeps its
                // name on later frames.
                if (child.name.EndsWith("(Clone)")) child.name = Prefix + (i + 1);
            }
        }
    }
}
