using UnityEngine;

/// <summary>
/// In-game controls of a game screen. The game calls RefreshButtons whenever a panel or button is
/// shown or hidden; nothing here reads the buttons, so there is nothing to refresh.
/// </summary>
public class InGameController : MonoBehaviour
{
	public void RefreshButtons()
	{
	}
}
