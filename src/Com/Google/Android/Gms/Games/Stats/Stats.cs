namespace Com.Google.Android.Gms.Games.Stats
{
    using Com.Google.Android.Gms.Common.Api;

    /// <summary>
    /// Interface for loading player stats.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// Loads the stats for the current player.
        /// </summary>
        /// <param name="client">The client making the request.</param>
        /// <param name="forceReload">if set to false, then a cached value may be returned.  If set to true
        /// a cached value will not be returned.</param>
        /// <returns>A PendingResult which can be used to register a ResultCallback to
        /// receive the stats.</returns>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient client, bool forceReload);
    }

    /// <summary>
    /// Result delivered after loading player stats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// <summary>
        /// Gets the player stats contained in the result.
        /// </summary>
        /// <returns>The PlayerStats contained in the result.</returns>
        PlayerStats getPlayerStats();
    }
}
