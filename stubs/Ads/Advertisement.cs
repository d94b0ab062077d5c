// Stand-in for the ads SDK: a rewarded ad is ready and, when shown, finishes at once. A test may
// make none ready.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Set by a test to have no ad ready.</summary>
        internal static bool none_ready;

        public static bool IsReady(string placement_id)
        {
            return !none_ready;
        }

        public static void Show(string placement_id, ShowOptions options)
        {
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
