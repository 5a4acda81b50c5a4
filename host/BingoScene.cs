// The Bingo scene as its scene file would hold it: the camera rig and InGameMenu, the UI root with
// the top panel, the player's card (BingoCardController), the drawn-numbers bar and the 75-number
// map, the Start and BINGO buttons, the result panel with its label, the home button, and the
// BingoGameController wired to them. The card cell, bar tile and map cell prefabs are assets.
using UnityEngine;

namespace Host
{
    public static class BingoScene
    {
        const string BallAsset = "BingoBall";
        const string BarNumberAsset = "BingoBarNumber";
        const string MapNumberAsset = "BingoMapNumber";

        public static void Build()
        {
            var uiRoot = Make.CameraRigAndUi();

            var game = Make.Obj<BingoGameController>("BingoGameController");
            game.inGC = game.gameObject.AddComponent<InGameController>();

            var card = Make.Obj<BingoCardController>("BingoCard", uiRoot);
            Widget(card.gameObject, 500, 500);
            card.bingoController = game;
            card.buttonPrefab = (GameObject)Engine.Asset(BallAsset);
            var cells = Make.Obj<UITable>("Table", card.gameObject);
            cells.columns = 5;
            cells.gameObject.AddComponent<CellNames>().Prefix = "Ball";
            game.bingoCard = card;

            var bar = Make.Obj<NumbersBarController>("NumbersBar", uiRoot);
            Widget(bar.gameObject, 600, 60);
            bar.numberPrefab = (GameObject)Engine.Asset(BarNumberAsset);
            game.numbersBar = bar;

            var map = Make.Obj<NumbersMapController>("NumbersMap", uiRoot);
            Widget(map.gameObject, 250, 750);
            map.numberPrefab = (GameObject)Engine.Asset(MapNumberAsset);
            Make.Obj<UITable>("Table", map.gameObject).columns = 5;
            game.numbersMap = map;

            game.startButton = Make.Button("StartButton", uiRoot, game.StartButton, "Start").gameObject;
            game.bingoButton = Make.Button("BingoButton", uiRoot, game.BingoButton, "BINGO").gameObject;
            game.bingoButton.SetActive(false);
            game.resultContainer = Make.Obj("ResultContainer", uiRoot, false);
            game.winLabel = Make.Label("WinLabel", game.resultContainer);

            var home = Make.Obj<HomeButton>("HomeButton", uiRoot);
            home.gameObject.AddComponent<UISprite>().spriteName = "home";
            EventDelegate.Add(home.gameObject.AddComponent<UIButton>().onClick, home.GoHome);
        }

        /// <summary>
        /// The card cell (a button sprite with its number label), the bar's ball tile (number,
        /// letter, background and the slide tween) and the map cell (number and background).
        /// </summary>
        public static void RegisterAssets()
        {
            Engine.RegisterAsset(BallAsset, () =>
            {
                var root = Make.Sprite(BallAsset, null, "aa1").gameObject;
                root.AddComponent<UIButton>();
                Make.Label("Label", root);
                return root;
            });
            Engine.RegisterAsset(BarNumberAsset, () =>
            {
                var root = Make.Obj<UIWidget>(BarNumberAsset).gameObject;
                Make.Sprite("Background", root);
                Make.Label("Letter", root);
                Make.Label("Number", root);
                var tween = root.AddComponent<TweenPosition>();
                tween.duration = 0.5f;
                tween.enabled = false;
                return root;
            });
            Engine.RegisterAsset(MapNumberAsset, () =>
            {
                var root = Make.Obj<UIWidget>(MapNumberAsset).gameObject;
                Make.Sprite("Background", root, "map");
                Make.Label("Number", root);
                return root;
            });
        }

        static void Widget(GameObject go, int width, int height)
        {
            var w = go.AddComponent<UIWidget>();
            w.width = width;
            w.height = height;
        }
    }

    /// <summary>
    /// Host input routing only: the card's cells are clones of one prefab, which a player tells
    /// apart by the number they show; each new cell is named Prefix + its label ("Ball12"), so
    /// `click Ball12` reaches it.
    /// </summary>
    public class CellNames : MonoBehaviour
    {
        public string Prefix;

        void LateUpdate()
        {
            foreach (Transform cell in transform)
            {
                if (!cell.name.EndsWith("(Clone)")) continue;
                var label = cell.Find("Label");
                if (label != null) cell.name = Prefix + label.GetComponent<UILabel>().text;
            }
        }
    }
}
