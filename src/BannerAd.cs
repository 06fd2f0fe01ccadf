/*
 * Keeps one banner ad alive across scene loads. LoadBannerAd requests a 320x50 banner in the
 * screen centre unless the noads preference is 1, HandleOnAdLoaded marks it present, and Update
 * removes it while the MainMenu scene is loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class BannerAd : MonoBehaviour
{


    public bool HasAd;
    public BannerView bannerView;

    public bool requesting, OnMenu;


    // Use this for initialization
    public void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (HasAd && Application.loadedLevelName == "MainMenu")
        {
            DestroyBanner();
        }
    }

    public void LoadBannerAd()
    {
        if (PlayerPrefs.GetInt("noads") != 1)
        {
            RequestBanner();
        }
    }

    /// <summary>
    /// With no banner created yet, this only clears HasAd.
    /// </summary>
    public void DestroyBanner()
    {
        if (bannerView != null)
            bannerView.Destroy();
        HasAd = false;
    }

    private void RequestBanner()
    {
        requesting = true;
        OnMenu = true;

        string adUnitId = "ca-app-pub-0000000000000000/0000000000";

        AdSize size = new AdSize(320, 50);

        bannerView = new BannerView(adUnitId, size, AdPosition.Center);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleOnAdLoaded;

        
            AdRequest request = new AdRequest.Builder().Build();

           
               
                // Load the banner with the request.
                bannerView.LoadAd(request);
        

    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        requesting = false;
        HasAd = true;
        // A banner that finishes loading after OnMenu was cleared is destroyed at once instead of
        // being kept.
        if (!OnMenu)
        {
            DestroyBanner();
        }
    }
}
