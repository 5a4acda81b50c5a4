using UnityEngine;

/// <summary>
/// Game analytics. There is no analytics service: every event is written to the log with the
/// current play mode.
/// </summary>
public static class GameAnalitics
{
	/// <summary>
	/// How the player entered the current game.
	/// </summary>
	public enum GameMode
	{
		None,
		Mode2D,
		Backpack3D,
		FlyingMagicCarpet
	}

	/// <summary>
	/// Set by the menu items just before a game scene loads; the menu sets None again.
	/// </summary>
	public static GameMode CurrentMode { get; set; }

	public static void LogSceneLoad(string sceneName)
	{
		Log("SceneLoad", sceneName);
	}

	public static void LogBonusClaimed(string bonusName)
	{
		Log("BonusClaimed", bonusName);
	}

	public static void LogPlayerLevel(int level)
	{
		Log("PlayerLevel", level.ToString());
	}

	public static void LogDailyTaskClaimed(string taskName)
	{
		Log("DailyTaskClaimed", taskName);
	}

	private static void Log(string eventName, string value)
	{
		Debug.Log(string.Format("[Analytics] {0}: {1} (mode: {2})", eventName, value, CurrentMode));
	}
}
