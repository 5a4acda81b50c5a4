using UnityEngine;
using System.Collections;

/// <summary>
/// Menu label that shows a bonus result or a short notice for a few seconds.
/// </summary>
public class BonusWinLabel : MonoBehaviour
{
	/// <summary>
	/// The label to write; the UILabel on this object when not set.
	/// </summary>
	public UILabel Label;
	public float ShowTime = 3f;

	void Awake()
	{
		if (Label == null)
		{
			Label = GetComponent<UILabel>();
		}
		// Hidden until there is something to show.
		if (Label != null)
		{
			Label.enabled = false;
		}
	}

	public void showWinLabel(string val)
	{
		show(val);
	}

	/// <summary>
	/// Shows a coin win, e.g. "You win 1,500".
	/// </summary>
	public void showWinLabel(float val)
	{
		show(string.Format("You win {0:n0}", val));
	}

	void show(string text)
	{
		if (Label == null)
		{
			Label = GetComponent<UILabel>();
		}
		if (Label == null)
		{
			Debug.Log(text);
			return;
		}

		Label.text = text;
		Label.enabled = true;

		// A new text gets the full show time.
		StopCoroutine("hideDelay");
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine("hideDelay");
		}
	}

	IEnumerator hideDelay()
	{
		yield return new WaitForSeconds(ShowTime);
		Label.enabled = false;
	}
}
