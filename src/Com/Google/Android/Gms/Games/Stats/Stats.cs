/*
 * Declares a player-stats loader that returns a pending result, and a result type that gives
 * access to the loaded player stats.
 */
namespace Com.Google.Android.Gms.Games.Stats {

	public interface Stats {
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient, bool forceReload);
	}

	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
		PlayerStats getPlayerStats();
	}
}
