#if (UNITY_ANDROID || UNITY_IOS || UNITY_EDITOR)
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs()
        {
        }
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
#endif  // (UNITY_ANDROID || UNITY_IOS || UNITY_EDITOR)
