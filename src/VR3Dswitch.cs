/*
 * On tablets this object destroys itself on enable. Otherwise a click plays the sound, flips
 * Is3Dmode on Gracz and reloads the current scene through the loader scene, with a flag blocking
 * repeat clicks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VR3Dswitch : MonoBehaviour
{
    bool switchInProgress = false;

    void OnEnable()
    {
        if (Singleton<Gracz>.Instance.IsTablet)
        {
            Destroy(gameObject);
        }
    }

    public void switchGameMode()
    {

        if(SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayClickSound();
        }

        // The click sound still plays for a blocked repeat click, because it comes before this
        // check.
        if (switchInProgress)
        {
            return;
        }

        Singleton<Gracz>.Instance.Is3Dmode = !Singleton<Gracz>.Instance.Is3Dmode;

        StartCoroutine(doSwitch());

        switchInProgress = true;
    }

    IEnumerator doSwitch()
    {
        Singleton<Gracz>.Instance.SceneToLoad = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
        yield return null;

        switchInProgress = false;
    }
}
