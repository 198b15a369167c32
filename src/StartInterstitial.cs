/*
 * Loads one full-screen ad at launch and reports the result to the intro screen, so its loading
 * bar can finish early. While appStart is true, closing the ad moves on to the splash scene. Once
 * appStart is false, closing the ad only hides the loading overlay. The object survives scene
 * loads, so its handlers still run after the intro scene is gone.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;

public class StartInterstitial : MonoBehaviour
{
	public static StartInterstitial Instance
	{
		get
		{
			if (StartInterstitial.instance == null)
			{
				StartInterstitial.instance = (FindObjectOfType(typeof(StartInterstitial)) as StartInterstitial);
			}
			return StartInterstitial.instance;
		}
	}

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		base.StartCoroutine(this.StartLoad());
	}

	private IEnumerator StartLoad()
	{
		// The half-second wait comes before ads are initialised, and both ad IDs are read from
		// AdsManager.Instance.
		yield return new WaitForSeconds(0.5f);
		MobileAds.Initialize(AdsManager.Instance.adMobAppID);
		this.startInterstitial = new InterstitialAd(AdsManager.Instance.startInterstitalAdMobId);
		this.startInterstitial.OnAdLoaded += this.HandleOnAdLoaded;
		this.startInterstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
		this.startInterstitial.OnAdOpening += this.HandleOnAdOpened;
		this.startInterstitial.OnAdClosed += this.HandleOnAdClosed;
		this.startInterstitial.LoadAd(new AdRequest.Builder().Build());
		yield break;
	}

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		Debug.Log("START INTERSTITIAL AD LOADED: ");
		this.adLoaded = true;
		// Success and failure both speed up the intro bar, so once either answer arrives the intro
		// no longer waits out its full timeout.
		if (StartInterstitial.appStart)
		{
			StartInterstitialIntro.Instance.SpeedUp();
		}
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("START INTERSTITIAL AD FAILED TO LOAD");
		if (StartInterstitial.appStart)
		{
			StartInterstitialIntro.Instance.SpeedUp();
		}
	}

	public void HandleOnAdOpened(object sender, EventArgs args)
	{
		Debug.Log("START INTERSTITIAL AD OPENED! Displayed i to");
	}

	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		Debug.Log("START INTERSTITIAL AD CLOSED!!");
		// Clearing adLoaded makes later checks treat the ad as gone.
		this.adLoaded = false;
		if (StartInterstitial.appStart)
		{
			StartInterstitialIntro.Instance.EnableFakeLoadingAndLoadSplash();
		}
		else
		{
			FakeLoading.Instance.SetShowFakeLoading("");
		}
	}

	public void HandleOnAdLeavingApplication(object sender, EventArgs args)
	{
		this.startInterstitial.Destroy();
	}

	public void ShowStartInterstitial()
	{
		// Once leaving the intro has cleared appStart, the ad is never shown.
		if (StartInterstitial.appStart)
		{
			Debug.Log("START INTERSTITIAL PUSHTEN");
			this.startInterstitial.Show();
		}
	}

	private InterstitialAd startInterstitial;

	public bool adLoaded;

	public static bool appStart = true;

	private static StartInterstitial instance;
}
