/*
 * Plays the click sound if a sound manager exists, then loads the menu scene asynchronously from a
 * coroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeButton : MonoBehaviour
{
    public void GoHome()
    {
        if(SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayClickSound();
        }
        // The coroutine is found by its name string at runtime. Renaming LoadHome without updating
        // this string stops the scene load.
        StartCoroutine("LoadHome");
    }

    System.Collections.IEnumerator LoadHome()
    {
        //Wait until the level is loaded
        yield return SceneManager.LoadSceneAsync(Settings.MENU_SCENE);
    }
}
