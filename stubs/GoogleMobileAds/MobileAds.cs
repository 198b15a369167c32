// Stand-in for the Google Mobile Ads plugin (stubs/GoogleMobileAds): no ad network here. An interstitial loads on a
// later frame and, when shown, opens and closes again, raising the events that StartInterstitial.cs subscribes to.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static string appId;

		public static void Initialize(string appId) { MobileAds.appId = appId; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		private readonly string adUnitId;
		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			EngineLoop.After(0.1f, () =>
			{
				if (destroyed) return;
				if (string.IsNullOrEmpty(adUnitId)) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" }); return; }
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded || destroyed) return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			EngineLoop.After(0.5f, () => OnAdClosed?.Invoke(this, EventArgs.Empty));
		}

		public void Destroy() { destroyed = true; }
	}
}
