namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Determines where this API should load the data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Instructs the API to look for data locally on the device before defaulting to the version
        /// stored in the cloud.
        /// <summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Instructs the API to retrieve the latest version from the cloud.
        /// </summary>
        ReadNetworkOnly
    }
}
