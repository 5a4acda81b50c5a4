/*
 * Keeps the player's session state in one component: credit balance, diamonds, lucky percentage
 * and its expiry, level and points, bonus cooldown deadlines, unlocked slot machines, and sound
 * and look settings. SetupGracz fills these from a PlayerData object without raising events. After
 * that, changes go through properties whose setters raise the matching EventHandler so listeners
 * can refresh. A coroutine started in OnEnable runs once a second, turns the three bonus deadlines
 * and the lucky expiry into countdown labels and ready flags, and clears the lucky count when it
 * runs out. Points feed a level-up loop that raises both level and point cap, and state is saved
 * through GameData.Save on pause, quit and each bonus claim.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class Gracz : Singleton<Gracz>
{

	public string SceneToLoad = Settings.SCENE_SLOTS;

	bool _isMusicOn = true;
	bool _isSfxOn = true;

	// ROZMIAR EKRANU || Kalibracja gyroskopu
	public float StereoMultipler = 1;

	// Szybkość FPS kamery
	private float lookSensitivity = 1.0f;
	
	/// <summary>
	/// Plain handlers are raised with EventArgs.Empty, so listeners read the new value back from
	/// this component. They are public delegate fields, not events, so any caller can replace or
	/// invoke them.
	/// </summary>
	public System.EventHandler OnPointsChange;
	public System.EventHandler OnLevelChange;
	public System.EventHandler OnBonusFortuneChange;
	public System.EventHandler OnBonusSafeChange;
	public System.EventHandler OnBonusChestChange;
	public System.EventHandler OnLuckyLabelChange;
	public System.EventHandler OnSlotsUnlockedChange;
	public System.EventHandler OnSoundMuteChange;
	public System.EventHandler OnBonusWheelLabelChange;
	public System.EventHandler OnBonusSafeLabelChange;
	public System.EventHandler OnBonusChestLabelChange;
	public System.EventHandler OnBetPlayed;
	public System.EventHandler OnGameWinned;
	public System.EventHandler OnFortuneWheelSpined;
	public System.EventHandler OnSafeOpened;
	public System.EventHandler OnTreasureChestOpened;
	/// <summary>
	/// These three carry a ValueEventArgs whose PreviousValue holds the old value and whose
	/// AddValue holds the new total, not the difference.
	/// </summary>
	public System.EventHandler<ValueEventArgs> OnBalanceChange;
	public System.EventHandler<ValueEventArgs> OnDiamondChange;
	public System.EventHandler<ValueEventArgs> OnLuckyChange;

	/// <summary>
	/// These are added to PointCap on every Level assignment. capAddHigh is used once the new level
	/// is above 10, and capAddLow otherwise.
	/// </summary>
	private readonly int capAddHigh = 10000;
	private readonly int capAddLow = 2000;

	private float diamond = 1f;
	private float balance = 10000f;
	private float luckyCount = 0;

	// Statystyki za promotera
	private int level = 1;
	private int points = 0;
	private int pointCap = 1000;

	public List<PoradnikData> _PoradnikData;

	/*-------*/
	int currentBet;
	float currentWin;
	public bool Is3Dmode = true;
	private FirstPersonController fpsController;

	/**************************/
	// Daily tasks || zadania ukonczone  
	public bool[] CompletedDailyTasks = new bool[9];
	public bool isAnyPurchaseComplete = false;
	public bool isPromoCodeUsed = false;

	/****************/
	private bool globalTimerStart = true;
	public bool bonusFortuneReady = false;
	public bool bonusSafeReady = false;
	public bool bonusChestReady = false;
	// Wheel of fortune
	System.DateTime dtFortuneBonus = System.DateTime.UtcNow.AddMinutes(0.5);

	// Safe bonus
	System.DateTime dtSafeBonus = System.DateTime.UtcNow.AddMinutes(0.2);

	// Chest bonus
	System.DateTime dtChestBonus = System.DateTime.UtcNow.AddMinutes(0.2);

	// Lucky time (variable)
	System.DateTime dtLucky = System.DateTime.UtcNow;

	/// <summary>
	/// These are scratch values rewritten on every GlobalTimer tick and read nowhere else.
	/// </summary>
	TimeSpan fortune_TimeSpan;
	TimeSpan safe_TimeSpan;
	TimeSpan chest_TimeSpan;
	TimeSpan lucky_TimeSpan;
	private System.DateTime mNow;

	private GameObject pauseMenu;

	// Slots daily tasks 
	private string unlocked_slots_variable = Settings.SCENE_CLASSIC_SLOTS;

	private string bonus_wheel_label;
	private string bonus_safe_label;
	private string bonus_chest_label;
	private string luckyElapsedTimeLabel;

	/*---------*/
	private void OnEnable()
	{
		// The flag keeps the coroutine's while loop alive. Starting it by name is what lets
		// OnDisable stop it by the same string.
		globalTimerStart = true;
		StartCoroutine("GlobalTimer");
	}

	private void OnDisable()
	{
		globalTimerStart = false;
		StopCoroutine("GlobalTimer");
	}

	/*--------*/
	public void SetupGracz(PlayerData data)
	{
		// Fields are assigned directly rather than through the properties. No change events fire
		// here, the lucky timer is not restarted, and PointCap is not bumped.
		balance = data.Balance;
		diamond = data.Diamond;
		luckyCount = data.LuckyCount;

		dtLucky = DateTime.UtcNow;

		// A stored remaining time of zero or less leaves dtLucky at now. On the next GlobalTimer
		// tick a nonzero loaded lucky count is then reset to 0.
		if (data.LuckyElapsedTime > 0)
		{
			dtLucky = System.DateTime.UtcNow.AddSeconds(data.LuckyElapsedTime);
		}

		level = data.Level;
		points = data.Points;
		pointCap = data.PointCap;

		dtFortuneBonus = data.FortuneBonus;
		dtChestBonus = data.ChestBonus;
		dtSafeBonus = data.SafeBonus;

		unlocked_slots_variable = data.UnlockedSlots;

		_isMusicOn = data.isMusicOn;
		_isSfxOn = data.isSfxOn;

		StereoMultipler = data.StereoMultipler;
		lookSensitivity = data.LookSensitivity;
		_PoradnikData = data._PoradnikData;

		isAnyPurchaseComplete = data.isAnyPurchaseComplete;
		isPromoCodeUsed = data.isPromoCodeUsed;

		// The loaded array replaces the nine-slot default, so its length comes from the saved
		// data.
		CompletedDailyTasks = data.CompletedDailyTasks;

	}

	public void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			bool isShopPanelShown = false;

			if (Shop.Instance != null)
			{
				isShopPanelShown = Shop.Instance.ShopPanel.activeInHierarchy;
			}

			// The pause canvas is created only once, and not while the shop panel is visible. The
			// cached reference stops later pauses from stacking copies.
			if (pauseMenu == null && isShopPanelShown == false)
			{
				pauseMenu = Instantiate(Resources.Load("PauseCanvas")) as GameObject;
			}
		}

		// This runs on both pause and resume, so state is written each time focus changes.
		GameData.Save();
	}

	private void OnApplicationQuit()
	{
		GameData.Save();
	}

	/******************/
	IEnumerator GlobalTimer()
	{

		while (globalTimerStart == true)
		{
			mNow = System.DateTime.UtcNow;

			// #1 Wheel of fortune 
			fortune_TimeSpan = dateFortuneBonus.Subtract(mNow);

			if (fortune_TimeSpan.TotalSeconds > 0)
			{
				BonusWheelLabel = formatTimeToString(fortune_TimeSpan);
				bonusFortuneReady = false;

			}
			else
			{
				BonusWheelLabel = "Bonus ready";
				bonusFortuneReady = true;
			}

			// #2 Safe    
			safe_TimeSpan = dateSafeBonus.Subtract(mNow);
			if (safe_TimeSpan.TotalSeconds > 0)
			{

				BonusSafeLabel = formatTimeToString(safe_TimeSpan);
				bonusSafeReady = false;

			}
			else
			{
				BonusSafeLabel = "Bonus ready";
				bonusSafeReady = true;
			}

			// #3 Chest    
			chest_TimeSpan = dateChestBonus.Subtract(mNow);
			if (chest_TimeSpan.TotalSeconds > 0)
			{
				BonusChestLabel = formatTimeToString(chest_TimeSpan);
				bonusChestReady = false;
			}
			else
			{
				BonusChestLabel = "Bonus ready";
				bonusChestReady = true;
			}


			// Elapsed Lucky Count time   
			lucky_TimeSpan = dtLucky.Subtract(mNow);
			// When the lucky expiry passes, the label is blanked and LuckyCount is reset through
			// its property so OnLuckyChange fires. A value of 0 does not restart dtLucky.
			if (lucky_TimeSpan.TotalSeconds > 0)
			{
				LuckyElapsedTimeLabel = formatTimeToString(lucky_TimeSpan);
			}
			else
			{
				LuckyElapsedTimeLabel = "";
				if (LuckyCount != 0)
				{
					LuckyCount = 0;
				}
			}

			yield return new WaitForSeconds(1);
		}

	}


	private string formatTimeToString(TimeSpan timeSpan)
	{
		if (timeSpan.TotalHours > 0)
		{
			return string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		}
		else
		{
			return string.Format("{1:D2}:{2:D2}", timeSpan.Minutes, timeSpan.Seconds);
		}

	}

	// #1 
	public string BonusWheelLabel
	{
		get
		{
			return bonus_wheel_label;
		}
		set
		{
			bonus_wheel_label = value;
			// This raises the event on every set, even when the text is unchanged, which means
			// once per second from GlobalTimer.
			if (OnBonusWheelLabelChange != null)
			{
				OnBonusWheelLabelChange(this, EventArgs.Empty);
			}
		}
	}

	// #2
	public string BonusSafeLabel
	{
		get
		{
			return bonus_safe_label;
		}
		set
		{
			bonus_safe_label = value;
			if (OnBonusSafeLabelChange != null)
			{
				OnBonusSafeLabelChange(this, EventArgs.Empty);
			}
		}
	}

	// #3
	public string BonusChestLabel
	{
		get
		{
			return bonus_chest_label;
		}
		set
		{
			bonus_chest_label = value;
			if (OnBonusChestLabelChange != null)
			{
				OnBonusChestLabelChange(this, EventArgs.Empty);
			}
		}
	}

	public void CommitToCloud(bool val)
	{
		GameData.Save();
	}

	/*-----*/
	public void CommitWheelOfFortuneBonus()
	{
		// 15 min
		dateFortuneBonus = System.DateTime.UtcNow.AddMinutes(Settings.BONUS1_DELAY);

		CommitToCloud(true);

		if (OnFortuneWheelSpined != null)
		{
			OnFortuneWheelSpined(this, EventArgs.Empty);
		}

		GameAnalitics.LogBonusClaimed("WheelOfFortune");
	}

	// Aktulaizuje Safe bonus
	public void CommitSafeBonus()
	{
		// 30 min
		dateSafeBonus = System.DateTime.UtcNow.AddMinutes(Settings.BONUS2_DELAY);

		CommitToCloud(true);

		if (OnSafeOpened != null)
		{
			OnSafeOpened(this, EventArgs.Empty);
		}

		GameAnalitics.LogBonusClaimed("Safe");
	}

	// Aktualiuje skrzynkę || Chest bonus
	public void CommitChestBonus()
	{
		// 60 min
		dateChestBonus = System.DateTime.UtcNow.AddMinutes(Settings.BONUS3_DELAY);

		CommitToCloud(true);


		if (OnTreasureChestOpened != null)
		{
			OnTreasureChestOpened(this, EventArgs.Empty);
		}

		GameAnalitics.LogBonusClaimed("Chest");
	}

	/*-----*/
	public void SetupTopPanel()
	{
		// This raises OnDiamondChange with an empty ValueEventArgs so panels redraw without the
		// diamond value changing.
		if (OnDiamondChange != null)
		{
			OnDiamondChange(this, new ValueEventArgs());
		}
	}

	// Daily task || Kazda wygrana diamond+lucky 
	public float Diamond
	{
		get { return diamond; }
		set
		{
			ValueEventArgs e = new ValueEventArgs();
			e.PreviousValue = diamond;
			e.AddValue = value;

			diamond = value;

			if (OnDiamondChange != null)
			{
				OnDiamondChange(this, e);
			}

		}
	}

	// Credits
	public float Balance
	{
		get { return balance; }
		set
		{
			ValueEventArgs e = new ValueEventArgs();
			e.PreviousValue = balance;

			// The lucky bonus applies only to gains. For example, with balance 1000, set to 1100
			// and luckyCount 20: add is 100, so balance becomes 1100 plus Ceil(100 × 0.2), giving
			// 1120. Losses are applied as Ceil of the negative difference with no bonus.
			float add = value - balance;
			float luckPercent = luckyCount / 100;

			balance += Mathf.Ceil(add);

			if (add > 0)
			{
				balance += Mathf.Ceil(add * luckPercent);
			}

			// AddValue is the resulting balance, not the amount added.
			e.AddValue = balance;

			if (OnBalanceChange != null)
			{
				OnBalanceChange(this, e);
			}

		}
	}

	/******************/
	/* Speedometer */
	public float LuckyCount
	{
		get { return luckyCount; }
		set
		{
			ValueEventArgs e = new ValueEventArgs();
			e.PreviousValue = luckyCount;
			// The event reports the floored value, while the field keeps the unfloored one.
			e.AddValue = Mathf.Floor(value);

			// Any positive value restarts the expiry at now plus LUCKY_ELAPSE_TIME_HOUR hours,
			// whether or not a count was already running.
			if (value > 0)
			{
				if (luckyCount == 0)
				{
					dtLucky = DateTime.UtcNow.AddHours(Settings.LUCKY_ELAPSE_TIME_HOUR);
				}
				else if (luckyCount != 0)
				{
					dtLucky = DateTime.UtcNow.AddHours(Settings.LUCKY_ELAPSE_TIME_HOUR);
				}

			}

			luckyCount = value;
			if (OnLuckyChange != null)
			{
				OnLuckyChange(this, e);
			}

		}
	}

	// Przy ladowaniu CapeyPlayer tylko
	public float SetOnLoadLuckyCount
	{
		// This is write-only and skips both the event and the expiry reset, so loading a count
		// does not extend its timer.
		set
		{
			luckyCount = value;
		}
	}

	public System.DateTime LuckyTime
	{
		get { return dtLucky; }
		set { dtLucky = value; }
	}

	/*---*/
	public string LuckyElapsedTimeLabel
	{
		get
		{
			return luckyElapsedTimeLabel;
		}
		set
		{
			luckyElapsedTimeLabel = value;
			if (OnLuckyLabelChange != null)
			{
				OnLuckyLabelChange(this, EventArgs.Empty);
			}
		}
	}

	/*--------*/
	private void OnLevelWasLoaded(int level)
	{
		// Runs only for the menu scene. X and Y get the same value, as the LookSensitivity setter
		// gives them.
		if (SceneManager.GetActiveScene().name.Equals(Settings.MENU_SCENE) == false)
		{
			return;
		}

		if (fpsController == null && Is3Dmode == true)
		{ // Szukaj playerController poraz pierwszy jedynie
			fpsController = (FirstPersonController)FindObjectOfType(typeof(FirstPersonController));
		}

		if (fpsController != null && Is3Dmode == true)
		{ // Operujemy na fps controlerzeS
			fpsController.m_MouseLook.XSensitivity = LookSensitivity; // Wykorzystujemy LookSensitivt to bedzie obydwie wartosci ( X, Y)
			fpsController.m_MouseLook.YSensitivity = LookSensitivity;
		}
	}

	public int Level
	{
		get { return level; }
		set
		{
			// Every assignment adds to PointCap, including one that lowers or repeats the level.
			// It also raises OnLevelChange and logs the level to analytics.
			level = value;

			if (level > 10)
			{
				PointCap += capAddHigh;
			}
			else
			{
				PointCap += capAddLow;
			}

			if (OnLevelChange != null)
			{
				OnLevelChange(this, EventArgs.Empty);
			}

			GameAnalitics.LogPlayerLevel(level);
		}
	}

	/*---------*/
	// Points
	public int Points
	{
		get { return points; }
		set
		{
			points = value;

			// Level Up overlimit points
			while (points >= PointCap)
			{
				points = points - PointCap;
				Level += 1;
			}

			if (OnPointsChange != null)
			{
				OnPointsChange(this, EventArgs.Empty);
			}
		}
	}

	// Point gamification Cap
	public int PointCap
	{
		get { return pointCap; }
		set
		{
			// This assigns the value without an event. Level changes reach listeners through
			// OnLevelChange instead.
			pointCap = value; 
		}
	}

	// Variables

	public System.DateTime dateFortuneBonus
	{
		get
		{
			return dtFortuneBonus;
		}
		set
		{
			dtFortuneBonus = value;
			if (OnBonusFortuneChange != null)
			{
				OnBonusFortuneChange(this, EventArgs.Empty);
			}
		}

	}

	public System.DateTime dateSafeBonus
	{
		get
		{
			return dtSafeBonus;
		}
		set
		{
			dtSafeBonus = value;
			if (OnBonusSafeChange != null)
			{
				OnBonusSafeChange(this, EventArgs.Empty);
			}
		}

	}

	public System.DateTime dateChestBonus
	{
		get
		{
			return dtChestBonus;
		}
		set
		{
			dtChestBonus = value;
			if (OnBonusChestChange != null)
			{
				OnBonusChestChange(this, EventArgs.Empty);
			}
		}

	}

	/*------------*/
	// Checks if music is on
	public bool isMusicOn
	{
		get
		{
			return _isMusicOn;
		}
		set
		{
			_isMusicOn = value;
			if (OnSoundMuteChange != null)
			{
				OnSoundMuteChange(this, EventArgs.Empty);
			}
		}
	}

	// Checks if FX is on
	public bool isSfxOn
	{
		get
		{
			return _isSfxOn;
		}
		set
		{
			_isSfxOn = value;
			if (OnSoundMuteChange != null)
			{
				OnSoundMuteChange(this, EventArgs.Empty);
			}
		}
	}

	public bool IsTablet
	{
		get
		{
			return isTablet();
		}
	}

	// Tablety do 6,5 calea
	bool isTablet()
	{
		// These convert pixels to inches. For example, 1080×1920 at 400 dpi gives 2.7 by 4.8
		// inches, a diagonal of about 5.51, which counts as a tablet only if the device has no
		// gyroscope.
		float fScreenWidth = Screen.width / Screen.dpi;
		float fScreenHeight = Screen.height / Screen.dpi;

		float diagonal = Mathf.Sqrt(Mathf.Pow(fScreenWidth, 2) + Mathf.Pow(fScreenHeight, 2));

		// Devices without a gyroscope are always treated as tablets, whatever their size.
		if (diagonal > 6.5f || SystemInfo.supportsGyroscope == false)
		{
			return true;
		}

		return false;
	}

	// unlocked_slots
	public string unlocked_slots
	{
		get
		{
			return unlocked_slots_variable;
		}
		set
		{
			// Writing the whole string raises OnSlotsUnlockedChange. AddUnlockedSlots uses this
			// setter.
			unlocked_slots_variable = value;
			if (OnSlotsUnlockedChange != null)
			{
				OnSlotsUnlockedChange(this, EventArgs.Empty);
			}
		}
	}

	/*-----*/
	// CurrentBet

	public int CurrentBet
	{
		get { return currentBet; }
		set { currentBet = value; }
	}

	// A new bet is played
	public void BetPlayed()
	{
		if (OnBetPlayed != null)
		{
			OnBetPlayed(this, EventArgs.Empty);
		}
	}

	public float CurrentWin
	{
		get { return currentWin; }
		set
		{
			currentWin = value;
			// This fires on every assignment, including zero or a repeated value.
			if (OnGameWinned != null)
			{
				OnGameWinned(this, EventArgs.Empty);
			}
		}
	}

	// Gets and sets camera sensitivty || in settings stereoSpinner
	public float LookSensitivity
	{
		get { return lookSensitivity; }
		set
		{
			lookSensitivity = value;

			// The controller is found lazily and cached. In 2D mode neither the search nor the
			// update happens, and the value is only stored.
			if (fpsController == null && Is3Dmode == true)
			{ // Szukaj playerController poraz pierwszy jedynie
				fpsController = (FirstPersonController)FindObjectOfType(typeof(FirstPersonController));
			}

			if (fpsController != null && Is3Dmode == true)
			{ // Operujemy na fps controlerzeS
				fpsController.m_MouseLook.XSensitivity = value; // Wykorzystujemy LookSensitivt to bedzie obydwie wartosci ( X, Y)
				fpsController.m_MouseLook.YSensitivity = value;
			}

		}
	}

	// -------------------------------------------------------------------------
	//
	//									PUBLIC
	//
	// -------------------------------------------------------------------------
	public bool checkSlotsUnlocked(string slotsname)
	{
		// The slots list is loaded lazily because GetSlotsRequierdLevel reads from it.
		if (Settings.SlotsMachinesList.Count == 0)
		{
			Settings.LoadSlotsList();
		}
		
		// Najpierw Unlocked metoda 
		// Metoda czy unlocked za free, jak nie to sprawdza za ile 
		if (unlocked_slots.Contains(slotsname))
		{
			return true;
		}

		/* Sprawdza czy ma level jaki trzeba */
		if (Settings.GetSlotsRequierdLevel(slotsname) <= Level)
		{
			return true;
		}

		return false;
	}

	// Add new unlocked slots
	public void AddUnlockedSlots(string slotsname)
	{
		// This appends a comma and the name, so "A" becomes "A,B". Duplicates are not checked.
		unlocked_slots = unlocked_slots + ',' + slotsname;
	}

	/*------------*/

	public void AddPoints(int win)
	{
		// The multiplier row is chosen by the current Level and read from column 1, so the level
		// in effect before this call sets the rate.
		Points += Mathf.RoundToInt(win * Settings.BONUS_MULTIPLER[Level, 1]);
	}

	public void AddPointsFromBonus(float win)
	{
		Points += Mathf.RoundToInt(win * Settings.BONUS_MULTIPLER[Level, 1]);
	}

	// Przy kazdej wygranej dodaje wielkosc punktow
	public void AddPoints(int bet, float win)
	{
		// There are two separate Points assignments, so each can trigger level-ups and raise
		// OnPointsChange. The win part is rated at the level reached after the bet part.
		Points += Mathf.RoundToInt(bet * Settings.BET_MULTIPLER[Level, 1]);
		Points += Mathf.RoundToInt(win * Settings.WIN_MULTIPLER[Level, 1]);
	}

	// Wheel of wortune na razie
	public void AddExperience(int exp)
	{
		// luckyCount is a float, so this is fractional division. For example, exp 100 with
		// luckyCount 15 gives Ceil(15), which is 15, and adds 115 points.
		float luckPercent = luckyCount / 100;

		// Z szansy luckCount
		int luckyAdded = Mathf.CeilToInt(exp * luckPercent);
		Points += (exp + luckyAdded);
	}

	// Test for AddPoints
	public void AddTestPoints(int win)
	{
		// This adds the amount with no level multiplier and no lucky bonus, but still runs the
		// level-up loop.
		Points += Mathf.RoundToInt(win);
	}
}
