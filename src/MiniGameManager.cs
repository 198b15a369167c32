/*
 * Runs the shared frame around each mini-game scene. On load it sets screen orientation from the
 * scene name and adjusts the game-over popup and banner for purchases. On first entry it plays the
 * loading-exit animation and opens a tutorial; on later loads it shows a tap-to-start prompt.
 * Coins earned in a round collect in a static counter that IncreaseMoney or ExitMiniGame folds
 * into VariablesManager.money and saves to PlayerPrefs. Play time is measured between
 * StartMeasureTime and StopMeasureTime, and pauses while the app is paused.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameManager : MonoBehaviour
{
	[HideInInspector]
	public short doubleCoinsVideoCheck = 1;

	private static MiniGameManager instance;

	private static int totalSeconds;

	private DateTime beginTime;

	private DateTime stopTime;

	/// <summary>
	/// Coins earned in the current round. It is static, so it survives scene reloads until
	/// IncreaseMoney or ExitMiniGame moves it into VariablesManager.money and zeroes it.
	/// </summary>
	private static int money;

	private bool measuring;

	/// <summary>
	/// Whether timing was running when the app paused, so resuming restarts it only in that case.
	/// </summary>
	private bool statusOnPause;

	/// <summary>
	/// True from the first Start after entering until LoadMainScene clears it; it chooses tutorial
	/// versus tap-to-start and gates the delayed music.
	/// </summary>
	private static bool opened;

	[HideInInspector]
	public bool canPlay;

	/// <summary>
	/// Set by Awake from the scene name; a scene that is not listed keeps the value left by the
	/// previous scene.
	/// </summary>
	public static bool orientationIsLandscape;

	public static MiniGameManager Instance
	{
		get
		{
			// Finds the scene's MiniGameManager on first use and caches it; returns null if the
			// scene has none.
			if (instance == null)
			{
				instance = (UnityEngine.Object.FindObjectOfType(typeof(MiniGameManager)) as MiniGameManager);
			}
			return instance;
		}
	}

	private void Awake()
	{
		// Any scene name not listed leaves both the screen orientation and orientationIsLandscape
		// unchanged.
		switch (Application.loadedLevelName)
		{
		case "BasketballGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "ElevatorsGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "FruitGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "OwlGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "PlanetHopGameScene":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "ClimbTheTower":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "StickHero":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "FeedTheAnimal":
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			MiniGameManager.orientationIsLandscape = true;
			break;
		case "WhackAMole":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "AnimalEvade":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		case "JumpThePenguinGameScreen":
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			MiniGameManager.orientationIsLandscape = true;
			break;
		case "MemoryGame":
			Screen.orientation = ScreenOrientation.Portrait;
			MiniGameManager.orientationIsLandscape = false;
			break;
		}
		Transform canvas = GameObject.Find("Canvas").transform;
		// If the screen is set to landscape but the camera still reports a portrait aspect, the
		// aspect is inverted; for example 0.5625 (9:16) becomes about 1.78 (16:9).
		if (Screen.orientation == ScreenOrientation.LandscapeLeft && Camera.main.aspect < 1f)
		{
			Camera.main.aspect = 1f / Camera.main.aspect;
		}
		SoundManagerMiniGames.Instance.Stop_GameOver();
		// Music starts after a one-second delay, and only if no ad is being shown at this moment.
		if (!GlobalVariables.adDisplayed)
		{
			Invoke("CheckMiniGamesMusic", 1f);
		}
		// With double coins owned, the price button is hidden and the video button takes over its
		// position.
		if (GlobalVariables.doubleCoinsBought)
		{
			GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").gameObject.SetActive(false);
			canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").localPosition = canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").localPosition;
		}
		// The video button starts hidden in every case; WatchVideoAvailability shows it once a
		// reward video is reported available.
		canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive(false);
		// Without the banner, the timer bar moves to y = -119 and keeps its x.
		if (GlobalVariables.removeAdsBought)
		{
			canvas.Find("Banner").gameObject.SetActive(false);
			canvas.Find("UI/TimerLifeBg").GetComponent<RectTransform>().anchoredPosition = new Vector2(canvas.Find("UI/TimerLifeBg").GetComponent<RectTransform>().anchoredPosition.x, -119f);
		}
	}

	private void CheckMiniGamesMusic()
	{
		// Plays nothing once opened is false, as after LoadMainScene has begun the exit.
		// chosenMiniGameMusic 1 picks the first track, and any other value picks the second.
		if (!MiniGameManager.opened)
		{
			return;
		}
		if (GlobalVariables.chosenMiniGameMusic == 1)
		{
			SoundManager.Instance.Play_GameplayMusicMiniGames1();
		}
		else
		{
			SoundManager.Instance.Play_GameplayMusicMiniGames2();
		}
	}

	private void Start()
	{
		// First entry plays the loading screen's departing animation and opens the tutorial half a
		// second later. Later loads of the scene go straight to the tap-to-start prompt.
		if (!MiniGameManager.opened)
		{
			GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator>().Play("LoadingGameplayDeparting");
			MiniGameManager.opened = true;
			GameObject.Find("Canvas").transform.Find("PopUpTutorial").gameObject.SetActive(true);
			Invoke("OpenTutorial", 0.5f);
		}
		else
		{
			GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames").gameObject.SetActive(false);
			GameObject.Find("Canvas").transform.Find("TapScreenToStart").gameObject.SetActive(true);
		}
		// The price label is overwritten only when a price string has been stored.
		if (!GlobalVariables.priceDoubleCoins.Equals(string.Empty))
		{
			GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder/PriceSlot/Price").GetComponent<Text>().text = GlobalVariables.priceDoubleCoins;
		}
	}

	public void ToggleNativeAd(bool status = true)
	{
		if (status)
		{
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
			{
				if (GameObject.Find("Canvas").transform.Find("NativeAdsHolder") != null)
				{
					GameObject.Find("Canvas");
				}
			}
		}
		else if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && GameObject.Find("Canvas").transform.Find("NativeAdsHolder") != null)
		{
			GameObject.Find("Canvas");
		}
	}

	private void OpenTutorial()
	{
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").GetComponent<Animator>().Play("Open");
	}

	public void FinalScore()
	{
		// Copies coins, score and high score from the HUD into the game-over popup; DoubleMoney
		// later parses the copied coin text, so it must be a plain integer.
		Transform bodyContent = GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		Transform interfaceBg = GameObject.Find("Canvas").transform.Find("UI/TimerLifeBg/InterfaceBg");
		bodyContent.Find("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text = interfaceBg.Find("Coins").GetComponent<Text>().text;
		bodyContent.Find("ScoreFinalSlot/ScoreFinalSlotText").GetComponent<Text>().text = interfaceBg.Find("Score").GetComponent<Text>().text;
		bodyContent.Find("HiscoreFinalSlot/HiScoreFinalSlotText").GetComponent<Text>().text = interfaceBg.Find("Highscore").GetComponent<Text>().text;
	}

	public void StartMeasureTime()
	{
		measuring = true;
		beginTime = DateTime.Now;
	}

	public void StopMeasureTime()
	{
		// The measuring guard stops a second call from adding the same interval again. Duration is
		// truncated to whole seconds, so 12.8 s adds 12.
		if (measuring)
		{
			measuring = false;
			stopTime = DateTime.Now;
			MiniGameManager.totalSeconds = (int)(stopTime - beginTime).TotalSeconds;
			VariablesManager.totalActiveSecondsInMiniGames += MiniGameManager.totalSeconds;
		}
	}

	public void AddMoney(int amount)
	{
		MiniGameManager.money += amount;
	}

	public void SetMoney(int amount)
	{
		MiniGameManager.money = amount;
	}

	public void IncreaseMoney()
	{
		// The round counter is zeroed after banking, so a repeated call adds nothing until more
		// coins arrive.
		VariablesManager.money += MiniGameManager.money;
		PlayerPrefs.SetInt("Kinta", VariablesManager.money);
		PlayerPrefs.Save();
		MiniGameManager.money = 0;
	}

	private void OnApplicationPause(bool status)
	{
		// On pause, timing stops so background time is not counted. On resume it restarts only if
		// it had been running.
		if (status)
		{
			statusOnPause = measuring;
			StopMeasureTime();
		}
		else if (statusOnPause)
		{
			StartMeasureTime();
		}
	}

	public void ExitMiniGame()
	{
		// Restores normal time scale so that the scaled-time wait in LoadMainScene can finish even
		// if the game was frozen.
		Time.timeScale = 1f;
		StopMeasureTime();
		// Banks any coins that IncreaseMoney has not already moved.
		VariablesManager.money += MiniGameManager.money;
		MiniGameManager.money = 0;
		PlayerPrefs.SetInt("Kinta", VariablesManager.money);
		PlayerPrefs.Save();
		if (GlobalVariables.chosenMiniGameMusic == 1)
		{
			SoundManager.Instance.Stop_GameplayMusicMiniGames1();
		}
		else
		{
			SoundManager.Instance.Stop_GameplayMusicMiniGames2();
		}
		StartCoroutine(LoadMainScene());
	}

	private IEnumerator LoadMainScene()
	{
		SoundManager.Instance.Play_DrinkPotion();
		// Clearing opened makes the next entry show the tutorial again.
		MiniGameManager.opened = false;
		GameObject.Find("Canvas").transform.Find("GameLoadingHolderInMiniGames").gameObject.SetActive(true);
		GameObject.Find("Canvas/GameLoadingHolderInMiniGames/AnimationHolder").GetComponent<Animator>().Play("LoadingGameplayArriving");
		if (!GlobalVariables.removeAdsBought)
		{
			AdsManager.Instance.ShowInterstitial();
		}
		// Gives the arriving loading animation, and any interstitial, two seconds before the
		// transition scene loads.
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("LoadingAfterMiniGame");
	}

	public void CloseTutorial()
	{
		SoundManager.Instance.Play_ButtonClick4();
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").GetComponent<Animator>().Play("MainMenuClosed");
		// Both buttons are disabled so repeated taps cannot replay the 0.9-second close animation
		// or schedule DisableTutorial again.
		GameObject.Find("Canvas").transform.Find("PopUpTutorial/AnimationHolder/Body/ButtonsHolder/ButtonClose").GetComponent<Button>().interactable = false;
		GameObject.Find("Canvas").transform.Find("PopUpTutorial/AnimationHolder/Body").GetComponent<Button>().interactable = false;
		Invoke("DisableTutorial", 0.9f);
		StartCoroutine(ToggleNativeAdWithDelay());
	}

	private IEnumerator ToggleNativeAdWithDelay()
	{
		// The native-ad toggle fires halfway through the tutorial's closing animation.
		yield return new WaitForSeconds(0.45f);
		ToggleNativeAd(true);
	}

	private void DisableTutorial()
	{
		canPlay = true;
		// DontRequireReceiver means no error is raised if the main camera has no StartGame method.
		Camera.main.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Canvas").transform.Find("PopUpTutorial").gameObject.SetActive(false);
	}

	public void ShowNoInappPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("Open");
	}

	public void CloseNoInappPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").GetComponent<Animator>().Play("MainMenuClosed");
		Invoke("DisableNoInappPopup", 0.9f);
	}

	public void DisableNoInappPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoInapp").gameObject.SetActive(false);
	}

	public void ShowNoWatchVideoPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").GetComponent<Animator>().Play("Open");
	}

	public void CloseNoWatchVideoPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").GetComponent<Animator>().Play("MainMenuClosed");
		Invoke("DisableNoWatchVideoPopup", 0.9f);
	}

	public void DisableNoWatchVideoPopup()
	{
		GameObject.Find("Canvas").transform.Find("PopUpNoWatchVideo").gameObject.SetActive(false);
	}

	public void BuyInApp(string ID)
	{
	}

	public void SimulateBuyInApp(string ID)
	{
	}

	public void ShowAd()
	{
	}

	private void ShowAdWithDelay()
	{
		if (!GlobalVariables.removeAdsBought)
		{
			AdsManager.Instance.ShowInterstitial();
		}
	}

	public void TapScreenToStart()
	{
		// This is the replay counterpart of DisableTutorial: the same StartGame signal is sent,
		// but at once, with no closing animation.
		canPlay = true;
		Camera.main.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Canvas").transform.Find("TapScreenToStart").gameObject.SetActive(false);
		ToggleNativeAd(true);
	}

	public void WatchVideoForDoubleCoins()
	{
		// Marks the query as a button press, so a positive availability result plays the video
		// instead of only showing the button.
		doubleCoinsVideoCheck = 2;
		AdsManager.Instance.IsVideoRewardAvailable("3");
	}

	public void WatchVideoAvailability(bool status)
	{
		Transform canvas = GameObject.Find("Canvas").transform;
		// With check 1 the result only shows or hides the double-coins button. With check 2 an
		// available video plays, and otherwise the no-video popup opens. Other values do nothing.
		if (status)
		{
			if (doubleCoinsVideoCheck == 1)
			{
				canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive(true);
			}
			else if (doubleCoinsVideoCheck == 2)
			{
				AdsManager.Instance.ShowVideoReward();
			}
		}
		else if (doubleCoinsVideoCheck == 1)
		{
			canvas.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/WatchVideoHolder").gameObject.SetActive(false);
		}
		else if (doubleCoinsVideoCheck == 2)
		{
			ShowNoWatchVideoPopup();
		}
	}

	public void DoubleMoney()
	{
		Transform bodyContent = GameObject.Find("Canvas").transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent");
		// int.Parse throws FormatException if the coin text is not an integer.
		int earnedMoney = int.Parse(bodyContent.Find("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text);
		Debug.Log("current earned money: " + earnedMoney + ", trenutno u money: " + MiniGameManager.money);
		// The popup's coin amount is banked again here. Where the round's coins were already
		// banked at game over, as MonkeyScript does, this doubles them: a slot showing 25 adds
		// another 25 to the total, then displays 50.
		SetMoney(earnedMoney);
		IncreaseMoney();
		bodyContent.Find("CoinsFinalSlot/CoinsFinalSlotText").GetComponent<Text>().text = (earnedMoney * 2).ToString();
		bodyContent.Find("WatchVideoHolder").gameObject.SetActive(false);
	}
}
