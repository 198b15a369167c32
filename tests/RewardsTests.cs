using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardsTests
{
	const string TimeReward = "Canvas/Interface/RightBtnsBg/ButtonTimeReward/";
	/// <summary>
	/// A chest number from 1 to 6 and a child path are appended, as in Chests + 3 + "Holder/...".
	/// </summary>
	const string Chests = "Canvas/TreasureReward/AnimationHolder/TreasuresHolder/Treasure";
	const string OfferWall = "Canvas/PopUps/PopUpCrossPromotionOfferWall";
	/// <summary>
	/// Slots are numbered game entries in the offer wall's scroll view, appended as Slots + 2 +
	/// "/Name".
	/// </summary>
	const string Slots = OfferWall + "/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView/Game";
	const string Picture = "Canvas/PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture";
	const string GameOver = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/";

	/// <summary>A returning player (tutorial done) in the main scene, with the time reward saved as given.</summary>
	static void Home(int timeRewardStatus = 2, float timeRewardLeft = 300f, string level = "1_0_400")
	{
		// The prefs are written after Game.Start and before the wait, and the scene check runs
		// only once the 5 seconds have let the launch reach the main scene.
		Game.Start();
		PlayerPrefs.SetInt("TutFinished", 1);
		PlayerPrefs.SetString("AllForLevel", level);
		// The tests treat status 2 as ready to collect and status 1 as counting down;
		// TimeRewardLeft is the seconds saved as remaining.
		PlayerPrefs.SetInt("TimeRewardStatus", timeRewardStatus);
		PlayerPrefs.SetFloat("TimeRewardLeft", timeRewardLeft);
		Game.Do("wait 5");
		Assert.Equal("MainScene", Game.Scene);
	}

	static string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

	static bool Shown(string path) { return Game.Find(path).activeInHierarchy; }

	/// <summary>
	/// The tests expect 300 here before any reward is paid.
	/// </summary>
	static string Money { get { return Text("Canvas/ButtonShop/MoneyText"); } }

	[Fact]
	public void TimeRewardPaysWhenReadyAndRestartsTheCountdownNotBefore()
	{
		Home();
		// With status 2 the Collect image is on, which marks the reward as ready.
		Assert.True(Game.Find(TimeReward + "Collect").GetComponent<Image>().enabled);
		Game.Do("call VariablesManager TimeRewardClicked");
		// The balance is 300 plus the 50 paid, and the +Coins label shows the same amount.
		Assert.Equal("350", Money);
		Assert.Equal("+50", Text("Canvas/ButtonShop/+CoinsHolder/+Coins"));
		Game.Do("wait 60.5");
		Assert.True(Shown(TimeReward + "TimerHolder"));
		// Collecting restarted the countdown. Sixty and a half seconds later the timer reads
		// 04:00, which fits a countdown of about five minutes shown in whole seconds.
		Assert.Equal("04:00", Text(TimeReward + "TimerHolder/TimerText"));
		Game.Do("call VariablesManager TimeRewardClicked");
		// A click while the timer runs pays nothing, so the balance stays 350.
		Assert.Equal("350", Money);
	}

	[Fact]
	public void TheTimeRewardCountsDownThroughAMiniGameAndPaysAgainBackHome()
	{
		Home();
		Game.Do("call VariablesManager TimeRewardClicked");
		Game.Do("call VariablesManager ShowMiniGamesRoom");
		Game.Do("call VariablesManager OpenMiniGame 0");
		Game.Do("wait 3");
		Game.Do("call MiniGameManager ExitMiniGame");
		Game.Do("wait 3");
		Assert.Equal("MainScene", Game.Scene);
		// In all, 3 + 3 + 295 = 301 seconds pass after collecting. The countdown must therefore
		// keep running while the mini-game scene is loaded and left, and the second payout takes
		// money from 350 to 400.
		Game.Do("wait 295");
		Game.Do("call VariablesManager TimeRewardClicked");
		Assert.Equal("400", Money);
	}

	[Fact]
	public void ACountdownGoesOnAfterARestartAndEndsReady()
	{
		// The reward is counting down (status 1) with 2 seconds saved as left.
		Home(timeRewardStatus: 1, timeRewardLeft: 2f);
		Assert.True(Shown(TimeReward + "TimerHolder"));
		Game.Do("quit");
		// Quitting keeps the counting state saved rather than resetting it.
		Assert.Equal(1, PlayerPrefs.GetInt("TimeRewardStatus"));
		Game.Start(keepPrefs: true);
		// The 5-second wait after the relaunch outlasts the 2 seconds saved. The reward therefore
		// ends ready: timer hidden, Collect on, bar full and status 2.
		Game.Do("wait 5");
		Assert.False(Shown(TimeReward + "TimerHolder"));
		Assert.True(Game.Find(TimeReward + "Collect").GetComponent<Image>().enabled);
		Assert.Equal(1f, Game.Find(TimeReward + "ProgressBar").GetComponent<Image>().fillAmount);
		Assert.Equal(2, GlobalVariables.timeRewardStatus);
	}

	static void ChestInTheLivingRoom()
	{
		// The tests expect the living-room chest holder to be shown after this trip to the kitchen
		// and back.
		Game.Do("call VariablesManager EnterKitchen");
		Game.Do("wait 1");
		Game.Do("call VariablesManager EnterLivingRoom");
		Game.Do("wait 0.5");
	}

	[Fact]
	public void TouchingTheChestOpensItsPopupAndTheVideoOpensTheChestsWhereACoinChestPays()
	{
		Home();
		ChestInTheLivingRoom();
		Assert.True(Shown("1_LivingRoom/WatchVideoTreasureHolder"));
		// Touching the chest opens the watch-video popup, and the video button then opens the
		// six-chest picker.
		Game.Do("down 0 0 1_LivingRoom/WatchVideoTreasureHolder");
		Assert.True(Shown("Canvas/PopUps/PopUpTreasureWatchVideo"));
		Game.Do("call VariablesManager WatchVideoForTreasureButtonClicked");
		Game.Do("wait 1");
		Assert.True(Shown("Canvas/TreasureReward"));
		// This picks the first of chests 1 to 6 whose reward sprite is named Coin. Every roll
		// holds at least two coin chests, so First finds one.
		int chest = Enumerable.Range(1, 6).First(i => Game.Find(Chests + i + "Holder/AnimationHolder/Treasure1/RewardImage").GetComponent<Image>().sprite.name == "Coin");
		// int.Parse accepts the leading plus sign, so a text of +120 gives 120.
		int coins = int.Parse(Text(Chests + chest + "Holder/AnimationHolder/Treasure1/RewardText"));
		Game.Do("call TreasureReward RewardChosen " + chest);
		// If +120 was chosen, money becomes 300 + 120 = 420.
		Assert.Equal((300 + coins).ToString(), Money);
		// By 5.1 seconds the picker has closed itself.
		Game.Do("wait 5.1");
		Assert.False(Shown("Canvas/TreasureReward"));
	}

	[Fact]
	public void EachRollHoldsTwoOrThreeCoinChestsByLevelFoodAndAPotion()
	{
		Home(level: "4_0_550");
		Game.Do("call VariablesManager OpenTreasureRewards");
		Game.Do("wait 0.1");
		// Potion chests are recognised by sprite name, against the sprites of the foods returned
		// by ReturnAllAvailableFoodIDs(true).
		string[] potions = FoodManager.Instance.ReturnAllAvailableFoodIDs(true).Select(id => FoodManager.Instance.ReturnSpriteForID(id).name).ToArray();
		// The test checks five rolls, each dealt again by SetRewards at the end of the loop, so
		// that a bad mix produced by only some rolls is still caught.
		for (int roll = 0; roll < 5; roll++)
		{
			string[] sprites = Enumerable.Range(1, 6).Select(i => Game.Find(Chests + i + "Holder/AnimationHolder/Treasure1/RewardImage").GetComponent<Image>().sprite.name).ToArray();
			string[] texts = Enumerable.Range(1, 6).Select(i => Text(Chests + i + "Holder/AnimationHolder/Treasure1/RewardText")).ToArray();
			int coinChests = sprites.Count(s => s == "Coin"), potionChests = sprites.Count(s => potions.Contains(s));
			Assert.InRange(coinChests, 2, 3);
			Assert.InRange(potionChests, 1, 2);
			// The remaining chests hold other food and must number at least two. Three coins and
			// one potion leave 2, while three coins and two potions would leave 1 and fail.
			Assert.True(6 - coinChests - potionChests >= 2);
			Assert.All(Enumerable.Range(0, 6).Where(i => sprites[i] == "Coin"), i => Assert.Contains(texts[i], new[] { "+70", "+120", "+170" }));
			Game.Do("call TreasureReward SetRewards");
		}
	}

	[Fact]
	public void TouchingTheChestWithoutAVideoSendsItAwayAndSaysVideoNotAvailable()
	{
		Home();
		ChestInTheLivingRoom();
		// The ad code reads this static switch. The finally block restores it, so a failing step
		// cannot leave videos off for later tests.
		RewardedAd.available = false;
		try
		{
			Game.Do("down 0 0 1_LivingRoom/WatchVideoTreasureHolder");
			Game.Do("wait 0.5");
		}
		finally { RewardedAd.available = true; }
		Assert.True(Shown("Canvas/PopUps/PopUpCustomMessage"));
		Assert.Equal("Video not available", Text("Canvas/PopUps/PopUpCustomMessage/AnimationHolder/Body/HeaderHolder1/TextHeader"));
		// Without a video, the chest plays its departing animation and a message appears instead
		// of the picker.
		Assert.Equal("TreasureDeparting", Game.Find("1_LivingRoom/WatchVideoTreasureHolder").GetComponent<Animator>().currentState);
		Assert.False(Shown("Canvas/TreasureReward"));
	}

	[Fact]
	public void TheBannerOpensTheRoomItsSlideTellsOf()
	{
		Home();
		Assert.Equal("New clothes in the wardrobe!", Text("Canvas/Banner/Text"));
		// A banner click acts on the slide shown. The first slide opens the wardrobe; the slide
		// shown 5 seconds later closes the wardrobe and opens the recording room.
		Game.Do("call DefaultBanner BannerClicked");
		Assert.True(Shown("Canvas/WardrobeShop"));
		Game.Do("wait 5");
		Assert.Equal("Record your voice!", Text("Canvas/Banner/Text"));
		Game.Do("call DefaultBanner BannerClicked");
		Assert.False(Shown("Canvas/WardrobeShop"));
		Assert.True(Shown("Canvas/RecordingRoom"));
	}

	[Fact]
	public void SleepingPetShowsTheNativeAdUnlessAdsAreRemoved()
	{
		Home();
		Game.Do("call VariablesManager RegulateLight");
		Assert.True(Shown("Canvas/SleepingPetNativeAds"));
		// A second Home relaunches, so removeAdsBought is set on a fresh main scene before
		// RegulateLight runs again.
		Home();
		GlobalVariables.removeAdsBought = true;
		Game.Do("call VariablesManager RegulateLight");
		Assert.False(Shown("Canvas/SleepingPetNativeAds"));
	}

	[Fact]
	public void RestartingAMiniGameShowsAnInterstitialUnlessAdsAreRemoved()
	{
		Game.Start("MemoryGame");
		Game.Do("wait 1");
		Game.Do("call CanvasInPenguins LoadLevel");
		// adDisplayed goes true on the restart and is back to false a second later.
		Assert.True(GlobalVariables.adDisplayed);
		Game.Do("wait 1");
		Assert.False(GlobalVariables.adDisplayed);
		GlobalVariables.removeAdsBought = true;
		Game.Do("call CanvasInPenguins LoadLevel");
		Assert.False(GlobalVariables.adDisplayed);
	}

	[Fact]
	public void AVideoAfterAMiniGameDoublesTheCoins()
	{
		Game.Start("MemoryGame");
		Game.Do("wait 1");
		Game.Do("call CanvasInPenguins SetCoins 10");
		Game.Do("call CanvasInPenguins GameOver");
		Game.Do("wait 0.2");
		Assert.True(Shown(GameOver + "WatchVideoHolder"));
		// The video doubles the 10 coins to 20. The prefs command answers in key = value form, and
		// the saved value here is 320.
		Game.Do("call MiniGameManager WatchVideoForDoubleCoins");
		Game.Do("wait 1");
		Assert.Equal("20", Text(GameOver + "CoinsFinalSlot/CoinsFinalSlotText"));
		Assert.Equal("Kinta = 320", Game.Do("prefs Kinta"));
	}

	[Fact]
	public void TheCoverOverlayComesOnPauseAndGoesAfterItsTimeOrWhenTold()
	{
		Home();
		Game.Do("pause");
		Game.Do("resume");
		// Pausing and resuming shows the cover, which hides itself within 2 seconds. The second
		// time, an interstitial request hides it within 0.6 seconds.
		Assert.True(Shown("FakeLoading/FakeLoadingPopup"));
		Game.Do("wait 2");
		Assert.False(Shown("FakeLoading/FakeLoadingPopup"));
		Game.Do("pause");
		Game.Do("resume");
		Game.Do("call AdsManager ShowInterstitial");
		Game.Do("wait 0.6");
		Assert.False(Shown("FakeLoading/FakeLoadingPopup"));
	}

	[Fact]
	public void ThePrivacyPolicyLinkOpens()
	{
		Home();
		Game.Do("call VariablesManager Settings_OpenPrivacyPolicy");
		Assert.Equal("https://www.example.com/privacy-policy", Application.lastOpenedURL);
	}

	/// <summary>A returning player in the main scene, with the replacement cross-promotion server up during the launch.</summary>
	static void HomeOnline()
	{
		// The setting is saved before Serve changes it and is put back once the server is closed.
		// The server therefore runs only during Home's launch, and later assertions see what was
		// fetched then.
		string setting = WWW.promoServer;
		HttpListener server = Serve();
		try { Home(); }
		finally { server.Close(); WWW.promoServer = setting; }
	}

	[Fact]
	public void OnlineTheOfferWallButtonListsTheOtherAppsAndEscapeClosesIt()
	{
		HomeOnline();
		Game.Do("call VariablesManager OpenOfferWall");
		Assert.True(Shown(OfferWall));
		// Slots 1 to 3 carry the served names. Icon textures are named by the path they were
		// loaded from, hence EndsWith and Contains.
		Assert.Equal(new[] { "Puzzle Garden", "Star Farm", "Pond Race" }, new[] { 1, 2, 3 }.Select(i => Text(Slots + i + "/Name")));
		Assert.EndsWith("icons/starfarm.png", Game.Find(Slots + "2/Icon").GetComponent<RawImage>().texture.name);
		string icon = Game.Find("Canvas/Interface/ButtonOfferWall/Icon").GetComponent<RawImage>().texture.name;
		Game.Do("wait 3");
		// After 3 seconds the offer-wall button shows a different icon.
		Assert.NotEqual(icon, Game.Find("Canvas/Interface/ButtonOfferWall/Icon").GetComponent<RawImage>().texture.name);
		Assert.Contains("/icons/", icon);
		Game.Do("key Escape");
		Assert.False(Shown(OfferWall));
	}

	[Fact]
	public void OfflineTheOfferWallKeepsItsOwnIconsAndEscapeClosesIt()
	{
		Home();
		Game.Do("call VariablesManager OpenOfferWall");
		Assert.True(Shown(OfferWall));
		// Offline, the built-in list and named icon textures are used, and the button icon moves
		// from the first game to the second after 3 seconds.
		Assert.Equal("Cloud Hopper", Text(Slots + "4/Name"));
		Assert.Equal("PuzzleGardenIcon", Game.Find("Canvas/Interface/ButtonOfferWall/Icon").GetComponent<RawImage>().texture.name);
		Game.Do("wait 3");
		Assert.Equal("StarFarmIcon", Game.Find("Canvas/Interface/ButtonOfferWall/Icon").GetComponent<RawImage>().texture.name);
		Game.Do("key Escape");
		Assert.False(Shown(OfferWall));
		// Escape also resets the escape location to Default.
		Assert.Equal(VariablesManager.location.Default, VariablesManager.Instance.currentLocationForEscapeButton);
	}

	[Fact]
	public void TheCrossPromotionPictureShowsOnceALaunchAndGetAppClosesIt()
	{
		HomeOnline();
		Assert.True(Shown("Canvas/PopUps/PopUpInterstitial"));
		Assert.EndsWith("Portrait/puzzlegarden.png", Game.Find(Picture).GetComponent<RawImage>().texture.name);
		// Calling with a full object path targets that object's GetApp.
		Game.Do("call " + Picture + " GetApp");
		Assert.False(Shown("Canvas/PopUps/PopUpInterstitial"));
		Assert.Equal(VariablesManager.location.Default, VariablesManager.Instance.currentLocationForEscapeButton);
		// The picture stays hidden both after coming back through LoadingAfterMiniGame and after a
		// new launch by Home, which runs with the server already closed.
		Game.Do("load LoadingAfterMiniGame");
		Game.Do("wait 0.1");
		Assert.False(Shown("Canvas/PopUps/PopUpInterstitial"));
		Home();
		Assert.False(Shown("Canvas/PopUps/PopUpInterstitial"));
	}

	/// <summary>The replacement cross-promotion server (stubs/crosspromo/server) on a free port of 127.0.0.1.</summary>
	static HttpListener Serve()
	{
		// Binding to port 0 lets the system pick a free port, which is read from LocalEndpoint.
		// The probe is stopped to release that port before the server takes the same number.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener http;
		PromoServer.Start(port, PromoServer.Folder(), false, out http);
		WWW.promoServer = "http://127.0.0.1:" + port;
		// Both static lists are cleared so that games listed in an earlier launch are not kept.
		CrossPromotion.ListGamesOfferWall.Clear();
		CrossPromotion.ListGamesInterstitial.Clear();
		return http;
	}
}
