// Stand-in for types of the Play Games plugin's Android bindings that the plugin's interface files
// in src/ name in their signatures. Nothing calls them, so they are empty.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
