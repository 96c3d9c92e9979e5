// A plain stand-in for the ad network's Android client, which can't be had here: it reaches no
// network and shows nothing. It keeps which ad types were initialized and confirmed, and logs
// whether an ad it is asked to show would be shown.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        private int initializedTypes;
        private int confirmedTypes;

        public void initialize(string appKey, int adTypes)
        {
            initializedTypes |= adTypes;
        }

        public void confirm(int adTypes)
        {
            confirmedTypes |= adTypes;
        }

        public bool show(int adTypes)
        {
            bool shown = (initializedTypes & adTypes) == adTypes;
            Debug.Log("Appodeal: ad type " + adTypes + (shown ? " shown" : " not shown, not initialized"));
            return shown;
        }
    }
}
