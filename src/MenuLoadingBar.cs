/*
 * Shows timed info dialogs in VR one at a time, on a panel held in front of the main camera. The
 * public Show methods only enqueue coroutines. A loop started when the component is enabled
 * dequeues each one and runs it to its end before taking the next, so dialogs do not overlap. Each
 * coroutine turns the shared dialog on, fills it, waits a few seconds and hides it again. The
 * level-up entry also grants a random reward to the player's totals. Start sets the dialog
 * reference that every queued coroutine uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuLoadingBar : MonoBehaviour {

    public MenuVRInfoDialog InfoDialog;
    public UISprite LoadingBarSprite;
    public UISprite ViewFinderSprite;
    bool isQueueStarted;
	// Use this for initialization
    void Start() {
        // Publishes this component as the static Instance so other code can queue dialogs. It is
        // set before the camera check, so it is set even when no main camera exists.
        Instance = this;
        m_MenuVRInfoDialog = InfoDialog.GetComponent<MenuVRInfoDialog>();
        m_Camera = Camera.main;
        // Without a main camera the method returns here. The bar stays unparented, and the
        // progress sprite and dialog keep whatever visibility they have in the scene.
        if (m_Camera == null) return;
        // Parenting to the camera with zero local rotation and 0.4 units forward keeps the panel
        // centred in view as the camera turns.
        gameObject.transform.SetParent(m_Camera.transform);
        gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        gameObject.transform.localPosition = new Vector3(0, 0, 0.4f);
		ToggleProgress(false);
        m_MenuVRInfoDialog.SetDialogVisibility(false);
        if (Gracz.Instance.Is3Dmode)
        {
            ViewFinderSprite.enabled = false;
        }
	}

    /// <summary>
    /// Calling an iterator method runs none of its body, so the queued entries wait here untouched
    /// until processQueue reaches them.
    /// </summary>
    Queue<IEnumerator> messageQueue = new Queue<IEnumerator>();

    Coroutine queueCoroutine;

    void OnEnable()
    {
        // The flag keeps processQueue looping, and OnDisable clears it.
        isQueueStarted = true;
        queueCoroutine = StartCoroutine(processQueue());
    }

    void OnDisable() {
        isQueueStarted = false;
        // Stops the loop started in OnEnable at once, so a re-enable never runs a second one
        // beside it.
        StopCoroutine(queueCoroutine);
    }

    /// <summary>
    /// While the queue is empty, the loop polls once per frame. Yielding the started coroutine
    /// makes it wait until that dialog finishes. For example, a level-up entry holds the queue for
    /// about 6.1 seconds (3 + 0.1 + 3) before the next entry starts.
    /// </summary>
    IEnumerator processQueue() {
        while (isQueueStarted) {
            if (messageQueue.Count > 0) {
                yield return StartCoroutine(messageQueue.Dequeue());
            } else {
                yield return null;
            }
        }
    }

    MenuVRInfoDialog m_MenuVRInfoDialog;

	/// <summary>
	/// Does nothing when no loading bar sprite is assigned.
	/// </summary>
	public void ToggleProgress(bool val)
	{
        if (LoadingBarSprite != null) LoadingBarSprite.gameObject.SetActive(val);
	}

	static public MenuLoadingBar Instance;




    //show VR info window for no founds
    public void VR_ShowNoFoundsDialog() {
        messageQueue.Enqueue(VR_ShowNoFoundsDialogCoroutine());
    }

	/// <summary>
	/// This and the other four-second coroutines below keep the dialog up for 4 seconds, and later
	/// queue entries wait for that long.
	/// </summary>
	IEnumerator VR_ShowNoFoundsDialogCoroutine()
	{
        m_MenuVRInfoDialog.SetDialogVisibility(true);

        m_MenuVRInfoDialog.SetupDialogForNoFunds();

		yield return new WaitForSeconds(4f);

        m_MenuVRInfoDialog.SetDialogVisibility(false);
	}

    public void VR_ShowBonusNotAvailableDialog(string text) {
        messageQueue.Enqueue(VR_ShowBonusNotAvailable(text));
    }


    IEnumerator VR_ShowBonusNotAvailable(string text) {
        m_MenuVRInfoDialog.SetDialogVisibility(true);

        m_MenuVRInfoDialog.SetupDialogBonusNotAvailable(text);

        yield return new WaitForSeconds(4f);

        m_MenuVRInfoDialog.SetDialogVisibility(false);
    }


    //level up dialog followed by a random reward
    public void ShowLevelUpDialog(int lvl) {
        messageQueue.Enqueue(showLevelUpDialog(lvl));
    }

    IEnumerator showLevelUpDialog(int lvl) {
        if (SoundManager.Instance != null) SoundManager.Instance.PlayLevelUp();

        m_MenuVRInfoDialog.SetDialogVisibility(true);
        m_MenuVRInfoDialog.SetupDialogForLevelUp(lvl);

        yield return new WaitForSeconds(3f);
        m_MenuVRInfoDialog.SetDialogVisibility(false);

        yield return new WaitForSeconds(0.1f);

        
        m_MenuVRInfoDialog.SetDialogVisibility(true);

        RewardManager.RewardType type;
        float amount;
        // The reward is drawn from the level and added to the player's totals when the coroutine
        // reaches this point, not when ShowLevelUpDialog is called. Entries queued ahead of it
        // delay the grant.
        RewardManager.GetRandomReward(lvl, out type, out amount);

        // A reward type other than these three grants nothing and sets no reward content, yet the
        // dialog is still shown for the 3 seconds below.
        switch (type) {
            case RewardManager.RewardType.Diamond:
                if (SoundManager.Instance != null)
                    SoundManager.Instance.PlayDiamondAdded();
                Gracz.Instance.Diamond += amount;
                m_MenuVRInfoDialog.SetupDialogForDiamond(amount);

                break;
            case RewardManager.RewardType.Lucky:
                if (SoundManager.Instance != null)
                    SoundManager.Instance.PlayLuckyAdded();
                Gracz.Instance.LuckyCount += amount;
                m_MenuVRInfoDialog.SetupDialogForLucky(amount);
                break;
            case RewardManager.RewardType.Coins:
                if (SoundManager.Instance != null) SoundManager.Instance.PlayCoinsAdded();
                Gracz.Instance.Balance += amount;
                m_MenuVRInfoDialog.SetupDialogForMoney(amount);
                break;
        }

        yield return new WaitForSeconds(3f);

        m_MenuVRInfoDialog.SetDialogVisibility(false);
    }


    //lucky add
    public void ShowPlusLuckyDialog(float howMuch) {
        messageQueue.Enqueue(showLuckyDialog(howMuch));
    }

	IEnumerator showLuckyDialog(float howMuch)
	{
		if (SoundManager.Instance != null) SoundManager.Instance.PlayLuckyAdded();
			
        m_MenuVRInfoDialog.SetDialogVisibility(true);
        m_MenuVRInfoDialog.SetupDialogForLucky(howMuch);

		yield return new WaitForSeconds(4f);

        m_MenuVRInfoDialog.SetDialogVisibility(false);
	}






    //money add
    public void ShowMoneyWinInfoDialog(float howMuch) {
        messageQueue.Enqueue(showMoneyDialog(howMuch));
    }

	IEnumerator showMoneyDialog(float howMuch)
	{
		if (SoundManager.Instance != null) SoundManager.Instance.PlayCoinsAdded();

        m_MenuVRInfoDialog.SetDialogVisibility(true);
        m_MenuVRInfoDialog.SetupDialogForMoney(howMuch);

		yield return new WaitForSeconds(4f);

        m_MenuVRInfoDialog.SetDialogVisibility(false);
	}







    //need more diamonds
    public void VR_ShowNeedMoreDiamondDialog(float howMuch) {
        messageQueue.Enqueue(VR_ShowNeedMoreDiamond(howMuch));
    }

    IEnumerator VR_ShowNeedMoreDiamond(float howMuch) {
        m_MenuVRInfoDialog.SetDialogVisibility(true);

        m_MenuVRInfoDialog.SetupDialogNeedMoreDiamonds(howMuch);

        yield return new WaitForSeconds(4f);

        m_MenuVRInfoDialog.SetDialogVisibility(false);
    }

    //not available for lvl show
    public void VR_ShowSlotsUnavailableDialog(int reqLevel) {
        messageQueue.Enqueue(VR_SlotsNotAavailable(reqLevel));
    }

    IEnumerator VR_SlotsNotAavailable(int reqLevel) {
        m_MenuVRInfoDialog.SetDialogVisibility(true);
        m_MenuVRInfoDialog.SetupDialogForSlotsUnavailable(reqLevel);

        yield return new WaitForSeconds(4f);

        m_MenuVRInfoDialog.SetDialogVisibility(false);
    }

    Camera m_Camera;
}
