// Scene table: the intro (launch bar, start interstitial, cover overlay, ads ids).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>
	/// Builds the camera, the launch bar starting empty, the black cover with its Image disabled,
	/// and the ads, interstitial, loading and cross-promotion scripts.
	/// </summary>
	static void Intro()
	{
		MainCamera();
		StartInterstitialIntro intro = Add<StartInterstitialIntro>("Canvas");
		intro.progressBar = Obj("Canvas/ProgressBar/ProgressBarFill").GetComponent<Image>();
		intro.progressBar.fillAmount = 0f;
		intro.blackBg = Obj("Canvas/BlackBg").GetComponent<Image>();
		intro.blackBg.enabled = false;
		Add<AdsManager>("AdsManager");
		Add<StartInterstitial>("StartInterstitial");
		// The popup is hidden first, and its children are still made under it.
		Hidden("FakeLoading/FakeLoadingPopup");
		Obj("FakeLoading/FakeLoadingPopup/Background");
		Obj("FakeLoading/FakeLoadingPopup/Logo");
		Add<FakeLoading>("FakeLoading");
		Add<CrossPromotion>("CrossPromotion");
	}

	/// <summary>
	/// Build finds this scene only by the exact name "_SplashScene".
	/// </summary>
	static void _SplashScene()
	{
		MainCamera();
		Obj("Canvas/ProgressBar/ProgressBarFill").GetComponent<Image>().fillAmount = 0f;
		Add<Splash>("Splash");
		Add<RoomsAndWardrobeInit>("RoomsAndWardrobeInit");
	}
}
