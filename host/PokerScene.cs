// The Poker scene (video poker): the dealer at the table, the UI root with the top panel, the row
// of five cards, the result window, the 3D and VR bottom bars and the home button; and the card
// prefab the deck panel instantiates.
using UnityEngine;

namespace Host
{
    public static class PokerScene
    {
        public static void Build()
        {
            var dealer = Make.Obj<Krupierka>("Krupierka");
            dealer.KrupierkaAnimator = dealer.gameObject.AddComponent<Animator>();
            dealer.Tasowanie = Make.Obj("Tasowanie", dealer.gameObject);
            dealer.Rozdawanie = Make.Obj("Rozdawanie", dealer.gameObject);

            // Before the UI root, so that on leaving the scene its OnDisable still finds the cards.
            var game = Make.Obj<PokerGameController>("PokerGame");
            game.inGC = game.gameObject.AddComponent<InGameController>();

            var uiRoot = Make.Obj("UI Root");
            uiRoot.AddComponent<UIRoot>();
            TopPanelPart.Build(uiRoot);
            DialogPart.Build(uiRoot);

            var deck = Make.Obj<DeckPanelController>("DeckPanel", uiRoot);
            deck.gameObject.AddComponent<UIPanel>().height = 400f;
            deck.cardPrefab = (GameObject)Engine.Asset("PokerCard");
            deck.cardsGrid = Make.Obj<UIGrid>("CardsGrid", deck.gameObject);
            deck.cardsGrid.cellHeight = 300f;
            deck.TapToHoldLabels = Make.Obj("TapToHoldLabels", deck.gameObject);
            for (int i = 1; i <= 5; i++) Make.Label("TapToHold" + i, deck.TapToHoldLabels, "TAP TO HOLD");
            game.deckPanel = deck;

            game.winContainer = Make.Obj("WinContainer", uiRoot, false);
            game.winLabel = Make.Label("ResultLabel", game.winContainer);

            game.bottomPanel3D = BottomPanel("BottomPanel3D", uiRoot);
            game.bottomPanelVR = BottomPanel("BottomPanelVR", uiRoot);

            var home = Make.Button("HomeButton", uiRoot, null).gameObject.AddComponent<HomeButton>();
            EventDelegate.Add(home.GetComponent<UIButton>().onClick, home.GoHome);
        }

        /// <summary>A bottom bar: bet down and up, deal/draw, and the bet and win labels bound to its texts.</summary>
        static BottomPanelController BottomPanel(string name, GameObject uiRoot)
        {
            var panel = Make.Obj<BottomPanelController>(name, uiRoot);
            Make.Button("BetDownButton", panel.gameObject, panel.DecreaseBet, "-");
            Make.Button("BetUpButton", panel.gameObject, panel.IncreaseBet, "+");
            panel.dealButton = Make.Button("DealButton", panel.gameObject, panel.Deal, "DEAL / DRAW");
            Bind(Make.Label("BetLabel", panel.gameObject), panel, "BetText");
            Bind(Make.Label("WinAmountLabel", panel.gameObject), panel, "WinText");
            return panel;
        }

        /// <summary>NGUI's PropertyBinding: the label shows the source's value each frame.</summary>
        static void Bind(Behaviour target, Component source, string sourceName, string targetName = "text")
        {
            var binding = target.gameObject.AddComponent<PropertyBinding>();
            binding.source = new PropertyReference(source, sourceName);
            binding.target = new PropertyReference(target, targetName);
        }

        public static void RegisterAssets()
        {
            // A card: its sprite is the card face ("tyl" is the back), two flips (to the back, then
            // up), and the hold highlight "Background" as child 1. The Face and Held labels show
            // the sprite and the highlight as text, since no art is drawn here.
            Engine.RegisterAsset("PokerCard", () =>
            {
                var card = Make.Sprite("PokerCard", null, "tyl");
                card.width = 140;
                card.height = 200;
                card.gameObject.AddComponent<UIButton>();
                var toBack = card.gameObject.AddComponent<TweenRotation>();
                toBack.from = Vector3.zero;
                toBack.to = new Vector3(0, 90, 0);
                var reveal = card.gameObject.AddComponent<TweenRotation>();
                reveal.from = new Vector3(0, 90, 0);
                reveal.to = Vector3.zero;
                // Flips shorter than the 0.2 s between dealt cards: the deal clears the flip
                // callbacks 0.2 s after the last card's flip starts.
                foreach (var tween in new[] { toBack, reveal })
                {
                    tween.duration = 0.15f;
                    tween.enabled = false;
                }
                card.gameObject.AddComponent<NameInRow>().Prefix = "Card";
                Bind(Make.Label("Face", card.gameObject, card.spriteName), card, "spriteName");
                var background = Make.Sprite("Background", card.gameObject, "hold");
                var held = Make.Label("Held", background.gameObject, "HELD");
                background.enabled = held.enabled = false;
                Bind(held, background, "enabled", "enabled");
                return card.gameObject;
            });
        }
    }

    /// <summary>
    /// Host aid: names an instantiated row item by its place (Card1..Card5), so that a typed
    /// `click` can reach each one; the clones would otherwise share one name.
    /// </summary>
    public class NameInRow : MonoBehaviour
    {
        public string Prefix;

        void Start()
        {
            gameObject.name = Prefix + (transform.GetSiblingIndex() + 1);
        }
    }
}
