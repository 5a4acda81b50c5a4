/// <summary>
/// Holds 68 compile-time string constants used as identifiers: two leaderboards
/// (leaderboard_total_win and leaderboard_highest_win) mixed among 66 achievements, with no
/// grouping or order.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Because these are const, their values are copied into every referencing assembly at compile
	/// time. Changing one therefore needs those callers recompiled, not just this class.
	/// </summary>
	public const string achievement_high_roller = "YOUR_ACHIEVEMENT_HIGH_ROLLER_ID";
	public const string achievement_straight = "YOUR_ACHIEVEMENT_STRAIGHT_ID";
	public const string achievement_10_carats = "YOUR_ACHIEVEMENT_10_CARATS_ID";
	public const string achievement_good_luck = "YOUR_ACHIEVEMENT_GOOD_LUCK_ID";
	public const string achievement_double_up_game = "YOUR_ACHIEVEMENT_DOUBLE_UP_GAME_ID";
	/// <summary>
	/// The newbie, beginner and master fields for poker, slots, bingo and black_jack look like
	/// tiers only by name. Nothing in this class links or orders them.
	/// </summary>
	public const string achievement_poker_newbie = "YOUR_ACHIEVEMENT_POKER_NEWBIE_ID";
	public const string achievement_two_pairs = "YOUR_ACHIEVEMENT_TWO_PAIRS_ID";
	public const string achievement_casino_explorer = "YOUR_ACHIEVEMENT_CASINO_EXPLORER_ID";
	public const string achievement_nice_bet = "YOUR_ACHIEVEMENT_NICE_BET_ID";
	public const string achievement_poker_beginner = "YOUR_ACHIEVEMENT_POKER_BEGINNER_ID";
	/// <summary>
	/// The first of the two leaderboard constants. Only the field prefix, not its position in the
	/// list, separates leaderboards from achievements.
	/// </summary>
	public const string leaderboard_total_win = "YOUR_LEADERBOARD_TOTAL_WIN_ID";
	public const string achievement_mega_win = "YOUR_ACHIEVEMENT_MEGA_WIN_ID";
	public const string achievement_free_spins = "YOUR_ACHIEVEMENT_FREE_SPINS_ID";
	public const string achievement_i_want_to_earn_more = "YOUR_ACHIEVEMENT_I_WANT_TO_EARN_MORE_ID";
	public const string achievement_greece_slots = "YOUR_ACHIEVEMENT_GREECE_SLOTS_ID";
	public const string achievement_zodiac_slots = "YOUR_ACHIEVEMENT_ZODIAC_SLOTS_ID";
	public const string achievement_extreme_win = "YOUR_ACHIEVEMENT_EXTREME_WIN_ID";
	public const string achievement_silver_gambler = "YOUR_ACHIEVEMENT_SILVER_GAMBLER_ID";
	public const string achievement_you_are_lucky = "YOUR_ACHIEVEMENT_YOU_ARE_LUCKY_ID";
	/// <summary>
	/// The digits in this and similar names are part of the identifier text only. No numeric value
	/// or threshold is stored or checked here.
	/// </summary>
	public const string achievement_cool_you_win_first_1000 = "YOUR_ACHIEVEMENT_COOL_YOU_WIN_FIRST_1000_ID";
	public const string achievement_thats_nice = "YOUR_ACHIEVEMENT_THATS_NICE_ID";
	public const string achievement_four_of_a_kind = "YOUR_ACHIEVEMENT_FOUR_OF_A_KIND_ID";
	public const string achievement_no_risk_no_fun = "YOUR_ACHIEVEMENT_NO_RISK_NO_FUN_ID";
	public const string achievement_glasscutter = "YOUR_ACHIEVEMENT_GLASSCUTTER_ID";
	public const string achievement_you_are_millionaire = "YOUR_ACHIEVEMENT_YOU_ARE_MILLIONAIRE_ID";
	public const string achievement_slots_beginner = "YOUR_ACHIEVEMENT_SLOTS_BEGINNER_ID";
	public const string achievement_serious_winner = "YOUR_ACHIEVEMENT_SERIOUS_WINNER_ID";
	public const string achievement_nice_win_keep_going = "YOUR_ACHIEVEMENT_NICE_WIN_KEEP_GOING_ID";
	public const string achievement_western_slots = "YOUR_ACHIEVEMENT_WESTERN_SLOTS_ID";
	public const string achievement_bingo_newbie = "YOUR_ACHIEVEMENT_BINGO_NEWBIE_ID";
	public const string achievement_poker_master = "YOUR_ACHIEVEMENT_POKER_MASTER_ID";
	public const string achievement_flush = "YOUR_ACHIEVEMENT_FLUSH_ID";
	public const string achievement_you_can_try_to_bet_more = "YOUR_ACHIEVEMENT_YOU_CAN_TRY_TO_BET_MORE_ID";
	public const string achievement_high_bet = "YOUR_ACHIEVEMENT_HIGH_BET_ID";
	public const string achievement_slots_newbie = "YOUR_ACHIEVEMENT_SLOTS_NEWBIE_ID";
	public const string achievement_big_win = "YOUR_ACHIEVEMENT_BIG_WIN_ID";
	public const string achievement_wheel_of_fortune = "YOUR_ACHIEVEMENT_WHEEL_OF_FORTUNE_ID";
	public const string achievement_jewelery_master = "YOUR_ACHIEVEMENT_JEWELERY_MASTER_ID";
	public const string achievement_straight_flush = "YOUR_ACHIEVEMENT_STRAIGHT_FLUSH_ID";
	public const string achievement_slots_master = "YOUR_ACHIEVEMENT_SLOTS_MASTER_ID";
	public const string achievement_you_win_a_lot_of_coins = "YOUR_ACHIEVEMENT_YOU_WIN_A_LOT_OF_COINS_ID";
	public const string achievement_three_of_a_kind = "YOUR_ACHIEVEMENT_THREE_OF_A_KIND_ID";
	public const string achievement_can_i_get_more = "YOUR_ACHIEVEMENT_CAN_I_GET_MORE_ID";
	public const string achievement_black_jack_newbie = "YOUR_ACHIEVEMENT_BLACK_JACK_NEWBIE_ID";
	/// <summary>
	/// The second and last leaderboard constant. Every other field in this class carries the
	/// achievement_ prefix.
	/// </summary>
	public const string leaderboard_highest_win = "YOUR_LEADERBOARD_HIGHEST_WIN_ID";
	public const string achievement_extremely_high_win = "YOUR_ACHIEVEMENT_EXTREMELY_HIGH_WIN_ID";
	public const string achievement_treasure_hunter = "YOUR_ACHIEVEMENT_TREASURE_HUNTER_ID";
	public const string achievement_are_you_a_banker = "YOUR_ACHIEVEMENT_ARE_YOU_A_BANKER_ID";
	public const string achievement_royal_flush = "YOUR_ACHIEVEMENT_ROYAL_FLUSH_ID";
	public const string achievement_bingo_beginner = "YOUR_ACHIEVEMENT_BINGO_BEGINNER_ID";
	public const string achievement_egypt_slots = "YOUR_ACHIEVEMENT_EGYPT_SLOTS_ID";
	public const string achievement_platinum_gambler = "YOUR_ACHIEVEMENT_PLATINUM_GAMBLER_ID";
	/// <summary>
	/// A C# identifier cannot start with a digit, but this one begins with the achievement_ prefix,
	/// so a digit may follow it.
	/// </summary>
	public const string achievement_5_of_a_kind = "YOUR_ACHIEVEMENT_5_OF_A_KIND_ID";
	public const string achievement_full_house = "YOUR_ACHIEVEMENT_FULL_HOUSE_ID";
	public const string achievement_moneybags = "YOUR_ACHIEVEMENT_MONEYBAGS_ID";
	public const string achievement_black_jack_beginner = "YOUR_ACHIEVEMENT_BLACK_JACK_BEGINNER_ID";
	public const string achievement_golden_gambler = "YOUR_ACHIEVEMENT_GOLDEN_GAMBLER_ID";
	public const string achievement_jacks_or_better = "YOUR_ACHIEVEMENT_JACKS_OR_BETTER_ID";
	public const string achievement_diamonds_everywhere = "YOUR_ACHIEVEMENT_DIAMONDS_EVERYWHERE_ID";
	public const string achievement_bingo_master = "YOUR_ACHIEVEMENT_BINGO_MASTER_ID";
	public const string achievement_even_higher_bet = "YOUR_ACHIEVEMENT_EVEN_HIGHER_BET_ID";
	public const string achievement_its_nice_to_win_some_coins = "YOUR_ACHIEVEMENT_ITS_NICE_TO_WIN_SOME_COINS_ID";
	public const string achievement_casino_connoisseur = "YOUR_ACHIEVEMENT_CASINO_CONNOISSEUR_ID";
	public const string achievement_black_jack_master = "YOUR_ACHIEVEMENT_BLACK_JACK_MASTER_ID";
	public const string achievement_half_million_super = "YOUR_ACHIEVEMENT_HALF_MILLION_SUPER_ID";
	public const string achievement_bonus_game = "YOUR_ACHIEVEMENT_BONUS_GAME_ID";
	public const string achievement_warm_up = "YOUR_ACHIEVEMENT_WARM_UP_ID";
	/// <summary>
	/// The values are plain strings with no validation, so a lookup elsewhere by a mistyped
	/// constant value would simply fail to match.
	/// </summary>
	public const string achievement_fruit_slots = "YOUR_ACHIEVEMENT_FRUIT_SLOTS_ID";
}
