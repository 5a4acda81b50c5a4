/*
 * On enable the panel writes Gracz's current values into its labels and subscribes to five change
 * events, which it removes on disable unless the game is quitting. Balance and diamond use plain
 * ToString with no grouping or rounding. Change handlers rewrite the whole value without delta
 * labels. Buttons reload scenes directly through the Application API instead of the loader scene.
 */
using UnityEngine;

/// <summary>
/// VR variant of the top bar, fed from Gracz. The bar is set without tweening and
/// there are no bonus timers.
/// </summary>
public class TopPanelVR : MonoBehaviour
{
    public UIProgressBar progressBar;
    public UILabel balanceLabel;
    public UILabel levelLabel;
    public UILabel luckyLabel;
    public UILabel diamondLabel;
    public GameObject vrButton;
    public GameObject homeButton;

    void Start()
    {
        // The VR toggle stays visible only on the menu scene.
        if (!Application.loadedLevelName.Equals(Settings.MENU_SCENE))
        {
            vrButton.SetActive(false);
        }
    }

    public void HomeButtonClick()
    {
        Application.LoadLevel(Settings.MENU_SCENE);
    }

    public void VRButtonClick()
    {
        Debug.Log("VR BUTTON CLICK");
        // Reloading the current scene by index re-runs OnEnable and Start handlers that read
        // Is3Dmode, such as the one in SettingsButtonInVR.
        Gracz.Instance.Is3Dmode = !Gracz.Instance.Is3Dmode;
        Application.LoadLevel(Application.loadedLevel);
    }

    #region Gui Properties
    public string Balance
    {
        set
        {
            balanceLabel.text = value;

            // Here the pulse image is a child of the label's parent, as in Diamond and Level.
            TweenScale imageTween = balanceLabel.transform.parent.FindChild("Image").GetComponent<TweenScale>();
            imageTween.enabled = true;
            imageTween.ResetToBeginning();
        }
    }

    public string Diamond
    {
        set
        {
            diamondLabel.text = value;

            TweenScale imageTween = diamondLabel.transform.parent.FindChild("Image").GetComponent<TweenScale>();
            imageTween.enabled = true;
            imageTween.ResetToBeginning();
            imageTween.Play();
        }
    }

    public string Lucky
    {
        set
        {
            luckyLabel.text = value;

            // Unlike the other setters, this looks for Image under the label itself, so the label
            // needs that child with a TweenScale.
            TweenScale imageTween = luckyLabel.gameObject.transform.FindChild("Image").GetComponent<TweenScale>();
            imageTween.enabled = true;
            imageTween.ResetToBeginning();
        }
    }

    public string Level
    {
        set
        {
            levelLabel.text = value;

            TweenScale imageTween = levelLabel.transform.parent.FindChild("Image").GetComponent<TweenScale>();
            imageTween.enabled = true;
            imageTween.ResetToBeginning();
        }
    }

    public float Progress
    {
        set
        {
            // Applied at once. For example, Points 30 with PointCap 120 gives 0.25, and any value
            // above 1 shows a full bar.
            progressBar.value = Mathf.Clamp(value, 0.0f, 1.0f);
        }
    }
    #endregion

    #region MonoBehaviour Functions
    void OnEnable()
    {
        Balance = Gracz.Instance.Balance.ToString();
        Diamond = Gracz.Instance.Diamond.ToString();
        Level = Gracz.Instance.Level.ToString();
        Progress = Gracz.Instance.Points * 1.0f / Gracz.Instance.PointCap;
        Lucky = formatLuckyCount(Gracz.Instance.LuckyCount);

        // Every subscription here has a matching removal in OnDisable, so keep the two lists in
        // step.
        Gracz.Instance.OnBalanceChange += playerBalanceChange;
        Gracz.Instance.OnDiamondChange += playerDiamondChange;
        Gracz.Instance.OnLevelChange += playerLevelChange;
        Gracz.Instance.OnPointsChange += playerPointsChange;
        Gracz.Instance.OnLuckyChange += LuckyChange;
    }

    void OnDisable()
    {
        if (!Game.Quitting)
        {
            Gracz.Instance.OnBalanceChange -= playerBalanceChange;
            Gracz.Instance.OnDiamondChange -= playerDiamondChange;
            Gracz.Instance.OnLevelChange -= playerLevelChange;
            Gracz.Instance.OnPointsChange -= playerPointsChange;
            Gracz.Instance.OnLuckyChange -= LuckyChange; 
        }
    }
    #endregion

    void LuckyChange(object sender, System.EventArgs e)
    {
        Lucky = formatLuckyCount(Gracz.Instance.LuckyCount);
    }

    void playerDiamondChange(object sender, System.EventArgs e)
    {
        Diamond = Gracz.Instance.Diamond.ToString();
    }

    void playerBalanceChange(object sender, ValueEventArgs e)
    {
        Balance = Gracz.Instance.Balance.ToString();
    }

    void playerLevelChange(object sender, System.EventArgs e)
    {
        Level = Gracz.Instance.Level.ToString();
    }

    void playerPointsChange(object sender, System.EventArgs e)
    {
        Progress = Gracz.Instance.Points * 1.0f / Gracz.Instance.PointCap;
    }
    string formatLuckyCount(float percent)
    {
        return string.Format("+{0}%", percent);
    }
}
