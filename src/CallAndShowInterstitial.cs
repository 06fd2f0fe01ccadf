using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System;

/// <summary>
/// Loading-screen interstitial: shows one ad, then enables loadinng and destroys itself on close,
/// on load failure, or after 10 seconds.
/// </summary>
public class CallAndShowInterstitial : MonoBehaviour
{
    public Image fillimg;
    InterstitialAd Inters;
    bool ShowOnce;
    float timer;
    // Use this for initialization
    void Start()
    {
        // Must be 1 or the deltaTime timeout below would not advance.
        Time.timeScale = 1;
        // First play and noads users skip the ad. First play sets FirstPlay, so later loads
        // request one.
        if (PlayerPrefs.GetInt("noads") == 1 || PlayerPrefs.GetInt("FirstPlay") != 1)
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
            transform.root.gameObject.GetComponent<loadinng>().enabled = true;
            Destroy(gameObject);
        }
        else
        {



            RequestInterstitial();
        }

    }
    void Update()
    {
        // Times out at 10 seconds, but the fill divides by 15, so the bar stops at two thirds.
        if (timer < 10)
        {

            timer += Time.deltaTime;
            fillimg.fillAmount = timer / 15;
        }
        else
        {
            transform.root.gameObject.GetComponent<loadinng>().enabled = true;
            Destroy(gameObject);
        }
    }
    private void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";

        // Initialize an InterstitialAd.
        Inters = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        Inters.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        Inters.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        Inters.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is closed.
        Inters.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        Inters.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();

        // Load the interstitial with the request.
        Inters.LoadAd(request);
    }

    // The ad outlives this object, so it is released with it and no late answer reaches it.
    void OnDestroy()
    {
        if (Inters != null)
        {
            Inters.OnAdLoaded -= HandleOnAdLoaded;
            Inters.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
            Inters.OnAdOpening -= HandleOnAdOpened;
            Inters.OnAdClosed -= HandleOnAdClosed;
            Inters.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
            Inters.Destroy();
        }
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received");

        // Guards against a second Show if the loaded event fires again.
        if (!ShowOnce)
        {
            ShowOnce = true;
            Inters.Show();
        }
    }

    /// <summary>
    /// Every exit path enables loadinng before destroying this object.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        transform.root.gameObject.GetComponent<loadinng>().enabled = true;
        Destroy(gameObject);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        transform.root.gameObject.GetComponent<loadinng>().enabled = true;
        Destroy(gameObject);
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        print("HandleAdLeavingApplication event received");
    }

}
