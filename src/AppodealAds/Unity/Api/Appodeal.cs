using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    /// <summary>
    /// The game's entry to the ad network: takes the client from AppodealAdsClientFactory once and
    /// hands each call on to it.
    /// </summary>
    public class Appodeal
    {
        private static IAppodealAdsClient client;

        private static IAppodealAdsClient getInstance()
        {
            if (client == null) client = AppodealAdsClientFactory.GetAppodealAdsClient();
            return client;
        }

        public static void initialize(string appKey, int adTypes)
        {
            getInstance().initialize(appKey, adTypes);
        }

        public static void confirm(int adTypes)
        {
            getInstance().confirm(adTypes);
        }

        public static bool show(int adTypes)
        {
            return getInstance().show(adTypes);
        }
    }
}
