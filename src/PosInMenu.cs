using UnityEngine;

/// <summary>
/// On the player in the menu scene: puts the player back at the menu's start pose.
/// </summary>
public class PosInMenu : MonoBehaviour
{
	/// <summary>
	/// Resets the remembered menu pose (Settings) to the start pose and moves the player there.
	/// </summary>
	public void ResetPlayerPosition()
	{
		Settings.ResetPlayerPosition();

		transform.position = Settings.CurrentPositionInMenu;
		transform.rotation = Settings.CurrentRotationInMenu;
	}
}
