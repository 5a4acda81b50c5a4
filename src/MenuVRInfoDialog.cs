using UnityEngine;

/// <summary>
/// The one info dialog in front of the menu camera (MenuLoadingBar.InfoDialog). MenuLoadingBar
/// shows it, sets it up for one kind of message (text and icon), and hides it again. It should sit
/// on its own object, since showing and hiding switch that object on and off.
/// </summary>
public class MenuVRInfoDialog : MonoBehaviour
{
	public UILabel InfoLabel;
	public UISprite InfoIcon;

	[Header("Icon sprite names")]
	public string CoinsSprite = "coins";
	public string DiamondSprite = "diamond";
	public string LuckySprite = "lucky";
	public string LevelUpSprite = "levelup";
	public string LockedSprite = "locked";
	public string InfoSprite = "info";

	public void SetDialogVisibility(bool visible)
	{
		gameObject.SetActive(visible);
	}

	public void SetupDialogForNoFunds()
	{
		setup("Not enough coins", CoinsSprite);
	}

	public void SetupDialogBonusNotAvailable(string text)
	{
		setup(text, InfoSprite);
	}

	public void SetupDialogForLevelUp(int lvl)
	{
		setup(string.Format("Level up!\nYou reached level {0}", lvl), LevelUpSprite);
	}

	public void SetupDialogForDiamond(float amount)
	{
		setup(string.Format("You get {0} diamonds", amount), DiamondSprite);
	}

	public void SetupDialogForLucky(float amount)
	{
		setup(string.Format("You get {0}% lucky bonus", amount), LuckySprite);
	}

	public void SetupDialogForMoney(float amount)
	{
		setup(string.Format("You win {0:n0}", amount), CoinsSprite);
	}

	public void SetupDialogNeedMoreDiamonds(float howMuch)
	{
		setup(string.Format("You need {0} more diamonds", howMuch), DiamondSprite);
	}

	public void SetupDialogForSlotsUnavailable(int reqLevel)
	{
		setup(string.Format("You Need level: {0}", reqLevel), LockedSprite);
	}

	void setup(string text, string spriteName)
	{
		if (InfoLabel != null)
		{
			InfoLabel.text = text;
		}
		else
		{
			Debug.Log(text);
		}

		if (InfoIcon != null)
		{
			InfoIcon.spriteName = spriteName;
		}
	}
}
