using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// In-game controls of a game screen. The game calls RefreshButtons whenever a panel or button is
/// shown or hidden, so the list of buttons the player can use matches what is on screen.
/// </summary>
public class InGameController : MonoBehaviour
{
	/// <summary>
	/// Root of the game's buttons; this object when not set.
	/// </summary>
	public Transform ButtonsRoot;

	private List<UIButton> buttons = new List<UIButton>();

	/// <summary>
	/// Collects the buttons that are active and enabled now.
	/// </summary>
	public void RefreshButtons()
	{
		Transform root = ButtonsRoot != null ? ButtonsRoot : transform;

		buttons.Clear();

		// Only active objects are returned, so hidden panels drop out.
		foreach (UIButton button in root.GetComponentsInChildren<UIButton>())
		{
			if (button.isEnabled)
			{
				buttons.Add(button);
			}
		}
	}
}
