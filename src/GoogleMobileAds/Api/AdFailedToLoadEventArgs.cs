#if (UNITY_ANDROID || UNITY_IOS || UNITY_EDITOR)
using System;

namespace GoogleMobileAds.Api
{
    // Provides event data for Google AdMob's OnAdFailedToLoad event.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }

        // Get the message regarding this error event.
        public string Message { get; set; }
    }
}
#endif  // (UNITY_ANDROID || UNITY_IOS || UNITY_EDITOR)
