/*
 * Ads wrapper that lives through every scene: the AdMob ids read at launch, interstitials between
 * mini-game rounds, rewarded video for the treasure chest (placement "2") and for double coins in a
 * mini-game (placement "3"), and the privacy-policy link. The availability answer and the reward go
 * back to whoever asked for that placement.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance
	{
		get
		{
			if (AdsManager.instance == null)
			{
				AdsManager.instance = (FindObjectOfType(typeof(AdsManager)) as AdsManager);
			}
			return AdsManager.instance;
		}
	}

	private static AdsManager instance;

	public string adMobAppID = "ca-app-pub-0000000000000000~0000000000";

	public string startInterstitalAdMobId = "ca-app-pub-0000000000000000/0000000000";

	private string interstitialAdMobId = "ca-app-pub-0000000000000000/0000000001";

	private string videoRewardAdMobId = "ca-app-pub-0000000000000000/0000000002";

	private string privacyPolicyLink = "https://www.example.com/privacy-policy";

	private InterstitialAd interstitial;

	private RewardedAd videoReward;

	private string videoPlacement = string.Empty;

	private bool waitingForVideo;

	private bool videoRewardEarned;

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Start()
	{
		RequestInterstitial();
		RequestVideoReward();
	}

	private void RequestInterstitial()
	{
		interstitial = new InterstitialAd(interstitialAdMobId);
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	private void RequestVideoReward()
	{
		videoReward = new RewardedAd(videoRewardAdMobId);
		videoReward.OnAdLoaded += HandleVideoRewardLoaded;
		videoReward.OnAdFailedToLoad += HandleVideoRewardFailedToLoad;
		videoReward.OnUserEarnedReward += HandleVideoRewardEarned;
		videoReward.OnAdClosed += HandleVideoRewardClosed;
		videoReward.LoadAd(new AdRequest.Builder().Build());
	}

	// The answer comes back to the placement's owner: VariablesManager for the treasure ("2"),
	// MiniGameManager for double coins ("3"). A video that is not loaded yet is asked for, and the
	// answer waits for the load.
	public void IsVideoRewardAvailable(string placement)
	{
		videoPlacement = placement;
		if (videoReward != null && videoReward.IsLoaded())
		{
			VideoRewardAvailability(true);
		}
		else
		{
			waitingForVideo = true;
			RequestVideoReward();
		}
	}

	private void VideoRewardAvailability(bool status)
	{
		waitingForVideo = false;
		if (videoPlacement.Equals("2") && VariablesManager.Instance != null)
		{
			VariablesManager.Instance.TreasureAvailability(status);
		}
		else if (videoPlacement.Equals("3") && MiniGameManager.Instance != null)
		{
			MiniGameManager.Instance.WatchVideoAvailability(status);
		}
	}

	// Only the video last asked for answers; an earlier request that ends later is ignored.
	public void HandleVideoRewardLoaded(object sender, EventArgs args)
	{
		if (waitingForVideo && sender == videoReward)
		{
			VideoRewardAvailability(true);
		}
	}

	public void HandleVideoRewardFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("VIDEO REWARD FAILED TO LOAD: " + args.Message);
		if (waitingForVideo && sender == videoReward)
		{
			VideoRewardAvailability(false);
		}
	}

	public void ShowVideoReward()
	{
		videoRewardEarned = false;
		if (videoReward != null)
		{
			Debug.Log("VIDEO REWARD SHOWN, PLACEMENT " + videoPlacement);
			videoReward.Show();
		}
	}

	public void HandleVideoRewardEarned(object sender, Reward args)
	{
		videoRewardEarned = true;
	}

	// The reward is given once the video is closed, to the placement that asked for it.
	public void HandleVideoRewardClosed(object sender, EventArgs args)
	{
		if (videoRewardEarned)
		{
			videoRewardEarned = false;
			if (videoPlacement.Equals("2") && VariablesManager.Instance != null)
			{
				VariablesManager.Instance.OpenTreasureRewards();
			}
			else if (videoPlacement.Equals("3") && MiniGameManager.Instance != null)
			{
				MiniGameManager.Instance.DoubleMoney();
			}
		}
		if (FakeLoading.Instance != null)
		{
			FakeLoading.Instance.SetShowFakeLoading("");
		}
		RequestVideoReward();
	}

	// Callers check GlobalVariables.removeAdsBought first. adDisplayed stays true while the ad is
	// up, so a mini-game loaded under it leaves its music to the ad's close.
	public void ShowInterstitial()
	{
		if (interstitial != null && interstitial.IsLoaded())
		{
			Debug.Log("INTERSTITIAL SHOWN");
			GlobalVariables.adDisplayed = true;
			interstitial.Show();
		}
		else
		{
			RequestInterstitial();
		}
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		Debug.Log("INTERSTITIAL CLOSED");
		GlobalVariables.adDisplayed = false;
		if (FakeLoading.Instance != null)
		{
			FakeLoading.Instance.SetShowFakeLoading("");
		}
		if (MiniGameManager.Instance != null)
		{
			MiniGameManager.Instance.SendMessage("CheckMiniGamesMusic");
		}
		RequestInterstitial();
	}

	// Asked for once the tutorial is over. No network banner shows here (GlobalVariables.showZenvirixBanner stays off),
	// so the house banner takes its place.
	public void ShowBanner()
	{
		VariablesManager.Instance.CheckBannerExistence();
	}

	public void OpenPrivacyPolicy()
	{
		Application.OpenURL(privacyPolicyLink);
	}
}
