// Stand-in for the Google Mobile Ads plugin's rewarded video (stubs/GoogleMobileAds): no ad network here. A video
// loads on a later frame and, when shown, plays, earns its reward and closes again. The setting PET_NO_VIDEO=1, or a
// test that sets available = false, gives "no video available" (every load then fails).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
		public string Type = "coins";
		public double Amount = 1;
	}

	public class RewardedAd
	{
		public static bool available = Environment.GetEnvironmentVariable("PET_NO_VIDEO") != "1";

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<Reward> OnUserEarnedReward;
		public event EventHandler<EventArgs> OnAdClosed;

		private bool loaded;

		public RewardedAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			EngineLoop.After(0.1f, () =>
			{
				if (!available) { OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }); return; }
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded && available; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			EngineLoop.After(0.5f, () =>
			{
				OnUserEarnedReward?.Invoke(this, new Reward());
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}
	}
}
