// The BlackJack scene as its scene file would hold it: the camera rig and InGameMenu, the UI root
// with the top panel, the dealer's hand, three betting spots (each followed by the hand a split of
// it goes to), the bottom panel of Deal/Hit, Stand, Double and Split, the home button, the
// Krupierka dealer and the BlackjackGameController wired to them. The card prefab is an asset.
// Labels bound to sprite names (a card's Face, the Deal button's DealOrHit) show as text what the
// art would show.
using UnityEngine;

namespace Host
{
    public static class BlackJackScene
    {
        const string CardAsset = "BlackjackCard";
        const int Spots = 3;

        public static void Build()
        {
            // First in the scene, so on leaving it its OnDisable cleans up the hands while they exist.
            var game = Make.Obj<BlackjackGameController>("BlackjackGameController");
            var uiRoot = Make.CameraRigAndUi();

            var table = Make.Obj("Table", uiRoot);
            var card = (GameObject)Engine.Asset(CardAsset);

            var dealer = Make.Obj<BlackjackCasinoDeckController>("CasinoDeck", table);
            Hand(dealer, "Dealer", card);

            var decks = new BlackjackPlayerDeckController[Spots * 2];
            for (int i = 0; i < decks.Length; i++)
            {
                // Spot n (1..3) and, after it, the hand its split goes to (n + "Split").
                string id = (i / 2 + 1) + (i % 2 == 0 ? "" : "Split");
                decks[i] = PlayerDeck(table, id, card);
            }

            var panel = Make.Obj<BlackjackBottomPanelController>("BottomPanel", uiRoot);
            panel.dealButton = SpriteButton("DealButton", panel.gameObject, "deal");
            Bind(Make.Label("DealOrHit", panel.dealButton.gameObject), panel.dealButton.GetComponent<UISprite>(), "spriteName");
            panel.standButton = SpriteButton("StandButton", panel.gameObject, "stand");
            panel.doubleButton = SpriteButton("DoubleButton", panel.gameObject, "double");
            panel.splitButton = SpriteButton("SplitButton", panel.gameObject, "split");

            var home = Make.Obj<HomeButton>("HomeButton", uiRoot);
            home.gameObject.AddComponent<UISprite>().spriteName = "home";
            EventDelegate.Add(home.gameObject.AddComponent<UIButton>().onClick, home.GoHome);

            var krupierka = Make.Obj<Krupierka>("Krupierka");
            krupierka.KrupierkaAnimator = krupierka.gameObject.AddComponent<Animator>();
            krupierka.Tasowanie = Make.Obj("Tasowanie", krupierka.gameObject);
            krupierka.Rozdawanie = Make.Obj("Rozdawanie", krupierka.gameObject);

            game.inGC = game.gameObject.AddComponent<InGameController>();
            game.bottomPanelVR = panel;
            game.bottomPanel3D = panel;
            game.playerDeckInitial = decks;
            game.casinoDeck = dealer;
            game.winContainer = Make.Obj("WinContainer", uiRoot);
            game.deckScale = Vector3.one;
        }

        /// <summary>The card the hands deal: a button sprite with the two half-turn tweens FlipCard plays.</summary>
        public static void RegisterAssets()
        {
            Engine.RegisterAsset(CardAsset, () =>
            {
                var root = Make.Obj(CardAsset);
                var sprite = root.AddComponent<UISprite>();
                sprite.spriteName = "tyl";
                sprite.width = 70;
                sprite.height = 100;
                root.AddComponent<UIButton>();
                Bind(Make.Label("Face", root), sprite, "spriteName");
                foreach (var to in new[] { new Vector3(0, 90, 0), new Vector3(0, 180, 0) })
                {
                    var tween = root.AddComponent<TweenRotation>();
                    tween.from = to - new Vector3(0, 90, 0);
                    tween.to = to;
                    tween.duration = 0.2f;
                    tween.enabled = false;
                }
                return root;
            });
        }

        /// <summary>The grid the cards go to and the points label; a hand's panel gives it its draw height.</summary>
        static void Hand(BlackjackDeckController deck, string id, GameObject card)
        {
            deck.gameObject.AddComponent<UIPanel>();
            deck.cardsGrid = Make.Obj<UIGrid>("Cards" + id, deck.gameObject);
            deck.cardsGrid.cellWidth = 40;
            deck.cardsGrid.cellHeight = 100;
            deck.scoreLabel = Make.Label("Score" + id, deck.gameObject, "0");
            deck.cardPrefab = card;
        }

        static BlackjackPlayerDeckController PlayerDeck(GameObject table, string id, GameObject card)
        {
            var deck = Make.Obj<BlackjackPlayerDeckController>("PlayerDeck" + id, table);
            var go = deck.gameObject;
            Hand(deck, id, card);
            deck.betLabel = Make.Label("Bet" + id, go, "0");
            deck.winLabel = Make.Label("Win" + id, go);
            deck.insuranceLabel = Make.Label("Insurance" + id, go);
            deck.activeIndicator = Make.Sprite("Indicator" + id, go, "szare");
            deck.increaseButton = SpriteButton("BetUp" + id, go, "plus");
            deck.decreaseButton = SpriteButton("BetDown" + id, go, "minus");
            deck.insuranceContainer = Make.Obj("InsuranceWindow" + id, go);
            Make.Label("InsuranceQuestion" + id, deck.insuranceContainer, "Insurance?");
            deck.insuranceYes = SpriteButton("InsuranceYes" + id, deck.insuranceContainer, "yes");
            deck.insuranceNo = SpriteButton("InsuranceNo" + id, deck.insuranceContainer, "no");
            deck.blackJackSprite = Make.Obj<BlackJackSprite>("BlackJackSprite" + id, go);
            deck.blackJackSprite.spriteGO = Make.Sprite("BlackJackImage" + id, deck.blackJackSprite.gameObject, "blackjack").gameObject;
            deck.blackJackSprite.spriteGO.AddComponent<TweenPosition>().enabled = false;
            return deck;
        }

        /// <summary>NGUI's PropertyBinding: the label shows the sprite's name (no art is drawn here).</summary>
        static void Bind(UILabel label, Component source, string sourceName)
        {
            var binding = label.gameObject.AddComponent<PropertyBinding>();
            binding.source = new PropertyReference(source, sourceName);
            binding.target = new PropertyReference(label, "text");
        }

        /// <summary>An NGUI button drawn by its own sprite; the scripts wire its onClick themselves.</summary>
        static UIButton SpriteButton(string name, GameObject parent, string spriteName)
        {
            return Make.Sprite(name, parent, spriteName).gameObject.AddComponent<UIButton>();
        }
    }
}
