using UnityEngine;

/// <summary>
/// Menu label that shows a bonus result or a short notice; it sits on the object of its UILabel,
/// which stays hidden until there is something to show.
/// </summary>
public class BonusWinLabel : MonoBehaviour
{
	void Awake()
	{
		GetComponent<UILabel>().enabled = false;
	}

	public void showWinLabel(string val)
	{
		UILabel label = GetComponent<UILabel>();
		label.text = val;
		label.enabled = true;
	}

	/// <summary>
	/// Shows a coin win, e.g. "You win 1,500".
	/// </summary>
	public void showWinLabel(float val)
	{
		showWinLabel(string.Format("You win {0:n0}", val));
	}
}
