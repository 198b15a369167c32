/*
 * Holds the pet's stats, level and unlock slots, and implements the timed coin reward, pet naming
 * through the on-screen keyboard, the treasure video-reward states and the scripted first-run
 * tutorial. Tutorial steps each reveal one room button and place the hand cursor;
 * EnableTutorialHand picks its action from the marker stat (sleepiness 20, fitness 0, happiness
 * 20). Naming the pet while tutorialFinished is 0 ends the tutorial. TutorialLevelUpAndRevealItems
 * restores the UI, starts stat decay, raises the level and calls UnlockItems. Static fields such
 * as money, level and the unlock slots are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class VariablesManager : MonoBehaviour
{
	/// <summary>
	/// Values stored in currentLocationForEscapeButton and previousLocationForEscapeButton as
	/// panels and popups open.
	/// </summary>
	[HideInInspector] public enum location {Default, ShopCategories, Settings, RecordingRoom, GameRoom, GameRoomFromGetCoins, GetCoins, FoodCategories, BuyFood, MakeYourOwnFood, GrowFood, LivingRoomShop, KitchenShop, FitnessShop, BedroomShop, Wardrobe, ParrotsShop, OfferWall, InsufficientEnergyPopup, LevelUpPopup, GesturesTutorial, MakeFoodTutorial, LockedItemPopup, Interstitial, Rate}
	
	public static int money = 300;
	public static int level = 1;
	/// <summary>
	/// Grows by level × 50 on each tutorial level-up: reaching level 2 makes it 400 + 100 = 500.
	/// </summary>
	private int expNeeded = 400;
    public static bool miniGameHasPlayed = false;
	
    public static int additionalFeeForLockedItem = 1000;

    
	/// <summary>
	/// Stats start at 100. CheckForConditionsWithDelay triggers a need when one drops below its
	/// limit of 30.
	/// </summary>
	[HideInInspector] public int happiness = 100;
	[HideInInspector] public int hunger = 100;
	[HideInInspector] public int fitness = 100;
	[HideInInspector] public int sleepiness = 100;
	[HideInInspector] public int lastActiveRoomID = 1;
	int lightON = 1;
	int insomniaPeriod = 14400;
	int satietyPeriod = 14400;

	[HideInInspector] public int limitForHappiness = 30;
	[HideInInspector] public int limitForHunger = 30;
	[HideInInspector] public int limitForFitness = 30;
	[HideInInspector] public int limitForSleepiness = 30;

	/// <summary>
	/// Seconds before a scheduled condition check. WakeUpAndShowFitnessButton sets it to 2 and
	/// OpenFitnessTutorial restores 5.
	/// </summary>
	float checkConditionDelayTime = 5.0f;

    public static int currentExp = 0;
    /// <summary>
    /// Filled by the unlock checks and shown by UnlockItems, which resets only this count. IDs
    /// start at -1 and categories start empty.
    /// </summary>
    public static int unlockedItemsSoFar = 0;
    public static int unlockedItemID1 = -1;
	public static int unlockedItemID2 = -1;
	public static int unlockedItemID3 = -1;

	public static string categoryID1 = string.Empty;
	public static string categoryID2 = string.Empty;
	public static string categoryID3 = string.Empty;

    public static int totalActiveSecondsInMiniGames = 0;
 
	string petName = string.Empty;
	/// <summary>
	/// Current gestures tutorial page, kept within 1–6.
	/// </summary>
	int gesturesTutorialIndex = 1;

	[HideInInspector] public bool parrotSoundInGame = true;

	/// <summary>
	/// In this document it is set to 1 by CloseNewLevelPopup at level 2 and to 3 by
	/// WatchVideoForTreasureButtonClicked.
	/// </summary>
	[HideInInspector] public short treasureRewardCheck = 1;
	//1 - we just open, so by default we might have something native available
	//2 - when we click on the item (it means that after this we need to show either popup or no reward available)
	//3 - someone confirmed going to show ad, so we show either it or no ad available
	//4 - someone already seen little popup, so they clicked on video or not that they don't want

	public void TimeRewardClicked()
	{
		// Status 2 means ready to collect, and any other status ignores the click. Collecting sets
		// status 1, empties the bar, restarts TimerTick, pays timeRewardAmount and plays the
		// floating "+coins" text.
		if(GlobalVariables.timeRewardStatus == 2)
		{
			GlobalVariables.timeRewardStatus = 1;

			Transform timeRewardTransform = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");

			timeRewardTransform.Find("ProgressBar").GetComponent<Image>().fillAmount = 0f;
			timeRewardTransform.Find("ProgressBar").GetComponent<Image>().color = Color.white;
			timeRewardTransform.Find("TimerHolder").gameObject.SetActive(true);

			TimerTick.Instance.StartTicking(false, -1);

			timeRewardTransform.GetComponent<Animator>().Play("TimeRewardColected");

			UpdateMoney(GlobalVariables.timeRewardAmount);
			transform.Find("ButtonShop/+CoinsHolder/+Coins").GetComponent<Text>().text = ("+" + GlobalVariables.timeRewardAmount.ToString());
            transform.Find("ButtonShop/+CoinsHolder/+Coins").GetComponent<Animator>().Play("AddCoins", 0, 0f);
            SoundManager.Instance.Play_EarnMoney();
        }
    }
    
	/// <summary>
	/// Switches the button to its collect look: the timer is hidden, the Collect image is shown and
	/// the idle collect animation plays.
	/// </summary>
	public void TimeRewardDone()
	{
		Transform timeRewardTransform = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");

		timeRewardTransform.Find("TimerHolder").gameObject.SetActive(false);

		timeRewardTransform.Find("Collect").GetComponent<Image>().enabled = true;

		
		timeRewardTransform.GetComponent<Animator>().Play("TimeRewardColectIdle");
    }

	/// <summary>
	/// Shows a blocker and polls once per frame until the keyboard is done or cancelled.
	/// </summary>
	private IEnumerator WaitForKeyboard()
	{
		transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(true);

		while(!keyboard.done && !keyboard.wasCanceled)
		{
			yield return null;
		}

		if(keyboard.done)
		{
			transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(false);
			// An empty entry becomes "Lion". Characters with a code above 8000 are then dropped;
			// if none remain, the name is again "Lion". For example, "Rex" stays "Rex".
			petName = keyboard.text.Equals(string.Empty) ? "Lion" : keyboard.text;

			string newPetName = string.Empty;

			for(int i = 0; i < petName.Length; i++)
			{
				if(petName[i] <= 8000)
				{
					newPetName += petName[i].ToString();
				}
			}

			petName = newPetName;

			if(petName.Length == 0)
			{
				petName = "Lion";
			}

			PlayerPrefs.SetString("PetName", petName);
			PlayerPrefs.Save();

			if(!petName.Equals(string.Empty))
			{
				GlobalVariables.petName = petName;
			}
			
			// Only the first naming, during the tutorial, finishes it.
			if(tutorialFinished == 0)
				TutorialLevelUpAndRevealItems();
		}
		else if(keyboard.wasCanceled)
		{
			transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(false);
			keyboard = TouchScreenKeyboard.Open(petName, TouchScreenKeyboardType.Default, false, true, false, false, "Name your pet");
			StartCoroutine(WaitForKeyboard());
		}

		// Runs in both branches; after a cancel it shows the name kept so far.
		transform.Find("Settings/AnimationHolder/PopupBg/FieldName/NameText").GetComponent<Text>().text = petName;
	}

    /// <summary>
    /// Rebuilds the button look from the saved status: 1 shows the timer with TimerTick's first
    /// fill amount, 2 shows the collect state, and other values leave it unchanged.
    /// </summary>
    private void CheckTimeRewardStatus()
	{
		Debug.Log("KOLIKO JE STATUS: " + GlobalVariables.timeRewardStatus);

		if(GlobalVariables.timeRewardStatus == 1)
		{
			Transform timeRewardTransform = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");

			timeRewardTransform.Find("ProgressBar").GetComponent<Image>().fillAmount = TimerTick.Instance.fillAmounts[0];
			timeRewardTransform.Find("ProgressBar").GetComponent<Image>().color = Color.white;
			timeRewardTransform.Find("TimerHolder").gameObject.SetActive(true);

			timeRewardTransform.GetComponent<Animator>().Play("TimeRewardIdle");
		}
		else if(GlobalVariables.timeRewardStatus == 2)
		{
			Transform timeRewardTransform = transform.Find("Interface/RightBtnsBg/ButtonTimeReward");

			timeRewardTransform.Find("ProgressBar").GetComponent<Image>().color = Color.white;
			timeRewardTransform.Find("Collect").GetComponent<Image>().enabled = true;
			timeRewardTransform.Find("TimerHolder").gameObject.SetActive(false);
			
			timeRewardTransform.GetComponent<Animator>().Play("TimeRewardColectIdle");
		}
	}

    /// <summary>
    /// Handles the availability answer according to treasureRewardCheck. If available: state 1
    /// shows the treasure, 2 and 4 open the watch-video popup, and 3 closes it and plays the video.
    /// If unavailable: state 1 hides the treasure, 2 and 3 send it away and show the no-video
    /// message, and 4 only sends it away.
    /// </summary>
    public void TreasureAvailability(bool status)
    {
        if (status == true)
        {
            if (treasureRewardCheck == 1)
            {
                Debug.Log("available, check = 1");

                if (!livingRoom.Find("WatchVideoTreasureHolder").gameObject.activeSelf)
                {
                    livingRoom.Find("WatchVideoTreasureHolder").gameObject.SetActive(true);
                }
            }
            else if (treasureRewardCheck == 2)
            {
                Debug.Log("available, check = 2");
                
                //needs to open popup!
                transform.Find("PopUps/PopUpTreasureWatchVideo").gameObject.SetActive(true);
				SoundManager.Instance.Play_PopupOpen();

				EnableDisableGestureBlocker(true);
            }
            else if (treasureRewardCheck == 3)
            {
                Debug.Log("available, check = 3");

                ClosePopup("PopUpTreasureWatchVideo");
                AdsManager.Instance.ShowVideoReward();
            }
            else if (treasureRewardCheck == 4)
            {
                Debug.Log("available, check = 4");

                transform.Find("PopUps/PopUpTreasureWatchVideo").gameObject.SetActive(true);
				SoundManager.Instance.Play_PopupOpen();

				EnableDisableGestureBlocker(true);
            }
        }
        else
        {
            if (treasureRewardCheck == 1)
            {
                Debug.Log("UNAVAILABLE, check = 1");

                if (livingRoom.Find("WatchVideoTreasureHolder").gameObject.activeSelf)
                {
                    livingRoom.Find("WatchVideoTreasureHolder").gameObject.SetActive(false);
                }
            }
            else if (treasureRewardCheck == 2)
            {
                Debug.Log("UNAVAILABLE, check = 2");

                livingRoom.Find("WatchVideoTreasureHolder").GetComponent<Animator>().Play("TreasureDeparting");

                ShowNoVideoAvailable();
                EnableDisableGestureBlocker(true);
            }
            else if (treasureRewardCheck == 3)
            {
                Debug.Log("UNAVAILABLE, check = 3");

                ClosePopup("PopUpTreasureWatchVideo");

                livingRoom.Find("WatchVideoTreasureHolder").GetComponent<Animator>().Play("TreasureDeparting");

                ShowNoVideoAvailable();
                EnableDisableGestureBlocker(true);
            }
            else if (treasureRewardCheck == 4)
            {
                Debug.Log("UNAVAILABLE, check = 4");

                livingRoom.Find("WatchVideoTreasureHolder").GetComponent<Animator>().Play("TreasureDeparting");
            }
        }
    }

    /// <summary>
    /// Moves to state 3 and asks again, so TreasureAvailability either plays the video or reports
    /// none.
    /// </summary>
    public void WatchVideoForTreasureButtonClicked()
    {
        treasureRewardCheck = 3;
        AdsManager.Instance.IsVideoRewardAvailable("2");
    }
	
	/// <summary>
	/// Shows the treasure reward panel with the gesture blocker on.
	/// </summary>
	public void OpenTreasureRewards()
	{
		transform.Find("TreasureReward").gameObject.SetActive(true);
		EnableDisableGestureBlocker(true);
	}
	
	
	//TUTORIAL STUFF

	bool tutorialLevelUpDone = false;

	/// <summary>
	/// Strips the scene down for the tutorial: hunger 20, most interface hidden, gestures and
	/// treadmill animation off, and only food slot 1 kept. The kitchen button appears 2 s later.
	/// </summary>
	void PrepareSceneForTutorial()
	{
        transform.Find("Banner").gameObject.SetActive(false);

		SetHungerValue(20);

		transform.Find("ButtonShop").gameObject.SetActive(false);

		transform.Find("Interface/Level").gameObject.SetActive(false);
		transform.Find("Interface/Selector").gameObject.SetActive(false);
		transform.Find("Interface/RightBtnsBg").gameObject.SetActive(false);
		transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
		transform.Find("Interface/Button1_Happiness").gameObject.SetActive(false);
		transform.Find("Interface/Button2_Hunger").gameObject.SetActive(false);
		transform.Find("Interface/Button3_Fitness").gameObject.SetActive(false);
		transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(false);

		livingRoom.Find("Console").gameObject.SetActive(false);
		kitchen.Find("Mixer").gameObject.SetActive(false);
		kitchen.Find("PlantPot").gameObject.SetActive(false);

        Gestures.Instance.gesturesEnabled = false;
        Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = false;
        Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back/SparkleParticle 1").gameObject.SetActive(false);

        kitchen.Find("FoodSlot2").gameObject.SetActive(false);
		kitchen.Find("FoodSlot3").gameObject.SetActive(false);
		kitchen.Find("FoodSlot4").gameObject.SetActive(false);
		kitchen.Find("FoodSlot5").gameObject.SetActive(false);

		Invoke("ShowKitchenButton", 2.0f);
	}

	void ShowKitchenButton()
	{
		transform.Find("Interface/Button2_Hunger").gameObject.SetActive(true);

		// The hand cursor uses anchored UI coordinates and a Z rotation to point at the button
		// just revealed.
		tutorialHandHolder.anchoredPosition = new Vector2(30, -492);
		tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, -235));

		tutorialHandHolder.gameObject.SetActive(true);	//Enable cursor
	}

	/// <summary>
	/// Resets bought food and gives the tutorial a fresh tomato. fruits[0] is copied out, set to 0
	/// and written back, which is needed if Food is a value type. AddFood(0) in category 3 then
	/// adds it to the plates.
	/// </summary>
	void OpenKitchenTutorial()
	{
		FoodManager.Instance.boughtFood.Clear();

		FoodManagerInit.Food tomatoSave = FoodManager.Instance.fruits[0];
		tomatoSave.quantity = 0;
		FoodManager.Instance.fruits[0] = tomatoSave;

		FoodManager.Instance.currentCategory = 3;
		FoodManager.Instance.AddFood(0);

		FoodManager.Instance.FillArrayBoughtFood();
		FoodManager.Instance.SetFoodOnPlates();


		Camera.main.transform.position = cameraPositionKitchen;
		pet.position = petPositionKitchen;

		lastActiveRoomID = 2;
		selector.gameObject.SetActive(true);
		selector.anchoredPosition = new Vector2(7, -571);

		// Screens with an aspect of 0.65 or more get a different hand position than narrower ones.
		if(Camera.main.aspect >= 0.65f)
		{
			tutorialHandHolder.anchoredPosition = new Vector2(-252, -330);
		}
		else
		{
			tutorialHandHolder.anchoredPosition = new Vector2(-232, -290);
		}



		tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, 35));
		tutorialHandHolder.GetChild(0).GetComponent<Animator>().Play("TutorialHandMoveToRight");
	}

	/// <summary>
	/// Sleepiness 20 is the marker EnableTutorialHand looks for to unlock the light-on button.
	/// </summary>
	void ShowBedroomButton()
	{
		Gestures.Instance.animator.Play("Sleepy");

		SetSleepinessValue(20);

		transform.Find("Interface/Button4_Sleepiness").gameObject.SetActive(true);

		tutorialHandHolder.anchoredPosition = new Vector2(200, -480);
		tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, 200));

		tutorialHandHolder.gameObject.SetActive(true);
	}

	/// <summary>
	/// Locks the kitchen button, moves camera and pet to the bedroom, and shows the light panel.
	/// Light-on stays disabled until EnableTutorialHand runs 0.75 s later.
	/// </summary>
	void OpenBedroomTutorial()
	{
		transform.Find("Interface/Button2_Hunger").GetComponent<Button>().interactable = false;
		tutorialHandHolder.gameObject.SetActive(false);

		Camera.main.transform.position = cameraPositionBedroom;
		pet.localScale = Vector3.one;
		pet.position = petPositionBedroom;

		lastActiveRoomID = 4;
		selector.anchoredPosition = new Vector2(306, -571);

		tutorialHandHolder.anchoredPosition = new Vector2(200, -355);
		tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, 200));

		Invoke("EnableTutorialHand", 0.75f);


		transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = false;
		transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(true);
		transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Small");
	}

	/// <summary>
	/// Checks run in this order, so each step must move the previous marker stat off its value. For
	/// example, sleepiness still at 20 would hide the fitness and happiness branches.
	/// </summary>
	void EnableTutorialHand()
	{
		tutorialHandHolder.gameObject.SetActive(true);

		if(sleepiness == 20)
		{
			transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = true;
			transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = false;
		}
		else if(fitness == 0)
		{
			Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = true;
		}
		else if(happiness == 20)
		{
			if(Camera.main.aspect >= 0.65f)
			{
				tutorialHandHolder.anchoredPosition = new Vector2(-36, -298);
			}
			else
			{
				tutorialHandHolder.anchoredPosition = new Vector2(1, -280);
			}



			tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
			tutorialHandHolder.GetChild(0).GetComponent<Animator>().Play("TutorialHandMoveRightLeft");
		}
	}

	/// <summary>
	/// Locks all light controls, shortens the condition delay to 2 s, and after 3.5 s sets fitness
	/// to 0, the marker for the fitness step.
	/// </summary>
	IEnumerator WakeUpAndShowFitnessButton()
	{
        transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = false;
		transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = false;
		GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = false;

		tutorialHandHolder.gameObject.SetActive(false);
		checkConditionDelayTime = 2.0f;
		yield return new WaitForSeconds(3.5f);

		SetFitnessValue(0);

		transform.Find("Interface/Button3_Fitness").gameObject.SetActive(true);


		tutorialHandHolder.anchoredPosition = new Vector2(53, -468);

		tutorialHandHolder.gameObject.SetActive(true);
	}

	/// <summary>
	/// Restores the 5 s delay and locks the weights and treadmill. The fitness-0 branch of
	/// EnableTutorialHand reopens the weights 0.75 s later.
	/// </summary>
	void OpenFitnessTutorial()
	{
		checkConditionDelayTime = 5.0f;
		transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
		transform.Find("Interface/Button4_Sleepiness").GetComponent<Button>().interactable = false;
		Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = false;

		tutorialHandHolder.gameObject.SetActive(false);

		Camera.main.transform.position = cameraPositionFitness;
		pet.localScale = Vector3.one;
		pet.position = petPositionFitness;

		lastActiveRoomID = 3;
		selector.anchoredPosition = new Vector2(156, -571);

		tutorialHandHolder.anchoredPosition = new Vector2(-239, -439);
		tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, 20));

		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = false;

		Invoke("EnableTutorialHand", 0.75f);
	}

	/// <summary>
	/// Hides the hand, waits 0.75 s, then runs the full tutorial fitness increase.
	/// </summary>
	public IEnumerator WeightsTutorial(int amount)
	{
		tutorialHandHolder.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.75f);

		StartCoroutine(IncreaseFitnessFullTutorial(amount));
	}

	/// <summary>
	/// Undoes every tutorial lock, saves "TutFinished" as 1, and sets all four stats to 50. It also
	/// makes the time reward collectable at once.
	/// </summary>
	void EnableAllDisabledItems()
	{
		transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Button>().interactable = true;
		transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Button>().interactable = true;
		GameObject.Find("4_Bedroom/Lamp").GetComponent<Collider>().enabled = true;

		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = true;
		Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = true;

		transform.Find("Interface/Button1_Happiness").GetComponent<Button>().interactable = true;
		transform.Find("Interface/Button2_Hunger").GetComponent<Button>().interactable = true;
		transform.Find("Interface/Button3_Fitness").GetComponent<Button>().interactable = true;
		transform.Find("Interface/Button4_Sleepiness").GetComponent<Button>().interactable = true;

		tutorialHandHolder.gameObject.SetActive(false);

		transform.Find("ButtonShop").gameObject.SetActive(true);

		transform.Find("Interface/Level").gameObject.SetActive(true);
		transform.Find("Interface/Selector").gameObject.SetActive(true);
		transform.Find("Interface/RightBtnsBg").gameObject.SetActive(true);
		transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);

		livingRoom.Find("Console").gameObject.SetActive(true);
		kitchen.Find("Mixer").gameObject.SetActive(true);
		kitchen.Find("PlantPot").gameObject.SetActive(true);

		Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(true);
		Gestures.Instance.gymWeightIcon.transform.Find("WeightsGlow").gameObject.SetActive(true);
		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = true;

		PlayerPrefs.SetInt("TutFinished", 1);
		PlayerPrefs.Save();
		tutorialFinished = 1;

		// Started by name, so stopping them also needs StopCoroutine with the same strings.
		StartCoroutine("DecreaseHappiness");
		StartCoroutine("DecreaseHunger");
		StartCoroutine("DecreaseFitness");
		StartCoroutine("DecreaseSleepiness");

		kitchen.Find("FoodSlot1").gameObject.SetActive(true);
		kitchen.Find("FoodSlot2").gameObject.SetActive(true);
		kitchen.Find("FoodSlot3").gameObject.SetActive(true);
		kitchen.Find("FoodSlot4").gameObject.SetActive(true);
		kitchen.Find("FoodSlot5").gameObject.SetActive(true);

		SetHappinessValue(50);
		SetHungerValue(50);
		SetFitnessValue(50);
		SetSleepinessValue(50);

		GlobalVariables.timeRewardStatus = 2;
		TimeRewardDone();

		// With ad removal bought, the in-scene Banner object is shown and the RemoveAds button is
		// disabled; otherwise AdsManager shows its banner.
		if (GlobalVariables.removeAdsBought)
        {
            GlobalVariables.showZenvirixBanner = false;
           
            transform.Find("Banner").gameObject.SetActive(true);

            Instance.transform.Find("GetCoins/InappHolder/RemoveAds").GetComponent<Button>().interactable = false;

            Instance.transform.Find("GetCoins/InappHolder/RemoveAds/ImageDisabled").GetComponent<Image>().enabled = true;
        }
        else
        {
            AdsManager.Instance.ShowBanner();
        }
	}
	
	/// <summary>
	/// runOnThreadmill 0 points the hand at the treadmill and switches off the weights. 3 resets
	/// the gym and moves on to the living room step. Any other value re-enables the treadmill and
	/// shows the hand.
	/// </summary>
	void ClickOnThreadmillTutorial()
	{
		if(Gestures.Instance.runOnThreadmill == 0)
		{
			Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = true;
			Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = true;

			tutorialHandHolder.anchoredPosition = new Vector2(239, -350);
			tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, 20));
			tutorialHandHolder.gameObject.SetActive(true);

			Gestures.Instance.gymWeightIcon.GetComponent<Collider>().enabled = false;

			Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(false);
			Gestures.Instance.gymWeightIcon.transform.Find("WeightsGlow").gameObject.SetActive(false);
		}
		else if(Gestures.Instance.runOnThreadmill == 3)
		{
			Gestures.Instance.DefaultGymPosition();
			Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = false;
			Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().enabled = false;

			ShowLivingRoomButton();
		}
		else
		{
			Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Collider>().enabled = true;

			tutorialHandHolder.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Happiness 20 is the marker for the last EnableTutorialHand branch.
	/// </summary>
	void ShowLivingRoomButton()
	{
		SetHappinessValue(20);

		transform.Find("Interface/Button1_Happiness").gameObject.SetActive(true);

		tutorialHandHolder.anchoredPosition = new Vector2(-100, -491);
		tutorialHandHolder.localRotation = Quaternion.Euler(new Vector3(0, 0, -235));
		tutorialHandHolder.gameObject.SetActive(true);
	}

	/// <summary>
	/// Re-enables gestures for the petting step, moves to the living room, and fetches the neck
	/// position through GetNeckPosWithDelay(1).
	/// </summary>
	void OpenLivingRoomTutorial()
	{
		tutorialHandHolder.gameObject.SetActive(false);
		transform.Find("Interface/Button3_Fitness").GetComponent<Button>().interactable = false;
		Invoke("EnableTutorialHand", 0.75f);

		Gestures.Instance.gesturesEnabled = true;

		Camera.main.transform.position = cameraPositionLivingRoom;
		pet.localScale = Vector3.one;
		pet.position = petPositionLivingRoom;

		StartCoroutine(GetNeckPosWithDelay(1));

		lastActiveRoomID = 1;
		selector.anchoredPosition = new Vector2(-143, -571);
	}

	/// <summary>
	/// Starts with an empty name and the Default layout. WaitForKeyboard finishes the tutorial once
	/// a name is confirmed.
	/// </summary>
	public void NameYourPetTutorial()
	{
		keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, true, false, false, "Name your pet");

		StartCoroutine(WaitForKeyboard());
	}

	/// <summary>
	/// Restores the UI, then levels up: from level 1 this gives level 2, exp 0 and expNeeded 400 +
	/// 2 × 50 = 500. It is saved as "2_0_500", and UnlockItems then pays 60 coins.
	/// </summary>
	void TutorialLevelUpAndRevealItems()
	{
		EnableAllDisabledItems();

		level = level + 1;
		currentExp = 0;
		expNeeded += level * 50;

		string allForLevel = level.ToString() + "_" + currentExp + "_" + expNeeded; 
		PlayerPrefs.SetString("AllForLevel", allForLevel);
		PlayerPrefs.Save();

		expText.text = level.ToString();
		expFill.fillAmount = 0;

		UnlockItems();
	}
}
