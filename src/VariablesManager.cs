/*
 * Holds the pet scene's shared UI references, tuning values and flags, and runs the scene's
 * start-up, stat decay, back-button handling and room switching. Awake loads saved coins, level,
 * pet name and settings from PlayerPrefs before Start fills the four stat bars and starts one
 * coroutine per stat that lowers it by one point per interval. Every screen and popup records
 * itself in currentLocationForEscapeButton, so Escape (CloseLocation) closes one layer per press
 * and a banner tap (CloseLocationFromBanner) closes layers until Default. The Enter methods move
 * camera, pet and parrot into a room and swap room-specific UI, using lastActiveRoomID to know
 * which room is being left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour
{
	/// <summary>
	/// Returns the cached singleton and, while it is null (for example if read before any Awake has
	/// run), searches the scene once with FindObjectOfType; the result is null when no
	/// VariablesManager exists in the scene.
	/// </summary>
	public static VariablesManager Instance
	{
		get
		{
			if (VariablesManager.instance == null)
			{
				VariablesManager.instance = (FindObjectOfType(typeof(VariablesManager)) as VariablesManager);
			}
			return VariablesManager.instance;
		}
	}

	/// <summary>
	/// Set by Awake and by the Instance getter; the most recently woken VariablesManager replaces
	/// any earlier one.
	/// </summary>
	private static VariablesManager instance;

	private static bool savedMoneyRead;

	/// <summary>
	/// Static, so the start interstitial opens at most once per process even when the scene is
	/// loaded again and Start runs again.
	/// </summary>
	private static bool startInterstitialShown;

	public Transform transformCamera;

	public Transform pet;

	public Transform petShadow;

	public Transform livingRoom;

	public Transform kitchen;

	public GameObject activeParrot;

	public GameObject parrotStand;

	public GameObject sleepParticle;

	public RectTransform selector;

	public RectTransform tutorialHandHolder;

	public Image btn_RecRoom;

	public Image fillHappiness;

	public Image fillHunger;

	public Image fillFitness;

	public Image fillSleepiness;

	public Text percentHappiness;

	public Text percentHunger;

	public Text percentFitness;

	public Text percentSleepiness;

	public Image expFill;

	public Text expText;

	/// <summary>
	/// The drop rates are seconds between one-point drops; for example 36 takes a stat from 100 to
	/// 0 in 3600 seconds.
	/// </summary>
	public float happinessDropRate;

	public float hungerDropRate;

	public float fitnessDropRate;

	public float sleepinessDropRate;

	public float happinessFillRate;

	public float happinessFillRateInMiniGame;

	public float hungerFillRate;

	public float fitnessFillRate;

	public float sleepinessFillRate;

	/// <summary>
	/// The camera positions are world positions that the Enter methods assign directly to
	/// Camera.main.
	/// </summary>
	public Vector3 cameraNeutralPosition;

	public Vector3 cameraPositionLivingRoom;

	public Vector3 cameraPositionKitchen;

	public Vector3 cameraPositionFitness;

	public Vector3 cameraPositionBedroom;

	public Vector3 cameraPositionWardrobe;

	public Vector3 cameraPositionParrot;

	public Vector3 cameraPositionRecordingRoom;

	public Vector3 petPositionLivingRoom;

	public Vector3 petPositionKitchen;

	public Vector3 petPositionFitness;

	public Vector3 petPositionBedroom;

	public Vector3 petPositionWardrobe;

	public Vector3 petPositionRecordingRoom;

	public Vector3 petPositionThreadmill;

	public Vector3 petShadowLocalPosition;

	public Vector3 petShadowLocalPositionThreadmill;

	/// <summary>
	/// The neck positions are picked by GetNeckPosWithDelay from a room ID of 1 to 5 and become the
	/// gesture system's neck position and bottom limit.
	/// </summary>
	public Vector3 neckPositionLivingRoom;

	public Vector3 neckPositionKitchen;

	public Vector3 neckPositionFitness;

	public Vector3 neckPositionBedroom;

	public Vector3 neckPositionWardrobe;

	public Vector3 parrotPositionLivingRoom;

	public Vector3 parrotPositionKitchen;

	public Vector3 parrotPositionFitness;

	public Vector3 parrotPositionBedroom;

	/// <summary>
	/// The stand only has positions for the living room and fitness room; EnterKitchen moves the
	/// parrot but leaves the stand where it is.
	/// </summary>
	public Vector3 parrotStandPositionLivingRoom;

	public Vector3 parrotStandPositionFitness;

	/// <summary>
	/// Names the screen or popup that the next Escape press closes; Default makes Escape quit the
	/// application.
	/// </summary>
	[HideInInspector]
	public location currentLocationForEscapeButton;

	/// <summary>
	/// Written by OpenPopup before it sets a new current location, so it holds one level only:
	/// opening a second popup over the first overwrites the location under the first.
	/// </summary>
	[HideInInspector]
	public location previousLocationForEscapeButton;

	[HideInInspector]
	public Text moneyText;

	[HideInInspector]
	public Transform gestureScreen;

	[HideInInspector]
	public TouchScreenKeyboard keyboard;

	/// <summary>
	/// 0 until the tutorial is finished; any value below 1 sends room buttons to their tutorial and
	/// makes Start skip stat decay.
	/// </summary>
	[HideInInspector]
	public int tutorialFinished;

	[HideInInspector]
	public bool wardrobeEntered;

	[HideInInspector]
	public bool recordingRoomOpened;

	[HideInInspector]
	public bool doNotEnterTheRoom;

	[HideInInspector]
	public bool shopCategoryButtonClicked;

	[HideInInspector]
	public bool messageShown;

	[HideInInspector]
	public bool parrotNoSounds;

	[HideInInspector]
	public bool atLeastOneParrotBought;

	[HideInInspector]
	public bool unlockedItemOpened;

	[HideInInspector]
	public bool enteredMiniGame;

	[HideInInspector]
	public string openMiniGameName;

	[HideInInspector]
	public string miniGameNameForAnalytics;

	/// <summary>
	/// Each decay loop checks its flag before waiting, so setting it during a wait still costs one
	/// more point before the coroutine ends.
	/// </summary>
	[HideInInspector]
	public bool stopHappinessDrop;

	[HideInInspector]
	public bool stopHungerDrop;

	[HideInInspector]
	public bool stopFitnessDrop;

	[HideInInspector]
	public bool stopSleepinessDrop;

	[HideInInspector]
	public bool satietyActive;

	[HideInInspector]
	public bool insomniaActive;

	[HideInInspector]
	public bool resumeOpened;

	[HideInInspector]
	public string currentDateTimeString;

	[HideInInspector]
	public string previousDateTimeString;

	private void Awake()
	{
		// Assigned here so Instance never needs the scene search once this object has woken.
		instance = this;

		// The path is relative to this object; a renamed or missing child makes GetComponent throw
		// a NullReferenceException.
		moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();

		//the saved coins are read once a run; after that the static, which survives scene loads, stands
		if(!savedMoneyRead)
		{
			// The inspector value of money is the default, so a first run without the key keeps
			// it.
			money = PlayerPrefs.GetInt("Kinta", money);
			savedMoneyRead = true;
		}

		if(PlayerPrefs.HasKey("AllForLevel"))
		{
			// Stored as three underscore-separated integers level_currentExp_expNeeded; for
			// example "4_120_300" gives level 4, 120 experience and 300 needed. Fewer than three
			// parts throws IndexOutOfRangeException, and a non-numeric part makes int.Parse throw
			// FormatException.
			string[] allForLevel = PlayerPrefs.GetString("AllForLevel").Split('_');
			level = int.Parse(allForLevel[0]);
			currentExp = int.Parse(allForLevel[1]);
			expNeeded = int.Parse(allForLevel[2]);
		}

		// A missing key gives 0, so the tutorial runs on the first launch.
		tutorialFinished = PlayerPrefs.GetInt("TutFinished", 0);
		// The current field value is the default; the result is copied into GlobalVariables for
		// code that reads the name from there.
		petName = PlayerPrefs.GetString("PetName", petName);
		GlobalVariables.petName = petName;
		// Sound, music and notification switches are stored as ints, each with its current value
		// as the default.
		SoundManager.soundOn = PlayerPrefs.GetInt("SoundOn", SoundManager.soundOn);
		SoundManager.musicOn = PlayerPrefs.GetInt("MusicOn", SoundManager.musicOn);
		GlobalVariables.allowNotifications = PlayerPrefs.GetInt("AllowNotif", GlobalVariables.allowNotifications);
	}

	private void Start()
	{
		moneyText.text = money.ToString();
		expText.text = level.ToString();
		// The float cast keeps this from being integer division; 120 of 300 gives 0.4 instead of
		// 0. With expNeeded at 0 the float division yields Infinity or NaN and does not throw.
		expFill.fillAmount = (float)currentExp / expNeeded;
		transform.Find("Settings/AnimationHolder/PopupBg/FieldName/NameText").GetComponent<Text>().text = petName;

		// The bars are set from the loaded stat values before any decay coroutine starts lowering
		// them.
		SetHappinessValue(happiness);
		SetHungerValue(hunger);
		SetFitnessValue(fitness);
		SetSleepinessValue(sleepiness);

		ValuesForSettingsOnStartup();
		CheckTimeRewardStatus();

		// During the tutorial no stat decays and neither the date handling nor the start
		// interstitial runs.
		if(tutorialFinished < 1)
		{
			PrepareSceneForTutorial();
			return;
		}

		// Only the presence of these keys is read, and the two results decide below whether hunger
		// decay and the sleepiness coroutines start.
		bool satietySaved = PlayerPrefs.HasKey("SatietyActive");
		bool insomniaSaved = PlayerPrefs.HasKey("InsomniaActive");

		CalculateDateAndSetVariables();

		// Started by name because only a name-started coroutine can be stopped with
		// StopCoroutine(string), which DecreaseHungerAffectedByFitness uses for hunger.
		StartCoroutine("DecreaseHappiness");
		StartCoroutine("DecreaseFitness");

		if(!satietySaved)
		{
			StartCoroutine("DecreaseHunger");
		}

		// With the light off (lightON 0) sleepiness fills instead of falling; a saved insomnia key
		// blocks both.
		if(lightON == 0)
		{
			if(!insomniaSaved)
			{
				FillSleepiness();
			}
		}
		else if(!insomniaSaved)
		{
			StartCoroutine("DecreaseSleepiness");
		}

		//the cross-promotion picture of the start, once a launch, when its data has arrived
		if(!startInterstitialShown && CrossPromotion.hasDataInterstitial)
		{
			startInterstitialShown = true;
			CrossPromotion.Instance.InitializeStartInterstitial();
			OpenPopup("PopUpInterstitial", location.Interstitial);
		}
	}

	public void OpenOfferWall()
	{
		// The offer wall is built under this transform before its popup is shown.
		CrossPromotion.Instance.InitializeOfferWall(transform);
		OpenPopup("PopUpCrossPromotionOfferWall", location.OfferWall);
	}

	void OpenPopup(string popupName, location popupLocation)
	{
		// Saving the old location first is what lets the popup cases of CloseLocation restore it
		// when the popup closes.
		previousLocationForEscapeButton = currentLocationForEscapeButton;
		currentLocationForEscapeButton = popupLocation;
		transform.Find("PopUps/" + popupName).gameObject.SetActive(true);
		// The camera's GestureBlocker stays active until ClosePopup turns it off.
		EnableDisableGestureBlocker(true);
		SoundManager.Instance.Play_PopupOpen();
	}

	public void ClosePopup(string popupName)
	{
		// Does not touch the escape location; callers such as CloseLocation restore
		// previousLocationForEscapeButton themselves.
		transform.Find("PopUps/" + popupName).gameObject.SetActive(false);
		EnableDisableGestureBlocker(false);
		SoundManager.Instance.Play_ButtonClick4();
	}

	public void EnableDisableGestureBlocker(bool enable)
	{
		transformCamera.Find("GestureBlocker").gameObject.SetActive(enable);
	}
   
    public void ShowNoVideoAvailable()
    {
        // Fills the shared custom message popup and plays its arrival animation; unlike OpenPopup
        // it sets no escape location and no gesture blocker.
        transform.Find("PopUps/PopUpCustomMessage/AnimationHolder/Body/HeaderHolder1/TextHeader").GetComponent<Text>().text = "Video not available";
        transform.Find("PopUps/PopUpCustomMessage/AnimationHolder/Body/ContentHolder/TextBG/TextHeader").GetComponent<Text>().text = "Video is not available at the moment.\nThank you for understanding.";
        transform.Find("PopUps/PopUpCustomMessage").gameObject.SetActive(true);
        transform.Find("PopUps/PopUpCustomMessage").GetComponent<Animator>().Play("PopupArriving");
        SoundManager.Instance.Play_PopupOpen();
    }
    
    public void CheckBannerExistence()
    {
        // The Banner child is only ever switched on here, when GlobalVariables.showZenvirixBanner
        // is false.
        if(!GlobalVariables.showZenvirixBanner)
        {
            transform.Find("Banner").gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        // GetKeyUp fires once per release, so one press closes one layer; the Android back button
        // reports as Escape in Unity.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            CloseLocation();
        }
    }
    
    public void CloseLocation()
    {
        // Closes the layer named by the current location and then sets the location that should be
        // on top afterwards; a location not listed in the switch does nothing.
        switch(currentLocationForEscapeButton)
        {
            case location.Default:
                // Application.Quit has no effect in the Unity editor.
                Application.Quit();
                return;

            // The shop categories case goes through OpenShopCategories and then points Escape back
            // at Default.
            case location.ShopCategories:
                OpenShopCategories();
                currentLocationForEscapeButton = location.Default;
                return;

            case location.Settings:
                // Settings can be opened over another screen, so Escape goes back to the saved
                // previous location rather than to Default.
                OpenSettings(0);
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                return;

            case location.RecordingRoom:
                CloseRecordingRoom();
                currentLocationForEscapeButton = location.Default;
                return;

            // GameRoom, GameRoomFromGetCoins, GetCoins and the four food cases leave
            // currentLocationForEscapeButton unchanged here.
            case location.GameRoom:
                CloseMiniGamesRoom();
                return;

            case location.GetCoins:
                transform.Find("GetCoins").GetComponent<GetCoins>().CloseGetCoins();
                return;

            case location.FoodCategories:
                FoodManager.Instance.CloseFoodShop();
                return;

            case location.BuyFood:
                FoodManager.Instance.CloseFoodShop();
                return;

            case location.MakeYourOwnFood:
                FoodManager.Instance.CloseFoodShop();
                return;

            case location.GrowFood:
                FoodManager.Instance.CloseFoodShop();
                return;

            case location.LivingRoomShop:
                CloseLivingRoomShop();
                currentLocationForEscapeButton = location.Default;
                return;

            case location.KitchenShop:
                CloseKitchenShop();
                currentLocationForEscapeButton = location.Default;
                return;

            case location.FitnessShop:
                CloseFitnessShop();
                currentLocationForEscapeButton = location.Default;
                return;

            case location.BedroomShop:
                CloseBedroomShop();
                currentLocationForEscapeButton = location.Default;
                return;

            case location.Wardrobe:
                CloseWardrobeShop();
                currentLocationForEscapeButton = location.Default;
                return;

            case location.ParrotsShop:
                CloseParrotShop();
                currentLocationForEscapeButton = location.Default;
                return;

            // The OfferWall, Interstitial and Rate cases hide their popup through ClosePopup,
            // which also lifts the gesture blocker, and then restore the location saved when the
            // popup opened.
            case location.OfferWall:
                ClosePopup("PopUpCrossPromotionOfferWall");
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                return;

            // These three popups have a fixed parent screen: the energy popup returns to GameRoom,
            // the gestures tutorial to Settings and the food tutorial to MakeYourOwnFood.
            case location.InsufficientEnergyPopup:
                CloseNoEnergyPopup();
                currentLocationForEscapeButton = location.GameRoom;
                return;

            case location.LevelUpPopup:
                CloseNewLevelPopup();
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                return;

            case location.GesturesTutorial:
                Settings_CloseGesturesTutorial();
                currentLocationForEscapeButton = location.Settings;
                return;

            case location.MakeFoodTutorial:
                FoodManager.Instance.CloseTutorialMakeYourOwnFood();
                currentLocationForEscapeButton = location.MakeYourOwnFood;
                return;

            case location.LockedItemPopup:
                RoomsAndWardrobe.Instance.CloseLockedItemPopup();

                // The shop under the locked-item popup is found by checking the shop objects in a
                // fixed order; when none is active the location stays LockedItemPopup.
                if(transform.Find("LivingRoomShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.LivingRoomShop;
                }
                else if(transform.Find("KitchenShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.KitchenShop;
                }
                else if(transform.Find("FitnessShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.FitnessShop;
                }
                else if(transform.Find("BedroomShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.BedroomShop;
                }
                else if(transform.Find("WardrobeShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.Wardrobe;
                }
                else if(transform.Find("ParrotShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.ParrotsShop;
                }

                return;

            case location.Interstitial:
                ClosePopup("PopUpInterstitial");
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                return;

            case location.Rate:
                ClosePopup("PopUpRate");
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                return;

            case location.GameRoomFromGetCoins:
                CloseMiniGamesRoom();
                return;
        }
    }

    public void CloseLocationFromBanner()
    {
        // Unlike CloseLocation it has no Default case and never quits; after closing one layer it
        // calls itself until the location reaches Default, so each case must change the location,
        // directly or through the method it calls, or the recursion never ends.
        switch(currentLocationForEscapeButton)
        {
            case location.ShopCategories:
                OpenShopCategories();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.Settings:
                OpenSettings(0);
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                break;

            case location.RecordingRoom:
                CloseRecordingRoom();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.GameRoom:
                CloseMiniGamesRoom();
                break;

            case location.GetCoins:
                transform.Find("GetCoins").GetComponent<GetCoins>().CloseGetCoins();
                break;

            case location.FoodCategories:
                FoodManager.Instance.CloseFoodShop();
                break;

            case location.BuyFood:
                FoodManager.Instance.CloseFoodShop();
                break;

            case location.MakeYourOwnFood:
                // Only the banner path sets ShopLocation before CloseFoodShop; the Escape path
                // closes the food shop without setting it.
                FoodManager.Instance.ShopLocation = 5;
                FoodManager.Instance.CloseFoodShop();
                break;

            case location.GrowFood:
                FoodManager.Instance.ShopLocation = 6;
                FoodManager.Instance.CloseFoodShop();
                // Resetting to -1 keeps the Default block below from acting on previousIndex
                // again, so after GrowFood that block only resets cooldownForGrowFoodInstant.
                DefaultBanner.previousIndex = -1;
                break;

            case location.LivingRoomShop:
                CloseLivingRoomShop();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.KitchenShop:
                CloseKitchenShop();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.FitnessShop:
                CloseFitnessShop();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.BedroomShop:
                CloseBedroomShop();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.Wardrobe:
                CloseWardrobeShop();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.ParrotsShop:
                CloseParrotShop();
                currentLocationForEscapeButton = location.Default;
                break;

            case location.OfferWall:
                ClosePopup("PopUpCrossPromotionOfferWall");
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                break;

            case location.InsufficientEnergyPopup:
                CloseNoEnergyPopup();
                // Besides CloseNoEnergyPopup, the banner path also switches off the
                // InsufficientEnergy object directly, which the Escape path does not.
                transform.Find("GameRoom/InsufficientEnergy").gameObject.SetActive(false);
                currentLocationForEscapeButton = location.GameRoom;
                break;

            case location.LevelUpPopup:
                CloseNewLevelPopup();
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                break;

            case location.GesturesTutorial:
                Settings_CloseGesturesTutorial();
                currentLocationForEscapeButton = location.Settings;
                break;

            case location.MakeFoodTutorial:
                FoodManager.Instance.CloseTutorialMakeYourOwnFood();
                currentLocationForEscapeButton = location.MakeYourOwnFood;
                break;

            case location.LockedItemPopup:
                RoomsAndWardrobe.Instance.CloseLockedItemPopup();
                // The banner path also calls TurnOffLockedItemPopup after CloseLocking, which the
                // Escape path does not.
                RoomsAndWardrobe.Instance.TurnOffLockedItemPopup();

                if(transform.Find("LivingRoomShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.LivingRoomShop;
                }
                else if(transform.Find("KitchenShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.KitchenShop;
                }
                else if(transform.Find("FitnessShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.FitnessShop;
                }
                else if(transform.Find("BedroomShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.BedroomShop;
                }
                else if(transform.Find("WardrobeShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.Wardrobe;
                }
                else if(transform.Find("ParrotShop").gameObject.activeSelf)
                {
                    currentLocationForEscapeButton = location.ParrotsShop;
                }
                break;

            case location.Interstitial:
                ClosePopup("PopUpInterstitial");
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                break;
            
            case location.Rate:
                ClosePopup("PopUpRate");
                currentLocationForEscapeButton = previousLocationForEscapeButton;
                break;
            case location.GameRoomFromGetCoins:
                CloseMiniGamesRoom();
                break;
        }

        // Only the innermost call reaches the else block, because outer calls take the recursive
        // branch; for example Settings opened over Wardrobe closes settings, returns to Wardrobe,
        // closes the wardrobe shop, and then runs the Default block once.
        if(currentLocationForEscapeButton != location.Default)
        {
            CloseLocationFromBanner();
        }
        else
        {
            if(transform.Find("GameRoom").gameObject.activeSelf)
            {
                transform.Find("GameRoom").gameObject.SetActive(false);
            }

            // previousIndex 0 closes the food shop, resets the index to -1 and zeroes the
            // grow-food cooldown; 1, 2 and 3 close the wardrobe shop, recording room and food shop
            // without resetting the index, and any other value only zeroes the cooldown.
            if(DefaultBanner.previousIndex == 0)
            {
                FoodManager.Instance.CloseFoodShop();
                DefaultBanner.previousIndex = -1;
                FoodManager.Instance.cooldownForGrowFoodInstant = 0;
                return;
            }

            if(DefaultBanner.previousIndex == 1)
            {
                CloseWardrobeShop();
                return;
            }

            if(DefaultBanner.previousIndex == 2)
            {
                CloseRecordingRoom();
                return;
            }

            if(DefaultBanner.previousIndex == 3)
            {
                FoodManager.Instance.CloseFoodShop();
                return;
            }

            FoodManager.Instance.cooldownForGrowFoodInstant = 0;
        }
    }

    void ParrotSleepingOnStart()
    {
        // The childCount check guards the first GetChild; the second GetChild(0) expects that
        // child to have a child of its own with an Animator.
        if(activeParrot.activeSelf && activeParrot.transform.childCount > 0)
        {
            activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotSleeping", 0, 0);
        }
    }

    IEnumerator DecreaseHappiness()
    {
        // Each pass may start the warning, then waits happinessDropRate seconds and removes one
        // point; the fill falls 0.01 per point, so the bar tracks happiness/100 (57 gives 0.57)
        // only if it started in step.
        while(!stopHappinessDrop && happiness > 0)
        {
            if(happiness < limitForHappiness)
            {
                // The overlay animation starts only while the overlay is still white, so it is not
                // restarted on every tick once it has changed colour.
                if(fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                {
                    fillHappiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
                }

                // Only happiness drives the pet's Sad animator flag; the other stats only tint
                // their overlay.
                if(!Gestures.Instance.animator.GetBool("Sad"))
                {
                    Gestures.Instance.animator.SetBool("Sad", true);
                }
            }

            yield return new WaitForSeconds(happinessDropRate);
            fillHappiness.fillAmount -= 0.01f;
            happiness--;
            percentHappiness.text = happiness.ToString() + "%";
        }

        // The loop ends at 0 without going lower itself, so this only clamps a value that was
        // already below 0.
        if(happiness < 0)
        {
            happiness = 0;
            percentHappiness.text = happiness.ToString() + "%";
        }
    }

    IEnumerator DecreaseHunger()
    {
        // Same one-point-per-interval loop as happiness, with no Sad flag.
        while(!stopHungerDrop && hunger > 0)
        {
            if(hunger < limitForHunger)
            {
                if(fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                {
                    fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
                }
            }

            yield return new WaitForSeconds(hungerDropRate);
            fillHunger.fillAmount -= 0.01f;
            hunger--;
            percentHunger.text = hunger.ToString() + "%";
        }

        if(hunger < 0)
        {
            hunger = 0;
            percentHunger.text = hunger.ToString() + "%";
        }
    }

    IEnumerator DecreaseHungerAffectedByFitness(int amount)
    {
        // Stops the timed decay by name so two coroutines never lower hunger at once; it is
        // started again at the end.
        StopCoroutine("DecreaseHunger");

        int tempHunger = hunger;
        // The stored value drops at once while the bar counts down one point per frame; for
        // example hunger 60 and amount 5 sets hunger to 55 and shows 59, 58 and so on down to 55.
        hunger -= amount;

        while(tempHunger > hunger)
        {
            if(tempHunger < limitForHunger)
            {
                if(fillHunger.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                {
                    fillHunger.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
                }
            }

            // Set from the counter rather than decremented, so the bar ends exactly at hunger/100;
            // Image.fillAmount is clamped to 0..1, so a negative hunger shows an empty bar.
            fillHunger.fillAmount = 0.01f * --tempHunger;
            percentHunger.text = tempHunger.ToString() + "%";

            // Yielding any plain value, here a float, waits one frame.
            yield return Time.deltaTime;
        }

        // When hunger ended at 0 or below, DecreaseHunger skips its loop and clamps the value and
        // text to 0; an amount of 0 or less skips the loop above and only restarts decay.
        StartCoroutine("DecreaseHunger");
    }

    IEnumerator DecreaseFitness()
    {
        // Same one-point-per-interval loop as happiness, for fitness.
        while(!stopFitnessDrop && fitness > 0)
        {
            if(fitness < limitForFitness)
            {
                if(fillFitness.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                {
                    fillFitness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
                }
            }

            yield return new WaitForSeconds(fitnessDropRate);
            fillFitness.fillAmount -= 0.01f;
            fitness--;
            percentFitness.text = fitness.ToString() + "%";
        }

        if(fitness < 0)
        {
            fitness = 0;
            percentFitness.text = fitness.ToString() + "%";
        }
    }

    IEnumerator DecreaseSleepiness()
    {
        // Same one-point-per-interval loop as happiness, for sleepiness.
        while(!stopSleepinessDrop && sleepiness > 0)
        {
            if(sleepiness < limitForSleepiness)
            {
                if(fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Image>().color == Color.white)
                {
                    fillSleepiness.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
                }
            }

            yield return new WaitForSeconds(sleepinessDropRate);
            fillSleepiness.fillAmount -= 0.01f;
            sleepiness--;
            percentSleepiness.text = sleepiness.ToString() + "%";
        }

        if(sleepiness < 0)
        {
            sleepiness = 0;
            percentSleepiness.text = sleepiness.ToString() + "%";
        }
    }

    /// <summary>
    /// value and stopParameter are copies, so the loop changes no stat field and does not see a
    /// stop flag set after it starts; it compares any stat with limitForHappiness and plays the
    /// overlay animation on every tick below it.
    /// </summary>
    IEnumerator DecreaseParameter(Image parameter, Text valueText, int value, float droprate, bool stopParameter)
    {
        while(!stopParameter && value > 0)
        {
            if(value < limitForHappiness)
            {
                parameter.transform.parent.Find("RedOverlay").GetComponent<Animator>().Play("WhiteOverlayToRed");
            }

            yield return new WaitForSeconds(droprate);
            parameter.fillAmount -= 0.01f;
            value--;
            valueText.text = value.ToString() + "%";
        }

        if(value < 0)
        {
            value = 0;
            valueText.text = value.ToString() + "%";
        }
    }

    void CheckAndTurnOnLight()
    {
        // Acts only with the light off; unlike the Enter methods it leaves lightON and the
        // sleepiness fill unchanged.
        if(lightON == 0)
        {
            Gestures.Instance.animator.Play("Idle");
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
            transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
            Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
            EnableDisableSleepParticle(false);
        }
    }

    public IEnumerator GetNeckPosWithDelay(int roomID)
    {
        // Waiting to the end of the frame lets the room switch made this frame finish, so the
        // default case reads the neck where the moved and animated pet now has it.
        yield return new WaitForEndOfFrame();

        switch(roomID)
        {
            case 1:
                Gestures.Instance.tempNeckPosition = neckPositionLivingRoom;
                break;

            case 2:
                Gestures.Instance.tempNeckPosition = neckPositionKitchen;
                break;

            case 3:
                Gestures.Instance.tempNeckPosition = neckPositionFitness;
                break;

            case 4:
                Gestures.Instance.tempNeckPosition = neckPositionBedroom;
                break;

            case 5:
                Gestures.Instance.tempNeckPosition = neckPositionWardrobe;
                break;

            default:
                Gestures.Instance.tempNeckPosition = Gestures.Instance.neck.transform.position;
                break;
        }

        // The neck's height in the chosen position becomes the lowest point gestures allow.
        Gestures.Instance.bottomNeckLimit = Gestures.Instance.tempNeckPosition.y;
    }

    #region Navigation Buttons

    public void EnterLivingRoom()
    {
        // Entering the room already shown does nothing.
        if(lastActiveRoomID == 1)
            return;

        if(tutorialFinished < 1)
        {
            OpenLivingRoomTutorial();
            return;
        }

        // Leaving the bedroom (4) or entering for the first time (0) hides the bedroom buttons; 0
        // always takes this first branch, so the later branches run only for 2 and 3.
        if(lastActiveRoomID == 4 || lastActiveRoomID == 0)
        {
            transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
            transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

            if(lightON == 0)
            {
                Gestures.Instance.animator.Play("Idle");
                // Entering another room with the light off wakes the pet: light on, sleeping flag
                // cleared, dark overlay hidden, sleepiness fill stopped, parrot back to idle.
                lightON = 1;
                GlobalVariables.petIsSleeping = false;

                if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                {
                    transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                }

                transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
                transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
                Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
                StopFillSleepiness();
                EnableDisableSleepParticle(false);
                if(activeParrot.activeSelf)
                {
                    activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
                }
            }

            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
        }
        else if(lastActiveRoomID == 2 || lastActiveRoomID == 0)
        {
            FoodManager.Instance.arrowLeft.SetActive(false);
            FoodManager.Instance.arrowRight.SetActive(false);
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
        }
        else if(lastActiveRoomID == 3 || lastActiveRoomID == 0)
        {
            CheckThreadmillAndWeightStatus();
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
        }

        // The living room always ends with SpecificBtnsBg shown, whichever room was left; the
        // kitchen and fitness room always hide it.
        if(!transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf)
        {
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(true);
        }

        // A cloud message already shown is reset to its default animation when the room changes.
        if(messageShown)
        {
            pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
        }

        // Restarts Idle at normalized time 0 on layer 0, so the pet does not resume a half-played
        // clip.
        Gestures.Instance.animator.Play("Idle", 0, 0);
        Gestures.Instance.gesturesEnabled = true;

        Camera.main.transform.position = cameraPositionLivingRoom;
        pet.localScale = Vector3.one;
        pet.position = petPositionLivingRoom;

        // Started after the pet has been moved, so the delayed neck lookup works from the new
        // position.
        StartCoroutine(GetNeckPosWithDelay(1));

        lastActiveRoomID = 1;
        // The selector's x gives the tab: -143 living room, 7 kitchen, 156 fitness, about 150
        // units apart.
        selector.anchoredPosition = new Vector2(-143, -571);

        if(atLeastOneParrotBought)
        {
            activeParrot.transform.position = parrotPositionLivingRoom;

            if(activeParrot.activeSelf)
            {
                parrotStand.transform.position = parrotStandPositionLivingRoom;
            }
            else
            {
                // With no active parrot the stand is moved to (100, 100, 100) instead of being
                // deactivated.
                parrotStand.transform.position = new Vector3(100, 100, 100);
            }
        }

        // Only the living room sets treasureRewardCheck and asks AdsManager whether a rewarded
        // video is available.
        treasureRewardCheck = 1;
        AdsManager.Instance.IsVideoRewardAvailable("2");
    }

    public void EnterKitchen()
    {
        if(lastActiveRoomID == 2)
            return;

        if(tutorialFinished < 1)
        {
            OpenKitchenTutorial();
            return;
        }

        if(lastActiveRoomID == 4 || lastActiveRoomID == 0)
        {
            transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
            transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

            if(lightON == 0)
            {
                Gestures.Instance.animator.Play("Idle");
                lightON = 1;
                GlobalVariables.petIsSleeping = false;

                if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                {
                    transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                }

                transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
                transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
                Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
                StopFillSleepiness();
                EnableDisableSleepParticle(false);
                if(activeParrot.activeSelf)
                {
                    activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
                }
            }
        }
        else if(lastActiveRoomID == 3 || lastActiveRoomID == 0)
        {
            // Leaving the fitness room (3) runs CheckThreadmillAndWeightStatus; this branch is
            // reached only for 3, since 0 is taken by the first branch.
            CheckThreadmillAndWeightStatus();
        }
        else if(lastActiveRoomID == 1)
        {
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
        }

        if(transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf)
        {
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
        }

        // The plates are refreshed on every kitchen entry, after the previous room's UI has been
        // cleaned up.
        FoodManager.Instance.SetFoodOnPlates();

        if(messageShown)
        {
            pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
        }

        Gestures.Instance.animator.Play("Idle", 0, 0);
        Gestures.Instance.gesturesEnabled = true;

        Camera.main.transform.position = cameraPositionKitchen;
        pet.localScale = Vector3.one;
        pet.position = petPositionKitchen;

        StartCoroutine(GetNeckPosWithDelay(2));

        lastActiveRoomID = 2;
        selector.anchoredPosition = new Vector2(7, -571);

        if(atLeastOneParrotBought)
        {
            // Only the parrot moves here; the stand keeps the position from the last room that
            // placed it.
            activeParrot.transform.position = parrotPositionKitchen;
        }
    }

    public void EnterFitness()
    {
        if(lastActiveRoomID == 3)
            return;

        if(tutorialFinished < 1)
        {
            OpenFitnessTutorial();
            return;
        }

        if(lastActiveRoomID == 4 || lastActiveRoomID == 0)
        {
            transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(false);
            transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(false);

            if(lightON == 0)
            {
                Gestures.Instance.animator.Play("Idle");
                lightON = 1;
                GlobalVariables.petIsSleeping = false;

                if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
                {
                    transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
                }

                transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = true;
                transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = false;
                Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = false;
                StopFillSleepiness();
                EnableDisableSleepParticle(false);
                if(activeParrot.activeSelf)
                {
                    activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
                }
            }
        }
        else if(lastActiveRoomID == 2 || lastActiveRoomID == 0)
        {
            // Leaving the kitchen hides FoodManager's left and right arrows.
            FoodManager.Instance.arrowLeft.SetActive(false);
            FoodManager.Instance.arrowRight.SetActive(false);
        }
        else if(lastActiveRoomID == 1)
        {
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
        }

        if(transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf)
        {
            transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
        }

        if(messageShown)
        {
            pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
        }

        Gestures.Instance.animator.Play("Idle", 0, 0);
        Gestures.Instance.gesturesEnabled = true;

        Camera.main.transform.position = cameraPositionFitness;
        pet.localScale = Vector3.one;
        pet.position = petPositionFitness;

        StartCoroutine(GetNeckPosWithDelay(3));

        lastActiveRoomID = 3;
        selector.anchoredPosition = new Vector2(156, -571);

        if(atLeastOneParrotBought)
        {
            activeParrot.transform.position = parrotPositionFitness;

            if(activeParrot.activeSelf)
            {
                parrotStand.transform.position = parrotStandPositionFitness;
            }
            else
            {
                // As in the living room, a missing active parrot parks the stand at (100, 100,
                // 100).
                parrotStand.transform.position = new Vector3(100, 100, 100);
            }
        }
    }
    #endregion
}
