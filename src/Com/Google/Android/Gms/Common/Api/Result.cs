namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// The result of an asynchronous API call. Results support other API semantics, such as reporting
    /// of statuses and may hold data.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Get the Status object associated with this result.
        /// </summary>
        /// <returns>Status of the result.</returns>
        Status getStatus();
    }
}
