/*
 * Drives the pet game through Game's command strings and checks what its scene shows afterwards.
 * Each test builds a house first, either a default one or one from saved key=value preferences
 * made by Needs, or calls Game.Start. It then sends commands such as call, down, drag, up, wait,
 * send, key, pause, resume, type, prefs and quit through Game.Do. Results are read back by scene
 * path (percent texts, animator states, active flags, fill amounts) and from the singletons
 * VariablesManager, Gestures and SoundManager. A quit followed by Game.Start(keepPrefs: true) is
 * how tests check that settings, coins and level survive a restart.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PetTests
{
	/// <summary>Saved needs as a pause a moment ago left them (hours earlier when ago is given).</summary>
	static string[] Needs(int happiness, int hunger, int fitness, int sleepiness, double ago = 0, int light = 1)
	{
		// LastActiveRoomID follows the light: 1 while it is on and 4 when it is off, the number
		// carried by the 4_Bedroom objects used in the lamp test. LastDate uses DateTime's default
		// ToString, the same form the pause test writes with PlayerPrefs.SetString.
		return new[] { "LastDate=" + DateTime.Now.AddHours(-ago), "Happiness=" + happiness, "Hunger=" + hunger, "Fitness=" + fitness,
			"Sleepiness=" + sleepiness, "LightON=" + light, "LastActiveRoomID=" + (light == 1 ? 1 : 4) };
	}

	static string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

	static string State(string path) { return Game.Find(path).GetComponent<Animator>().currentState; }

	static bool Shown(string path) { return Game.Find(path).activeInHierarchy; }

	/// <summary>
	/// Index 0 is an empty filler so that button numbers 1 to 4 pick Happiness, Hunger, Fitness and
	/// Sleepiness directly; for example Need(2) reads Canvas/Interface/Button2_Hunger/Percent.
	/// </summary>
	static string Need(int button) { return Text("Canvas/Interface/Button" + button + "_" + new[] { "", "Happiness", "Hunger", "Fitness", "Sleepiness" }[button] + "/Percent"); }

	[Fact]
	public void RoomsMoveTheCameraThePetAndTheSelector()
	{
		// Game.House returns the VariablesManager, whose per-room camera and pet positions are the
		// expected values below.
		VariablesManager vm = Game.House();
		Game.Do("call VariablesManager EnterKitchen");
		Assert.Equal(vm.cameraPositionKitchen, Camera.main.transform.position);
		Assert.Equal(vm.petPositionKitchen, vm.pet.position);
		// The selector's x follows the room: 7 for the kitchen here and -143 for the living room
		// below, both at y -571.
		Assert.Equal(new Vector2(7, -571), vm.selector.anchoredPosition);
		Game.Do("call VariablesManager EnterBedroom");
		Assert.Equal(vm.cameraPositionBedroom, Camera.main.transform.position);
		// The light switch shows only in the bedroom and hides again once another room is entered.
		Assert.True(Shown("Canvas/Interface/Button4-1_LightOnOff"));
		Game.Do("call VariablesManager EnterFitness");
		Assert.Equal(vm.petPositionFitness, vm.pet.position);
		Assert.False(Shown("Canvas/Interface/Button4-1_LightOnOff"));
		Game.Do("call VariablesManager EnterLivingRoom");
		Assert.Equal(vm.cameraPositionLivingRoom, Camera.main.transform.position);
		Assert.Equal(new Vector2(-143, -571), vm.selector.anchoredPosition);
	}

	[Fact]
	public void NeedsDropOnePercentEachDropRate()
	{
		Game.House();
		// After wait 151 hunger has lost exactly one point while happiness has lost none, so
		// hunger drops on a shorter interval than happiness. The bar fill mirrors the percent,
		// with 99% giving 0.99.
		Game.Do("wait 151");
		Assert.Equal("100%", Need(1));
		Assert.Equal("99%", Need(2));
		Assert.Equal(0.99f, Game.Find("Canvas/Interface/Button2_Hunger/Bar/Fill").GetComponent<Image>().fillAmount, 3);
	}

	[Fact]
	public void HappinessBelow30TurnsRedAndMakesThePetSad()
	{
		// Starting at exactly 30 keeps the bar white, and wait 181 takes happiness to 29. The
		// overlay and Sad flag are checked only after one more wait, so the test does not depend
		// on them changing in the same step as the number.
		Game.House(Needs(30, 100, 100, 100));
		Game.Do("wait 181");
		Assert.Equal("29%", Need(1));
		Game.Do("wait 1");
		Assert.Equal("WhiteOverlayToRed", State("Canvas/Interface/Button1_Happiness/Bar/RedOverlay"));
		Assert.True(Gestures.Instance.animator.GetBool("Sad"));
	}

	[Fact]
	public void StrokingASadPetAbove30TurnsItsBarWhiteAndMakesItHappyAgain()
	{
		// A saved value of 10 is already below 30, so the overlay is red as soon as the house
		// loads.
		Game.House(Needs(10, 100, 100, 100));
		Image overlay = Game.Find("Canvas/Interface/Button1_Happiness/Bar/RedOverlay").GetComponent<Image>();
		Assert.Equal(Color.red, overlay.color);
		// Holding on the pet for 3 raises happiness at the rate seen in
		// StrokingThePetFillsHappiness (50 to 60 over 1.03), which carries 10 past 30 before
		// release.
		Game.Do("down 0 0 Pet");
		Game.Do("wait 3");
		Game.Do("up 0 0 Pet");
		Assert.Equal(Color.white, overlay.color);
		Assert.False(Gestures.Instance.animator.GetBool("Sad"));
	}

	[Fact]
	public void ClosedPopupsLeaveByTheirDepartingClip()
	{
		Game.House();
		// Opening and at once closing leaves Settings active while its departing clip plays; it is
		// inactive only after wait 0.6. The gestures tutorial below follows the same pattern.
		Game.Do("call VariablesManager OpenSettings 1");
		Game.Do("call VariablesManager OpenSettings 0");
		Assert.True(Shown("Canvas/Settings"));
		Game.Do("wait 0.6");
		Assert.False(Shown("Canvas/Settings"));
		Game.Do("call VariablesManager Settings_OpenGesturesTutorial");
		Game.Do("call VariablesManager Settings_CloseGesturesTutorial");
		Game.Do("wait 0.6");
		Assert.False(Shown("Canvas/PopUpTutorialGestures"));
	}

	[Fact]
	public void ANeedBelow30TurnsRedAndAbove30White()
	{
		Game.House(Needs(100, 20, 100, 100));
		Assert.Equal("WhiteOverlayToRed", State("Canvas/Interface/Button2_Hunger/Bar/RedOverlay"));
		// Resume reads the needs back from PlayerPrefs, so writing Hunger between pause and resume
		// replaces the saved 20 with 80. The overlay then moves to its white-only state.
		Game.Do("pause");
		PlayerPrefs.SetInt("Hunger", 80);
		Game.Do("resume");
		Assert.Equal("80%", Need(2));
		Assert.Equal("RedOverlayOnlyWhite", State("Canvas/Interface/Button2_Hunger/Bar/RedOverlay"));
	}

	[Fact]
	public void AHungryPetAsksForFood()
	{
		Game.House(Needs(100, 20, 100, 100));
		// With hunger at 20 the Hungry trigger is set within wait 6.
		Game.Do("wait 6");
		Assert.True(Gestures.Instance.animator.GetTrigger("Hungry"));
		// send delivers the OnStateEnter callback for Hungry directly. The cloud shows Food rather
		// than Fitness, and gestures stay off while the message is up.
		Game.Do("send Pet OnStateEnter Hungry");
		Assert.Equal("CloudMessageArrival", State("Pet/MessageHolder/AnimationHolder"));
		Assert.True(Shown("Pet/MessageHolder/AnimationHolder/Food"));
		Assert.False(Shown("Pet/MessageHolder/AnimationHolder/Fitness"));
		Assert.False(Gestures.Instance.gesturesEnabled);
	}

	[Fact]
	public void LightOffPutsThePetToSleepAndRefillsSleepiness()
	{
		Game.House(Needs(100, 100, 100, 50));
		Game.Do("call VariablesManager EnterBedroom");
		// Pressing the lamp starts GoToSleep and enables the camera's Dark renderer; the sleep
		// particle appears only once the Sleeping state is entered.
		Game.Do("down 0 0 4_Bedroom/Lamp");
		Assert.Equal("GoToSleep", State("Pet"));
		Assert.True(Game.Find("Main Camera/Dark").GetComponent<Renderer>().enabled);
		Game.Do("send Pet OnStateEnter Sleeping");
		Assert.True(Shown("Pet/SleepParticle"));
		// Over wait 10.1 asleep, sleepiness rises from 50 to 55.
		Game.Do("wait 10.1");
		Assert.Equal("55%", Need(4));
		// RegulateLight switches the light back on, waking the pet and hiding the darkness. The
		// second wait 10 shows sleepiness neither refilling nor dropping over that span once the
		// pet is awake.
		Game.Do("call VariablesManager RegulateLight");
		Assert.Equal("WakingUp", State("Pet"));
		Assert.False(Shown("Pet/SleepParticle"));
		Assert.False(Game.Find("Main Camera/Dark").GetComponent<Renderer>().enabled);
		Game.Do("wait 10");
		Assert.Equal("55%", Need(4));
	}

	[Fact]
	public void ExerciseFillsFitnessCostsHungerAndStopsAt100()
	{
		// Fitness starts at 60 and reads 81 after 4.7 on the weights. Hunger falls from 100 to 94
		// by one later, and after a further 4 fitness stops at 100 while hunger holds at 94.
		VariablesManager vm = Game.House(Needs(100, 100, 60, 100));
		Game.Do("call VariablesManager EnterFitness");
		Game.Do("down 0 0 3_Fitness/Weights/WeightsIcon");
		Assert.True(Shown("Pet/GymWeight"));
		Game.Do("wait 4.7");
		Assert.Equal("81%", Need(3));
		Game.Do("wait 1");
		Assert.Equal("94%", Need(2));
		Game.Do("wait 4");
		Assert.Equal("100%", Need(3));
		Assert.Equal("94%", Need(2));
		// When the exercise ends, the weight leaves the pet, the icon returns and stopFitnessDrop
		// is false again.
		Assert.False(Shown("Pet/GymWeight"));
		Assert.True(Shown("3_Fitness/Weights/WeightsIcon"));
		Assert.False(vm.stopFitnessDrop);
	}

	[Fact]
	public void FromTheWeightsToTheTreadmillFitnessFillsOnlyOnce()
	{
		Game.House(Needs(100, 100, 50, 100));
		Game.Do("call VariablesManager EnterFitness");
		Game.Do("down 0 0 3_Fitness/Weights/WeightsIcon");
		Game.Do("wait 1");
		// Pressing the treadmill while the weights are in use ends the weights exercise. The
		// snapshot taken afterwards shows fitness gaining exactly 10 over the next wait 2, from
		// the treadmill alone.
		Game.Do("down 0 0 3_Fitness/Threadmill_back");
		Game.Do("wait 1");
		Assert.False(Shown("Pet/GymWeight"));
		int fitness = VariablesManager.Instance.fitness;
		Game.Do("wait 2");
		Assert.Equal(fitness + 10, VariablesManager.Instance.fitness);
	}

	[Fact]
	public void EachPartOfThePetPlaysItsGestureWhileGesturesAreOnAndTheNeckStretchesUpAndReturns()
	{
		Game.House();
		// Each pair maps a touched part to the Pet animator state it starts: Mouth to Bite, Leg to
		// LegHop, and Stomach and Eye to states of their own name.
		foreach (string[] part in new[] { new[] { "Mouth", "Bite" }, new[] { "Leg", "LegHop" }, new[] { "Stomach", "Stomach" }, new[] { "Eye", "Eye" } })
		{
			Game.Do("down 0 0 Pet/" + part[0]);
			Game.Do("up 0 0");
			Assert.Equal(part[1], State("Pet"));
			// While a gesture state is entered, gestures are off, so touching another part (Eye
			// after Mouth, Mouth otherwise) leaves the state unchanged. Only LegHop plays the
			// legHop sound, and OnStateExit turns gestures back on and stops that sound.
			Game.Do("send Pet OnStateEnter " + part[1]);
			Assert.False(Gestures.Instance.gesturesEnabled);
			Game.Do("down 0 0 Pet/" + (part[0] == "Mouth" ? "Eye" : "Mouth"));
			Assert.Equal(part[1], State("Pet"));
			Assert.Equal(part[0] == "Leg", SoundManager.Instance.legHop.isPlaying);
			Game.Do("send Pet OnStateExit " + part[1]);
			Assert.True(Gestures.Instance.gesturesEnabled);
			Assert.False(SoundManager.Instance.legHop.isPlaying);
		}
		Transform neck = Game.Find("Pet/Neck").transform;
		// Dragging the neck up from pixel y 1056 to 1700 lifts it to about 4.85. Dragging below
		// the start holds it at 1.5, which is also the height it returns to, at (0, 1.5, 0), on
		// release.
		Game.Do("down 540 1056 Pet/Neck");
		Game.Do("drag 540 1700");
		Assert.True(Gestures.Instance.initiateNeckDrag);
		Assert.Equal(4.85f, neck.position.y, 2);
		Game.Do("drag 540 500");
		Assert.Equal(1.5f, neck.position.y);
		Game.Do("drag 540 1300");
		Game.Do("up 540 1300");
		Assert.False(Gestures.Instance.initiateNeckDrag);
		Assert.Equal(new Vector3(0f, 1.5f, 0f), neck.position);
	}

	[Fact]
	public void StrokingThePetFillsHappiness()
	{
		Game.House(Needs(50, 100, 100, 100));
		// About 1.03 of holding moves happiness from 50 to 60 and earns 10 experience; once
		// released, happiness stays at 60.
		Game.Do("down 0 0 Pet");
		Game.Do("wait 1.03");
		Game.Do("up 0 0");
		Assert.Equal("60%", Need(1));
		Game.Do("wait 1");
		Assert.Equal("60%", Need(1));
		Assert.Equal(10, VariablesManager.currentExp);
	}

	[Fact]
	public void GlassBreaksAndIsSweptAway()
	{
		Game.House();
		// GlassBreak plays a clip on both the canvas holder and the main camera; TurnOffGlass
		// deactivates the canvas object.
		Game.Do("call VariablesManager GlassBreak");
		Assert.Equal("GlassBreak", State("Canvas/GlassBreak/AnimationHolder"));
		Assert.Equal("CameraGlassBreak", Camera.main.GetComponent<Animator>().currentState);
		Game.Do("call VariablesManager TurnOffGlass");
		Assert.False(Shown("Canvas/GlassBreak"));
	}

	[Fact]
	public void TheTutorialLeadsThroughTheRoomsToNamingThePetAndLevel2()
	{
		// Game.Start brings up the tutorial rather than a finished house: after wait 7 hunger
		// reads 20%, and the sleepiness button and banner are still hidden.
		Game.Start();
		Game.Do("wait 7");
		Assert.Equal("20%", Need(2));
		Assert.False(Shown("Canvas/Interface/Button4_Sleepiness"));
		Assert.False(Shown("Canvas/Banner"));
		// Each step must return the empty string, which is how Game.Do reports no error. The steps
		// drag food onto the pet, switch the light twice, use the weights and then the treadmill
		// three times, stroke the pet and type its name.
		foreach (string step in new[] { "call VariablesManager EnterKitchen", "down 79 288 2_Kitchen/FoodSlot1/Food", "drag 540 768", "up 540 768 Pet", "wait 4",
			"call VariablesManager EnterBedroom", "wait 1", "call VariablesManager RegulateLight", "wait 6", "call VariablesManager RegulateLight",
			"wait 4", "call VariablesManager EnterFitness", "wait 1", "down 0 0 3_Fitness/Weights/WeightsIcon", "wait 5", "down 0 0 3_Fitness/Threadmill_back", "wait 4",
			"down 0 0 3_Fitness/Threadmill_back", "wait 4", "down 0 0 3_Fitness/Threadmill_back", "wait 4", "call VariablesManager EnterLivingRoom", "wait 1",
			"down 0 0 Pet", "up 0 0", "wait 4", "type Lion" })
			Assert.Equal("", Game.Do(step));
		Game.Do("wait 0.1");
		Assert.Equal("Lion", Text("Canvas/Settings/AnimationHolder/PopupBg/FieldName/NameText"));
		// AllForLevel holds level, experience and the experience needed, joined by underscores.
		// Finishing the tutorial leaves level 2 with 0 of 500.
		Assert.Equal("TutFinished = 1", Game.Do("prefs TutFinished"));
		Assert.Equal("AllForLevel = 2_0_500", Game.Do("prefs AllForLevel"));
		Assert.Equal("PopupLevelUpArrival", State("Canvas/NewLevelHolder"));
		Assert.Equal("50%", Need(3));
		Assert.True(Shown("Canvas/ButtonShop"));
		Assert.True(Shown("Canvas/Banner"));
	}

	[Fact]
	public void CoinsAreCountedSavedAndKeptOnTheNextStart()
	{
		Game.House();
		// Taking 100 from the house's starting coins shows 200, so the house begins with 300. The
		// total is saved under Kinta and shown again after a restart that keeps preferences.
		Game.Do("call VariablesManager UpdateMoney -100");
		Assert.Equal("200", Text("Canvas/ButtonShop/MoneyText"));
		Assert.Equal("Kinta = 200", Game.Do("prefs Kinta"));
		Game.Do("quit");
		Game.Start(keepPrefs: true);
		Game.Do("wait 5");
		Assert.Equal("200", Text("Canvas/ButtonShop/MoneyText"));
	}

	[Fact]
	public void ExperienceFillsTheBarAndEachLevelNeedsLevelTimes50More()
	{
		Game.House();
		// A level-1 pet needs 400, so 200 fills half the bar. Adding 800 makes 1000 = 400 + 500 +
		// 100, which leaves level 3 with 100 of 650. Each need adds the new level times 50: 400 +
		// 2 × 50 = 500, and 500 + 3 × 50 = 650.
		Game.Do("call VariablesManager UpdateExp 200");
		Game.Do("wait 1");
		Assert.Equal(0.5f, Game.Find("Canvas/Interface/Level/Fill").GetComponent<Image>().fillAmount, 3);
		Game.Do("call VariablesManager UpdateExp 800");
		Game.Do("wait 3");
		Assert.Equal("3", Text("Canvas/Interface/Level/Text"));
		Assert.Equal("AllForLevel = 3_100_650", Game.Do("prefs AllForLevel"));
		Game.Do("quit");
		Game.Start(keepPrefs: true);
		Game.Do("wait 5");
		Assert.Equal("3", Text("Canvas/Interface/Level/Text"));
	}

	/// <summary>Only the first item of the catalogue lists first .. first + count - 1 unlocks at this level.</summary>
	static void Unlocking(int level, int first, int count)
	{
		// n counts only catalogue lists found in RoomsAndWardrobe and then FoodManager, in the
		// order reflection returns their public fields. Empty lists, and lists whose first element
		// has no requiredLevel field, are skipped and not counted.
		int n = 0;
		foreach (Component c in new Component[] { RoomsAndWardrobe.Instance, FoodManager.Instance })
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.GetValue(c) is IList list && list.Count > 0 && list[0].GetType().GetField("requiredLevel") is FieldInfo required)
				{
					for (int i = 0; i < list.Count; i++)
					{
						object item = list[i];
						// Every other item, and every item of an unchosen list, gets 99, a level
						// these tests never reach. Exactly one item per chosen list unlocks.
						required.SetValue(item, i == 0 && n >= first && n < first + count ? level : 99);
						// Writing the item back matters when the elements are structs, because
						// list[i] then yields a boxed copy and SetValue changes only that copy.
						list[i] = item;
					}
					n++;
				}
	}

	[Fact]
	public void TheLevelUpPopupShowsEachUnlockedItemAndOpensItsShop()
	{
		Game.House();
		// One item unlocks at level 2, and 400 experience is exactly the level-1 need. The popup
		// shows +60 coins and no second item slot.
		Unlocking(2, 0, 1);
		Game.Do("call VariablesManager UpdateExp 400");
		Game.Do("wait 2");
		Assert.Equal("+60", Text("Canvas/NewLevelHolder/AnimationHolder/CoinsHolder/CoinsText"));
		Assert.False(Shown("Canvas/NewLevelHolder/AnimationHolder/Items/Item2"));
		Game.Do("call VariablesManager CloseNewLevelPopup");
		// Two items unlock at level 3, which the next 500 reaches, so Item2 shows and Item3 stays
		// hidden. Opening unlocked item 2 closes the popup and brings up LivingRoomShop.
		Unlocking(3, 1, 2);
		Game.Do("call VariablesManager UpdateExp 500");
		Game.Do("wait 2");
		Assert.True(Shown("Canvas/NewLevelHolder/AnimationHolder/Items/Item2"));
		Assert.False(Shown("Canvas/NewLevelHolder/AnimationHolder/Items/Item3"));
		Game.Do("call VariablesManager OpenUnlockedItem 2");
		Game.Do("wait 0.3");
		Assert.False(Shown("Canvas/NewLevelHolder"));
		Assert.True(Shown("Canvas/LivingRoomShop"));
	}

	[Fact]
	public void SettingsRenameThePetAndSwitchSoundMusicAndNotifications()
	{
		Game.House();
		// Opening Settings plays buttonClick4 while sound is on. After the three toggles and a
		// restart that keeps preferences, all three checks stay off and reopening plays no click.
		Game.Do("call VariablesManager OpenSettings 1");
		Assert.True(Shown("Canvas/Settings"));
		Assert.True(SoundManager.Instance.buttonClick4.isPlaying);
		// ChangePetName opens the name field for the type command; the text is read after wait
		// 0.1.
		Game.Do("call VariablesManager Settings_ChangePetName");
		Game.Do("type Rex");
		Game.Do("wait 0.1");
		Assert.Equal("Rex", Text("Canvas/Settings/AnimationHolder/PopupBg/FieldName/NameText"));
		Game.Do("call VariablesManager Settings_SoundOnOff");
		Game.Do("call VariablesManager Settings_MusicInMiniGames");
		Game.Do("call VariablesManager Settings_NotificationsOnOff");
		Assert.False(Game.Find("Canvas/Settings/AnimationHolder/PopupBg/FieldSoundONOFF/Check").GetComponent<Image>().enabled);
		Game.Do("call VariablesManager OpenSettings 0");
		Assert.Equal("SettingsDeparting", State("Canvas/Settings"));
		Game.Do("quit");
		Game.Start(keepPrefs: true);
		Game.Do("wait 5");
		Assert.Equal("Rex", Text("Canvas/Settings/AnimationHolder/PopupBg/FieldName/NameText"));
		foreach (string field in new[] { "FieldSoundONOFF", "FieldMusicInGames", "FieldNotifications" })
			Assert.False(Game.Find("Canvas/Settings/AnimationHolder/PopupBg/" + field + "/Check").GetComponent<Image>().enabled);
		Game.Do("call VariablesManager OpenSettings 1");
		Assert.False(SoundManager.Instance.buttonClick4.isPlaying);
	}

	[Fact]
	public void TheGesturesTutorialTurnsItsSixPages()
	{
		Game.House();
		Game.Do("call VariablesManager Settings_OpenGesturesTutorial");
		string pets = "Canvas/PopUpTutorialGestures/AnimationHolder/Body/ContentHolder/AnimationHolder/Mask/PetHolder/";
		Assert.True(Shown(pets + "CuddleHolder"));
		Game.Do("call VariablesManager Settings_NextGesturesTutorial 1");
		Game.Do("wait 0.6");
		Assert.True(Shown(pets + "BiteHolder"));
		Assert.False(Shown(pets + "CuddleHolder"));
		// Two steps back from Bite pass the opening Cuddle page and land on NeckHolder, so
		// stepping back from the first page wraps round to the neck page.
		Game.Do("call VariablesManager Settings_NextGesturesTutorial -1");
		Game.Do("wait 0.6");
		Game.Do("call VariablesManager Settings_NextGesturesTutorial -1");
		Game.Do("wait 0.6");
		Assert.True(Shown(pets + "NeckHolder"));
		Assert.Equal("TutorialNeckHand", State(pets + "NeckHolder/AnimationHolder"));
		Game.Do("key Escape");
		Assert.Equal("PopupDeparting", State("Canvas/PopUpTutorialGestures"));
	}

	[Fact]
	public void TooFewCoinsForAnEnergyPotionOpensGetCoinsAndClosingReturns()
	{
		// A save holding only Kinta=10 has too few coins for the potion. GetCoins opens showing 10
		// and becomes the escape location, and closing it returns the location to Default.
		VariablesManager vm = Game.House("Kinta=10");
		Game.Do("call VariablesManager EnterBedroom");
		Game.Do("call VariablesManager DrinkEnergyPotion");
		Assert.True(Shown("Canvas/GetCoins"));
		Assert.Equal("10", Text("Canvas/GetCoins/CoinsHolder/CoinsText"));
		Assert.Equal(VariablesManager.location.GetCoins, vm.currentLocationForEscapeButton);
		Game.Do("call GetCoins CloseGetCoins");
		Assert.False(Shown("Canvas/GetCoins"));
		Assert.Equal(VariablesManager.location.Default, vm.currentLocationForEscapeButton);
		// The comparison holds only when moneyText is the object named MoneyText, the shop
		// button's counter.
		Assert.Equal("Canvas/ButtonShop/MoneyText", "Canvas/ButtonShop/" + vm.moneyText.name);
	}

	[Fact]
	public void EscapeClosesWhatIsOpenAndReturnsWhereTheCodeSays()
	{
		VariablesManager vm = Game.House();
		// Escape closes the top layer and steps back one level: the tutorial goes back to Settings
		// and then Default, and GetCoins goes back to ShopCategories and then Default. The
		// level-up popup departs on escape, and escape at Default with nothing open sets
		// Player.Quit.
		Game.Do("call VariablesManager OpenSettings 1");
		Game.Do("call VariablesManager Settings_OpenGesturesTutorial");
		Game.Do("key Escape");
		Assert.Equal(VariablesManager.location.Settings, vm.currentLocationForEscapeButton);
		Game.Do("key Escape");
		Assert.Equal(VariablesManager.location.Default, vm.currentLocationForEscapeButton);
		Game.Do("call VariablesManager OpenShopCategories");
		Game.Do("call VariablesManager OpenGetCoins");
		Game.Do("key Escape");
		Assert.Equal(VariablesManager.location.ShopCategories, vm.currentLocationForEscapeButton);
		Game.Do("key Escape");
		Assert.Equal(VariablesManager.location.Default, vm.currentLocationForEscapeButton);
		Game.Do("call VariablesManager UpdateExp 400");
		Game.Do("wait 2");
		Game.Do("key Escape");
		Assert.Equal("PopupLevelUpDeparting", State("Canvas/NewLevelHolder"));
		Assert.Equal(VariablesManager.location.Default, vm.currentLocationForEscapeButton);
		Assert.False(Player.Quit);
		Game.Do("key Escape");
		Assert.True(Player.Quit);
	}

	[Fact]
	public void APauseSavesTheNeedsAndTheResumeTakesOffTheTimeAway()
	{
		Game.House(Needs(100, 100, 100, 100));
		Game.Do("pause");
		Assert.Equal("Hunger = 100", Game.Do("prefs Hunger"));
		// Two hours away from full needs leaves 60, 52, 70 and 64, so per hour happiness loses 20,
		// hunger 24, fitness 15 and sleepiness 18.
		PlayerPrefs.SetString("LastDate", DateTime.Now.AddHours(-2).ToString());
		Game.Do("resume");
		Assert.Equal("60%", Need(1));
		Assert.Equal("52%", Need(2));
		Assert.Equal("70%", Need(3));
		Assert.Equal("64%", Need(4));
	}

	[Fact]
	public void MoreThan8HoursAwayEmptiesTheNeedsButASleepingPetIsRested()
	{
		// Nine hours away with the light on empties hunger and sleepiness. Saved with the light
		// off and room 4, happiness still empties but sleepiness comes back full.
		Game.House(Needs(100, 100, 100, 100, 9));
		Assert.Equal("0%", Need(2));
		Assert.Equal("0%", Need(4));
		Game.Do("quit");
		Game.House(Needs(100, 100, 100, 100, 9, 0));
		Assert.Equal("0%", Need(1));
		Assert.Equal("100%", Need(4));
	}
}
