using UnityEngine;

/// <summary>
/// Application-wide state. Sits on the kept "Singletons" object (Singleton adds it there), so it
/// hears OnApplicationQuit like the other managers.
/// </summary>
public class Game : MonoBehaviour
{
	/// <summary>
	/// True once the application has started quitting. Components skip detaching from the
	/// singletons in OnDisable then, and Singleton creates no new instance while objects are torn
	/// down.
	/// </summary>
	public static bool Quitting = false;

	void OnApplicationQuit()
	{
		Quitting = true;
	}
}
