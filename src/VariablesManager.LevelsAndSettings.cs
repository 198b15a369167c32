/*
 * Drives the level-up popup, jumps from an unlocked item into the shop that sells it, schedules
 * the pet's mood checks, toggles and saves settings, and runs the six-page gestures tutorial
 * carousel. UnlockItems fills and shows the popup from the unlock counters and sets the
 * back-button location. The popup is then dismissed by CloseNewLevelPopup or by OpenUnlockedItem,
 * which sets unlockedItemOpened so that the next close knows not to bring back the sleeping-pet
 * native ad. The carousel keeps its page in gesturesTutorialIndex and its visible screen in
 * gestureScreen. Its arrow buttons stay disabled until PlayNextAnimation finishes, so transitions
 * cannot overlap.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class VariablesManager : MonoBehaviour
{
	/// <summary>
	/// Grants coins, fills the popup with the new level and the unlocked items, and shows it with
	/// the gesture blocker on. The item counter is read only after both unlock checks have run, so
	/// those calls must come first.
	/// </summary>
	private void UnlockItems()
	{
		Gestures.Instance.ReturnFoodInstant();
		// Coin reward grows by 5 per level: at level 2 it is 50 + 10 = 60, and at level 10 it is
		// 100.
		int coins = 50 + level * 5;
		UpdateMoney(coins);

		Transform newLevelHolder = transform.Find("NewLevelHolder");
		newLevelHolder.Find("AnimationHolder/LevelNumber/LevelText").GetComponent<Text>().text = level.ToString();
		newLevelHolder.Find("AnimationHolder/CoinsHolder/CoinsText").GetComponent<Text>().text = "+" + coins;
		
		// unlockedItemsSoFar is read right after these two calls, so they must run first for the
		// slot count to match this level.
		RoomsAndWardrobe.Instance.CheckAndUnlockItems();
		FoodManager.Instance.CheckAndUnlockItems();
		
		// Slot mapping: a count of 1 leaves only the Item1 area, 2 adds Item2, and 3 or more shows
		// Item3 as well. Item1 itself is never toggled here. A count of 0 swaps in the NoItems
		// panel.
		if(unlockedItemsSoFar > 0)
		{
			newLevelHolder.Find("AnimationHolder/NoItems").gameObject.SetActive(false);
			newLevelHolder.Find("AnimationHolder/Items").gameObject.SetActive(true);
			if(unlockedItemsSoFar < 2)
			{
				newLevelHolder.Find("AnimationHolder/Items/Item2").gameObject.SetActive(false);
				newLevelHolder.Find("AnimationHolder/Items/Item3").gameObject.SetActive(false);
			}
			else if(unlockedItemsSoFar < 3)
			{
				newLevelHolder.Find("AnimationHolder/Items/Item2").gameObject.SetActive(true);
				newLevelHolder.Find("AnimationHolder/Items/Item3").gameObject.SetActive(false);
			}
			else if(unlockedItemsSoFar > 2)
			{
				newLevelHolder.Find("AnimationHolder/Items/Item2").gameObject.SetActive(true);
				newLevelHolder.Find("AnimationHolder/Items/Item3").gameObject.SetActive(true);
			}
		}
		else
		{
			newLevelHolder.Find("AnimationHolder/Items").gameObject.SetActive(false);
			newLevelHolder.Find("AnimationHolder/NoItems").gameObject.SetActive(true);
		}
		
		newLevelHolder.gameObject.SetActive(true);
		newLevelHolder.GetComponent<Animator>().Play("PopupLevelUpArrival");
		
		transformCamera.Find("GestureBlocker").gameObject.SetActive(true);
		
		// The counter is cleared once the popup is filled so the next level-up starts from zero.
		// The unlockedItemID1..3 and categoryID1..3 values stay set, because OpenUnlockedItem
		// still reads them.
		unlockedItemsSoFar = 0;
		
		SoundManager.Instance.Play_LevelUp();
		
		// The previous location is remembered so the back button can return to where the player
		// was before the popup.
		previousLocationForEscapeButton = currentLocationForEscapeButton;
		currentLocationForEscapeButton = location.LevelUpPopup;

		// Hides the sleeping-pet ad while the popup covers the screen. CloseNewLevelPopup decides
		// whether to show it again.
		if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought && transform.Find("SleepingPetNativeAds").gameObject.activeSelf)
		{ 
			transform.Find("SleepingPetNativeAds").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Plays the departing animation instead of deactivating the popup. The native ad comes back
	/// only when the pet sleeps and the close did not come through OpenUnlockedItem. That flag is
	/// consumed here, so it affects only one close.
	/// </summary>
	public void CloseNewLevelPopup()
	{
		if(GlobalVariables.nativeAdsAllowed && !GlobalVariables.removeAdsBought)
		{
			Debug.Log("PET IZ SLEEPING: " + GlobalVariables.petIsSleeping + ", room ID: " + lastActiveRoomID);
			if(GlobalVariables.petIsSleeping && !unlockedItemOpened)
			{
				transform.Find("SleepingPetNativeAds").gameObject.SetActive(true);
			}
			if(unlockedItemOpened)
			{
				unlockedItemOpened = false;
			}
		}
		
		transform.Find("NewLevelHolder").GetComponent<Animator>().Play("PopupLevelUpDeparting");

		SoundManager.Instance.Play_ButtonClick4();
		
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
		
		// Only on reaching level 2: state 1 makes TreasureAvailability just show or hide the
		// living-room treasure holder, with no popup.
		if(level == 2)
		{
			treasureRewardCheck = 1;
			AdsManager.Instance.IsVideoRewardAvailable("2");
		}
	}

	/// <summary>
	/// The flag is set at once, before the 0.25 s delay, so a close that happens meanwhile already
	/// sees it.
	/// </summary>
	public void OpenUnlockedItem(int button)
	{
		unlockedItemOpened = true;
		StartCoroutine(OpenUnlockedItemWithDelay(button));
	}

	/// <summary>
	/// Order: leave the game room, pick the slot's item, close whichever shop is open, open the
	/// target shop on the item, refresh unseen counts, then hide the popup and release gestures.
	/// </summary>
	private System.Collections.IEnumerator OpenUnlockedItemWithDelay(int button)
	{
		yield return new WaitForSeconds(0.25f);

		if(transform.Find("GameRoom").gameObject.activeSelf)
		{
			CloseMiniGamesRoom();
		}

		// A button outside 1–3 leaves ID 0 and an empty category. No case below matches it, so no
		// shop opens, but the popup is still hidden.
		int itemID = 0;
		string itemCategory = string.Empty;
		switch (button)
		{
			case 1:
				itemID = unlockedItemID1;
				itemCategory = categoryID1;
				break;
			case 2:
				itemID = unlockedItemID2;
				itemCategory = categoryID2;
				break;
			case 3:
				itemID = unlockedItemID3;
				itemCategory = categoryID3;
				break;
		}

		// An else-if chain, so only the first active shop in this order is closed.
		if(transform.Find("LivingRoomShop").gameObject.activeSelf)
		{
			CloseLivingRoomShop();
		}
		else if(transform.Find("KitchenShop").gameObject.activeSelf)
		{
			CloseKitchenShop();
		}
		else if(transform.Find("FitnessShop").gameObject.activeSelf)
		{
			CloseFitnessShop();
		}
		else if(transform.Find("BedroomShop").gameObject.activeSelf)
		{
			CloseBedroomShop();
		}
		else if(transform.Find("WardrobeShop").gameObject.activeSelf)
		{
			CloseWardrobeShop();
		}
		else if(transform.Find("ParrotShop").gameObject.activeSelf)
		{
			CloseParrotShop();
		}

		// Each room category opens its shop, selects a category index (0–19 here, TV is 19), and
		// sets tempIndex one below itemID before stepping +1. For example, item 4 sets tempIndex 3
		// and then steps once.
		switch (itemCategory)
		{
			case "Chairs":
				OpenLivingRoomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(0);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Carpets":
				OpenLivingRoomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(1);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "WallAccessories":
				OpenLivingRoomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(2);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "LivingRoomWallPatterns":
				OpenLivingRoomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(3);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "TV":
				OpenLivingRoomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(19);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "FoodTray":
				OpenKitchenShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(4);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Fridge":
				OpenKitchenShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(5);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "TableCloth":
				OpenKitchenShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(6);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "KitchenWallPatterns":
				OpenKitchenShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(7);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Equipment":
				OpenFitnessShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(8);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Weights":
				OpenFitnessShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(9);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "FitnessWallPatterns":
				OpenFitnessShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(10);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Lamps":
				OpenBedroomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(11);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Shelves":
				OpenBedroomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(12);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "BedSheets":
				OpenBedroomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(13);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "BedroomWallPatterns":
				OpenBedroomShop();
				RoomsAndWardrobe.Instance.OpenItemCategory(14);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Skin":
				OpenWardrobe();
				RoomsAndWardrobe.Instance.OpenItemCategory(15);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Eyes":
				OpenWardrobe();
				RoomsAndWardrobe.Instance.OpenItemCategory(16);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Clothes":
				OpenWardrobe();
				RoomsAndWardrobe.Instance.OpenItemCategory(17);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			case "Head":
				OpenWardrobe();
				RoomsAndWardrobe.Instance.OpenItemCategory(18);
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory(1);
				break;
			// Parrots use their own open and step methods instead of OpenItemCategory and
			// NextInCategory.
			case "Parrot":
				OpenParrotShop();
				RoomsAndWardrobe.Instance.OpenParrotsShop();
				RoomsAndWardrobe.Instance.tempIndex = itemID - 1;
				RoomsAndWardrobe.Instance.NextInCategory_Parrots(1);
				break;
			// Food categories only open the matching food tab. itemID is not used for them.
			case "Fast Food":
				OpenFoodShop();
				FoodManager.Instance.OpenFastFood();
				break;
			case "Bagels":
				OpenFoodShop();
				FoodManager.Instance.OpenBagels();
				break;
			case "Fruits":
				OpenFoodShop();
				FoodManager.Instance.OpenFruits();
				break;
			case "Vegetables":
				OpenFoodShop();
				FoodManager.Instance.OpenVegetables();
				break;
			case "Desserts":
				OpenFoodShop();
				FoodManager.Instance.OpenDesserts();
				break;
			case "Drinks":
				OpenFoodShop();
				FoodManager.Instance.OpenDrinks();
				break;
			case "Specials":
				OpenFoodShop();
				FoodManager.Instance.OpenDrinks();
				break;
		}

		// Recomputes the unseen-item badges of all six shops after the navigation above.
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_LR();
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_KI();
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_FI();
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_BE();
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
		RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_PA();
		
		// Deactivated directly, skipping the PopupLevelUpDeparting animation that
		// CloseNewLevelPopup uses.
		transform.Find("NewLevelHolder").gameObject.SetActive(false);
		
		SoundManager.Instance.Play_ButtonClick4();
		
		transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
	}

	// method schedules a delayed check if pet has any conditions
	public void CheckConditions()
	{
		// A single delayed call after checkConditionDelayTime seconds: 5 by default, 2 during the
		// tutorial's wake-up step. Each call queues another invoke, and the handler cancels all
		// pending ones once it triggers a condition.
		Invoke("CheckForConditionsWithDelay", checkConditionDelayTime);
	}

	// method checks if pet has any conditions
	private void CheckForConditionsWithDelay()
	{
		// Reacts only while layer 0 is in Idle or Sad, and not while the pet follows controls or
		// its neck is being dragged. Otherwise nothing fires and nothing is rescheduled.
		if(Gestures.Instance.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle") ||
		   Gestures.Instance.animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Sad"))
		{
			if(!Gestures.Instance.petFollowControls && !Gestures.Instance.initiateNeckDrag)
			{
				// Priority is hunger, then sleepiness, then fitness; happiness is never checked.
				// Random.Range(0,100) yields 0–99, so when the pet is both hungry and sleepy,
				// Sleepy wins 30 of 100 times and Hungry wins 70.
				if(hunger < limitForHunger)
				{
					if(sleepiness < limitForSleepiness)
					{
						if(Random.Range(0,100) >= 70)
						{
							Gestures.Instance.animator.SetTrigger("Sleepy");
							CancelInvoke("CheckForConditionsWithDelay");// condition found, stop checking
						}
						else
						{
							Gestures.Instance.animator.SetTrigger("Hungry");
							CancelInvoke("CheckForConditionsWithDelay");// condition found, stop checking
						}
					}
					else
					{
						Gestures.Instance.animator.SetTrigger("Hungry");
						CancelInvoke("CheckForConditionsWithDelay");// condition found, stop checking
					}
				}
				else if(sleepiness < limitForSleepiness)
				{
					Gestures.Instance.animator.SetTrigger("Sleepy");
					CancelInvoke("CheckForConditionsWithDelay");// condition found, stop checking
				}
				else if(fitness < limitForFitness)
				{
					// The exercise condition also calls NoTickle, which the other two triggers
					// don't.
					Gestures.Instance.animator.SetTrigger("NeedExercise");
					CancelInvoke("CheckForConditionsWithDelay");// condition found, stop checking
					Gestures.Instance.NoTickle();
				}
			}
		}
	}

	/// <summary>
	/// A type of 1 opens the panel; any other value closes it through the SettingsDeparting
	/// animation. The back-button location is changed only on open.
	/// </summary>
	public void OpenSettings(int type)
	{
		if(type == 1)
		{
			currentLocationForEscapeButton = location.Settings;
			transform.Find("Settings").gameObject.SetActive(true);
			transformCamera.Find("GestureBlocker").gameObject.SetActive(true);
			transform.Find("Interface/Level/Text").gameObject.SetActive(false);
			transform.Find("Settings/AnimationHolder/ButtonExitSettings").gameObject.SetActive(true);
			SoundManager.Instance.Play_ButtonClick4();
			ToggleSleepingPetNativeAd(false);
		}
		else
		{
			transform.Find("Settings").GetComponent<Animator>().Play("SettingsDeparting");
			transformCamera.Find("GestureBlocker").gameObject.SetActive(false);
			transform.Find("Interface/Level/Text").gameObject.SetActive(true);
			transform.Find("Settings/AnimationHolder/ButtonExitSettings").gameObject.SetActive(false);
			SoundManager.Instance.Play_ButtonClick4();
			ToggleSleepingPetNativeAd(true);
		}
	}

	/// <summary>
	/// Passing true disables the console collider and shows the blocker; false reverses both.
	/// </summary>
	public void BlockOrUnblockCanvasButtons(bool condition)
	{
		livingRoom.Find("Console").GetComponent<Collider>().enabled = !condition;
		
		transform.Find("SpecialAnimationsBlocker").gameObject.SetActive(condition);
	}

	/// <summary>
	/// Turning on plays snoring on every call. Turning off acts only if the particle is active, so
	/// repeated off calls don't stop the sound again. It also returns a parrot's first grandchild
	/// animator to ParrotIdleGame.
	/// </summary>
	public void EnableDisableSleepParticle(bool setting)
	{
		if (setting)
		{
			SoundManager.Instance.Play_PetSnoring();
			sleepParticle.SetActive(setting);
		}
		else
		{
			if (sleepParticle.activeSelf)
			{
				SoundManager.Instance.Stop_PetSnoring();
				sleepParticle.SetActive(setting);
				if (activeParrot && activeParrot.transform.childCount > 0)
				{
					activeParrot.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("ParrotIdleGame");
				}
			}
		}
	}
	
	public void Settings_ChangePetName()
	{
		SoundManager.Instance.Play_ButtonClick4();
		
		// Opens with the current name preset and the NamePhonePad layout. WaitForKeyboard polls
		// the result and saves it.
		keyboard = TouchScreenKeyboard.Open(petName, TouchScreenKeyboardType.NamePhonePad, false, true, false, false, "Name your pet");
		
		StartCoroutine(WaitForKeyboard());
	}

	/// <summary>
	/// The click sound is played only when turning sound on, before soundOn becomes 1. The choice
	/// is saved under "SoundOn".
	/// </summary>
	public void Settings_SoundOnOff()
	{
		if(SoundManager.soundOn == 1)
		{
			SoundManager.soundOn = 0;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image>().enabled = false;
		}
		else
		{
			SoundManager.Instance.Play_ButtonClick4();
			SoundManager.soundOn = 1;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image>().enabled = true;
		}
		
		PlayerPrefs.SetInt("SoundOn", SoundManager.soundOn);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The click sound is played after the change whichever way the toggle goes. Saved under
	/// "MusicOn".
	/// </summary>
	public void Settings_MusicInMiniGames()
	{
		if(SoundManager.musicOn == 1)
		{
			SoundManager.musicOn = 0;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image>().enabled = false;
		}
		else
		{
			SoundManager.musicOn = 1;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image>().enabled = true;
		}
		
		SoundManager.Instance.Play_ButtonClick4();

		PlayerPrefs.SetInt("MusicOn", SoundManager.musicOn);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Always restarts at page 1 (Cuddle). If another page was left showing, gestureScreen holds it
	/// and it is hidden first. gestureScreen is only set once the arrows have been used, which is
	/// the only way the index leaves 1.
	/// </summary>
	public void Settings_OpenGesturesTutorial()
	{
		currentLocationForEscapeButton = location.GesturesTutorial;
		SoundManager.Instance.Play_ButtonClick4();
		if (gesturesTutorialIndex != 1)
		{
			gestureScreen.gameObject.SetActive(false);
			transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder").gameObject.SetActive(true);	
		}
		
		gesturesTutorialIndex = 1;
		transform.Find("PopUpTutorialGestures").gameObject.SetActive(true);
		transform.Find("PopUpTutorialGestures").GetComponent<Animator>().Play("PopupArriving");
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder").GetComponent<Animator>().Play("TutorialGestureFromLeft");
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder/AnimationHolder").GetComponent<Animator>().Play("TutorialCuddleHand",0,0);
		
	}
	
	public void Settings_CloseGesturesTutorial()
	{
		SoundManager.Instance.Play_ButtonClick4();
		transform.Find("PopUpTutorialGestures").GetComponent<Animator>().Play("PopupDeparting");
	}

	/// <summary>
	/// Pages run Cuddle 1, Bite 2, Leg 3, Stomach 4, Eye 5, Neck 6 and wrap. From page 6 with
	/// direction 1 the next page is Cuddle, and the index goes 7 → 1. From page 1 with -1 the next
	/// page is Neck, and the index goes 0 → 6.
	/// </summary>
	public void Settings_NextGesturesTutorial(int direction)
	{
		SoundManager.Instance.Play_ButtonClick4();
		
		string dir = direction > 0 ? "TutorialGestureMoveRight" : "TutorialGestureMoveLeft";

		gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder");

		// Both arrows stay locked until PlayNextAnimation unlocks them about 0.5 s later, so a
		// second press can't start a transition mid-swap.
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonLeft").GetComponent<Button>().interactable = false;
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonRight").GetComponent<Button>().interactable = false;

		switch (gesturesTutorialIndex)
		{
			case 1:
				gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder");
				if (direction == 1)
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/BiteHolder"), direction,"TutorialBiteHand"));
				}
				else
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/NeckHolder"), direction,"TutorialNeckHand"));
				}

				// The outgoing screen starts its slide-out at once; the swap itself happens 0.3 s
				// later in the coroutine.
				gestureScreen.GetComponent<Animator>().Play(dir);
				break;
			case 2:
				gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/BiteHolder");
				if (direction == 1)
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/LegHolder"), direction,"TutorialLegHand"));

				}
				else
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder"), direction,"TutorialCuddleHand"));
				}

				gestureScreen.GetComponent<Animator>().Play(dir);
				break;
			case 3:
				gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/LegHolder");
				if (direction == 1)
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/StomachHolder"), direction,"TutorialStomachHand"));
				}
				else
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/BiteHolder"), direction,"TutorialBiteHand"));
				}

				gestureScreen.GetComponent<Animator>().Play(dir);
				break;
			case 4:
				gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/StomachHolder");
				if (direction == 1)
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/EyeHolder"), direction,"TutorialEyeHand"));
				}
				else
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/LegHolder"), direction,"TutorialLegHand"));
				}

				gestureScreen.GetComponent<Animator>().Play(dir);
				break;
			case 5:
				gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/EyeHolder");
				if (direction == 1)
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/NeckHolder"), direction,"TutorialNeckHand"));
				}
				else
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/StomachHolder"), direction,"TutorialStomachHand"));
				}

				gestureScreen.GetComponent<Animator>().Play(dir);
				break;
			case 6:
				gestureScreen = transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/NeckHolder");
				if (direction == 1)
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/CuddleHolder"), direction,"TutorialCuddleHand"));
				}
				else
				{
					StartCoroutine(PlayNextAnimation(gestureScreen,
						transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/EyeHolder"), direction,"TutorialEyeHand"));
				}

				gestureScreen.GetComponent<Animator>().Play(dir);
				break;
			
		}

		// The index advances immediately, even though the visible swap is still pending.
		gesturesTutorialIndex = direction > 0 ? gesturesTutorialIndex +1 : gesturesTutorialIndex - 1;
		if (gesturesTutorialIndex > 6)
		{
			gesturesTutorialIndex = 1;
		}
		else if(gesturesTutorialIndex < 1)
		{
			gesturesTutorialIndex = 6;
		}
	}

	public void Settings_OpenPrivacyPolicy()
	{
		AdsManager.Instance.OpenPrivacyPolicy();
	}

	/// <summary>
	/// Waits for the slide-out, swaps the screens, and slides the new one in from the left for
	/// direction 1 or from the right otherwise. It then starts its hand animation, records it as
	/// gestureScreen, and re-enables the arrows 0.2 s later.
	/// </summary>
	private System.Collections.IEnumerator PlayNextAnimation(Transform currentGestureScreen, Transform otherGestureScreen, int direction, string animName)
	{
		yield return new WaitForSeconds(0.3f);
		currentGestureScreen.gameObject.SetActive(false);
		otherGestureScreen.gameObject.SetActive(true);
		if (direction == 1)
		{
			otherGestureScreen.GetComponent<Animator>().Play("TutorialGestureFromLeft");
		}
		else
		{
			otherGestureScreen.GetComponent<Animator>().Play("TutorialGestureFromRight");
		}
		otherGestureScreen.Find("AnimationHolder").GetComponent<Animator>().Play(animName);

		gestureScreen = otherGestureScreen;

		yield return new WaitForSeconds(0.2f);
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonLeft").GetComponent<Button>().interactable = true;
		transform.Find("PopUpTutorialGestures/AnimationHolder/Body/ButtonsHolder/ButtonRight").GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Flips between 0 and 1, updates the checkmark, and saves it under "AllowNotif".
	/// </summary>
	public void Settings_NotificationsOnOff()
	{
		if(GlobalVariables.allowNotifications == 0)
		{
			GlobalVariables.allowNotifications = 1;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldNotifications/Check").GetComponent<Image>().enabled = true;
		}
		else
		{
			GlobalVariables.allowNotifications = 0;
			transform.Find("Settings/AnimationHolder/PopupBg/FieldNotifications/Check").GetComponent<Image>().enabled = false;
		}

		SoundManager.Instance.Play_ButtonClick4();
		
		PlayerPrefs.SetInt("AllowNotif", GlobalVariables.allowNotifications);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only clears checkmarks for settings that are off. A notifications value of 0 unchecks only
	/// once the key has been saved.
	/// </summary>
	private void ValuesForSettingsOnStartup()
	{
		if(SoundManager.musicOn == 0)
		{
			transform.Find("Settings/AnimationHolder/PopupBg/FieldMusicInGames/Check").GetComponent<Image>().enabled = false;
		}

		if(SoundManager.soundOn == 0)
		{
			transform.Find("Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image>().enabled = false;
		}
		
		if(PlayerPrefs.HasKey("AllowNotif") && GlobalVariables.allowNotifications == 0)
		{
			transform.Find("Settings/AnimationHolder/PopupBg/FieldNotifications/Check").GetComponent<Image>().enabled = false;
		}
	}
	
	/// <summary>
	/// Both the overlay and the main camera animation restart from time 0, so repeated breaks
	/// replay from the start. TurnOffGlass hides only the overlay.
	/// </summary>
	public void GlassBreak()
	{
		transform.Find("GlassBreak").gameObject.SetActive(true);
		transform.Find("GlassBreak/AnimationHolder").GetComponent<Animator>().Play("GlassBreak", 0, 0);
		Camera.main.GetComponent<Animator>().Play("CameraGlassBreak", 0, 0);
	}

	public void TurnOffGlass()
	{
		transform.Find("GlassBreak").gameObject.SetActive(false);
	}
}
