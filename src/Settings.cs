/*
 * Holds game-wide configuration as static members: a bet table with GetBetExp scaling its
 * experience by payout, three 41-row multiplier tables, scene names, a slot machine unlock list,
 * menu pose state and avatar color palettes. The mutable statics, such as the Current* menu
 * fields, CurrentSlotsToLoad, SlotsMachinesList and the tables themselves, are state shared by the
 * whole process. SlotsMachinesList stays empty until LoadSlotsList fills it, so the name lookups
 * return -1 before that call.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Settings {

	public const int LOGIN_TYPE_DEFAULT = 0;
	public const int LOGIN_TYPE_FB = 1;
	public const int LOGIN_TYPE_GUEST = 2;
	public static readonly float RAYCAST_MAX_DISTANCE = 20.0f;

	/// <summary>
	/// These delays pair with the BONUS*_DELAY_STRING texts further down, which describe them in
	/// minutes (15, 30, and 60 as one hour), so change both together.
	/// </summary>
	public const int BONUS1_DELAY = 15;
	public const int BONUS2_DELAY = 30;
	public const int BONUS3_DELAY = 60;

	public static readonly string GAME1_MARKET_LINK = "market://details?id=com.galravo.vr.jurassic.theme.park.simulator";
	public static readonly string GAME2_MARKET_LINK = "market://details?id=com.galravo.vr.dino.runner";

	/// <summary>
	/// Bet levels indexed by position; GetBetExp reads them by betIndex, which must be 0 to 16 or
	/// the list indexer throws. Entry 0 is an all-zero row. Bet and BetExp rise strictly with the
	/// index, and ReqLevel never falls.
	/// </summary>
	public static List<GameBets> GAME_BETS  = new List<GameBets>() {
		new GameBets { Bet = 0, BetExp = 0, ReqLevel = 0 },
		new GameBets { Bet = 100, BetExp = 24, ReqLevel = 1 },
		new GameBets { Bet = 200, BetExp = 36, ReqLevel = 1 },
		new GameBets { Bet = 300, BetExp = 46, ReqLevel = 2 },
		new GameBets { Bet = 500, BetExp = 62, ReqLevel = 3 },
		new GameBets { Bet = 800, BetExp = 80, ReqLevel = 4 },
		new GameBets { Bet = 1000, BetExp = 96, ReqLevel = 5 },
		new GameBets { Bet = 2500, BetExp = 166, ReqLevel = 6 },
		new GameBets { Bet = 5000, BetExp = 251, ReqLevel = 7 },
		new GameBets { Bet = 10000, BetExp = 384, ReqLevel = 8 },
		new GameBets { Bet = 15000, BetExp = 490, ReqLevel = 9 },
		new GameBets { Bet = 25000, BetExp = 660, ReqLevel = 10 },
		new GameBets { Bet = 50000, BetExp = 750, ReqLevel = 11 },
		new GameBets { Bet = 75000, BetExp = 900, ReqLevel = 12 },
		new GameBets { Bet = 100000, BetExp = 1200, ReqLevel = 13 },
		new GameBets { Bet = 250000, BetExp = 1600, ReqLevel = 14 },
		new GameBets { Bet = 500000, BetExp = 2500, ReqLevel = 15 },
	};

	/// <summary>
	/// Returns the experience for a round at bet level betIndex given its payback. A factor i steps
	/// down from 50 by BONUS2_PLAYER_MOD and stops at the first i with payback &gt;= bet * i, so
	/// BetExp is scaled by roughly payback / bet rounded down to a tenth, capped at 50. Example:
	/// index 1 (Bet 100, BetExp 24) with payback 325 stops near i = 3.2 and returns (int)(24 * 3.2)
	/// = 76.
	/// </summary>
	public static int GetBetExp(int payback, int betIndex) {
		int bet = GAME_BETS [betIndex].Bet;
		int betExp = GAME_BETS [betIndex].BetExp;

		// A payback at or below the bet skips the search, and if no factor matches, the base
		// BetExp comes back unchanged. At index 0 the bet is 0, so any positive payback matches i
		// = 50, but 0 * 50 keeps the result at 0.
		if (payback > bet) {
			for (float i = 50; i > 1; i-= BONUS2_PLAYER_MOD) {
				if (payback >= bet * i) {
					// The cast truncates toward zero, so fractional experience is dropped.
					betExp = (int)(betExp * i);
					break;
				}
			}
		}

		return betExp;
	}

	/// <summary>
	/// 41 rows of {index, factor}. The first column equals the row number, 0 to 40. The second is 0
	/// in row 0, 1.0 for rows 1 to 5 and 0.1 from row 6 on.
	/// </summary>
	public static float[,] BET_MULTIPLER = {
		{ 0.00f, 0.0f },
		{ 1.00f, 1.00f },
		{ 2.00f, 1.00f },
		{ 3.00f, 1.00f },
		{ 4.00f, 1.00f },
		{ 5.00f, 1.00f },
		{ 6.00f, 0.1f },
		{ 7.00f, 0.1f },
		{ 8.00f, 0.1f },
		{ 9.00f, 0.1f },
		{ 10.00f, 0.1f },
		{ 11.00f, 0.1f },
		{ 12.00f, 0.1f },
		{ 13.00f, 0.1f },
		{ 14.00f, 0.1f },
		{ 15.00f, 0.1f },
		{ 16.00f, 0.1f },
		{ 17.00f, 0.1f },
		{ 18.00f, 0.1f },
		{ 19.00f, 0.1f },
		{ 20.00f, 0.1f },
		{ 21.00f, 0.1f },
		{ 22.00f, 0.1f },
		{ 23.00f, 0.1f },
		{ 24.00f, 0.1f },
		{ 25.00f, 0.1f },
		{ 26.00f, 0.1f },
		{ 27.00f, 0.1f },
		{ 28.00f, 0.1f },
		{ 29.00f, 0.1f },
		{ 30.00f, 0.1f },
		{ 31.00f, 0.1f },
		{ 32.00f, 0.1f },
		{ 33.00f, 0.1f },
		{ 34.00f, 0.1f },
		{ 35.00f, 0.1f },
		{ 36.00f, 0.1f },
		{ 37.00f, 0.1f },
		{ 38.00f, 0.1f },
		{ 39.00f, 0.1f },
		{ 40.00f, 0.1f },
	};

	public const int SLOTS_WALL_PROB = 1234;
	public const float WIN_PERCENT = 0.01f;
	public const float BET_PERCENT = 0.5f;

	/// <summary>
	/// Same 41-row layout as BET_MULTIPLER, but every row from 1 to 40 has factor 0.1.
	/// </summary>
	public static float[,] WIN_MULTIPLER = {
		{ 0.00f, 0.00f },
		{ 1.00f, 0.1f },
		{ 2.00f, 0.1f },
		{ 3.00f, 0.1f },
		{ 4.00f, 0.1f },
		{ 5.00f, 0.1f },
		{ 6.00f, 0.1f },
		{ 7.00f, 0.1f },
		{ 8.00f, 0.1f },
		{ 9.00f, 0.1f },
		{ 10.00f, 0.1f },
		{ 11.00f, 0.1f },
		{ 12.00f, 0.1f },
		{ 13.00f, 0.1f },
		{ 14.00f, 0.1f },
		{ 15.00f, 0.1f },
		{ 16.00f, 0.1f },
		{ 17.00f, 0.1f },
		{ 18.00f, 0.1f },
		{ 19.00f, 0.1f },
		{ 20.00f, 0.1f },
		{ 21.00f, 0.1f },
		{ 22.00f, 0.1f },
		{ 23.00f, 0.1f },
		{ 24.00f, 0.1f },
		{ 25.00f, 0.1f },
		{ 26.00f, 0.1f },
		{ 27.00f, 0.1f },
		{ 28.00f, 0.1f },
		{ 29.00f, 0.1f },
		{ 30.00f, 0.1f },
		{ 31.00f, 0.1f },
		{ 32.00f, 0.1f },
		{ 33.00f, 0.1f },
		{ 34.00f, 0.1f },
		{ 35.00f, 0.1f },
		{ 36.00f, 0.1f },
		{ 37.00f, 0.1f },
		{ 38.00f, 0.1f },
		{ 39.00f, 0.1f },
		{ 40.00f, 0.1f },
	};

	/// <summary>
	/// Holds the same values as WIN_MULTIPLER but is a separate array, so editing one leaves the
	/// other as it is.
	/// </summary>
	public static float[,] BONUS_MULTIPLER = {
		{ 0.00f, 0.00f },
		{ 1.00f, 0.1f },
		{ 2.00f, 0.1f },
		{ 3.00f, 0.1f },
		{ 4.00f, 0.1f },
		{ 5.00f, 0.1f },
		{ 6.00f, 0.1f },
		{ 7.00f, 0.1f },
		{ 8.00f, 0.1f },
		{ 9.00f, 0.1f },
		{ 10.00f, 0.1f },
		{ 11.00f, 0.1f },
		{ 12.00f, 0.1f },
		{ 13.00f, 0.1f },
		{ 14.00f, 0.1f },
		{ 15.00f, 0.1f },
		{ 16.00f, 0.1f },
		{ 17.00f, 0.1f },
		{ 18.00f, 0.1f },
		{ 19.00f, 0.1f },
		{ 20.00f, 0.1f },
		{ 21.00f, 0.1f },
		{ 22.00f, 0.1f },
		{ 23.00f, 0.1f },
		{ 24.00f, 0.1f },
		{ 25.00f, 0.1f },
		{ 26.00f, 0.1f },
		{ 27.00f, 0.1f },
		{ 28.00f, 0.1f },
		{ 29.00f, 0.1f },
		{ 30.00f, 0.1f },
		{ 31.00f, 0.1f },
		{ 32.00f, 0.1f },
		{ 33.00f, 0.1f },
		{ 34.00f, 0.1f },
		{ 35.00f, 0.1f },
		{ 36.00f, 0.1f },
		{ 37.00f, 0.1f },
		{ 38.00f, 0.1f },
		{ 39.00f, 0.1f },
		{ 40.00f, 0.1f },
	};

	/// <summary>
	/// Also serves as the step size of GetBetExp's factor search; a larger step gives coarser
	/// experience factors.
	/// </summary>
	public const float BONUS2_PLAYER_MOD = 0.1f;
	public const float BONUS3_PLAYER_MOD = 1.0f;
	public const float LUCKY_ELAPSE_TIME_HOUR	= 0.25f;

	public static int FPS_LIMIT = 30;

	public static readonly float TOP_PANEL_Y_POS = 185;
	public static readonly float TOP_PANEL_Y_POS_MENU = 330;

	public static readonly string LOGIN_TYPE_PREF_KEY = "login_type_pref_key";
	public static readonly string BONUS1_DELAY_STRING = "15 minutes";
	public static readonly string BONUS2_DELAY_STRING = "30 minutes";
	public static readonly string BONUS3_DELAY_STRING = "1 hour";

	// Scenes keys
	public static Vector3 CurrentPositionInMenu = new Vector3(-8.7f, 2.5f, 0.33f);
	/// <summary>
	/// Together with the position above, this is the starting menu pose, turned 90 degrees about
	/// the vertical axis.
	/// </summary>
	public static Quaternion CurrentRotationInMenu = Quaternion.Euler (new Vector3(0, 90, 0));
	public static string CurrentRoomNameInMenu = string.Empty;

	/// <summary>
	/// Restores the same literals the field initializers use, so any change to the start pose must
	/// be made in both places.
	/// </summary>
	public static void ResetPlayerPosition() {
		CurrentPositionInMenu = new Vector3(-8.7f, 2.5f, 0.33f);
		CurrentRotationInMenu = Quaternion.Euler (new Vector3(0, 90, 0));
		CurrentRoomNameInMenu = string.Empty;
	}

	public static readonly string MENU_SCENE = "NewMenu";
	public static readonly float LOAD_WAIT_TIME = 1.0f;
	public static readonly float LOAD_WAIT_TIME_GAME = 0.5f;
	public static readonly float LOAD_DISTANCE = 30f;
	public static readonly string SCENE_LOADER = "SceneLoader";

	public static readonly string SCENE_SLOTS = "SlotsScene";
	public static readonly string slots = "Slots3DVR";

	public static readonly string SCENE_BINGO = "Bingo";
	public static readonly string SCENE_BLACK_JACK = "BlackJack";
	public static readonly string SCENE_POKER = "Poker";

	public static readonly string SCENE_CLASSIC_SLOTS = "ClassicSlots";
	public static readonly string SCENE_EGIPT_SLOTS = "EgyptSlots";
	public static readonly string SCENE_WESTERN_SLOTS = "WesternSlots";
	public static readonly string SCENE_GREECE_SLOTS = "GreeceSlots";
	public static readonly string SCENE_ZODIAC_SLOTS = "ZodiacSlots";
	public static readonly string SCENE_FRUIT_SLOTS = "FruitSlots";

	/// <summary>
	/// The classic machine is the first one unlocked, matching its SlotsMachinesList entry that
	/// needs level 0 and 0 diamonds.
	/// </summary>
	public static readonly string FIRST_SLOTS_UNLOCKED = SCENE_CLASSIC_SLOTS;
	public static string CurrentSlotsToLoad = SCENE_CLASSIC_SLOTS;


	/// <summary>
	/// Unlock requirements for one slot machine: scene name, required level and diamond cost.
	/// </summary>
	public class UnlockConditions {
		public UnlockConditions(string name, int level, float diamonds) { 
			_name = name;
			_level = level;
			_diamonds = diamonds;
		}

		public string _name { get; set; }
		public int _level { get; set; }
		public float _diamonds { get; set; }
	}

	public static List<UnlockConditions> SlotsMachinesList = new List<UnlockConditions>();

	/// <summary>
	/// Rebuilds the list from scratch, so repeated calls never duplicate entries. Requirements rise
	/// by 5 levels and 10 diamonds per machine, from 0/0 for the classic scene to 25/50 for the
	/// fruit scene. The order of the Add calls sets the indexes that GetSlotsIndex returns.
	/// </summary>
	public static void LoadSlotsList() {
		if (SlotsMachinesList.Count > 0) {
			SlotsMachinesList.Clear ();
		}

		SlotsMachinesList.Add (new UnlockConditions(Settings.SCENE_CLASSIC_SLOTS, 0, 0f));
		SlotsMachinesList.Add (new UnlockConditions(Settings.SCENE_EGIPT_SLOTS, 5, 10f));
		SlotsMachinesList.Add (new UnlockConditions(Settings.SCENE_WESTERN_SLOTS, 10, 20f));
		SlotsMachinesList.Add (new UnlockConditions(Settings.SCENE_GREECE_SLOTS, 15, 30f));
		SlotsMachinesList.Add (new UnlockConditions(Settings.SCENE_ZODIAC_SLOTS, 20, 40f));
		SlotsMachinesList.Add (new UnlockConditions(Settings.SCENE_FRUIT_SLOTS, 25, 50f));
	}

	/// <summary>
	/// Linear scan using ordinal, case-sensitive string equality. Returns the first matching index,
	/// or -1 when the name is absent, is null, or the list has not been loaded.
	/// </summary>
	public static int GetSlotsIndex(string name) {
		for (int i = 0; i < SlotsMachinesList.Count; i++) {
			if (SlotsMachinesList [i]._name.Equals (name)) {
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Same scan as GetSlotsIndex. The -1 for an unknown name is distinct from the classic
	/// machine's real requirement of 0.
	/// </summary>
	public static int GetSlotsRequierdLevel(string name) {
		for (int i = 0; i < SlotsMachinesList.Count; i++) {
			if (SlotsMachinesList [i]._name.Equals (name)) {
				return SlotsMachinesList [i]._level;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns the float diamond cost, or -1f for an unknown name.
	/// </summary>
	public static float GetSlotsRequierdDiamonds(string name) {
		for (int i = 0; i < SlotsMachinesList.Count; i++) {
			if (SlotsMachinesList [i]._name.Equals (name)) {
				return SlotsMachinesList [i]._diamonds;
			}
		}

		return -1f;
	}


	/// <summary>
	/// 23 fully opaque hair colors, with components in Unity's 0 to 1 range.
	/// </summary>
	public static List <Color> hairColors = new List<Color>() { 
		new Color(0.03529412f, 0.03137255f, 0.023529412f, 1),
		new Color(0.043137256f, 0.13333334f, 0.16862746f, 1),
		new Color(0.44313726f, 0.3882353f, 0.3529412f, 1),
		new Color(0.7176471f, 0.6509804f, 0.61960787f, 1),
		new Color(0.8392157f, 0.76862746f, 0.7607843f, 1),
		new Color(0.7921569f, 0.7490196f, 0.69411767f, 1),
		new Color(1f, 0.9607843f, 0.88235295f, 1),
		new Color(0.9019608f, 0.80784315f, 0.65882355f, 1),
		new Color(0.8980392f, 0.78431374f, 0.65882355f, 1),
		new Color(0.87058824f, 0.7372549f, 0.6f, 1),
		new Color(0.72156864f, 0.5921569f, 0.47058824f, 1),
		new Color(0.64705884f, 0.41960785f, 0.27450982f, 1),
		new Color(0.70980394f, 0.32156864f, 0.22352941f, 1),
		new Color(0.5529412f, 0.2901961f, 0.2627451f, 1),
		new Color(0.5686275f, 0.33333334f, 0.23921569f, 1),
		new Color(0.3254902f, 0.23921569f, 0.19607843f, 1),
		new Color(0.23137255f, 0.1882353f, 0.14117648f, 1),
		new Color(0.33333334f, 0.28235295f, 0.21960784f, 1),
		new Color(0.30588236f, 0.2627451f, 0.24705882f, 1),
		new Color(0.3137255f, 0.26666668f, 0.26666668f, 1),
		new Color(0.41568628f, 0.30588236f, 0.25882354f, 1),
		new Color(0.654902f, 0.52156866f, 0.41568628f, 1),
		new Color(0.5921569f, 0.4745098f, 0.38039216f, 1)
	};

	/// <summary>
	/// 16 shoe colors. The first uses the three-argument constructor, which sets alpha to 1 like
	/// the rest.
	/// </summary>
	public static List <Color> shoesColors = new List <Color>() {
		new Color(0.6156863f, 0.7764706f, 0.84705883f),
		new Color(0.49019608f, 0.8117647f, 0.7137255f, 1),
		new Color(0, 0.69803923f, 0.7921569f, 1),
		new Color(0.11372549f, 0.30588236f, 0.5372549f, 1),
		new Color(0.8235294f, 0.69803923f, 0.6039216f, 1),
		new Color(0.8901961f, 0.5254902f, 0.5647059f, 1),
		new Color(0.9647059f, 0.57254905f, 0.3372549f, 1),
		new Color(0.91764706f, 0.8509804f, 0.54509807f, 1),
		new Color(0.5882353f, 0.32156864f, 0.31764707f, 1),
		new Color(0.7764706f, 0.8f, 0.8f, 1),
		new Color(0.49019608f, 0.6313726f, 0.7490196f, 1),
		new Color(0.30588236f, 0.43137255f, 0.21960784f, 1),
		new Color(0.49803922f, 0.5019608f, 0.2509804f, 1),
		new Color(0.7372549f, 0.5411765f, 0.39607844f, 1),
		new Color(0.53333336f, 0.5254902f, 0.53333336f, 1),
		new Color(0.7019608f, 0.56078434f, 0.69411767f, 1 )
	};

	/// <summary>
	/// 18 skin tones whose red component never rises down the list. The first also relies on the
	/// default alpha of 1.
	/// </summary>
	public static List <Color> skinColors = new List <Color>() { 
		new Color(1, 0.8980392f, 0.78431374f),
		new Color(1, 0.85490197f, 0.74509805f, 1),
		new Color(1, 0.80784315f, 0.7058824f, 1),
		new Color(1, 0.7647059f, 0.6666667f, 1),
		new Color(0.9411765f, 0.72156864f, 0.627451f, 1),
		new Color(0.88235295f, 0.6745098f, 0.5882353f, 1),
		new Color(0.8235294f, 0.6313726f, 0.54901963f, 1),
		new Color(0.7647059f, 0.58431375f, 0.50980395f, 1),
		new Color(0.7058824f, 0.5411765f, 0.47058824f, 1),
		new Color(0.64705884f, 0.49411765f, 0.43137255f, 1),
		new Color(0.5882353f, 0.44705883f, 0.39215687f, 1),
		new Color(0.5294118f, 0.40392157f, 0.3529412f, 1),
		new Color(0.47058824f, 0.36078432f, 0.3137255f, 1),
		new Color(0.4117647f, 0.3137255f, 0.27450982f, 1),
		new Color(0.3529412f, 0.27058825f, 0.23529412f, 1),
		new Color(0.29411766f, 0.22352941f, 0.19607843f, 1),
		new Color(0.23529412f, 0.18039216f, 0.15686275f, 1),
		new Color(0.1764706f, 0.13333334f, 0.11764706f, 1)
	};

}
