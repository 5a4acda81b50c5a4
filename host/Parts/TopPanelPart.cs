// The top panel a scene holds, under its UI root: TopPanel with the balance, diamond, level and lucky
// labels (each beside an "Image" that pulses by TweenScale), the XP bar, the lucky time left, the
// wheel / safe / chest timers, and the shop, daily tasks (with its counter circle), settings, back
// and 3D/VR switch (VR3Dswitch) buttons wired to their handlers. Beside it, the MenuLoadingBar
// overlay that TopPanel hands the level-up dialog to (with its MenuVRInfoDialog), and the shop
// canvas the buy button opens. The no-funds and unlock-slots dialogs are prefabs TopPanel instantiates.
using UnityEngine;

namespace Host
{
    public static class TopPanelPart
    {
        public const string NoFoundsAsset = "NoFoundsDialog";
        public const string UnlockSlotsAsset = "UnlockSlotsDialog";

        /// <summary>Builds the top panel under the scene's UI root; also builds the shop canvas it opens.</summary>
        public static GameObject Build(GameObject uiRoot)
        {
            var panel = Make.Obj<TopPanel>("TopPanel", uiRoot);
            panel.NoFoundsDialogPrefab = (GameObject)Engine.Asset(NoFoundsAsset);
            panel.unlockSlotsDialogPrefab = (GameObject)Engine.Asset(UnlockSlotsAsset);
            var g = panel.gameObject;

            panel.balanceLabel = Counter("Balance", g, "coins");
            panel.diamondLabel = Counter("Diamonds", g, "diamond");
            panel.levelLabel = Counter("Level", g, "star");
            panel.progressBar = Make.Obj<UIProgressBar>("XPBar", g);
            panel.luckyLabel = Counter("Lucky", g, "clover");
            panel.LuckyElapsedTimeLabel = Make.Label("LuckyTimeLabel", panel.luckyLabel.transform.parent.gameObject);
            panel.wheelOfFortuneLabel = Make.Label("WheelTimerLabel", g);
            panel.safeBonusLabel = Make.Label("SafeTimerLabel", g);
            panel.chestBonusLabel = Make.Label("ChestTimerLabel", g);

            panel.buyButton = Make.Button("ShopButton", g, panel.BuyButtonClick, "Buy");
            var dailyTasks = Make.Button("DailyTasksButton", g, panel.DailyTasksClick, "Daily tasks").gameObject;
            // The circle on it that DailyTasksManager finds by its tag (so it is saved active) and shows
            // while a finished task waits to be claimed.
            var circle = Make.Sprite("DailyTasksCircle", dailyTasks, "circle").gameObject;
            circle.tag = "DailyTasksCircleCounter";
            Make.Label("DailyTasksCircleLabel", circle, "!");
            Make.Button("SettingsButton", g, panel.SettingsButtonClick, "Settings");
            panel.backButton = Make.Button("BackButton", g, panel.BackButtonClick, "Back");
            var vrSwitch = Make.Obj<VR3Dswitch>("VRSwitchButton", g);
            panel.vrSwitchButton = vrSwitch.gameObject.AddComponent<UIButton>();
            EventDelegate.Add(panel.vrSwitchButton.onClick, vrSwitch.switchGameMode);
            Make.Label("Label", vrSwitch.gameObject, "3D / VR");

            LoadingBar();
            ShopPart.Build();
            return g;
        }

        /// <summary>A counter group: its "Image" (pulsed by TweenScale on each change) and its label.</summary>
        static UILabel Counter(string name, GameObject parent, string icon)
        {
            var group = Make.Obj(name, parent);
            var pulse = Make.Sprite("Image", group, icon).gameObject.AddComponent<TweenScale>();
            pulse.from = Vector3.one * 1.2f;
            pulse.to = Vector3.one;
            pulse.duration = 0.3f;
            pulse.enabled = false;
            return Make.Label(name + "Label", group);
        }

        /// <summary>
        /// The overlay MenuLoadingBar parents to the main camera: the hold-to-load fill, the view
        /// finder and the info dialog (hidden until a message shows).
        /// </summary>
        static void LoadingBar()
        {
            var bar = Make.Obj<MenuLoadingBar>("MenuLoadingBar");
            bar.LoadingBarSprite = Make.Sprite("LoadingBar", bar.gameObject, "loading_fill");
            bar.LoadingBarSprite.gameObject.SetActive(false);
            bar.ViewFinderSprite = Make.Sprite("ViewFinder", bar.gameObject, "viewfinder");
            var dialog = Make.Obj("InfoDialog", bar.gameObject, false).AddComponent<MenuVRInfoDialog>();
            dialog.InfoLabel = Make.Label("InfoLabel", dialog.gameObject);
            bar.InfoDialog = dialog;
        }

        /// <summary>The no-funds dialog (its Yes opens the shop) and the dialog unlocking a slot machine for diamonds.</summary>
        public static void RegisterAssets()
        {
            Engine.RegisterAsset(NoFoundsAsset, () =>
            {
                var dialog = Make.Obj<NoFoundsDialog>(NoFoundsAsset);
                Make.Label("NoFoundsText", dialog.gameObject, "Not enough funds. Do you want to buy more?");
                Make.Button("NoFoundsYesButton", dialog.gameObject, dialog.Yes_press, "Yes");
                Make.Button("NoFoundsNoButton", dialog.gameObject, dialog.No_press, "No");
                return dialog.gameObject;
            });
            Engine.RegisterAsset(UnlockSlotsAsset, () =>
            {
                var dialog = Make.Obj<UnlockSlotsDialog>(UnlockSlotsAsset);
                dialog.title = Make.Label("UnlockTitle", dialog.gameObject);
                var price = Make.Sprite("UnlockPriceIcon", dialog.gameObject, "diamond").gameObject;
                dialog.price = Make.Label("UnlockPrice", price);
                Make.Button("UnlockBuyButton", dialog.gameObject, dialog.BuyClick, "Unlock");
                Make.Button("UnlockCancelButton", dialog.gameObject, dialog.CancelClick, "Cancel");
                return dialog.gameObject;
            });
        }
    }
}
