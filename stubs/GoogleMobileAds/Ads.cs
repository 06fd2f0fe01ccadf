// Stand-in for the mobile ad service (GoogleMobileAds.Api): no ad is fetched or shown. As with
// the real service, answers come later on the game's thread: a load answers on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static bool Initialized { get; private set; }
        public static void Initialize(string appId) { Initialized = true; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class CustomNativeTemplateAd { }

    /// <summary>The hidden behaviour that hands the service's answers to the game on a later frame.</summary>
    public class AdAnswers : MonoBehaviour
    {
        /// <summary>For tests: loads answer OnAdFailedToLoad (no fill).</summary>
        public static bool NoFill;
        static AdAnswers instance;
        readonly List<Action> due = new List<Action>();

        internal RewardBasedVideoAd video;

        // The service lives as long as the program: its hidden object is kept across scene loads.
        internal static AdAnswers Get()
        {
            if (!instance)
            {
                GameObject go = new GameObject("AdAnswers");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AdAnswers>();
            }
            return instance;
        }

        internal static void Later(Action answer) { Get().due.Add(answer); }

        internal static void Load(Action filled, Action<AdFailedToLoadEventArgs> failed)
        {
            Later(() =>
            {
                if (NoFill) failed(new AdFailedToLoadEventArgs { Message = "No fill" });
                else filled();
            });
        }

        void Update()
        {
            Action[] now = due.ToArray();
            due.Clear();
            foreach (Action a in now) a();
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { AdAnswers.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty), e => { }); }
        public void Destroy() { }
    }

    /// <summary>A full-screen ad: loaded once, shown once, then it must be loaded again.</summary>
    public abstract class FullScreenAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected void Load()
        {
            AdAnswers.Load(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }, e => OnAdFailedToLoad?.Invoke(this, e));
        }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            AdAnswers.Later(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Played();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
        protected virtual void Played() { }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { Load(); }
        public void Destroy() { }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get { AdAnswers a = AdAnswers.Get(); return a.video ?? (a.video = new RewardBasedVideoAd()); } }
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) { Load(); }
        protected override void Played()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
