// Scene table, main scene: time reward, treasure chest, house banner, offer wall and cross-promo interstitial, sleeping-pet native ad.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static partial void MainSceneRewards()
	{
		// The time-reward button: its progress bar, the countdown (TimerHolder) and "Collect"; TimerTick counts down.
		Obj("Canvas/Interface/RightBtnsBg/ButtonTimeReward/ProgressBar").GetComponent<Image>().fillAmount = 0f;
		Obj("Canvas/Interface/RightBtnsBg/ButtonTimeReward/Collect").GetComponent<Image>().enabled = false;
		Obj("Canvas/Interface/RightBtnsBg/ButtonTimeReward/TimerHolder/TimerText").GetComponent<Text>();
		Add<TimerTick>("TimerTick").timeRewardPeriod = 300f;

		// The treasure chest's popup and reward screen (six chests, each with RewardText and RewardImage).
		Hidden("Canvas/PopUps/PopUpTreasureWatchVideo");
		Hidden("Canvas/PopUps/PopUpCustomMessage");
		Hidden("Canvas/TreasureReward/AnimationHolder/ButtonClose");
		Add<TreasureReward>("Canvas/TreasureReward").coin = new Sprite("Coin");

		// The house banner. SetBanner paints slide k and then moves index on to k + 1, the room a click opens, so slide k
		// tells of room k + 1 (0 grow food, 1 wardrobe, 2 recording room, 3 make your own food).
		Obj("Canvas/Banner/LeftGraphics");
		Obj("Canvas/Banner/RightGraphics");
		Obj("Canvas/Banner/Layer2");
		Obj("Canvas/Banner/Layer3");
		Obj("Canvas/Banner/Text");
		DefaultBanner banner = Add<DefaultBanner>("Canvas/Banner");
		banner.content = new[] { "New clothes in the wardrobe!", "Record your voice!", "Make your own food!", "Grow your own food!" };
		banner.leftGraphics = new Sprite[4];
		banner.rightGraphics = new Sprite[4];
		for (int i = 0; i < 4; i++)
		{
			banner.leftGraphics[i] = new Sprite("BannerLeft" + i);
			banner.rightGraphics[i] = new Sprite("BannerRight" + i);
		}
		banner.layer1 = new[] { Color.white, Color.white, Color.white, Color.white };
		banner.layer2 = banner.layer1;
		banner.layer3 = banner.layer1;
		banner.textColor = banner.layer1;
		banner.outlineColor = new[] { Color.black, Color.black, Color.black, Color.black };

		// The offer wall: a slot (OfferWallLink; children Frame, Icon, Name) for each app it can list, filled by
		// CrossPromotion.InitializeOfferWall; offline it keeps these. The offer-wall button's icon cycles (OfferWallIconChanger).
		Hidden("Canvas/PopUps/PopUpCrossPromotionOfferWall");
		string[] apps = { "Puzzle Garden", "Star Farm", "Pond Race", "Cloud Hopper" };
		Texture[] icons = new Texture[apps.Length];
		for (int i = 0; i < apps.Length; i++)
		{
			string slot = "Canvas/PopUps/PopUpCrossPromotionOfferWall/AnimationHolder/Body/ContentHolder/ContentBg/ScrollView/Game" + (i + 1);
			Obj(slot + "/Frame");
			icons[i] = new Texture2D(apps[i].Replace(" ", "") + "Icon");
			Obj(slot + "/Icon").GetComponent<RawImage>().texture = icons[i];
			Obj(slot + "/Name").GetComponent<Text>().text = apps[i];
			Add<OfferWallLink>(slot).appLink = "https://play.google.com/store/apps/details?id=com.example." + apps[i].Replace(" ", "").ToLowerInvariant();
		}
		Add<OfferWallIconChanger>("Canvas/Interface/ButtonOfferWall/Icon").listOfIcons = icons;

		// The cross-promo interstitial (start and exit), with its offline pictures and links.
		Hidden("Canvas/PopUps/PopUpInterstitial");
		InterstitialLink interstitial = Add<InterstitialLink>("Canvas/PopUps/PopUpInterstitial/AnimationHolder/Body/ContentHolder/InterstitialPicture");
		interstitial.GetComponent<RawImage>();
		interstitial.startInterstitial = new Texture2D("StartInterstitial");
		interstitial.exitInterstitial = new Texture2D("ExitInterstitial");
		interstitial.startInterstitialLink = "https://play.google.com/store/apps/details?id=com.example.puzzlegarden";
		interstitial.exitInterstitialLink = "https://play.google.com/store/apps/details?id=com.example.starfarm";

		// The native ad shown while the pet sleeps.
		Hidden("Canvas/SleepingPetNativeAds");
	}
}
