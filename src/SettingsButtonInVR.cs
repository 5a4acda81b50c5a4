/*
 * Hides the settings button on enable in 3D mode. A click calls OnApplicationPause(true) on Gracz
 * and plays the click sound.
 */
using UnityEngine;

public class SettingsButtonInVR : MonoBehaviour
{
    public GameObject settingsButton;

    void OnEnable()
    {
        if (Singleton<Gracz>.Instance.Is3Dmode)
        {
            settingsButton.SetActive(false);
        }
    }

    public void SettingsButtonClick()
    {
        Singleton<Gracz>.Instance.OnApplicationPause(true);
        if(SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayClickSound();
        }
    }
}
