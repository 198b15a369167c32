/*
 * Runs the launch loading bar and decides, when it completes, whether to show the launch ad or go
 * straight to the splash scene. The bar fills in step with time over timeout seconds. Once
 * StartInterstitial reports a load result and calls SpeedUp, the bar instead grows by a fixed
 * amount each frame. Leaving for the splash scene also turns on the loading overlay for later
 * pauses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StartInterstitialIntro : MonoBehaviour
{
	public static StartInterstitialIntro Instance
	{
		get
		{
			if (StartInterstitialIntro.instance == null)
			{
				StartInterstitialIntro.instance = (FindObjectOfType(typeof(StartInterstitialIntro)) as StartInterstitialIntro);
			}
			return StartInterstitialIntro.instance;
		}
	}

	private void Start()
	{
		StartInterstitialIntro.speedupStep = 0.017f;
		base.StartCoroutine("StartProgressBar");
	}

	private IEnumerator StartProgressBar()
	{
		yield return new WaitForSeconds(0.2f);
		float startingTime = Time.time;
		while (Time.time - startingTime <= StartInterstitialIntro.timeout && !this.stopTimer)
		{
			if (!this.speedUp)
			{
				// The fill is linear: 6.25 seconds into the 12.5-second timeout gives 0.5.
				StartInterstitialIntro.step = (Time.time - startingTime) / StartInterstitialIntro.timeout;
				this.progressBar.fillAmount = StartInterstitialIntro.step;
			}
			else
			{
				// Adds 0.017 each frame. fillAmount is clamped at 1, so from 0.5 it reaches
				// exactly 1 after about 30 frames and the loop stops.
				this.progressBar.fillAmount += StartInterstitialIntro.step;
			}
			if (this.progressBar.fillAmount == 1f)
			{
				this.stopTimer = true;
			}
			yield return null;
		}
		// This point is reached either by a full bar or by the timeout, so the ad decision always
		// happens.
		this.progressBar.fillAmount = 1f;
		this.HandleStartInterstitial();
		yield break;
	}

	public void SpeedUp()
	{
		this.speedUp = true;
		StartInterstitialIntro.step = StartInterstitialIntro.speedupStep;
	}

	private void HandleStartInterstitial()
	{
		if (StartInterstitial.Instance.adLoaded)
		{
			Debug.Log("START INTERSTITIAL, AD JE LOADED POZOVI START");
			this.interstitialCalled = true;
			// The black background covers the intro while the ad opens.
			this.blackBg.enabled = true;
			StartInterstitial.Instance.ShowStartInterstitial();
			return;
		}
		Debug.Log("START INTERSTITIAL, AD NIJE LOADED UCITAJ SPLASH SCENU");
		this.EnableFakeLoadingAndLoadSplash();
	}

	public void EnableFakeLoadingAndLoadSplash()
	{
		FakeLoading.showFakeLoading = true;
		// Clearing appStart means later ad events no longer drive this intro; closing the ad will
		// only hide the overlay.
		StartInterstitial.appStart = false;
		Application.LoadLevel("_SplashScene");
	}

	private void OnApplicationPause(bool status)
	{
		// If the app returns with an ad loaded but not yet shown, adLoaded is cleared. The bar's
		// end then goes to the splash scene instead of showing the ad.
		if (!status && StartInterstitial.Instance.adLoaded)
		{
			if (!this.interstitialCalled)
			{
				Debug.Log("OnApplicationPause ali Resume, RESETUJEM SAMO AD LOADED");
				StartInterstitial.Instance.adLoaded = false;
				return;
			}
			Debug.Log("VEC JE BIO POZVAN INTERSTITIAL, NE RADIM NISTA");
		}
	}

	public static float normalStep;

	public static float speedupStep;

	public static float step;

	public UnityEngine.UI.Image progressBar;

	public UnityEngine.UI.Image blackBg;

	private bool stopTimer;

	private bool speedUp;

	private bool interstitialCalled;

	private static StartInterstitialIntro instance;

	public static float timeout = 12.5f;
}
