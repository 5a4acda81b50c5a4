using System;
using UnityEngine;

/// <summary>
/// Opens the dialogs the games and menu items ask for, in the form that fits the player's mode:
/// in 3D mode the NGUI windows (the top panel's no-funds and unlock-slots windows and this
/// manager's question window), in VR mode the info messages of the menu's loading bar, since
/// there is nothing to click there.
/// </summary>
public class DialogWindowManager : MonoBehaviour
{
	/// <summary>
	/// Question window with a title, a question, a diamond price and Yes / No buttons wired to
	/// YesClick / NoClick. Hidden until needed.
	/// </summary>
	public GameObject DialogWindow;
	public UILabel TitleLabel;
	public UILabel QuestionLabel;
	public UILabel PriceLabel;

	private Action onYes;

	private static DialogWindowManager instance;

	/// <summary>
	/// Found by the object name "DialogWindowManager", which each scene that asks for dialogs holds.
	/// </summary>
	public static DialogWindowManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = GameObject.Find("DialogWindowManager").GetComponent<DialogWindowManager>();
			}
			return instance;
		}
	}

	void Awake()
	{
		DialogWindow.SetActive(false);
	}

	/// <summary>
	/// Not enough coins for the bet; in 3D the window offers the shop.
	/// </summary>
	public void ShowNoFoundsDialog()
	{
		if (useVRInfo())
		{
			MenuLoadingBar.Instance.VR_ShowNoFoundsDialog();
		}
		else
		{
			TopPanel.Instance.ShowNoFoundsDialog();
		}
	}

	/// <summary>
	/// A locked slot machine; in 3D the window offers to unlock it with diamonds.
	/// </summary>
	public void SlotsNotAvailable(string sceneName)
	{
		if (useVRInfo())
		{
			if (Settings.SlotsMachinesList.Count == 0)
			{
				Settings.LoadSlotsList();
			}
			MenuLoadingBar.Instance.VR_ShowSlotsUnavailableDialog(Settings.GetSlotsRequierdLevel(sceneName));
		}
		else
		{
			TopPanel.Instance.ShowUnlockSlotsDialog(sceneName);
		}
	}

	/// <summary>
	/// A bonus whose timer still runs. In 3D the question window offers to reset the timer for
	/// price diamonds: Yes runs onConfirm when the player has them (onConfirm takes them), otherwise
	/// tells how many are missing. In VR only the title is shown.
	/// </summary>
	public void BonusNotAvailable(string title, string question, float price, Action onConfirm)
	{
		if (!useVRInfo())
		{
			openWindow(title, question, price.ToString(), () =>
			{
				float diamonds = Singleton<Gracz>.Instance.Diamond;
				if (diamonds >= price)
				{
					onConfirm();
				}
				else
				{
					NeedMoreDiamonds(price - diamonds);
				}
			});
		}
		else
		{
			MenuLoadingBar.Instance.VR_ShowBonusNotAvailableDialog(title);
		}
	}

	/// <summary>
	/// The player lacks diamonds; in 3D the question window offers the shop.
	/// </summary>
	public void NeedMoreDiamonds(float missing)
	{
		string text = string.Format("You need {0} more diamonds", missing);

		if (!useVRInfo())
		{
			openWindow("Not enough diamonds", text + ". Do you like to buy some?", missing.ToString(), () =>
			{
				TopPanel.Instance.BuyButtonClick();
			});
		}
		else
		{
			MenuLoadingBar.Instance.VR_ShowNeedMoreDiamondDialog(missing);
		}
	}

	public void YesClick()
	{
		Action action = onYes;
		closeWindow();

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlayClickSound();
		}

		if (action != null)
		{
			action();
		}
	}

	public void NoClick()
	{
		closeWindow();

		if (SoundManager.Instance != null)
		{
			SoundManager.Instance.PlayClickSound();
		}
	}

	void openWindow(string title, string question, string price, Action yes)
	{
		onYes = yes;

		if (TitleLabel != null)
		{
			TitleLabel.text = title;
		}
		if (QuestionLabel != null)
		{
			QuestionLabel.text = question;
		}
		if (PriceLabel != null)
		{
			PriceLabel.text = price;
		}

		DialogWindow.SetActive(true);
	}

	void closeWindow()
	{
		onYes = null;
		DialogWindow.SetActive(false);
	}

	/// <summary>
	/// VR players get the loading bar's info messages, while the menu's loading bar is there to
	/// show them (its queue runs only while it is enabled).
	/// </summary>
	bool useVRInfo()
	{
		return !Singleton<Gracz>.Instance.Is3Dmode
			&& MenuLoadingBar.Instance != null
			&& MenuLoadingBar.Instance.isActiveAndEnabled;
	}
}
