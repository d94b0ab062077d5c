namespace GooglePlayGames
{
    /// <summary>
    /// The callback takes a bool result for the given id and progress.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);

    /// <summary>
    /// Options must be set before tokens are fetched, and scopes before the first call. An id token
    /// also brings the email. An auth code needs SetWebClientId or authentication fails. A silent
    /// fetch shows no UI and reports an int status through the callback.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email.
        /// </summary>
        string GetEmail();

        /// <summary>
        /// Gets the auth code.
        /// </summary>
        string GetAuthCode();

        /// <summary>
        /// Gets the identifier token.
        /// </summary>
        string GetIdToken();

        /// <summary>
        /// Gets another server auth code, this can be repeatedly called.
        /// </summary>
        /// <param name="callback">Callback used to communicate the response.</param>
        /// <param name="reAuthenticateIfNeeded">If the token needs to be fetched,
        /// reauthenticate the user.</param>
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, System.Action<string> callback);

        /// <summary>
        /// Signout the user.
        /// </summary>
        void Signout();

        /// <summary>
        /// Sets whether or not to request the server auth code
        /// when generating the tokens.
        /// </summary>
        /// <param name="flag">Flag indicating to request the server auth code.</param>
        void SetRequestAuthCode(bool flag, bool forceRefresh);

        /// <summary>
        /// Sets whether or not to request the email address.
        /// when generating the tokens.
        /// </summary>
        /// <param name="flag">Flag indicating to request the email address.</param>
        void SetRequestEmail(bool flag);

        /// <summary>
        /// Sets whether or not to request the id token.
        /// when generating the tokens.
        /// if true, then also request email.
        /// </summary>
        /// <param name="flag">Flag indicating to request the id token.</param>
        void SetRequestIdToken(bool flag);

        /// <summary>
        /// If the authcode is requested, then this must be set
        /// otherwise authentication will fail.
        /// </summary>
        /// <param name="webClientId">The web client identifier.</param>
        void SetWebClientId(string webClientId);

        /// <summary>
        /// Sets the account name to use when authenticating the
        /// user.  NULL will choose the default.
        /// </summary>
        /// <param name="accountName">Account name or NULL for default.</param>
        void SetAccountName(string accountName);

        /// <summary>
        /// Adds the OAuth scopes which will be requested. Call before first TokenClient call.
        /// </summary>
        /// <param name="scopes">OAuth scopes.</param>
        void AddOauthScopes(params string[] scopes);

        /// <summary>
        /// Sets whether or not AuthUI is allowed to show up if needed,
        /// e.g. GPS popups, Consent popups, etc.
        /// </summary>
        /// <param name="flag">Flag indicating to show popups when necessary.</param>
        void SetHidePopups(bool flag);

        /// <summary>
        /// Fetch tokens based on configured options.
        /// </summary>
        /// <param name="silent">In silent mode, no UI should be shown.</param>
        /// <param name="callback">The status callback for GPGS.</param>
        void FetchTokens(bool silent, System.Action<int> callback);
    }
}
