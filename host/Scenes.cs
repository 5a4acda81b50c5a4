// The host's scene registry, in the game's build order (build index = position), and the assets
// (prefabs) that the code instantiates or loads from Resources.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Login", LoginScene.Build);
            Engine.RegisterScene("Loading", LoadingScene.Build);
            Engine.RegisterScene("NewMenu", MenuScene.Build);
            Engine.RegisterScene("SlotsScene", SlotsScene.Build);
            Engine.RegisterScene("BlackJack", BlackJackScene.Build);
            Engine.RegisterScene("Poker", PokerScene.Build);
            Engine.RegisterScene("Bingo", BingoScene.Build);
            Engine.RegisterScene("SceneLoader", SceneLoaderScene.Build);
            Engine.RegisterScene("Setup", SetupScene.Build);
            Engine.RegisterScene(CharacterChoiceScene.Name, CharacterChoiceScene.Build);

            TopPanelPart.RegisterAssets();
            MenuScene.RegisterAssets();
            SlotsScene.RegisterAssets();
            BlackJackScene.RegisterAssets();
            PokerScene.RegisterAssets();
            BingoScene.RegisterAssets();
        }
    }
}
