namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where the data should be read from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Reads from the cache if there is data in the cache, otherwise it
        /// goes to the network to fetch the data.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Goes to the network to fetch the data. Will fail if network is
        /// not available.
        /// </summary>
        ReadNetworkOnly,
    }
}
