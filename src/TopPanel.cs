/*
 * Keeps the top bar's balance, diamond, level, lucky and progress widgets in step with the Gracz
 * singleton. OnEnable writes the current values and subscribes handlers to its change events, and
 * OnDisable removes them unless the game is quitting. Value handlers spawn a floating delta label,
 * then write the new formatted value through properties that restart a scale pulse on a sibling
 * Image. Progress is animated by iTween calling changeProgressBar. Buttons play the click sound
 * and route to the shop, daily tasks, settings pause or the scene loader, and the two dialogs are
 * each created at most once under UI Root.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TopPanel : MonoBehaviour
{
    /// <summary>
    /// Filled by the Instance getter on first access and reused afterwards.
    /// </summary>
    static TopPanel instance;
    public GameObject NoFoundsDialogPrefab;
    public GameObject unlockSlotsDialogPrefab;
    /// <summary>
    /// While non-null, the matching Show method returns early, so at most one dialog of each kind
    /// exists. Once Unity destroys the dialog, it compares equal to null and can be shown again.
    /// </summary>
    GameObject nofounds;
    GameObject unlockSlotsDialog;
    public UIButton buyButton;
    public UIButton backButton;
    public UIButton vrSwitchButton;
    public UIProgressBar progressBar;
    public UILabel balanceLabel;
    public UILabel levelLabel;
    public UILabel luckyLabel;
    public UILabel diamondLabel;
    public UILabel wheelOfFortuneLabel;
    public UILabel safeBonusLabel;
    public UILabel chestBonusLabel;
    public UILabel LuckyElapsedTimeLabel;

    public event EventHandler OnBuyButtonClick;
    public event EventHandler OnBackButtonClick;

    /// <summary>
    /// Duration in seconds shared by the progress tween, the delta label's move tween and the delta
    /// label's lifetime.
    /// </summary>
    float mAnimTime = 0.8f;
    /// <summary>
    /// Backing values for the matching properties. Level has no backing field, which makes it
    /// write-only.
    /// </summary>
    private string balance, lucky, diamond;
    private float progress;

    /// <summary>
    /// In 3D mode on the menu scene this disables only the UIButton component. OnEnable separately
    /// deactivates the whole back button object on the menu scene in any mode.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        if (Singleton<Gracz>.Instance.Is3Dmode)
        {
            if (SceneManager.GetActiveScene().name.Equals(Settings.MENU_SCENE))
            {
                backButton.enabled = false;
            }
        }
    }

    #region Monobehaviour Functions
    void OnEnable()
    {
        // The first values go through the properties, so each one also restarts its icon pulse.
        // Progress, however, goes straight into the bar without a tween or clamp.
        Balance = formatBalance(Singleton<Gracz>.Instance.Balance);
        Diamond = formatBalance(Singleton<Gracz>.Instance.Diamond);
        Level = Singleton<Gracz>.Instance.Level.ToString();
        // For example, Points 250 with PointCap 1000 gives 0.25.
        progress = Singleton<Gracz>.Instance.Points * 1.0f / Singleton<Gracz>.Instance.PointCap;
        progressBar.value = Progress;
        Lucky = formatLuckyCount(Singleton<Gracz>.Instance.LuckyCount);

        // Each subscription here has a matching removal in OnDisable. Adding one without the other
        // leaves Gracz calling into a disabled panel.
        Singleton<Gracz>.Instance.OnBalanceChange += playerBalanceChange;
        Singleton<Gracz>.Instance.OnDiamondChange += playerDiamondChange;
        Singleton<Gracz>.Instance.OnLevelChange += playerLevelChange;
        Singleton<Gracz>.Instance.OnPointsChange += playerPointsChange;
        Singleton<Gracz>.Instance.OnLuckyChange += LuckyChange;
        Singleton<Gracz>.Instance.OnLuckyLabelChange += LuckyLabelChange;
        Singleton<Gracz>.Instance.OnBonusWheelLabelChange += playerWheelBonusLabelChange;
        Singleton<Gracz>.Instance.OnBonusSafeLabelChange += playerSafeLabelChange;
        Singleton<Gracz>.Instance.OnBonusChestLabelChange += playerChestLabelChange;

        if(SceneManager.GetActiveScene().name.Equals(Settings.MENU_SCENE) && backButton != null)
        {
            backButton.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Skipped while quitting or once the singleton is gone, so teardown never touches a
        // missing Gracz.
        if (!Game.Quitting && Singleton<Gracz>.Instance != null)
        {
            Singleton<Gracz>.Instance.OnBalanceChange -= playerBalanceChange;
            Singleton<Gracz>.Instance.OnDiamondChange -= playerDiamondChange;
            Singleton<Gracz>.Instance.OnLevelChange -= playerLevelChange;
            Singleton<Gracz>.Instance.OnPointsChange -= playerPointsChange;
            Singleton<Gracz>.Instance.OnLuckyChange -= LuckyChange;
            Singleton<Gracz>.Instance.OnLuckyLabelChange -= LuckyLabelChange;
            Singleton<Gracz>.Instance.OnBonusWheelLabelChange -= playerWheelBonusLabelChange;
            Singleton<Gracz>.Instance.OnBonusSafeLabelChange -= playerSafeLabelChange;
            Singleton<Gracz>.Instance.OnBonusChestLabelChange -= playerChestLabelChange;
        }
    }
    #endregion

    #region Event Functions
    /// <summary>
    /// These label handlers copy preformatted strings from Gracz as they are, with no pulse or
    /// delta animation.
    /// </summary>
    void LuckyLabelChange(object sender, EventArgs e)
    {
        LuckyElapsedTimeLabel.text = Singleton<Gracz>.Instance.LuckyElapsedTimeLabel;
    }

    void playerWheelBonusLabelChange(object sender, EventArgs e)
    {
        wheelOfFortuneLabel.text = Singleton<Gracz>.Instance.BonusWheelLabel;
    }

    void playerSafeLabelChange(object sender, EventArgs e)
    {
        safeBonusLabel.text = Singleton<Gracz>.Instance.BonusSafeLabel;
    }

    void playerChestLabelChange(object sender, EventArgs e)
    {
        chestBonusLabel.text = Singleton<Gracz>.Instance.BonusChestLabel;
    }
    #endregion

    public void BackButtonClick()
    {
        // SceneToLoad is set before switching to the loader scene, the same order VR3Dswitch uses.
        Singleton<Gracz>.Instance.SceneToLoad = Settings.MENU_SCENE;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
    }

    #region Gui Properties
    public string Balance
    {
        get { return balance; }
        set
        {
            balance = value;
            balanceLabel.text = value;
            Transform parent = balanceLabel.transform.parent;
            // The label's parent must have a child named Image carrying a TweenScale; otherwise
            // this line throws. The pulse is reset here but not explicitly played.
            TweenScale pulse = parent.FindChild("Image").GetComponent<TweenScale>();
            pulse.enabled = true;
            pulse.ResetToBeginning();
        }
    }

    public string Lucky
    {
        get { return lucky; }
        set
        {
            // This follows the same pattern as Balance, but writes the label before the backing
            // field.
            luckyLabel.text = value;
            lucky = value;
            Transform parent = luckyLabel.transform.parent;
            TweenScale pulse = parent.FindChild("Image").GetComponent<TweenScale>();
            pulse.enabled = true;
            pulse.ResetToBeginning();
        }
    }

    public string Diamond
    {
        get { return diamond; }
        set
        {
            diamond = value;
            diamondLabel.text = value;
            Transform parent = diamondLabel.transform.parent;
            TweenScale pulse = parent.FindChild("Image").GetComponent<TweenScale>();
            pulse.enabled = true;
            pulse.ResetToBeginning();
            // Of the four pulse setters, only Diamond also calls Play after resetting.
            pulse.Play();
        }
    }

    public void DailyTasksClick()
    {
        if (DailyTasksManager.Instance != null)
        {
            DailyTasksManager.Instance.SwitchVisibility();
        }
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayClickSound();
        }
    }

    public void BuyButtonClick()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayClickSound();
        }

        // Listeners run before the shop panel opens. The panel opens only if a Shop instance
        // exists.
        if (OnBuyButtonClick != null)
        {
            OnBuyButtonClick(this, EventArgs.Empty);
        }

        if (Shop.Instance != null)
        {
            Shop.Instance.SwitchShopPanel(true);
        }
    }

    public void SettingsButtonClick()
    {
        // Behaves the same as SettingsButtonInVR.SettingsButtonClick.
        Singleton<Gracz>.Instance.OnApplicationPause(true);
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayClickSound();
        }
    }

    public void ShowNoFoundsDialog()
    {
        if(this.nofounds != null) { return;  }

        // The parent is looked up by the name UI Root on every call.
        GameObject root = GameObject.Find("UI Root");
        this.nofounds = NGUITools.AddChild(root, NoFoundsDialogPrefab);
    }

    public void ShowUnlockSlotsDialog(string sceneName)
    {
        if (this.unlockSlotsDialog != null)
        {
            return;
        }
        GameObject root = GameObject.Find("UI Root");
        this.unlockSlotsDialog = NGUITools.AddChild(root, unlockSlotsDialogPrefab);
        // The prefab must carry an UnlockSlotsDialog component, which receives the scene name.
        this.unlockSlotsDialog.GetComponent<UnlockSlotsDialog>().setValues(sceneName);
    }

    public static TopPanel Instance
    {
        get
        {
            if (instance == null)
                instance = GameObject.Find("TopPanel").GetComponent<TopPanel>();
            return instance;
        }
    }

    public string Level
    {
        set
        {
            // Concatenating with string.Empty turns a null value into an empty string.
            levelLabel.text = string.Empty + value;

            Transform parent = levelLabel.transform.parent;
            TweenScale pulse = parent.FindChild("Image").GetComponent<TweenScale>();
            pulse.enabled = true;
            pulse.ResetToBeginning();
        }
    }

    void playerDiamondChange(object sender, ValueEventArgs e)
    {
        // The copy is made before the label is rewritten, so it starts from the old text. If the
        // delta is zero, that old text is what floats.
        ValueChangeAnimation(diamondLabel, e);
        Diamond = formatBalance(Singleton<Gracz>.Instance.Diamond);
    }

    void LuckyChange(object sender, ValueEventArgs e)
    {
        ValueChangeAnimation(luckyLabel, e);
        Lucky = formatLuckyCount(Singleton<Gracz>.Instance.LuckyCount);
    }

    void playerBalanceChange(object sender, ValueEventArgs e)
    {
        ValueChangeAnimation(balanceLabel, e);
        Balance = formatBalance(Singleton<Gracz>.Instance.Balance);
    }

    void playerLevelChange(object sender, EventArgs e)
    {
        Level = Singleton<Gracz>.Instance.Level.ToString();
        // MenuLoadingBar.Instance must exist whenever the level changes while this panel is
        // enabled.
        MenuLoadingBar.Instance.ShowLevelUpDialog(Singleton<Gracz>.Instance.Level);
    }

    void playerPointsChange(object sender, EventArgs e)
    {
        // A PointCap of 0 with positive points gives float Infinity here rather than an exception,
        // and the Progress setter clamps that to 1.
        Progress = Singleton<Gracz>.Instance.Points * 1.0f / Singleton<Gracz>.Instance.PointCap;
    }

    public float Progress
    {
        get { return progress; }
        set
        {
            // Only the tween target is clamped. For example, 1.4 is stored as progress while the
            // bar animates to 1.
            float to = Mathf.Clamp(value, 0.0f, 1.0f);
            float from = this.progressBar.value;
            progress = value;
            // iTween calls changeProgressBar by name on each update with the interpolated value,
            // starting from the bar's current value.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", from, "to", to, "time", this.mAnimTime, "onupdate", "changeProgressBar"));
        }
    }

    private void changeProgressBar(float val)
    {
        this.progressBar.value = val;
    }
    #endregion

    #region private messages
    void ValueChangeAnimation(UILabel label, ValueEventArgs e)
    {
        // The label is duplicated and parented to the original. The copy starts 0.8 label heights
        // below, is shrunk to 90% height, eases up to the label over mAnimTime and is destroyed
        // when that time ends.
        GameObject copy = Instantiate(label.gameObject);
        UILabel copyLabel = copy.GetComponent<UILabel>();
        copy.transform.SetParent(label.gameObject.transform);
        copy.transform.localScale = Vector3.one;
        copy.transform.localRotation = Quaternion.identity;
        // For example, a height of 40 places the copy at y = -32, and the next line shrinks it to
        // 36.
        copy.transform.localPosition = new Vector3(0.0f, copyLabel.height * -0.8f, 0.0f);
        copyLabel.height = (int)(copyLabel.height * 0.9f);
        // For example, AddValue 1500 and PreviousValue 1000 give a difference of 500, shown in
        // green as +500.
        float difference = e.AddValue - e.PreviousValue;
        if (difference > 0)
        {
            copyLabel.color = Color.green;
            copyLabel.text = "+" + formatBalance(difference);
        }
        else if(difference < 0)
        {
            copyLabel.color = Color.red;
            // The n0 format supplies the minus sign, so -250 shows in red as -250.
            copyLabel.text = formatBalance(difference);
        }
        TweenPosition tween = copy.AddComponent<TweenPosition>();
        tween.from = copy.transform.localPosition;
        tween.to = Vector3.zero;
        tween.duration = mAnimTime;
        tween.ResetToBeginning();
        tween.method = UITweener.Method.EaseIn;
        tween.PlayForward();
        Destroy(copy, mAnimTime);
    }

    string formatLuckyCount(float percent)
    {
        // Uses default float formatting, so 12.5 becomes +12.5%.
        return string.Format("+{0}%", percent);
    }

    string formatBalance(float balance)
    {
        // Rounds to a whole number with the current culture's group separators. Under en-US,
        // 1234567.6 becomes 1,234,568.
        return string.Format("{0:n0}", balance);
    }
    #endregion
}
