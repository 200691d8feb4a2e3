// Stand-in for the Chartboost SDK (an ad service: not rebuilt). A shown interstitial or more-apps
// page stays up until the host closes it, as a player would.
using System;
using UnityEngine;

namespace Chartboost
{
    public static class CBBinding
    {
        private static string appID;
        private static string showing;

        public static bool paused { get; private set; }

        public static void init(string appId, string appSignature)
        {
            appID = appId;
            Debug.Log("[Chartboost] init " + appId);
        }

        // Caching and showing need the app id given at init; null is the default location.
        public static void cacheInterstitial(string location)
        {
            if (string.IsNullOrEmpty(appID))
                CBManager.FailedInterstitial(location ?? "Default");
            else
                CBManager.CachedInterstitial(location ?? "Default");
        }

        public static void cacheMoreApps()
        {
            CBManager.CachedMoreApps(!string.IsNullOrEmpty(appID));
        }

        public static void showInterstitial(string location)
        {
            if (string.IsNullOrEmpty(appID))
            {
                CBManager.FailedInterstitial(location ?? "Default");
                return;
            }
            showing = location ?? "Default";
            Debug.Log("[Chartboost] interstitial shown: " + showing);
            CBManager.ShownInterstitial(showing);
        }

        public static void showMoreApps()
        {
            showing = "more apps";
            Debug.Log("[Chartboost] more apps shown");
        }

        public static void pause(bool pause)
        {
            paused = pause;
        }

        /// <summary>
        /// The player closes what is shown.
        /// </summary>
        public static void close()
        {
            Debug.Log("[Chartboost] closed: " + showing);
            if (showing != "more apps")
                CBManager.ClosedInterstitial(showing);
            showing = null;
        }
    }

    public static class CBManager
    {
        public enum CBImpressionError
        {
            NoAdFound
        }

        public static event Action<string, CBImpressionError> didFailToLoadInterstitialEvent;
        public static event Action<CBImpressionError> didFailToLoadMoreAppsEvent;
        public static event Action<string> didCacheInterstitialEvent;
        public static event Action didCacheMoreAppsEvent;
        public static event Action<string> didShowInterstitialEvent;
        public static event Action<string> didCloseInterstitialEvent;

        internal static void FailedInterstitial(string location) { didFailToLoadInterstitialEvent?.Invoke(location, CBImpressionError.NoAdFound); }
        internal static void CachedInterstitial(string location) { didCacheInterstitialEvent?.Invoke(location); }
        internal static void ShownInterstitial(string location) { didShowInterstitialEvent?.Invoke(location); }
        internal static void ClosedInterstitial(string location) { didCloseInterstitialEvent?.Invoke(location); }

        internal static void CachedMoreApps(bool cached)
        {
            if (cached)
                didCacheMoreAppsEvent?.Invoke();
            else
                didFailToLoadMoreAppsEvent?.Invoke(CBImpressionError.NoAdFound);
        }
    }
}
