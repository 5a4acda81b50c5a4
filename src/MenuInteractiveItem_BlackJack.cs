/*
 * Once the hold finishes, records the 3D or carpet analytics mode, names the blackjack scene as
 * the one to load and opens the loader scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuInteractiveItem_BlackJack : MenuInteractiveItem
{
    public override IEnumerator nextStep()
    {
        GameAnalitics.CurrentMode = Singleton<Gracz>.Instance.Is3Dmode ? GameAnalitics.GameMode.Backpack3D : GameAnalitics.GameMode.FlyingMagicCarpet;

        Singleton<Gracz>.Instance.SceneToLoad = Settings.SCENE_BLACK_JACK;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
        yield return null;
    }
}
