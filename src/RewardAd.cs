/*
 * Loads a rewarded video through the Google Mobile Ads RewardBasedVideoAd singleton and shows
 * ToggleButtons while an ad is ready. A reward adds one Dias or one Budget point, depending on the
 * tip passed to Video, then refreshes the scene's stat display. A new ad is requested after each
 * close and after each reward.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using System;
public class RewardAd : MonoBehaviour {
	private RewardBasedVideoAd rewardBasedVideo;
	public GameObject ToggleButtons;
	/// <summary>
	/// The reward kind from the last Video call: 0 adds a Dias, 1 adds a Budget point, and any
	/// other value adds nothing.
	/// </summary>
	private int tip;

	// Use this for initialization
	void Start () {
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		RequestRewardBasedVideo ();
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
	}
	
	// The video service outlives the scene, so a destroyed RewardAd stops listening to it.
	void OnDestroy ()
	{
		rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
	}

	/// <summary>
	/// tip is recorded even when no ad is loaded. In that case nothing is shown.
	/// </summary>
	public void Video (int x)
	{   tip=x;
		if (this.rewardBasedVideo.IsLoaded ()) {
			this.rewardBasedVideo.Show ();
		}
	}

	private void RequestRewardBasedVideo()
	{
		string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideo.LoadAd(request, adUnitId);
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		ToggleButtons.SetActive(true);
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		ToggleButtons.SetActive(false);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
	}

	/// <summary>
	/// Hides the buttons until the next load succeeds and HandleRewardBasedVideoLoaded shows them
	/// again.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{

		RequestRewardBasedVideo();
		ToggleButtons.SetActive (false);
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print(
				"HandleRewardBasedVideoRewarded event received for "
				+ amount.ToString() + " " + type);
		
		if(tip==0)
		{
			PlayerPrefs.SetInt("Dias",PlayerPrefs.GetInt("Dias")+1);
		}
		if(tip==1)
		{
			PlayerPrefs.SetInt("Budget",PlayerPrefs.GetInt("Budget")+1);	
		}

		ToggleButtons.SetActive (false);
		// In PlayScene the HUD on Canvas is refreshed. Other scenes refresh a MenuEngine on this
		// same object.
		if (Application.loadedLevelName == "PlayScene") {
			GameObject.Find("Canvas").GetComponent<RadioHudControls>().WriteStats();
		} else {
			GetComponent<MenuEngine> ().printbudget ();
		}
		RequestRewardBasedVideo();
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
	}

}
