/*
 * Dialog for unlocking a slot scene with diamonds. setValues must be called first to store the
 * name and show the required level and price. BuyClick unlocks, charges, commits and closes the
 * dialog when the player can afford it. Otherwise it opens the no-funds dialog.
 */
using UnityEngine;

public class UnlockSlotsDialog : MonoBehaviour {
	public UILabel title;
	public UILabel price;
	private float diamondPrice;
	private string name;

	public void setValues(string name) {
		this.name = name;
		diamondPrice = Settings.GetSlotsRequierdDiamonds(name);
		title.text = formatTitle (Settings.GetSlotsRequierdLevel (name));
		price.text = "" + diamondPrice;
	}

	public void BuyClick()
	{
		if(Gracz.Instance.Diamond >= diamondPrice){
			Gracz.Instance.AddUnlockedSlots(name);
			Gracz.Instance.Diamond -= diamondPrice;
			Gracz.Instance.CommitToCloud(true);
			Destroy(this.gameObject);
		}else {
			TopPanel.Instance.ShowNoFoundsDialog();
		}
	}

	public void CancelClick()
	{
		Destroy (this.gameObject);
	}

	private string formatTitle(int val) {
		return string.Format("You Need level: {0}", val);
	}
}
