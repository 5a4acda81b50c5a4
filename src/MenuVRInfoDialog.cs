using UnityEngine;

/// <summary>
/// The one info dialog in front of the menu camera (MenuLoadingBar.InfoDialog). MenuLoadingBar
/// shows it, sets its text for one kind of message, and hides it again. It should sit on its own
/// object, since showing and hiding switch that object on and off.
/// </summary>
public class MenuVRInfoDialog : MonoBehaviour
{
	public UILabel InfoLabel;

	public void SetDialogVisibility(bool visible)
	{
		gameObject.SetActive(visible);
	}

	public void SetupDialogForNoFunds()
	{
		InfoLabel.text = "Not enough coins";
	}

	public void SetupDialogBonusNotAvailable(string text)
	{
		InfoLabel.text = text;
	}

	public void SetupDialogForLevelUp(int lvl)
	{
		InfoLabel.text = string.Format("Level up!\nYou reached level {0}", lvl);
	}

	public void SetupDialogForDiamond(float amount)
	{
		InfoLabel.text = string.Format("You get {0} diamonds", amount);
	}

	public void SetupDialogForLucky(float amount)
	{
		InfoLabel.text = string.Format("You get {0}% lucky bonus", amount);
	}

	public void SetupDialogForMoney(float amount)
	{
		InfoLabel.text = string.Format("You win {0:n0}", amount);
	}

	public void SetupDialogNeedMoreDiamonds(float howMuch)
	{
		InfoLabel.text = string.Format("You need {0} more diamonds", howMuch);
	}

	public void SetupDialogForSlotsUnavailable(int reqLevel)
	{
		InfoLabel.text = string.Format("You Need level: {0}", reqLevel);
	}
}
