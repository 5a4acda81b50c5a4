using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Local save of the game in one JSON file in Application.persistentDataPath: the player
/// (PlayerData), the play counters (RuntimeVariables) and the achievements' completion.
/// Load once at start, before anything saves:
///     Gracz.Instance.SetupGracz(GameData.Load());
///     then StartCoroutine(AchievementsManager.Instance.Setup()), which reads GameVariables and
///     AchievementsList.
/// </summary>
public static class GameData
{
	public static readonly string SAVE_FILE_NAME = "gamedata.json";

	/// <summary>
	/// Counters of the loaded or last saved game; null when none was saved yet.
	/// </summary>
	public static RuntimeVariables GameVariables { get; private set; }

	/// <summary>
	/// Achievements (ID and completion) of the loaded or last saved game; null when none was saved
	/// yet.
	/// </summary>
	public static List<Achievement> AchievementsList { get; private set; }

	/// <summary>
	/// The player of the loaded or last saved game.
	/// </summary>
	public static PlayerData PlayerData { get; private set; }

	private static bool isLoaded = false;

	private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
	{
		Formatting = Formatting.Indented,
		DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
		ObjectCreationHandling = ObjectCreationHandling.Replace
	};

	[Serializable]
	private class SaveFile
	{
		public PlayerData PlayerData;
		public RuntimeVariables GameVariables;
		public List<Achievement> Achievements;
	}

	public static string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME); }
	}

	/// <summary>
	/// Reads the save. Returns the saved player, or a new player's data when there is no save
	/// (GameVariables and AchievementsList stay null then). An unreadable save starts a new game.
	/// </summary>
	public static PlayerData Load()
	{
		PlayerData = null;
		GameVariables = null;
		AchievementsList = null;

		string path = SavePath;

		if (File.Exists(path))
		{
			try
			{
				SaveFile file = JsonConvert.DeserializeObject<SaveFile>(File.ReadAllText(path), jsonSettings);
				if (file != null)
				{
					PlayerData = file.PlayerData;
					GameVariables = file.GameVariables;
					AchievementsList = file.Achievements;
				}
			}
			catch (Exception e)
			{
				Debug.LogError("GameData: the save could not be read: " + e.Message);
			}
		}

		if (PlayerData == null)
		{
			PlayerData = new PlayerData();
		}

		isLoaded = true;
		return PlayerData;
	}

	/// <summary>
	/// Writes the current player, counters and achievements. Nothing is written before Load, so a
	/// fresh default player never overwrites the saved one.
	/// </summary>
	public static void Save()
	{
		if (!isLoaded)
		{
			Debug.LogWarning("GameData: not saved, the saved game has not been loaded yet");
			return;
		}

		Gracz gracz = Gracz.Instance;
		if (gracz != null)
		{
			PlayerData = new PlayerData(gracz);
		}

		// Until AchievementsManager.Setup has restored the saved state, the loaded state is kept.
		AchievementsManager manager = AchievementsManager.Instance;
		if (manager != null && !manager.isSetupInProgress)
		{
			if (manager.GameVariables != null)
			{
				GameVariables = manager.GameVariables;
			}
			if (manager.AchievementsList != null && manager.AchievementsList.Count > 0)
			{
				List<Achievement> list = new List<Achievement>();
				foreach (Achievement a in manager.AchievementsList)
				{
					Achievement copy = new Achievement(a.AchievementID);
					copy.isCompleted = a.isCompleted;
					copy.mAchievementType = a.mAchievementType;
					list.Add(copy);
				}
				AchievementsList = list;
			}
		}

		SaveFile file = new SaveFile();
		file.PlayerData = PlayerData;
		file.GameVariables = GameVariables;
		file.Achievements = AchievementsList;

		string path = SavePath;
		try
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonConvert.SerializeObject(file, jsonSettings));
		}
		catch (Exception e)
		{
			Debug.LogError("GameData: the game could not be saved: " + e.Message);
		}
	}
}
