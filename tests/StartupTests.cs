/*
 * Checks the launch sequence: the start interstitial in the Intro scene, the hand-off to the
 * splash scene, and the launch counter the splash keeps in prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartupTests
{
	[Fact]
	public void LaunchShowsTheStartInterstitialThenTheSplash()
	{
		Game.Start();
		// At 1.9 seconds the intro still shows with a full bar. By 0.6 seconds later the splash
		// has loaded, appStart is cleared and the loading cover is switched on.
		Game.Do("wait 1.9");
		Assert.Equal("Intro", Game.Scene);
		Assert.True(Game.Find("Canvas/BlackBg").GetComponent<Image>().enabled);
		Assert.Equal(1f, Game.Find("Canvas/ProgressBar/ProgressBarFill").GetComponent<Image>().fillAmount);
		Game.Do("wait 0.6");
		Assert.Equal("_SplashScene", Game.Scene);
		Assert.False(StartInterstitial.appStart);
		Assert.True(FakeLoading.showFakeLoading);
	}

	[Fact]
	public void ResumedBeforeTheAdIsShownGoesStraightToTheSplash()
	{
		Game.Start();
		// Pausing and resuming while an ad is loaded drops the ad, and the launch goes on to the
		// splash.
		Game.Do("wait 0.8");
		Assert.True(StartInterstitial.Instance.adLoaded);
		Game.Do("pause");
		Game.Do("resume");
		Assert.False(StartInterstitial.Instance.adLoaded);
		Game.Do("wait 1.2");
		Assert.Equal("_SplashScene", Game.Scene);
	}

	[Fact]
	public void SplashCountsTheLaunchFillsTheBarAndLoadsTheMainScene()
	{
		Game.Start("_SplashScene");
		Game.Do("wait 0.6");
		Assert.Equal("appStartedNumber = 1", Game.Do("prefs appStartedNumber"));
		Assert.Equal("_SplashScene", Game.Scene);
		Game.Do("wait 1");
		Assert.Equal("MainScene", Game.Scene);
	}

	[Fact]
	public void ALaterLaunchCountsOnFromTheSavedNumber()
	{
		Game.Start("_SplashScene");
		Game.Do("wait 0.1");
		Game.Do("quit");
		// A relaunch with prefs kept counts on from the saved 1 to 2.
		Game.Start("_SplashScene", keepPrefs: true);
		Game.Do("wait 0.1");
		Assert.Equal("appStartedNumber = 2", Game.Do("prefs appStartedNumber"));
	}
}
