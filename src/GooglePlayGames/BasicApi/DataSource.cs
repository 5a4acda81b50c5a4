/*
 * Chooses whether a read may use cached data or must go to the network.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        /// <summary>
        /// Its value is zero, so it is the default value of an uninitialized DataSource.
        /// </summary>
        ReadCacheOrNetwork = 0,

        ReadNetworkOnly,
    }
}
