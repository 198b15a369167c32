// Scene table: what every mini-game scene has in common (its frame): the Canvas with the score texts, the pop-ups,
// MenuManager, CanvasInPenguins, MiniGameManager and SoundManagerMiniGames, the non-clickable banner, the event system,
// ButtonsScript (CanvasInPenguins.GameOver needs one; not on the camera, which gets StartGame), and the main camera with the
// game's own script.
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>Builds the frame of a mini-game scene and returns the game's script T, added to the main camera.
	/// MenuManager.disabledObjects: [0..2] portrait and [3..5] landscape halves (menu, pause, game over; both halves
	/// hold the same pop-ups, since MiniGameManager fills PopUpGameOverPortrait alone), [6] the tutorial.</summary>
	static T MiniGameFrame<T>() where T : MonoBehaviour
	{
		return MiniGameFrame().AddComponent<T>();
	}

	/// <summary>The frame alone (for a scene whose game script is not in the tree); returns the main camera.</summary>
	static GameObject MiniGameFrame()
	{
		if (Object.FindObjectOfType(typeof(SoundManager)) == null) Sounds(Add<SoundManager>("SoundManager"));
		if (Object.FindObjectOfType(typeof(AdsManager)) == null) Add<AdsManager>("AdsManager");
		GameObject cam = MainCamera();
		Obj("EventSystem").GetComponent<EventSystem>();
		Obj("Canvas").GetComponent<Canvas>();
		DefaultBanner banner = Add<DefaultBanner>("Canvas/Banner");
		banner.GetComponent<Button>();
		banner.leftGraphics = new[] { new Sprite("BannerLeft") };
		banner.rightGraphics = new[] { new Sprite("BannerRight") };
		banner.layer1 = banner.layer2 = banner.layer3 = banner.textColor = banner.outlineColor = new[] { Color.white };
		banner.content = new[] { "" };
		Obj("Canvas/UI/TimerLifeBg").GetComponent<RectTransform>();
		foreach (string text in new[] { "Score", "Highscore", "Coins" })
			Obj("Canvas/UI/TimerLifeBg/InterfaceBg/" + text).GetComponent<Text>().text = "0";
		const string body = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/";
		foreach (string text in new[] { "CoinsFinalSlot/CoinsFinalSlotText", "ScoreFinalSlot/ScoreFinalSlotText", "HiscoreFinalSlot/HiScoreFinalSlotText", "PriceHolder/PriceSlot/Price" })
			Obj(body + text).GetComponent<Text>().text = "0";
		Obj(body + "WatchVideoHolder");
		GameObject[] popUps = { Hidden("Canvas/PopUps/PopUpMenu"), Hidden("Canvas/PopUps/PopUpPause"), Hidden("Canvas/PopUps/PopUpGameOverPortrait") };
		GameObject tutorial = Hidden("Canvas/PopUpTutorial");
		Obj("Canvas/PopUpTutorial/AnimationHolder/Body").GetComponent<Button>();
		Obj("Canvas/PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose").GetComponent<Button>();
		Hidden("Canvas/TapScreenToStart");
		Hidden("Canvas/PopUpNoInapp");
		Hidden("Canvas/PopUpNoWatchVideo");
		Obj("Canvas/GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator>();
		Add<MenuManager>("Canvas").disabledObjects = new[] { popUps[0], popUps[1], popUps[2], popUps[0], popUps[1], popUps[2], tutorial };
		Add<CanvasInPenguins>("Canvas");
		Sounds(Add<SoundManagerMiniGames>("Canvas"));
		Add<MiniGameManager>("Canvas");
		Add<ButtonsScript>("Canvas");
		Add<AspectChangeScript>("Canvas");
		return cam;
	}

	/// <summary>The round's Timer (Canvas/UI/TimerLifeBg/Timer) with its bar TimerBarr; the game script sets its seconds.</summary>
	static void MiniGameTimer()
	{
		Obj("Canvas/UI/TimerLifeBg/TimerBarr").GetComponent<Image>();
		Obj("Canvas/UI/TimerLifeBg/Timer").GetComponent<Text>();
		Add<Timer>("Canvas/UI/TimerLifeBg/Timer");
	}

	/// <summary>Every AudioSource slot of a sound manager, each on its own child with a blank clip.</summary>
	static void Sounds(MonoBehaviour manager)
	{
		foreach (FieldInfo f in manager.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType == typeof(AudioSource))
			{
				AudioSource source = manager.transform.Find("Sounds/" + f.Name).GetComponent<AudioSource>();
				source.clip = new AudioClip(f.Name);
				f.SetValue(manager, source);
			}
	}
}
