/*
 * Runs a pause overlay that freezes game time while enabled and restores it when disabled or
 * destroyed. OnEnable caches the scene's StereoController and GazeInputModule, copies audio and
 * view settings from the Gracz singleton into the controls, and turns gaze input off. OnDisable
 * returns gaze input to its earlier state and sets timeScale back to 1. The slider and toggle
 * callbacks write straight back to the singleton, and Update makes the background opaque again
 * after a stereo change has dimmed it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public GameObject VRMultipler;
    public GameObject LookSensitivity;

    public bool paused;
    public GameObject PausePanel;
    public GameObject ResetPlayerPositionButton;
    public GameObject ResetTutorialButton;
    public Image Background;
    public Text StereoMultiplerLabel;
    public Text LookSensitivityLabel;
    public Toggle SfxToggle, MusicToggle;

    StereoController mStereoController;
    GazeInputModule mGazeInputModule;
    /// <summary>
    /// Gaze state is captured on enable so that OnDisable restores it instead of forcing it on.
    /// </summary>
    private bool gazeWasEnabled;
    /// <summary>
    /// Seconds left before the dimmed background turns opaque again; it is counted down only while
    /// backgroundCanChange is true.
    /// </summary>
    private float backgroundResetTime;
    private bool backgroundCanChange;

    // Use this for initialization
    void Start()
    {
        paused = false;
    }

    void OnEnable()
    {
        mStereoController = (StereoController)FindObjectOfType(typeof(StereoController));
        mGazeInputModule = (GazeInputModule)FindObjectOfType(typeof(GazeInputModule));
        SfxToggle.isOn = Singleton<Gracz>.Instance.isSfxOn;
        MusicToggle.isOn = Singleton<Gracz>.Instance.isMusicOn;
        if (mStereoController != null)
        {
            StereoMultiplerLabel.text = string.Format("{0}", mStereoController.stereoMultiplier);
        }
        if (mGazeInputModule != null)
        {
            gazeWasEnabled = mGazeInputModule.enabled;
            mGazeInputModule.enabled = false;
        }

        if (Singleton<Gracz>.Instance.Is3Dmode)
        {
            VRMultipler.SetActive(false);
            LookSensitivity.SetActive(true);
            // The slider shows sensitivity minus 0.6, and LookSensitivityChange adds the 0.6 back:
            // a stored 1.0 shows as 0.40, and moving the slider to 0.40 stores 1.0 again.
            LookSensitivity.GetComponent<Slider>().value = Singleton<Gracz>.Instance.LookSensitivity - 0.6f;
            LookSensitivityLabel.text = string.Format("{0:0.00}", Singleton<Gracz>.Instance.LookSensitivity - 0.6f);
        }
        else
        {
            VRMultipler.SetActive(true);
            LookSensitivity.SetActive(false);
            VRMultipler.GetComponent<Slider>().value = Singleton<Gracz>.Instance.StereoMultipler;
            StereoMultiplerLabel.text = string.Format("{0:0.00}", Singleton<Gracz>.Instance.StereoMultipler);
        }
        // The reset buttons are only ever hidden here, never shown, so in the menu scene they keep
        // whatever state they already had.
        if (!(SceneManager.GetActiveScene().name.Equals(Settings.MENU_SCENE)))
        {
            ResetPlayerPositionButton.SetActive(false);
            ResetTutorialButton.SetActive(false);
        }

        // With timeScale at 0, scaled timers such as WaitForSeconds stop everywhere in the scene
        // until OnDisable resets it.
        Time.timeScale = 0;
        Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, 1f);
    }

    /// <summary>
    /// Restores normal time and gaze input when the menu closes, including after ResumeButton
    /// destroys it.
    /// </summary>
    void OnDisable()
    {
        if (mGazeInputModule != null)
        {
            mGazeInputModule.enabled = gazeWasEnabled;
        }

        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (backgroundCanChange)
        {
            if (backgroundResetTime > 0.0f)
            {
                // This uses fixedDeltaTime, a setting that timeScale 0 does not zero, so the
                // countdown still advances while paused. The same amount is subtracted each frame,
                // so the real delay depends on frame rate.
                backgroundResetTime -= Time.fixedDeltaTime;
            }
            else
            {
                Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, 1f);
                backgroundCanChange = false;
            }
        }
    }

    public void ResumeButton()
    {
        // Destroying the object triggers OnDisable, which restores time and gaze input.
        Destroy(this.gameObject);
    }

    public void ExitButton()
    {
        Singleton<Gracz>.Instance.CommitToCloud(true);
        Application.Quit();
    }

    public void AchievementsClick()
    {
        if (AchievementsManager.Instance != null)
        {
            AchievementsManager.Instance.ShowAchievementsUI();
        }
    }

    public void LeaderboardClick()
    {
        if (AchievementsManager.Instance != null)
        {
            AchievementsManager.Instance.ShowLeaderboardUI();
        }
    }

    public void Game1Click()
    {
        Application.OpenURL(Settings.GAME1_MARKET_LINK);
    }

    public void Game2Click()
    {
        Application.OpenURL(Settings.GAME2_MARKET_LINK);   
    }

    public void MusicToggleValueChange(bool isMusicOn)
    {
        Singleton<Gracz>.Instance.isMusicOn = isMusicOn;
    }

    public void SfxToggleValueChange(bool isSfxOn)
    {
        Singleton<Gracz>.Instance.isSfxOn = isSfxOn;
    }

    public void StereoMultiplerChange(float multipler)
    {
        StereoMultiplerLabel.text = string.Format("{0:0.00}", multipler);
        Singleton<Gracz>.Instance.StereoMultipler = multipler;
        // The label and saved value are updated even without a StereoController; only the live
        // change and the background dimming need one.
        if (mStereoController == null) return;
        mStereoController.stereoMultiplier = multipler;
        // This starts a countdown of 1.0 in Update, which restores alpha 1 when it runs out; until
        // then the background stays at alpha 0.2.
        backgroundResetTime = 1.0f;
        backgroundCanChange = true;
        Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, 0.2f);
    }

    public void LookSensitivityChange(float sensitivity)
    {
        LookSensitivityLabel.text = string.Format("{0:0.00}", sensitivity);
        Singleton<Gracz>.Instance.LookSensitivity = sensitivity + 0.6f;

    }

    public void ResetPlayerPosition()
    {
        FindObjectOfType<PosInMenu>().ResetPlayerPosition();
    }

    public void ResetTutorial()
    {
        Singleton<Gracz>.Instance._PoradnikData = null;
        ResetPlayerPosition();
        Singleton<Gracz>.Instance.CommitToCloud(true);
        // The current scene name is stored before the loader scene opens, so a loader such as
        // LoadScene, which loads whatever SceneToLoad names, reopens this scene with the tutorial
        // data cleared.
        Singleton<Gracz>.Instance.SceneToLoad = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
    }
}
