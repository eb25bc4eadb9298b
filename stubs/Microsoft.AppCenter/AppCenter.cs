// Stand-in for Microsoft.AppCenter (AppCenter, Analytics, Crashes; not served by the registry
// here). An analytics and crash-reporting service is not rebuilt: nothing is recorded or sent.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void SetCountryCode(string countryCode) { }

        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name) { }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes { }
}
