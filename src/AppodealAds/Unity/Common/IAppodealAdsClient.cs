namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// The ad network's client for one platform; Appodeal hands each call on to it.
    /// </summary>
    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);

        void confirm(int adTypes);

        bool show(int adTypes);
    }
}
