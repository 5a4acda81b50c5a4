// The host's scene registry, in the game's build order (build index = position).
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Login", LoginScene.Build);
            Engine.RegisterScene("Loading", () => { });
            Engine.RegisterScene("NewMenu", () => { });
            Engine.RegisterScene("SlotsScene", () => { });
            Engine.RegisterScene("BlackJack", () => { });
            Engine.RegisterScene("Poker", () => { });
            Engine.RegisterScene("Bingo", () => { });
            Engine.RegisterScene("SceneLoader", () => { });
        }
    }
}
