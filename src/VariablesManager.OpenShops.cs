/*
 * Switches the scene between the pet's rooms and the shop and wardrobe screens by toggling UI
 * objects found by path, moving the camera, pet and parrot, and refreshing the money label.
 * lastActiveRoomID holds the current room (1 living room, 2 kitchen, 3 fitness, 4 bedroom, 0
 * cleared). Each Open*Shop method clears it and hides the pet, and the matching Close* method
 * turns the pet back on and calls the room's Enter* method. DetermineCameraPositionAfterShop also
 * zeroes the id before re-entering a room, so the room's entry logic runs again. Native
 * sleeping-pet ads are shown or hidden only when they are allowed and not removed by purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class VariablesManager : MonoBehaviour {

	/// <summary>
	/// Sets up the bedroom view, either lit or dark depending on lightON, and sets lastActiveRoomID
	/// to 4. Entering while already in the bedroom does nothing. Callers that need a refresh, such
	/// as DetermineCameraPositionAfterShop, first set the id to 0 so this guard passes.
	/// </summary>
	public void EnterBedroom() {
		if (lastActiveRoomID != 4) {
			// If the tutorial is not finished, the normal setup is skipped and the bedroom
			// tutorial opens instead.
			if (tutorialFinished >= 1) {
				// Cleans up what the previous room left visible. The kitchen's food arrows are
				// hidden, the fitness check runs only with the light on, and the living room's
				// specific buttons are hidden.
				if (lastActiveRoomID == 2 || lastActiveRoomID == 0) {
					FoodManager.Instance.arrowLeft.SetActive(false);
					FoodManager.Instance.arrowRight.SetActive(false);
				}
				else if (lastActiveRoomID == 3 || lastActiveRoomID == 0) {
					if (lightON == 1) {
						CheckThreadmillAndWeightStatus();
					}
				}
				else if (lastActiveRoomID == 1) {
					transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
				}
				// The specific-button panel is hidden again whatever room came before, so it never
				// carries over into the bedroom.
				if (transform.Find("Interface/SpecificBtnsBg").gameObject.activeSelf) { // KITCHEN
					transform.Find("Interface/SpecificBtnsBg").gameObject.SetActive(false);
				}
				// The message holder may have been shrunk to 0.001 scale by a shop screen.
				// Replaying the default cloud animation restores the pending message.
				if (messageShown) {
					pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
				}
				// With the light on, the pet is awake: the idle animation restarts from frame 0,
				// gestures are re-enabled and the sleeping-pet ad is hidden.
				if (lightON == 1) { // LIGHT IS ON
					Gestures.Instance.animator.Play("Idle", 0, 0f);
					Gestures.Instance.gesturesEnabled = true;
					GlobalVariables.petIsSleeping = false;
					if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
						transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
					}
				}
				else {
					if (!pet.gameObject.activeSelf) {
						pet.gameObject.SetActive(true);
					}
					Gestures.Instance.animator.Play("Sleeping");
					SoundManager.Instance.Play_PetSnoring();
					GlobalVariables.petIsSleeping = true;
					if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought) {
						transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
					}

					// Swaps the light button to its "off" image and turns on the dark overlay
					// under the main camera to match the sleeping state.
					transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOn").GetComponent<Image>().enabled = false;
					transform.Find("Interface/Button4-1_LightOnOff/ButtonLightOff").GetComponent<Image>().enabled = true;
					Camera.main.transform.Find("Dark").GetComponent<Renderer>().enabled = true;
					// Runs ParrotSleepingOnStart after a 0.025 s delay instead of straight away.
					Invoke("ParrotSleepingOnStart", .025f);
				}

				// The pet is placed at full scale here, since other screens may have left it at a
				// different position or scale.
				Camera.main.transform.position = cameraPositionBedroom;
				pet.localScale = Vector3.one;
				pet.position = petPositionBedroom;
				StartCoroutine(GetNeckPosWithDelay(4));
				
				transform.Find("Interface/Button4-1_LightOnOff").gameObject.SetActive(true);

				// The potion button appears only while sleepiness is 99 or less. At 100 or more
				// the background shrinks to "Small" and the button is not activated. With potions
				// owned it shows the count; with none it shows the price instead. For example, 3
				// potions shows "3" with the price hidden, and 0 potions shows
				// priceOfEnergyPotion.
				if (sleepiness <= 99) {
					if (FoodManager.Instance.numberOfEnergyPotions > 0) {
						transform.Find("Interface/Button4-2_DrinkPotion/QuantityBg").gameObject.SetActive(true);
						transform.Find("Interface/Button4-2_DrinkPotion/QuantityBg/QuantityText").GetComponent<Text>().text = FoodManager.Instance.numberOfEnergyPotions.ToString();
						transform.Find("Interface/Button4-2_DrinkPotion/PriceBg").gameObject.SetActive(false);
					}
					else {
						transform.Find("Interface/Button4-2_DrinkPotion/QuantityBg").gameObject.SetActive(false);
						transform.Find("Interface/Button4-2_DrinkPotion/PriceBg/PriceText").GetComponent<Text>().text = FoodManager.Instance.priceOfEnergyPotion.ToString();
						transform.Find("Interface/Button4-2_DrinkPotion/PriceBg").gameObject.SetActive(true);
					}
					
					transform.Find("Interface/Button4-2_DrinkPotion").gameObject.SetActive(true);
					transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Expand");
				} else {
					transform.Find("Interface/Button4-1_LightOnOff/LightAndPotionBg").GetComponent<Animator>().Play("Small");
				}

                // The id is set only at the end of a successful entry, so the early guard still
                // sees the previous room during the cleanup above.
                lastActiveRoomID = 4;
                selector.anchoredPosition = new Vector2(306f, -571f);
				// activeParrot is only touched when a parrot has been bought.
				if (atLeastOneParrotBought) {
					activeParrot.transform.position = parrotPositionBedroom;
				}
			}
			else {
				OpenBedroomTutorial();
			}
		}
	}

	/// <summary>
	/// Toggles the shop category panel on each call, with shopCategoryButtonClicked as the state.
	/// Opening refreshes the unseen-item counts for all six categories, blocks gestures and hides
	/// the sleeping ad. Closing reverses these steps. Gestures come back only if the light is on,
	/// and the ad returns only if the pet is sleeping.
	/// </summary>
	public void OpenShopCategories() {
		if (!shopCategoryButtonClicked) {
            currentLocationForEscapeButton = location.ShopCategories;
            Gestures.Instance.gesturesEnabled = false;
			RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_LR();
			RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_KI();
			RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_FI();
			RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_BE();
			RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
			RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_PA();
			shopCategoryButtonClicked = true;
			transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(true);
			transform.Find("ButtonExitShop").gameObject.SetActive(true);
			// The gesture blocker under the camera stops touches on the scene from reaching the
			// pet while the panel is open.
			transformCamera.Find("GestureBlocker").gameObject.SetActive(true);
			SoundManager.Instance.Play_ButtonClick4();
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && transform.Find("SleepingPetNativeAds").gameObject.activeSelf) {
				transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
			}
		}
		else {
			if (lightON == 1) {
				Gestures.Instance.gesturesEnabled = true;
			}
			shopCategoryButtonClicked = false;
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && GlobalVariables.petIsSleeping) {
				transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
			}
			transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
			transform.Find("ButtonExitShop").gameObject.SetActive(false);
			transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
            currentLocationForEscapeButton = location.Default;
            SoundManager.Instance.Play_ButtonClick4();
		}
	}

	/// <summary>
	/// Shows or hides the sleeping-pet native ad. It shows only while the pet is sleeping, and it
	/// hides only if currently active, so repeated calls are harmless.
	/// </summary>
	private void ToggleSleepingPetNativeAd(bool status) {
		if (status) {
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && GlobalVariables.petIsSleeping) {
				transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
			}
		}
		else {
			if (GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && transform.Find("SleepingPetNativeAds").gameObject.activeSelf) {
				transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns from a shop to the room recorded in lastActiveRoomID. The id is zeroed first so the
	/// Enter* method does not treat it as the current room. For example, id 4 becomes 0,
	/// EnterBedroom runs and sets it back to 4. With id 0 no room is entered, but the money label,
	/// pet visibility and gestures are still restored.
	/// </summary>
	public void DetermineCameraPositionAfterShop() {
		switch (lastActiveRoomID) {
			case 1: 
				lastActiveRoomID = 0;
				EnterLivingRoom();
				break;
			case 2:
				lastActiveRoomID = 0;
				EnterKitchen();
				break; 
			case 3:
				lastActiveRoomID = 0;
				EnterFitness();
				break;
			case 4:
				lastActiveRoomID = 0;
				EnterBedroom();
				break;
		}
		// moneyText is pointed back at the main shop button's label, because the shop screens
		// repoint it at their own coin labels.
		moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
		moneyText.text = money.ToString();

		if (!pet.gameObject.activeSelf) {
			pet.gameObject.SetActive(true);
		}

		// Gestures are enabled here even if the room setup above disabled them.
		Gestures.Instance.gesturesEnabled = true;
	}

	/// <summary>
	/// Opens the food shop on its category view. It silences the parrot, closes the category panel
	/// state, sets FoodManager.ShopLocation to 1 and moves the camera to the neutral position. It
	/// also shrinks the pet's message bubble and deactivates the pet.
	/// </summary>
	public void OpenFoodShop() {
		parrotNoSounds = true;
		CheckThreadmillAndWeightStatus();
        currentLocationForEscapeButton = location.FoodCategories;
        transform.Find("FoodShop/AnimationHolder").gameObject.SetActive(true);
        // Called with true on opening, so the coin and exit controls are laid out for this screen.
        FoodManager.Instance.RepositionCoinsAndExitBecauseOfGrowFood(true);
        
		// "InstantAppear" is played so the category list appears without its transition.
		transform.Find("FoodShop/AnimationHolder/AllCategories").GetComponent<Animator>().Play("InstantAppear");

		shopCategoryButtonClicked = false;
		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);

        FoodManager.Instance.ShopLocation = 1;

		transformCamera.position = cameraNeutralPosition;
		moneyText = transform.Find("FoodShop/AnimationHolder/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();

		SoundManager.Instance.Play_ButtonClick4();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);
		pet.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the make-your-own-food screen directly through FoodManager, with the same camera and
	/// money-label setup as the food shop. The pet is turned off through Invoke, so that happens
	/// later rather than inside this call, after ReturnFoodInstant has run.
	/// </summary>
	public void OpenMakeYourOwnFoodInstant() {
		parrotNoSounds = true;
		CheckThreadmillAndWeightStatus();
		currentLocationForEscapeButton = location.MakeYourOwnFood;
		moneyText = transform.Find("FoodShop/AnimationHolder/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
		transformCamera.position = cameraNeutralPosition;

		FoodManager.Instance.OpenMakeYourOwnFoodInstant();
		Gestures.Instance.ReturnFoodInstant();
		
		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);
		Invoke("TurnOffPet", 0f);

		DefaultBanner.previousIndex = 3;
	}

	/// <summary>
	/// Like OpenMakeYourOwnFoodInstant, but for the grow-food screen. It does nothing unless
	/// FoodManager's cooldownForGrowFoodInstant is exactly 0.
	/// </summary>
	public void OpenGrowFoodInstant() {
		if (FoodManager.Instance.cooldownForGrowFoodInstant == 0) {
			parrotNoSounds = true;
			CheckThreadmillAndWeightStatus();
			currentLocationForEscapeButton = location.GrowFood;
			moneyText = transform.Find("FoodShop/AnimationHolder/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
			moneyText.text = money.ToString();
			transformCamera.position = cameraNeutralPosition;

			FoodManager.Instance.OpenGrowFoodInstant();
			Gestures.Instance.ReturnFoodInstant();

			pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);
			Invoke("TurnOffPet", 0f);

			DefaultBanner.index = 0;
		}
	}

	private void TurnOffPet() {
		pet.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the living room shop. It hides the room UI, console and treasure holder, parks the
	/// parrot and its stand at (100, 100, 100), and points moneyText at this shop's coin label.
	/// doNotEnterTheRoom is set here and cleared in CloseLivingRoomShop.
	/// </summary>
	public void OpenLivingRoomShop() {
		CheckAndTurnOnLight();
		parrotNoSounds = true;
		CheckThreadmillAndWeightStatus();
		currentLocationForEscapeButton = location.LivingRoomShop;
		doNotEnterTheRoom = true;
		livingRoom.Find("Console").gameObject.SetActive(false);
		shopCategoryButtonClicked = false;
		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);
		transform.Find("LivingRoomShop").gameObject.SetActive(true);
		Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);
		pet.gameObject.SetActive(false);

		transformCamera.position = cameraPositionLivingRoom;
		// Plates are disabled only when leaving the kitchen. This check must run before
		// lastActiveRoomID is cleared on the next line.
		if (lastActiveRoomID == 2)  // KITCHEN
            FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
		lastActiveRoomID = 0;
		moneyText = transform.Find("LivingRoomShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
		if (atLeastOneParrotBought) {
			// A chained assignment moves both the parrot and its stand to the same point.
			activeParrot.transform.position = parrotStand.transform.position = new Vector3(100f, 100f, 100f);
		}
		if (livingRoom.Find("WatchVideoTreasureHolder").gameObject.activeSelf) {
			livingRoom.Find("WatchVideoTreasureHolder").gameObject.SetActive(false);
		}
		SoundManager.Instance.Play_ButtonClick4();
	}

	/// <summary>
	/// Opens the kitchen shop. It hides the kitchen's buy-food icon, mixer and plant pot, and
	/// disables the plates every time, since the shop shows the kitchen itself. Only the parrot is
	/// parked, not its stand. The mixer and plant pot are restored in CloseKitchenShop.
	/// </summary>
	public void OpenKitchenShop() {
		CheckAndTurnOnLight();
		parrotNoSounds = true;
		CheckThreadmillAndWeightStatus();
		currentLocationForEscapeButton = location.KitchenShop;
		doNotEnterTheRoom = true;
		if (kitchen.Find("BuyFoodIcon").gameObject.activeSelf) {
			kitchen.Find("BuyFoodIcon").gameObject.SetActive(false);
		}
		kitchen.Find("Mixer").gameObject.SetActive(false);
		kitchen.Find("PlantPot").gameObject.SetActive(false);
		shopCategoryButtonClicked = false;
		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);
		transform.Find("KitchenShop").gameObject.SetActive(true);
		FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
		Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);
		pet.gameObject.SetActive(false);

		transformCamera.position = cameraPositionKitchen;
		lastActiveRoomID = 0;
		moneyText = transform.Find("KitchenShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
		if (atLeastOneParrotBought) {
			activeParrot.transform.position = new Vector3(100f, 100f, 100f);
		}
		SoundManager.Instance.Play_ButtonClick4();
	}

	/// <summary>
	/// Opens the fitness shop. The gym weight icon's animator and sparkle are paused, and the
	/// treadmill is switched to "ThreadmillNoEffects". CloseFitnessShop turns these back on.
	/// </summary>
	public void OpenFitnessShop() {
		CheckAndTurnOnLight();
		parrotNoSounds = true;
		CheckThreadmillAndWeightStatus();
		currentLocationForEscapeButton = location.FitnessShop;
		doNotEnterTheRoom = true;
		shopCategoryButtonClicked = false;
		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		// Resets the equipment indicator to 0 before the shop panel becomes active.
		RoomsAndWardrobe.Instance.SetEquipmentIndicator(0);
		transform.Find("FitnessShop").gameObject.SetActive(true);
		Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);
		pet.gameObject.SetActive(false);

		transformCamera.position = cameraPositionFitness;
		// Plates are disabled only when leaving the kitchen, and this must happen before
		// lastActiveRoomID is cleared.
		if (lastActiveRoomID == 2)
			FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
		lastActiveRoomID = 0;
		moneyText = transform.Find("FitnessShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
		if (atLeastOneParrotBought) {
			activeParrot.transform.position = parrotStand.transform.position = new Vector3(100f, 100f, 100f);
		}

		Gestures.Instance.gymWeightIcon.GetComponent<Animator>().enabled = false;
		Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(false);
		// The treadmill is found from the weight icon's grandparent, so this depends on that
		// hierarchy staying as it is.
		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().Play("ThreadmillNoEffects");
		SoundManager.Instance.Play_ButtonClick4();
	}

	/// <summary>
	/// Opens the bedroom shop with the same steps as the other room shops, using the bedroom camera
	/// position. Only the parrot is parked, not its stand.
	/// </summary>
	public void OpenBedroomShop() {
		CheckAndTurnOnLight();
		parrotNoSounds = true;
		CheckThreadmillAndWeightStatus();
		currentLocationForEscapeButton = location.BedroomShop;
		doNotEnterTheRoom = true;
		shopCategoryButtonClicked = false;
		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);
		transform.Find("BedroomShop").gameObject.SetActive(true);
		Gestures.Instance.ReturnFoodInstant();

		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);
		pet.gameObject.SetActive(false);

		transformCamera.position = cameraPositionBedroom;
		if (lastActiveRoomID == 2)
			FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
		lastActiveRoomID = 0;
		moneyText = transform.Find("BedroomShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
		if (atLeastOneParrotBought) {
			activeParrot.transform.position = new Vector3(100f, 100f, 100f);
		}
		SoundManager.Instance.Play_ButtonClick4();
	}

	/// <summary>
	/// Opens the wardrobe. Unlike the room shops, the pet stays visible: it plays "IdleShop" at the
	/// wardrobe position with its message bubble restored. lastActiveRoomID is left unchanged, so
	/// DetermineCameraPositionAfterShop can still return to the previous room.
	/// </summary>
	public void OpenWardrobe() {  
		CheckAndTurnOnLight();
		wardrobeEntered = true;
		parrotNoSounds = true;

		CheckThreadmillAndWeightStatus();
		currentLocationForEscapeButton = location.Wardrobe;
		
		Gestures.Instance.animator.Play("IdleShop");
		shopCategoryButtonClicked = false;
		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);

		transform.Find("WardrobeShop").gameObject.SetActive(true);
		Gestures.Instance.ReturnFoodInstant();
		
		// The bubble is shrunk before the pet is moved. If messageShown is set, the animation at
		// the end restores it.
		pet.Find("MessageHolder/AnimationHolder").localScale = new Vector3(0.001f, 0.001f, 1f);

		transformCamera.position = cameraPositionWardrobe;
		pet.position = petPositionWardrobe;

		if (lastActiveRoomID == 2)
			FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();

		moneyText = transform.Find("WardrobeShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
		SoundManager.Instance.Play_ButtonClick4();

		// Activation comes after positioning, so the pet appears straight at petPositionWardrobe.
		if (!pet.gameObject.activeSelf) {
			pet.gameObject.SetActive(true);
		}

		StartCoroutine(GetNeckPosWithDelay(5));
		DefaultBanner.previousIndex = 1;

		if (messageShown) {
			pet.Find("MessageHolder/AnimationHolder").GetComponent<Animator>().Play("CloudMessageDefault");
		}
	}

	/// <summary>
	/// Opens the parrot shop. It sets parrotSoundInGame to false, not parrotNoSounds, and marks
	/// wardrobeEntered. It keeps lastActiveRoomID and hides the pet after RoomsAndWardrobe has set
	/// up the parrot list.
	/// </summary>
	public void OpenParrotShop() {
		parrotSoundInGame = false;
		CheckAndTurnOnLight();
		wardrobeEntered = true;
		CheckThreadmillAndWeightStatus();
		currentLocationForEscapeButton = location.ParrotsShop;
		shopCategoryButtonClicked = false;
		transform.Find("ShopCategories/AnimationHolder").gameObject.SetActive(false);
		transform.Find("ButtonExitShop").gameObject.SetActive(false);
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
		transform.Find("Interface").gameObject.SetActive(false);
		transform.Find("ButtonShop").gameObject.SetActive(false);
		transform.Find("ParrotShop").gameObject.SetActive(true);
		Gestures.Instance.ReturnFoodInstant();

		transformCamera.position = cameraPositionParrot;
		if (lastActiveRoomID == 2) {
			FoodManager.Instance.DisableAllPlatesBeforeKitchenShop();
		}
		moneyText = transform.Find("ParrotShop/CoinsHolder/ButtonGetCoins/CoinsText").GetComponent<Text>();
		moneyText.text = money.ToString();
		RoomsAndWardrobe.Instance.OpenParrotsShop();
		SoundManager.Instance.Play_ButtonClick4();

		if (pet.gameObject.activeSelf) {
			pet.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Closes the living room shop. It restores the console, the interface, the pet and the living
	/// room view. moneyText goes back to the main label only after EnterLivingRoom runs, and plates
	/// are re-enabled whichever room came before.
	/// </summary>
	public void CloseLivingRoomShop() {
		parrotNoSounds = false;
		doNotEnterTheRoom = false;

		// The console was hidden in OpenLivingRoomShop, so it is reactivated only if it is still
		// off.
		if (!livingRoom.Find("Console").gameObject.activeSelf) {
			livingRoom.Find("Console").gameObject.SetActive(true);
		}
		RoomsAndWardrobe.Instance.SetCategoryImageOnExit();

		RoomsAndWardrobe.Instance.selected_LivingRoom.GetComponent<Image>().enabled = false;

		transform.Find("Interface").gameObject.SetActive(true);
		transform.Find("ButtonShop").gameObject.SetActive(true);

		transform.Find("LivingRoomShop").gameObject.SetActive(false);
		// The shop's bottom interface is turned off after its parent, so it starts hidden the next
		// time the shop opens.
		transform.Find("LivingRoomShop/BottomInterface").gameObject.SetActive(false);
		// The pet is activated before EnterLivingRoom so that room setup acts on an active pet.
		// lastActiveRoomID is 0 at this point, since the open call cleared it.
		pet.gameObject.SetActive(true);

		EnterLivingRoom();
		moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
		moneyText.text = money.ToString();

		SoundManager.Instance.Play_ButtonClick4();

		FoodManager.Instance.EnableAllPlatesAfterKitchenShop();
		// The interface button states are rechecked after the room is entered, and the escape
		// target goes back to Default.
		CheckInterfaceButtonsStatus();
		currentLocationForEscapeButton = location.Default;

		// When timeRewardStatus is 1, the time-reward button is put back on its idle animation
		// after the interface is reactivated.
		if (GlobalVariables.timeRewardStatus == 1) {
			transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
		}
	}

	/// <summary>
	/// Closes the kitchen shop and re-enters the kitchen. The mixer and plant pot hidden on opening
	/// are restored together, based only on the mixer's state.
	/// </summary>
	public void CloseKitchenShop() {
		parrotNoSounds = false;
		doNotEnterTheRoom = false;
		if (!kitchen.Find("Mixer").gameObject.activeSelf) {
			kitchen.Find("Mixer").gameObject.SetActive(true);
			kitchen.Find("PlantPot").gameObject.SetActive(true);
		}
		RoomsAndWardrobe.Instance.SetCategoryImageOnExit();

		RoomsAndWardrobe.Instance.selected_Kitchen.GetComponent<Image>().enabled = false;

		transform.Find("Interface").gameObject.SetActive(true);
		transform.Find("ButtonShop").gameObject.SetActive(true);

		transform.Find("KitchenShop").gameObject.SetActive(false);
		// The bottom interface is hidden after the shop root, so it starts closed the next time.
		transform.Find("KitchenShop/BottomInterface").gameObject.SetActive(false);
		pet.gameObject.SetActive(true);

		EnterKitchen();
		moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
		moneyText.text = money.ToString();

		SoundManager.Instance.Play_ButtonClick4();

		// Plates disabled in OpenKitchenShop are turned back on after EnterKitchen has run.
		FoodManager.Instance.EnableAllPlatesAfterKitchenShop();
		CheckInterfaceButtonsStatus();
		currentLocationForEscapeButton = location.Default;

		if (GlobalVariables.timeRewardStatus == 1) {
			transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
		}
	}

	/// <summary>
	/// Closes the fitness shop and re-enters the fitness room. It restarts the gym weight icon's
	/// animator and sparkle and puts the treadmill back on "ThreadmillIdle", undoing the pause from
	/// OpenFitnessShop.
	/// </summary>
	public void CloseFitnessShop() {
		parrotNoSounds = false;
		doNotEnterTheRoom = false;
		
		RoomsAndWardrobe.Instance.SetCategoryImageOnExit();

		RoomsAndWardrobe.Instance.selected_Fitness.GetComponent<Image>().enabled = false;

		transform.Find("Interface").gameObject.SetActive(true);
		transform.Find("ButtonShop").gameObject.SetActive(true);

		transform.Find("FitnessShop").gameObject.SetActive(false);
		transform.Find("FitnessShop/BottomInterface").gameObject.SetActive(false);
		// The pet is activated before EnterFitness so the room setup sees it active.
		pet.gameObject.SetActive(true);

		EnterFitness();
		moneyText = transform.Find("ButtonShop/MoneyText").GetComponent<Text>();
		moneyText.text = money.ToString();

		Gestures.Instance.gymWeightIcon.GetComponent<Animator>().enabled = true;
		Gestures.Instance.gymWeightIcon.transform.Find("SparkleParticle").gameObject.SetActive(true);
		Gestures.Instance.gymWeightIcon.transform.parent.parent.Find("Threadmill_back").GetComponent<Animator>().Play("ThreadmillIdle");
		SoundManager.Instance.Play_ButtonClick4();
		// Plates are re-enabled here too, covering the case where the shop was opened from the
		// kitchen.
		FoodManager.Instance.EnableAllPlatesAfterKitchenShop();
		CheckInterfaceButtonsStatus();
		currentLocationForEscapeButton = location.Default;

		if (GlobalVariables.timeRewardStatus == 1) {
			transform.Find("Interface/RightBtnsBg/ButtonTimeReward").GetComponent<Animator>().Play("TimeRewardIdle");
		}
	}

}
