using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video: a finished view counts in slot 153 and pays one count.
/// </summary>
public static class AdScript
{
    public static bool ShowRewardedAd()
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            return false;
        }

        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = ShowResultCompletion });
        return true;
    }

    private static void ShowResultCompletion(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            SingletonScript.variable_wardrobe[153]++;
            SingletonScript.AddCount(1);
            StoreScript.Instance.Preparation();
        }
    }
}
