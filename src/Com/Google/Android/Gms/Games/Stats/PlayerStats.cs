namespace Com.Google.Android.Gms.Games.Stats {
/// <summary>
/// An interface for accessing a Games player's stats data.
/// </summary>
public interface PlayerStats {
/// <summary>
/// Returns the average session length for the current player in seconds.
/// </summary>
float getAverageSessionLength();
/// <summary>Returns the churn probability for the current player.</summary>
float getChurnProbability();
/// <summary>Returns the number of days since the current player last played.</summary>
int getDaysSinceLastPlayed();
/// <summary>Returns the lowest number of purchases for the current player.</summary>
int getNumberOfPurchases();
/// <summary>Returns the lowest number of sessions for the current player.</summary>
int getNumberOfSessions();
/// <summary>Returns the session percentile for the current player.</summary>
float getSessionPercentile();
/// <summary>
/// Returns the player’s spend percentile, defined as the percentage of time that
/// the player is predicted to have lower lifetime spend than the current one.
/// </summary>
float getSpendPercentile();
/// <summary>
/// Returns the predicted spend probability for the current player over the next
/// seven days.
/// </summary>
float getSpendProbability();
}
/// <summary>
/// An API for retrieving derived metrics regarding a player's lifetime engagement with
/// a game.
/// </summary>
public interface Stats {
/// <summary>
/// Loads the player stats exposing gameplay metrics about the currently signed in player.
/// </summary>
Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
}
/// <summary>Result delivered when a user's game stats are loaded.</summary>
public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
/// <summary>Returns the player stats obtained by the request.</summary>
/// <remarks>
/// Returns the player stats obtained by the request. Could be null if the request
/// was unsuccessful.
/// </remarks>
Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
}
}
