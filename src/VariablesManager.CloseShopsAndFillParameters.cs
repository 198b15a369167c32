/*
 * Handles the main scene's exits from the shops and the game room, the launch of mini-games, the
 * light switch, potions, and the coroutines that move the pet's four stats: happiness, hunger,
 * fitness and sleepiness. Each stat is an int up to 100, shown as a bar's fillAmount at 0.01 per
 * point and as a percent label. Fill* and StopFill* swap a stat between its Increase and Decrease
 * coroutines, which are started by name. The *Full coroutines set the stat to 100 at once and then
 * animate the bar up to it. Closing a shop restores the interface, re-enters a room, refreshes the
 * money label and resets the escape-button location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour {


	/// <summary>
	/// Leaving the bedroom shop always re-enters the bedroom. The wardrobe and parrot shops instead
	/// return to the room stored in lastActiveRoomID.
	/// </summary>
	public void CloseBedroomShop()
	{
		parrotNoSounds = false;
        doNotEnterTheRoom = false;

        RoomsAndWardrobe.Instance.SetCategoryImageOnExit();
        RoomsAndWardrobe.Instance.selected_Bedroom.GetComponent<Image> ().enabled = false;
		transform.Find ("Interface").gameObject.SetActive (true);
		transform.Find ("ButtonShop").gameObject.SetActive (true);
		transform.Find ("BedroomShop").gameObject.SetActive (false);
		transform.Find ("BedroomShop/BottomInterface").gameObject.SetActive (false);
		pet.gameObject.SetActive (true);
		EnterBedroom ();
		// The money label is looked up again and rewritten, so a purchase made in the shop shows
		// up as soon as the shop closes.
		moneyText = transform.Find ("ButtonShop/MoneyText").GetComponent<Text> ();
		moneyText.text = money.ToString ();
		SoundManager.Instance.Play_ButtonClick4 ();
        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();
        CheckInterfaceButtonsStatus();
        currentLocationForEscapeButton = location.Default;

        // Status 1 means the time-reward countdown is running, so the button's idle animation is
        // restarted after the interface comes back.
        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }

	/// <summary>
	/// Also clears wardrobeEntered and puts the pet's animator back to Idle before the interface is
	/// shown again.
	/// </summary>
	public void CloseWardrobeShop()
	{
		wardrobeEntered = false;
		parrotNoSounds = false;
        doNotEnterTheRoom = false;

        Gestures.Instance.animator.Play("Idle");

        RoomsAndWardrobe.Instance.SetCategoryImageOnExit();
        RoomsAndWardrobe.Instance.selected_Wardrobe.GetComponent<Image> ().enabled = false;
		transform.Find ("Interface").gameObject.SetActive (true);
		transform.Find ("ButtonShop").gameObject.SetActive (true);
		transform.Find ("WardrobeShop").gameObject.SetActive (false);
		transform.Find ("WardrobeShop/BottomInterface").gameObject.SetActive (false);


		// Values 1 to 4 pick the living room, kitchen, fitness room or bedroom. The ID is reset to
		// 0 before entering, so a second close does not re-enter the room. Any other value, such
		// as 0, leaves the current view as it is.
		switch (lastActiveRoomID) 
		{
		case 1:
			lastActiveRoomID = 0;
			EnterLivingRoom ();
			break;
		case 2:
			lastActiveRoomID = 0;
			EnterKitchen ();
			break;
		case 3:
			lastActiveRoomID = 0;
			EnterFitness ();
			break;
		case 4:
			lastActiveRoomID = 0;
			EnterBedroom ();
			break;
		default:
			break;
		}

		moneyText = transform.Find ("ButtonShop/MoneyText").GetComponent<Text> ();
		moneyText.text = money.ToString ();
		SoundManager.Instance.Play_ButtonClick4 ();
        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();
        CheckInterfaceButtonsStatus();
        currentLocationForEscapeButton = location.Default;
        DefaultBanner.previousIndex = -1;

        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }

    /// <summary>
    /// Turns the parrot's in-game sounds back on and reactivates the pet if the shop hid it. The
    /// parrot shown and the unseen-item count are then refreshed from RoomsAndWardrobe.
    /// </summary>
    public void CloseParrotShop()
    {
		parrotSoundInGame = true;

        if(!pet.gameObject.activeSelf)
        {
            pet.gameObject.SetActive(true);
        }

        doNotEnterTheRoom = false;
        wardrobeEntered = false;

        RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_PA();
        RoomsAndWardrobe.Instance.EnableDisableAppropriateParrot();

        transform.Find("Interface").gameObject.SetActive(true);
        transform.Find("ButtonShop").gameObject.SetActive(true);
        transform.Find("ParrotShop").gameObject.SetActive(false);

		switch (lastActiveRoomID) 
		{
		case 1:
			lastActiveRoomID = 0;
			EnterLivingRoom ();
			break;
		case 2:
			lastActiveRoomID = 0;
			EnterKitchen ();
			break;
		case 3:
			lastActiveRoomID = 0;
			EnterFitness ();
			break;
		case 4:
			lastActiveRoomID = 0;
			EnterBedroom ();
			break;
		default:
			break;
		}

        moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
        moneyText.text = money.ToString();
        SoundManager.Instance.Play_ButtonClick4();
        FoodManager.Instance.EnableAllPlatesAfterKitchenShop();
        CheckInterfaceButtonsStatus();
        currentLocationForEscapeButton = location.Default;

        if (GlobalVariables.timeRewardStatus == 1)
        {
            transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
        }
    }

    /// <summary>
    /// Setting forceTurnOff mutes every PlayPetSound call, such as snoring and treadmill sounds,
    /// while the game room is open. Ordinary effects like the click still play.
    /// </summary>
    public void ShowMiniGamesRoom()
    {
        parrotNoSounds = true;
        currentLocationForEscapeButton = location.GameRoom;
        SoundManager.forceTurnOff = true;

        transform.Find("GameRoom").gameObject.SetActive(true);
		SoundManager.Instance.Play_ButtonClick4 ();
    }

    public void CloseMiniGamesRoom()
    {
        parrotNoSounds = false;
        SoundManager.forceTurnOff = false;
        enteredMiniGame = false;

        transform.Find("GameRoom").gameObject.SetActive(false);
        SoundManager.Instance.Play_ButtonClick4();

        // If the game room was opened from the get-coins panel, closing it returns to that panel
        // and its escape location instead of the default view.
        if (currentLocationForEscapeButton == location.GameRoomFromGetCoins)
        {
            currentLocationForEscapeButton = location.GetCoins;
            transform.Find("GetCoins").gameObject.SetActive(true);

            return;
        }
        
        currentLocationForEscapeButton = location.Default;
    }

    /// <summary>
    /// Index 0 to 9 selects the scene to load, its analytics label and chosenMiniGameMusic (1 or
    /// 2). Any other index leaves openMiniGameName as it was after the last call, while the
    /// analytics name stays empty.
    /// </summary>
    public void OpenMiniGame(int index)
    {
        miniGameNameForAnalytics = string.Empty;

        switch (index)
        {
            case 0:
                openMiniGameName = "MemoryGame";
                miniGameNameForAnalytics = "Memory Game";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;

            case 1:
                openMiniGameName = "JumpThePenguinGameScreen";
                miniGameNameForAnalytics = "Jumping Lion";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;

            case 2:
                openMiniGameName = "FruitGameScene";
                miniGameNameForAnalytics = "Fruit Game";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;

            case 3:
                openMiniGameName = "OwlGameScene";
                miniGameNameForAnalytics = "Lion and Spikes";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;

            case 4:
                openMiniGameName = "PlanetHopGameScene";
                miniGameNameForAnalytics = "Planet Hop";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;

            case 5:
                openMiniGameName = "BasketballGameScene";
                miniGameNameForAnalytics = "Basketball Shoot";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;

            case 6:
                openMiniGameName = "StickHero";
                miniGameNameForAnalytics = "Cross the Bridge";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;

            case 7:
                openMiniGameName = "FeedTheAnimal";
                miniGameNameForAnalytics = "Feed the Lion";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;

            case 8:
                openMiniGameName = "WhackAMole";
                miniGameNameForAnalytics = "Tap the Lion";
                GlobalVariables.chosenMiniGameMusic = 2;
                break;

            case 9:
                openMiniGameName = "AnimalEvade";
                miniGameNameForAnalytics = "Lion Evade";
                GlobalVariables.chosenMiniGameMusic = 1;
                break;
        }

        // The mini-game starts when sleepiness has reached limitForSleepiness, or when
        // enteredMiniGame is already set; that flag is set by LoadMiniGame and cleared by
        // CloseMiniGamesRoom. Parameters and the play date are saved before the scene changes.
        if ((sleepiness >= limitForSleepiness) || enteredMiniGame)
        {
            miniGameHasPlayed = true;
            SaveAllParameters();
            PlayerPrefs.SetString("LastDateMiniGame", DateTime.Now.ToString());
            PlayerPrefs.Save();
            StartCoroutine(LoadMiniGame(openMiniGameName));
        } else
        {
            // Without enough energy, the popup's potion button shows the owned count when there is
            // at least one potion, and otherwise the purchase price, matching the branch
            // DrinkEnergyPotionForMiniGame will take.
            Transform drinkPotionButton = transform.Find("GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion");

            if(FoodManager.Instance.numberOfEnergyPotions > 0)
            {
                drinkPotionButton.Find("QuantityBg").gameObject.SetActive(true);
                drinkPotionButton.Find("QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
                drinkPotionButton.Find("PriceBg").gameObject.SetActive(false);
            }
            else
            {
                drinkPotionButton.Find("QuantityBg").gameObject.SetActive(false);
                drinkPotionButton.Find("PriceBg/PriceText").GetComponent<Text>().text = FoodManager.Instance.priceOfEnergyPotion.ToString();
                drinkPotionButton.Find("PriceBg").gameObject.SetActive(true);
            }

            SoundManager.Instance.Play_PopupOpen();
            transform.Find("GameRoom/InsufficientEnergy").gameObject.SetActive(true);
            currentLocationForEscapeButton = location.InsufficientEnergyPopup;
        }
    }

    /// <summary>
    /// Sets enteredMiniGame at once, plays the loading animation and sound, and waits 2 seconds of
    /// scaled time before Application.LoadLevel replaces the scene.
    /// </summary>
    IEnumerator LoadMiniGame(string openMiniGameName)
    {
        enteredMiniGame = true;
        transform.Find("GameLoadingHolder").gameObject.SetActive(true);
        transform.Find("GameLoadingHolder/AnimationHolder").GetComponent<Animator>().Play("LoadingGameplayArriving");
        SoundManager.Instance.Play_DrinkPotion();

        yield return new WaitForSeconds(2f);
        Application.LoadLevel(openMiniGameName);
    }

    /// <summary>
    /// Only plays the departing animation; the popup object and the escape location are not changed
    /// here.
    /// </summary>
    public void CloseNoEnergyPopup()
    {
        SoundManager.Instance.Play_ButtonClick4();
        transform.Find("GameRoom/InsufficientEnergy").GetComponent<Animator>().Play("PopupDeparting");
    }

    /// <summary>
    /// lightON toggles between 1 and 0. Turning it off puts the pet to sleep: gestures are
    /// disabled, the dark overlay is shown and sleepiness starts to fill. Turning it on reverses
    /// each of these steps.
    /// </summary>
    public void RegulateLight()
    {
        SoundManager.Instance.Play_SwitchOnOff();

        if (lightON == 1)
        {
            Gestures.Instance.gesturesEnabled = false;
            lightON = 0;
            GlobalVariables.petIsSleeping = true;

            // The native-ads panel appears only after the tutorial, and only when native ads are
            // allowed and remove-ads has not been bought.
            if (tutorialFinished >= 1)
            {
                if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                {
                    transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
                }
            }

            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = false;
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = true;
            Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = true;

			// After the tutorial, sleepiness fills at its normal rate unless an InsomniaActive key
			// exists in PlayerPrefs. During the tutorial it is raised to full by
			// IncreaseSleepinessFullTutorial instead.
			if (tutorialFinished >= 1) {
                if (!PlayerPrefs.HasKey("InsomniaActive"))
                {
                    FillSleepiness();
                }
			} 
			else 
			{
				StartCoroutine(IncreaseSleepinessFullTutorial());
			}

			Gestures.Instance.animator.CrossFade ("GoToSleep", 0.01f, 0);
            if (activeParrot.activeSelf) {
                activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotSleepArrival", 0, 0f);
            }
        } else
        {
            lightON = 1;
            GlobalVariables.petIsSleeping = false;

            if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
            {
                transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
            }

            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
            Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;

			// Gestures are re-enabled only after the tutorial. During the tutorial,
			// WakeUpAndShowFitnessButton takes over the wake-up step.
			if (tutorialFinished >= 1) 
			{
                Gestures.Instance.gesturesEnabled = true;
                if (!PlayerPrefs.HasKey("InsomniaActive"))
                {
                    StopFillSleepiness();
                }
			} 
			else 
			{
				StartCoroutine(WakeUpAndShowFitnessButton());
			}

			sleepParticle.SetActive(false);
            Gestures.Instance.animator.Play("WakingUp");
            SoundManager.Instance.Stop_PetSnoring();
            SoundManager.Instance.Play_PetWakingUp();

            if (activeParrot.activeSelf)
            {
                activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotWakingUp");
            }
        }
    }
		
    /// <summary>
    /// Uses an owned potion first, then buys one if money covers priceOfEnergyPotion, and otherwise
    /// opens the get-coins panel. Both successful paths fill sleepiness, give 100 exp and hide the
    /// potion button.
    /// </summary>
    public void DrinkEnergyPotion()
    {
        if (FoodManager.Instance.numberOfEnergyPotions > 0)
        {
            FoodManager.Instance.numberOfEnergyPotions--;
            FoodManager.Instance.SpendOneDrinkPotion();
            transform.Find("Interface/Button4-2_DrinkPotion/QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
            StartCoroutine(IncreaseSleepinessFull());
            transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);
            transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Shrink");
            UpdateExp(100);
            SoundManager.Instance.Play_DrinkPotion();
        } else
        {
            if(money >= FoodManager.Instance.priceOfEnergyPotion)
            {
                StartCoroutine(IncreaseSleepinessFull());
                transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);
                UpdateMoney(-FoodManager.Instance.priceOfEnergyPotion);
                transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Shrink");
                UpdateExp(100);
                SoundManager.Instance.Play_DrinkPotion();
            }
            else
            {
                OpenGetCoins();
            }
        }
    }

    /// <summary>
    /// Works like DrinkEnergyPotion but starts the mini-game picked by the last OpenMiniGame call,
    /// so that call must come first. IncreaseSleepinessFull sets sleepiness to 100 before its first
    /// yield, so SaveAllParameters already saves the full value.
    /// </summary>
    public void DrinkEnergyPotionForMiniGame()
    {
        if (FoodManager.Instance.numberOfEnergyPotions > 0)
        {
            FoodManager.Instance.numberOfEnergyPotions--;
            FoodManager.Instance.SpendOneDrinkPotion();
            transform.Find("GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion/QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
            StartCoroutine(IncreaseSleepinessFull());
            FoodManager.Instance.FillArrayBoughtFood();

            CloseNoEnergyPopup();
            miniGameHasPlayed = true;
            SaveAllParameters();
            PlayerPrefs.SetString("LastDateMiniGame", DateTime.Now.ToString());
            PlayerPrefs.Save();
            StartCoroutine(LoadMiniGame(openMiniGameName));

        } else
        {
            if(money >= FoodManager.Instance.priceOfEnergyPotion)
            {
                StartCoroutine(IncreaseSleepinessFull());
                UpdateMoney(-FoodManager.Instance.priceOfEnergyPotion);

                CloseNoEnergyPopup();
                miniGameHasPlayed = true;
                SaveAllParameters();
                PlayerPrefs.SetString("LastDateMiniGame", DateTime.Now.ToString());
                PlayerPrefs.Save();
                StartCoroutine(LoadMiniGame(openMiniGameName));
            } else
            {
                OpenGetCoins();
            }
        }
    }


    /// <summary>
    /// Food-tray potions charge nothing here and only grant exp (100 here and for satiety, 300 for
    /// insomnia, 500 for the max potion) and start the matching fill.
    /// </summary>
    public void DrinkEnergyPotionFromFoodTray()
    {
        UpdateExp(100);
        StartCoroutine(IncreaseSleepinessFull());
        SoundManager.Instance.Play_DrinkPotion();
    }

    public void DrinkSatietyPotionFromFoodTray()
    {
        UpdateExp(100);
        StartCoroutine(IncreaseSatietyFull());
        SoundManager.Instance.Play_DrinkPotion();
    }

    public void DrinkInsomniaPotionFromFoodTray()
    {
        UpdateExp(300);
        StartCoroutine(IncreaseInsomniaFull());
        SoundManager.Instance.Play_DrinkPotion();
    }

    /// <summary>
    /// Starts four Full coroutines at once. Each one stops and later restarts its own Decrease
    /// coroutine on its own.
    /// </summary>
    public void DrinkMaxPotionFromFoodTray()
    {
        UpdateExp(500);
        StartCoroutine(IncreaseHappinessFull());
        StartCoroutine(IncreaseHungerFull());
        StartCoroutine(IncreaseFitnessFull());
        StartCoroutine(IncreaseSleepinessFull());
        SoundManager.Instance.Play_DrinkPotion();
    }

	/// <summary>
	/// The Decrease coroutine is stopped first so drop and rise never run together. Only coroutines
	/// started by name can be stopped by name, which is why every Start and Stop here uses the
	/// string form. The stop flag also ends the Increase loop at its next check.
	/// </summary>
	public void FillHappiness()
	{
		StopCoroutine ("DecreaseHappiness");
		stopHappinessDrop = true;
		StartCoroutine ("IncreaseHappiness");
	}

	public void StopFillHappiness()
	{
		stopHappinessDrop = false;
		StopCoroutine ("IncreaseHappiness");
		StartCoroutine ("DecreaseHappiness");
	}

	public void FillFitness()
	{
		StopCoroutine ("DecreaseFitness");
		stopFitnessDrop = true;
		StartCoroutine ("IncreaseFitness");
	}

	public void StopFillFitness()
	{
		stopFitnessDrop = false;
		StopCoroutine ("IncreaseFitness");
		StartCoroutine ("DecreaseFitness");
	}

	public void FillSleepiness()
	{
		StopCoroutine ("DecreaseSleepiness");
		stopSleepinessDrop = true;
		StartCoroutine ("IncreaseSleepiness");
	}

	public void StopFillSleepiness()
	{
		stopSleepinessDrop = false;
		StopCoroutine ("IncreaseSleepiness");
		StartCoroutine ("DecreaseSleepiness");
	}

	/// <summary>
	/// Each step waits happinessFillRate seconds, then adds 1 point, 0.01 fill and 1 exp. For
	/// example, from 98 it takes two steps to reach 100 and then ends, and StopFillHappiness
	/// clearing the flag also ends it.
	/// </summary>
	IEnumerator IncreaseHappiness()
	{
		while (stopHappinessDrop && happiness < 100) 
		{
            // The check runs before the wait and increment, so the overlay turns white and Sad is
            // cleared one step after the value reaches limitForHappiness.
            if((happiness >= limitForHappiness) && fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");

                if(Gestures.Instance.animator.GetBool("Sad")) {
                    Gestures.Instance.animator.SetBool("Sad", false);
                }
            }

			yield return new WaitForSeconds (happinessFillRate);
			fillHappiness.fillAmount += 0.01f;
			happiness += 1;
            UpdateExp(1);
            percentHappiness.text = happiness.ToString() + "%";
           
        }
	}

    /// <summary>
    /// Same loop at happinessFillRateInMiniGame, but without granting exp.
    /// </summary>
    IEnumerator IncreaseHappinessInMiniGame()
    {
        while (stopHappinessDrop && happiness < 100)
        {
            if ((happiness >= limitForHappiness) && fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white)
            {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");

                if (Gestures.Instance.animator.GetBool("Sad"))
                {
                    Gestures.Instance.animator.SetBool("Sad", false);
                }
            }

            yield return new WaitForSeconds(happinessFillRateInMiniGame);
            fillHappiness.fillAmount += 0.01f;
            happiness += 1;

            percentHappiness.text = happiness.ToString() + "%";
        }
    }

    /// <summary>
    /// Same loop for hunger at hungerFillRate, with no exp and no end clamp.
    /// </summary>
    IEnumerator IncreaseHunger()
	{
        while (stopHungerDrop && hunger < 100) 
		{
            if((hunger >= limitForHunger) && fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

			yield return new WaitForSeconds (hungerFillRate);
			fillHunger.fillAmount += 0.01f;
			hunger += 1;
            percentHunger.text = hunger.ToString() + "%";
        }
	}

	/// <summary>
	/// A public IEnumerator, so the caller must start it with StartCoroutine. When hunger is
	/// already 100 it ends after one frame, and DecreaseHunger is not restarted.
	/// </summary>
	public IEnumerator IncreaseHungerWithFoodType(int type)
	{
        if(hunger >= 100)
        {
            Debug.Log("ANIMACIJA KAD NECE JEDE VISE");
            yield return null;
            yield break;
        }

        StopCoroutine ("DecreaseHunger");
		stopHungerDrop = true;

		int hungerGain = 0;

		// Food types 1 to 6 add 10, 20, 40, 25, 45 or 90 hunger and give three times that type's
		// price in exp. Any other type adds nothing, and the animation loop is skipped.
		switch (type) 
		{
		case 1:
			hungerGain = 10;
                UpdateExp(FoodManager.Instance.priceType1 * 3);
			break;
		case 2:
			hungerGain = 20;
                UpdateExp(FoodManager.Instance.priceType2 * 3);
			break;
		case 3:
			hungerGain = 40;
                UpdateExp(FoodManager.Instance.priceType3 * 3);
			break;
		case 4:
			hungerGain = 25;
                UpdateExp(FoodManager.Instance.priceType1_specials * 3);
			break;
		case 5:
			hungerGain = 45;
                UpdateExp(FoodManager.Instance.priceType2_specials * 3);
			break;
		case 6:
			hungerGain = 90;
                UpdateExp(FoodManager.Instance.priceType3_specials * 3);
			break;
		}

		// hunger jumps to its clamped value at once, while tempHunger moves the bar one point per
		// frame. For example, 75 with type 3 (+40) sets hunger to 100, and the bar shows 76
		// through 100 over 25 frames before DecreaseHunger restarts.
		int tempHunger = hunger;

		hunger += hungerGain;

		if (hunger > 100)
			hunger = 100;

		while (tempHunger < hunger) 
		{
            if((tempHunger >= limitForHunger) && fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

			tempHunger += 1;
			fillHunger.fillAmount = 0.01f * tempHunger;
			percentHunger.text = tempHunger.ToString () + "%";
			yield return null;
		}

		if (hunger > 100) 
		{
			hunger = 100;
			percentHunger.text = "100%";
			fillHunger.fillAmount = 1f;
		}

		stopHungerDrop = false;
		StartCoroutine ("DecreaseHunger");
	}

	/// <summary>
	/// Each fitness point costs hunger from time to time, unless satiety is active.
	/// </summary>
	IEnumerator IncreaseFitness()
	{
		int stepsSinceHungerDrop = 0;

		while (stopFitnessDrop && fitness < 100) 
		{
			// The counter is checked before it is bumped, so the first hunger drop of 6 comes at
			// the 21st step. Because the counter restarts at 0 and is raised to 1 in the same
			// pass, later drops come every 19 steps.
			if (stepsSinceHungerDrop >= 20) 
			{
				stepsSinceHungerDrop = 0;

                if (!satietyActive)
                {
                    StartCoroutine(DecreaseHungerAffectedByFitness(6));
                }
            }

			stepsSinceHungerDrop += 1;

            if((fitness >= limitForFitness) && fillFitness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            
			yield return new WaitForSeconds (fitnessFillRate);
			fillFitness.fillAmount += 0.01f;
            fitness += 1;
            percentFitness.text = fitness.ToString() + "%";
            UpdateExp(1);
        }

        // This runs only when the loop ends because fitness reached 100, not when StopCoroutine
        // ended it, and it returns the pet to its default gym pose.
        if(fitness >= 100)
        {
            fitness = 100;
            percentFitness.text = "100%";
            fillFitness.fillAmount = 1f;
            Gestures.Instance.DefaultGymPosition();
        }
	}

	/// <summary>
	/// Same loop for sleepiness at sleepinessFillRate. It is started by the light switch unless
	/// insomnia is active.
	/// </summary>
	IEnumerator IncreaseSleepiness()
	{
        while (stopSleepinessDrop && sleepiness < 100) 
		{
            if((sleepiness >= limitForSleepiness) && fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }
            
            yield return new WaitForSeconds (sleepinessFillRate);
			fillSleepiness.fillAmount += 0.01f;
			sleepiness += 1;
            UpdateExp(1);
            percentSleepiness.text = sleepiness.ToString() + "%";
        }

        if(sleepiness > 100)
        {
            sleepiness = 100;
            percentSleepiness.text = "100%";
            fillSleepiness.fillAmount = 1f;
        }
	}

    /// <summary>
    /// happiness becomes 100 at once, and the bar climbs 3 points per frame from the old value. For
    /// example, from 40 the label shows 40, 43 up to 97 over 20 frames, then snaps to 100%. If it
    /// was already 100, only the labels are set.
    /// </summary>
    IEnumerator IncreaseHappinessFull()
	{
		StopCoroutine ("DecreaseHappiness");

		int tempHappiness = happiness;
		happiness = 100;

		while (tempHappiness < happiness) 
		{
            if((tempHappiness >= limitForHappiness) && fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");

                if(Gestures.Instance.animator.GetBool("Sad")) {
                    Gestures.Instance.animator.SetBool("Sad", false);
                }
            }

			fillHappiness.fillAmount = 0.01f * tempHappiness;
			percentHappiness.text = tempHappiness.ToString () + "%";
			tempHappiness += 3;
			yield return null;
		}
        
        percentHappiness.text = "100%";
        fillHappiness.fillAmount = 1f;

        StartCoroutine ("DecreaseHappiness");
	}

    IEnumerator IncreaseHungerFull()
    {
        StopCoroutine("DecreaseHunger");

        int tempHunger = hunger;
        hunger = 100;

        while (tempHunger < hunger)
        {
            if((tempHunger >= limitForHunger) && fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

            fillHunger.fillAmount = 0.01f * tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";
            tempHunger += 3;
            yield return null;
        }

        percentHunger.text = "100%";
        fillHunger.fillAmount = 1f;

        // While satiety is active, hunger stays at 100 instead of starting to drop again.
        if (!satietyActive)
        {
            StartCoroutine("DecreaseHunger");
        }
    }

    IEnumerator IncreaseFitnessFull()
    {
        StopCoroutine("DecreaseFitness");

        int tempFitness = fitness;
        fitness = 100;

        while (tempFitness < fitness)
        {
            if((tempFitness >= limitForFitness) && fillFitness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

            fillFitness.fillAmount = 0.01f * tempFitness;
            percentFitness.text = tempFitness.ToString() + "%";
            tempFitness += 3;
            yield return null;
        }

        percentFitness.text = "100%";
        fillFitness.fillAmount = 1f;

        StartCoroutine("DecreaseFitness");
    }

    IEnumerator IncreaseSleepinessFull()
    {
        StopCoroutine("DecreaseSleepiness");

        int tempSleepiness = sleepiness;
        sleepiness = 100;

        while (tempSleepiness < sleepiness)
        {
            if((tempSleepiness >= limitForSleepiness) && fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color != Color.white) {
                fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("RedOverlayToWhite");
            }

            fillSleepiness.fillAmount = 0.01f * tempSleepiness;
            percentSleepiness.text = tempSleepiness.ToString() + "%";
            tempSleepiness += 3;
            yield return null;
        }

        percentSleepiness.text = "100%";
        fillSleepiness.fillAmount = 1f;

        // While insomnia is active, sleepiness stays at 100 and DecreaseSleepiness is not
        // restarted.
        if (!insomniaActive)
        {
            StartCoroutine("DecreaseSleepiness");
        }
    }
}
