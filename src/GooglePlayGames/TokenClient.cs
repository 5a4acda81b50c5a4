namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// General callback types.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    /// Token and email access for the signed-in player, created per player ID by
    /// IClientImpl.CreateTokenClient.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email address.  This will perform an upcall to Java.  This requires
        /// the Android constant GET_ACCOUNTS
        /// </summary>
        /// <returns>The email address linked with the account.</returns>
        string GetEmail();

        /// <summary>
        /// Callback form of GetEmail. Check the status code before using the address string.
        /// </summary>
        void GetEmail(Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Asynchronously retrieves the access token for the user, useful if you
        /// need to authenticate with a backend server.
        /// </summary>
        string GetAccessToken();

        /// <summary>
        /// Gets the OpenID Connect ID token for use with Firebase Authentication. Must have
        /// previously retrieved an Server Auth Code via ClientImpl.GetServerAuthCode.
        /// </summary>
        /// <param name="serverClientId">The Web Client ID for your server.</param>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        /// <summary>
        /// Sets the Android rationale to show during a permission request for GET_ACCOUNTS. This is
        /// required to call GetEmail.
        /// </summary>
        /// <param name="rationale">The rationale to show during permission checks.</param>
        void SetRationale(string rationale);
    }
}
