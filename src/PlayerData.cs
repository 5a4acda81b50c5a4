using System;
using System.Collections.Generic;

/// <summary>
/// The saved player: what Gracz.SetupGracz restores. A new PlayerData holds a new player's values
/// (the same as a fresh Gracz).
/// </summary>
[Serializable]
public class PlayerData
{
	public float Balance = 10000f;
	public float Diamond = 1f;
	public float LuckyCount = 0;
	/// <summary>
	/// Seconds left in the lucky window when saved; 0 or less when it had ended.
	/// </summary>
	public double LuckyElapsedTime = 0;

	public int Level = 1;
	public int Points = 0;
	public int PointCap = 1000;

	/// <summary>
	/// UTC times at which the wheel, chest and safe bonuses are ready again.
	/// </summary>
	public DateTime FortuneBonus = DateTime.UtcNow.AddMinutes(0.5);
	public DateTime ChestBonus = DateTime.UtcNow.AddMinutes(0.2);
	public DateTime SafeBonus = DateTime.UtcNow.AddMinutes(0.2);

	/// <summary>
	/// Comma-joined scene names of the slot machines unlocked with diamonds or at start.
	/// </summary>
	public string UnlockedSlots = Settings.FIRST_SLOTS_UNLOCKED;

	public bool isMusicOn = true;
	public bool isSfxOn = true;
	public float StereoMultipler = 1;
	public float LookSensitivity = 1.0f;

	public List<PoradnikData> _PoradnikData;

	public bool isAnyPurchaseComplete = false;
	public bool isPromoCodeUsed = false;

	/// <summary>
	/// Claimed flags of the nine daily tasks.
	/// </summary>
	public bool[] CompletedDailyTasks = new bool[9];

	public PlayerData()
	{
	}

	/// <summary>
	/// The current state of the player, for saving.
	/// </summary>
	public PlayerData(Gracz gracz)
	{
		Balance = gracz.Balance;
		Diamond = gracz.Diamond;
		LuckyCount = gracz.LuckyCount;
		LuckyElapsedTime = (gracz.LuckyTime - DateTime.UtcNow).TotalSeconds;

		Level = gracz.Level;
		Points = gracz.Points;
		PointCap = gracz.PointCap;

		FortuneBonus = gracz.dateFortuneBonus;
		ChestBonus = gracz.dateChestBonus;
		SafeBonus = gracz.dateSafeBonus;

		UnlockedSlots = gracz.unlocked_slots;

		isMusicOn = gracz.isMusicOn;
		isSfxOn = gracz.isSfxOn;
		StereoMultipler = gracz.StereoMultipler;
		LookSensitivity = gracz.LookSensitivity;

		_PoradnikData = gracz._PoradnikData != null ? new List<PoradnikData>(gracz._PoradnikData) : null;

		isAnyPurchaseComplete = gracz.isAnyPurchaseComplete;
		isPromoCodeUsed = gracz.isPromoCodeUsed;

		CompletedDailyTasks = gracz.CompletedDailyTasks != null ? (bool[])gracz.CompletedDailyTasks.Clone() : new bool[9];
	}
}
