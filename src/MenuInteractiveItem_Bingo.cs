/*
 * After the hold completes, tags the analytics mode from the player's 3D flag, sets bingo as the
 * player's pending scene and switches to the loader scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuInteractiveItem_Bingo : MenuInteractiveItem
{
    public override IEnumerator nextStep()
    {
        GameAnalitics.CurrentMode = Singleton<Gracz>.Instance.Is3Dmode ? GameAnalitics.GameMode.Backpack3D : GameAnalitics.GameMode.FlyingMagicCarpet;

        Singleton<Gracz>.Instance.SceneToLoad = Settings.SCENE_BINGO;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
        yield return null;
    }
}
