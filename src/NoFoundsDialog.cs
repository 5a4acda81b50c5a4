/*
 * Dialog buttons: yes opens the top panel's buy flow in 3D mode; both buttons close the dialog.
 */
using UnityEngine;

public class NoFoundsDialog : MonoBehaviour {

	public void Yes_press() {
		// Start shop purchasing process
		if (Gracz.Instance.Is3Dmode) {
			TopPanel.Instance.BuyButtonClick ();
		}

		Destroy (this.gameObject);
	}

	public void No_press() {
		Destroy (this.gameObject);
	}

}
