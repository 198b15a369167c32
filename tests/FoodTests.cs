/*
 * Food tests that drive the kitchen, the food shop, buying, eating, potions and the level unlocks
 * through the player's commands. Each test first builds a saved pet with House or Game.Start,
 * because every Find and Do needs a running game. It then taps, drags or calls methods by name. It
 * checks the interface text, the sprites shown on the plates and the saved "BoughtFood" string,
 * which holds "id#count;" entries. The plates and the re-saved string list foods by ascending id,
 * whatever order they were stored in.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FoodTests
{
	/// <summary>A pet past its tutorial with these saved values ("Key=int" or "Key=text"), in the main scene after the launch.</summary>
	static VariablesManager House(params string[] saved)
	{
		// The defaults go first, so a value the caller passes under the same key is set later and
		// wins: Game.House writes the keys in order, so "Hunger=40" replaces "Hunger=100".
		// LastDate is not a number, so it is saved as text.
		return Game.House(new[] { "LastDate=" + DateTime.Now, "Happiness=100", "Hunger=100", "Fitness=100", "Sleepiness=100", "LightON=1", "LastActiveRoomID=1" }.Concat(saved).ToArray());
	}

	// Saved food: tomato ×2, apple, carrot ×3, fries, energy potion, satiety potion (ids are category × 100 + index).
	const string Stock = "BoughtFood=300#2;301#1;400#3;100#1;700#1;701#1;";

	static string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

	static string Sprite(string path) { return Game.Find(path).GetComponent<SpriteRenderer>().sprite.name; }

	/// <summary>
	/// activeInHierarchy also counts an object as hidden when one of its parents is inactive, not
	/// only when the object itself is.
	/// </summary>
	static bool Shown(string path) { return Game.Find(path).activeInHierarchy; }

	/// <summary>
	/// The label holds a percentage as text, for example "70%".
	/// </summary>
	static string Hunger { get { return Text("Canvas/Interface/Button2_Hunger/Percent"); } }

	const string Plate = "2_Kitchen/FoodSlot";

	const string Shop = "Canvas/FoodShop/AnimationHolder";

	/// <summary>The finger takes the food of this plate (in the kitchen) and lets it go on the pet, or beside it.</summary>
	static void Feed(int plate, bool onPet = true)
	{
		// Plate n is touched at x = 79 + 230 × (n − 1): plate 1 at 79, plate 2 at 309, plate 3 at
		// 539. The touch is at y 288 and lands on that plate's Food object.
		Game.Do("down " + (79 + 230 * (plate - 1)) + " 288 " + Plate + plate + "/Food");
		Game.Do("drag 540 768");
		// The point 540,768 is given with the Pet object as the target. The point 900,1500 is
		// given with no target and stands for letting go beside the pet.
		Game.Do(onPet ? "up 540 768 Pet" : "up 900 1500");
	}

	[Fact]
	public void OwnedFoodLiesOnThePlatesAndTheArrowsTurnThePage()
	{
		// Six kinds of food fill five plates, so fries, tomato (with its count of 2) and the
		// energy potion take plates 1, 2 and 5. Turning the page leaves only the satiety potion on
		// plate 1. Each arrow is hidden at its end of the list, and leaving the kitchen hides both
		// arrows.
		House(Stock);
		Game.Do("call VariablesManager EnterKitchen");
		Assert.Equal("Fries", Sprite(Plate + "1/Food"));
		Assert.Equal("Tomato", Sprite(Plate + "2/Food"));
		Assert.Equal("2", Text(Plate + "2/Food/QuantityText"));
		Assert.Equal("EnergyPotion", Sprite(Plate + "5/Food"));
		Assert.False(Shown("2_Kitchen/ArrowLeft"));
		Game.Do("call FoodManager ArrowClicked 1");
		Assert.Equal("SatietyPotion", Sprite(Plate + "1/Food"));
		Assert.False(Shown(Plate + "2/Food"));
		Assert.True(Shown("2_Kitchen/ArrowLeft"));
		Assert.False(Shown("2_Kitchen/ArrowRight"));
		Game.Do("call VariablesManager EnterLivingRoom");
		Assert.False(Shown("2_Kitchen/ArrowLeft"));
	}

	[Fact]
	public void AFoodDraggedOntoThePetIsEatenAndOneOfItUsedUp()
	{
		House(Stock, "Hunger=40");
		Game.Do("call VariablesManager EnterKitchen");
		Game.Do("down 310 288 " + Plate + "2/Food");
		Game.Do("drag 540 768");
		// While the food is held, the pet follows the finger, and the dragged food moves with it.
		// At this screen point the test expects the food at world x 20, y 0.
		Assert.True(Gestures.Instance.petFollowControls);
		Assert.Equal(20f, Game.Find(Plate + "2/Food").transform.position.x, 3);
		Assert.Equal(0f, Game.Find(Plate + "2/Food").transform.position.y, 3);
		Game.Do("up 540 768 Pet");
		// The tomato was eaten on the pet before this, so fries goes next. Hunger goes from 40 to
		// 70: fries gives 20 and the tomato 10. The experience reads 90 afterwards.
		Feed(1);
		Game.Do("wait 1");
		Assert.False(Gestures.Instance.petFollowControls);
		Assert.Equal("70%", Hunger);
		Assert.Equal(90, VariablesManager.currentExp);
		// When the fries are used up, the plates close up: plate 1 now holds the tomato, with one
		// left, back at its resting local position (0, 0, 1).
		Assert.Equal("Tomato", Sprite(Plate + "1/Food"));
		Assert.Equal("1", Text(Plate + "1/Food/QuantityText"));
		Assert.Equal(new Vector3(0f, 0f, 1f), Game.Find(Plate + "1/Food").transform.localPosition);
		Assert.Equal("BoughtFood = 300#1;301#1;400#3;700#1;701#1;", Game.Do("prefs BoughtFood"));
	}

	[Fact]
	public void AFoodLetGoBesideThePetOrStillHeldWhenAShopOpensGoesBackUneaten()
	{
		House(Stock, "Hunger=40");
		Game.Do("call VariablesManager EnterKitchen");
		Feed(3, onPet: false);
		// Let go beside the pet, the food plays its return animation. The animation event that
		// puts it back is sent by hand here.
		Assert.Equal("FoodReturn", Game.Find(Plate + "3/Food").GetComponent<Animator>().currentState);
		Game.Do("send " + Plate + "3/Food ReturnFoodToOriginalPos");
		Assert.Equal(new Vector3(0f, 0f, 1f), Game.Find(Plate + "3/Food").transform.localPosition);
		Game.Do("down 540 288 " + Plate + "3/Food");
		Game.Do("drag 540 768");
		// Opening a shop while the food is held cancels the drag. The later release on the pet
		// feeds nothing: hunger stays at 40 and no count changes.
		Game.Do("call VariablesManager OpenKitchenShop");
		Game.Do("up 540 768 Pet");
		Assert.Equal(new Vector3(0f, 0f, 1f), Game.Find(Plate + "3/Food").transform.localPosition);
		Assert.Equal("Apple", Sprite(Plate + "3/Food"));
		Assert.Equal("40%", Hunger);
		Assert.Equal("BoughtFood = 100#1;300#2;301#1;400#3;700#1;701#1;", Game.Do("prefs BoughtFood"));
	}

	[Fact]
	public void EachFoodTypeGivesItsHungerUpTo100AndAFullPetEatsNothingAndKeepsTheFood()
	{
		// The pet starts empty with one each of six foods. Plate 1 always holds the lowest id
		// still in stock, so each pass feeds the next food: 0 → 20 → 60 → 70 → 95 → 100. The fifth
		// food is capped at 100. The pet is then full, so the sixth food (605) is not eaten: it
		// stays in stock and plays its return animation.
		House("Hunger=0", "BoughtFood=100#1;102#1;300#1;603#1;604#1;605#1;");
		Game.Do("call VariablesManager EnterKitchen");
		foreach (string hunger in new[] { "20%", "60%", "70%", "95%", "100%", "100%" })
		{
			Feed(1);
			Game.Do("wait 1");
			Assert.Equal(hunger, Hunger);
		}
		// The extra wait lets the level-up settle. The test then expects level 2 with 450 − 400 =
		// 50 experience left over.
		Game.Do("wait 2");
		Assert.Equal(2, VariablesManager.level);
		Assert.Equal(450 - 400, VariablesManager.currentExp);
		Assert.Equal("BoughtFood = 605#1;", Game.Do("prefs BoughtFood"));
		Assert.Equal("FoodReturn", Game.Find(Plate + "1/Food").GetComponent<Animator>().currentState);
	}

	[Fact]
	public void TheFoodShopOpensItsCategoriesAndClosesWithEscape()
	{
		VariablesManager vm = House();
		Game.Do("call VariablesManager EnterKitchen");
		Game.Do("call VariablesManager OpenFoodShop");
		// While the shop is open, the pet is hidden. Each category button fills the item grid, and
		// Item1 shows that category's first food. The checks after the loop look at the last
		// category opened (drinks): it has a sixth item and a locked second item.
		Assert.True(Shown(Shop + "/AllCategories"));
		Assert.False(vm.pet.gameObject.activeSelf);
		string[] first = { "Fries", "PlainBagel", "Tomato", "Carrot", "Cupcake", "Water" };
		string[] open = { "OpenFastFood", "OpenBagels", "OpenFruits", "OpenVegetables", "OpenDesserts", "OpenDrinks" };
		for (int i = 0; i < 6; i++)
		{
			Game.Do("call FoodManager " + open[i]);
			Assert.Equal(first[i], Game.Find(Shop + "/BuyFood/Items/Item1").GetComponent<Image>().sprite.name);
		}
		Assert.True(Shown(Shop + "/BuyFood/Items/Item6"));
		Assert.True(Shown(Shop + "/BuyFood/Items/Item2/Locked"));
		Assert.Equal(VariablesManager.location.BuyFood, vm.currentLocationForEscapeButton);
		// Escape closes the whole shop and shows the pet again. It moves the camera back to the
		// kitchen position and resets the Escape location to Default.
		Game.Do("key Escape");
		Assert.False(Shown(Shop));
		Assert.True(vm.pet.gameObject.activeSelf);
		Assert.Equal(vm.cameraPositionKitchen, Camera.main.transform.position);
		Assert.Equal(VariablesManager.location.Default, vm.currentLocationForEscapeButton);
	}

	[Fact]
	public void MakeYourOwnFoodShowsItsTutorialOnceAndEscapeClosesBoth()
	{
		VariablesManager vm = House();
		// On the first opening the tutorial shows, and the bowl's canvas overrides sorting. The
		// first Escape closes only the tutorial and keeps the Escape location at MakeYourOwnFood.
		// The second Escape closes the shop. Opening again skips the tutorial.
		Game.Do("call VariablesManager OpenMakeYourOwnFoodInstant");
		Assert.True(Shown(Shop + "/MakeYourOwnFood/Tutorial"));
		Assert.True(Game.Find(Shop + "/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>().overrideSorting);
		Game.Do("key Escape");
		Assert.False(Shown(Shop + "/MakeYourOwnFood/Tutorial"));
		Assert.Equal(VariablesManager.location.MakeYourOwnFood, vm.currentLocationForEscapeButton);
		Game.Do("key Escape");
		Assert.False(Shown(Shop));
		Game.Do("call VariablesManager OpenMakeYourOwnFoodInstant");
		Assert.True(Shown(Shop + "/MakeYourOwnFood"));
		Assert.False(Shown(Shop + "/MakeYourOwnFood/Tutorial"));
	}

	[Fact]
	public void GrowFoodOpensOnlyWithoutCooldownAndItsTimerRunsOnAcrossAPause()
	{
		House();
		// While the cooldown is not zero, the call opens nothing. Setting it to 0 lets the same
		// call open the GrowFood panel.
		FoodManager.Instance.cooldownForGrowFoodInstant = 1;
		Game.Do("call VariablesManager OpenGrowFoodInstant");
		Assert.False(Shown(Shop));
		FoodManager.Instance.cooldownForGrowFoodInstant = 0;
		Game.Do("call VariablesManager OpenGrowFoodInstant");
		Assert.True(Shown(Shop + "/GrowFood"));
		Game.Do("wait 5.01");
		// The timer counts down from ten minutes, so 5.01 s after the start it reads 00:09:55.
		Assert.Equal("00:09:55", Text(Shop + "/GrowFood/TimerText"));
		Game.Do("pause");
		// On resume the timer is worked out again from the saved GrowFoodDate. Moving that date 60
		// s back gives 65 s gone, which reads 00:08:55. Another 550 s takes the total past 600 s,
		// and one carrot (400) is then granted.
		PlayerPrefs.SetString("GrowFoodDate", DateTime.Now.AddSeconds(-60).ToString());
		Game.Do("resume");
		Assert.Equal("00:08:55", Text(Shop + "/GrowFood/TimerText"));
		Game.Do("wait 550");
		Assert.Equal("BoughtFood = 400#1;", Game.Do("prefs BoughtFood"));
		Game.Do("key Escape");
		Assert.False(Shown(Shop));
	}

	[Fact]
	public void ABoughtFoodCostsItsPriceIsSavedAndLiesOnThePlatesOnTheNextStart()
	{
		// One apple and one fries together cost 30 of the 100 coins, which leaves 70. Item1's
		// count reads 1 because fast food, holding the fries, is the category open last.
		House("Kinta=100", "AllForLevel=2_0_500");
		Game.Do("call VariablesManager OpenFoodShop");
		Game.Do("call FoodManager OpenFruits");
		Game.Do("call FoodManager BuyFood 1");
		Game.Do("call FoodManager OpenFastFood");
		Game.Do("call FoodManager BuyFood 0");
		Assert.Equal("70", Text(Shop + "/CoinsHolder/ButtonGetCoins/CoinsText"));
		Assert.Equal("1", Text(Shop + "/BuyFood/Items/Item1/QuantityText"));
		// Pausing writes the coins and the stock to the saved data. Restarting with the kept file
		// then shows both foods on the plates.
		Game.Do("pause");
		Assert.Equal("Kinta = 70", Game.Do("prefs Kinta"));
		Assert.Equal("BoughtFood = 100#1;301#1;", Game.Do("prefs BoughtFood"));
		Game.Do("quit");
		Game.Start(keepPrefs: true);
		Game.Do("wait 5");
		Game.Do("call VariablesManager EnterKitchen");
		Assert.Equal("Fries", Sprite(Plate + "1/Food"));
		Assert.Equal("Apple", Sprite(Plate + "2/Food"));
	}

	[Fact]
	public void ALockedFoodOrOneDearerThanTheCoinsIsNotBought()
	{
		House("Kinta=5");
		Game.Do("call VariablesManager OpenFoodShop");
		Game.Do("call FoodManager OpenFastFood");
		// At level 1 fries are still locked (see the unlock test), so this purchase does nothing
		// and GetCoins stays closed. The tomato is then dearer than 5 coins, which opens GetCoins
		// instead. Neither the coins nor the stock change.
		Game.Do("call FoodManager BuyFood 0");
		Assert.False(Shown("Canvas/GetCoins"));
		Game.Do("call FoodManager OpenFruits");
		Game.Do("call FoodManager BuyFood 0");
		Assert.True(Shown("Canvas/GetCoins"));
		Assert.Equal("0", Text(Shop + "/BuyFood/Items/Item1/QuantityText"));
		Assert.Equal("Kinta = 5", Game.Do("prefs Kinta"));
		Assert.Equal("BoughtFood = ", Game.Do("prefs BoughtFood"));
	}

	[Fact]
	public void PotionsFromTheTrayFillTheirBarsGiveTheirExperienceAndAreUsedUp()
	{
		VariablesManager vm = House("AllForLevel=5_0_5000", "Happiness=50", "Hunger=50", "Fitness=50", "Sleepiness=50", "BoughtFood=700#1;702#1;703#1;");
		Game.Do("call VariablesManager EnterKitchen");
		// Plate 1 holds each potion in turn as the one before is used up. After the first two
		// potions, sleepiness is full, the experience reads 400 and insomnia is on, both in memory
		// and in the saved data. The third potion fills happiness, fitness and hunger and takes
		// the experience to 900. After that, the stock and the plate are empty.
		Feed(1);
		Feed(1);
		Game.Do("wait 1");
		Assert.Equal("100%", Text("Canvas/Interface/Button4_Sleepiness/Percent"));
		Assert.Equal(400, VariablesManager.currentExp);
		Assert.True(vm.insomniaActive);
		Assert.True(PlayerPrefs.HasKey("InsomniaActive"));
		Feed(1);
		Game.Do("wait 2");
		Assert.Equal("100%", Text("Canvas/Interface/Button1_Happiness/Percent"));
		Assert.Equal("100%", Text("Canvas/Interface/Button3_Fitness/Percent"));
		Assert.Equal("100%", Hunger);
		Assert.Equal(900, VariablesManager.currentExp);
		Assert.False(Shown(Plate + "1/Food"));
		Assert.Equal("BoughtFood = ", Game.Do("prefs BoughtFood"));
	}

	[Fact]
	public void SatietyHoldsHungerIsRestoredOnResumeAndEndsWhenDue()
	{
		VariablesManager vm = House("Hunger=50", "BoughtFood=701#1;");
		Game.Do("call VariablesManager EnterKitchen");
		// Once the satiety potion is drunk, hunger is held at 100% and the start time is saved
		// under SatietyActive.
		Feed(1);
		Game.Do("wait 160");
		Assert.Equal("100%", Hunger);
		Assert.True(PlayerPrefs.HasKey("SatietyActive"));
		Game.Do("pause");
		// On resume the saved start time is read again. One hour back is still within the satiety,
		// so the satiety stays active and hunger stays full.
		PlayerPrefs.SetString("SatietyActive", DateTime.Now.AddHours(-1).ToString());
		Game.Do("resume");
		Assert.True(vm.satietyActive);
		Assert.Equal("100%", Hunger);
		// Each pass moves the start 14300 s back from now. Adding the 250 s wait gives 14550 s,
		// more than four hours (14400 s). The test expects hunger to have started falling by then,
		// to 99%.
		for (int i = 0; i < 2; i++)
		{
			Game.Do("pause");
			PlayerPrefs.SetString("SatietyActive", DateTime.Now.AddSeconds(-14300).ToString());
			Game.Do("resume");
		}
		Game.Do("wait 250");
		Assert.Equal("99%", Hunger);
		Game.Do("pause");
		// Five hours back, the resume ends the satiety, deletes the key and applies the loss of
		// hunger: the test expects 76%.
		PlayerPrefs.SetString("SatietyActive", DateTime.Now.AddHours(-5).ToString());
		Game.Do("resume");
		Assert.False(vm.satietyActive);
		Assert.False(PlayerPrefs.HasKey("SatietyActive"));
		Assert.Equal("76%", Hunger);
	}

	[Fact]
	public void TheBedroomPotionComesFromStockThenForCoins()
	{
		VariablesManager vm = House(Stock, "Sleepiness=50");
		Game.Do("call VariablesManager EnterBedroom");
		// The bedroom potion button shows the one energy potion in stock. Drinking it removes 700
		// from the saved stock and leaves the count at 0.
		Assert.Equal("1", Text("Canvas/Interface/Button4-2_DrinkPotion/QuantityBg/QuantityText"));
		Game.Do("call VariablesManager DrinkEnergyPotion");
		Game.Do("wait 1");
		Assert.Equal("100%", Text("Canvas/Interface/Button4_Sleepiness/Percent"));
		Assert.Equal("BoughtFood = 100#1;300#2;301#1;400#3;701#1;", Game.Do("prefs BoughtFood"));
		Assert.Equal(0, FoodManager.Instance.numberOfEnergyPotions);
		// With no potion left, the next drink is paid in coins. The test expects the saved coins
		// to read 250 and the experience 200 afterwards.
		Game.Do("call VariablesManager DrinkEnergyPotion");
		Assert.Equal("Kinta = 250", Game.Do("prefs Kinta"));
		Assert.Equal(200, VariablesManager.currentExp);
	}

	[Fact]
	public void TooFewCoinsForTheGamesRoomPotionOpensGetCoins()
	{
		VariablesManager vm = House("Kinta=40", "Sleepiness=10");
		Game.Do("call VariablesManager ShowMiniGamesRoom");
		Game.Do("call VariablesManager OpenMiniGame 0");
		// The price shown is 50. With only 40 coins the drink opens GetCoins, takes no coins and
		// loads no mini-game.
		Assert.Equal("50", Text("Canvas/GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion/PriceBg/PriceText"));
		Game.Do("call VariablesManager DrinkEnergyPotionForMiniGame");
		Assert.True(Shown("Canvas/GetCoins"));
		Assert.Equal("Kinta = 40", Game.Do("prefs Kinta"));
		Assert.Equal("MainScene", Game.Scene);
	}

	[Fact]
	public void TheKitchenTutorialPutsOneTomatoOnTheFirstPlateAndThePetEatsIt()
	{
		// This is a fresh start with the tutorial, not House. The wait gets past the launch. The
		// tutorial kitchen has only plate 1, with a single tomato, and eating it empties the stock
		// and fills hunger.
		Game.Start();
		Game.Do("wait 7");
		Game.Do("call VariablesManager EnterKitchen");
		Assert.Equal("Tomato", Sprite(Plate + "1/Food"));
		Assert.Equal("1", Text(Plate + "1/Food/QuantityText"));
		Assert.False(Shown(Plate + "2"));
		Assert.Equal("BoughtFood = 300#1;", Game.Do("prefs BoughtFood"));
		Feed(1);
		Game.Do("wait 1");
		Assert.Equal("100%", Hunger);
		Assert.False(Shown(Plate + "1/Food"));
		Assert.Equal("BoughtFood = ", Game.Do("prefs BoughtFood"));
		// After the meal, the tutorial goes on to the sleepiness button.
		Game.Do("wait 3");
		Assert.True(Shown("Canvas/Interface/Button4_Sleepiness"));
	}

	[Fact]
	public void ALevelUpShowsTheFoodsItUnlocksAndOpensTheirCategory()
	{
		House();
		// Every public list on RoomsAndWardrobe whose items have a requiredLevel field gets 99 in
		// that field, so those items are out of reach at the coming level-up. Writing the item
		// back into the list is needed when the items are structs: SetValue then changes only a
		// boxed copy.
		foreach (System.Reflection.FieldInfo f in typeof(RoomsAndWardrobe).GetFields())
			if (f.GetValue(RoomsAndWardrobe.Instance) is System.Collections.IList list && list.Count > 0 && list[0].GetType().GetField("requiredLevel") != null)
				for (int i = 0; i < list.Count; i++)
				{
					object item = list[i];
					item.GetType().GetField("requiredLevel").SetValue(item, 99);
					list[i] = item;
				}
		// 400 experience is enough for one level-up. The panel then shows the foods unlocked:
		// names in slots 1 and 3, an icon in slot 2.
		Game.Do("call VariablesManager UpdateExp 400");
		Game.Do("wait 2");
		Assert.Equal("Fries", RoomsAndWardrobe.Instance.name1.text);
		Assert.Equal("Banana", RoomsAndWardrobe.Instance.icon2.GetComponent<Image>().sprite.name);
		Assert.Equal("Cupcake", RoomsAndWardrobe.Instance.name3.text);
		// Opening unlocked slot 2 opens the food shop. After its short animation, the shop shows
		// the category that slot belongs to, category 3.
		Game.Do("call VariablesManager OpenUnlockedItem 2");
		Game.Do("wait 0.3");
		Assert.True(Shown(Shop + "/BuyFood"));
		Assert.Equal(3, FoodManager.Instance.currentCategory);
	}

	[Fact]
	public void FoodsAndPotionsUnlockByLevel()
	{
		House();
		// Maps each available id to its sprite name, so the checks can read the unlocks as names.
		// The argument picks potions or foods.
		string Names(bool potions) { return string.Join(",", FoodManager.Instance.ReturnAllAvailableFoodIDs(potions).Select(id => FoodManager.Instance.ReturnSpriteForID(id).name)); }
		Assert.Equal("PlainBagel,Tomato,Apple,Carrot,Water", Names(false));
		Assert.Equal("EnergyPotion,SatietyPotion", Names(true));
		// Raising the level unlocks more foods (11 in all at level 3) and adds the insomnia potion
		// to the potions.
		VariablesManager.level = 3;
		Assert.Equal(11, FoodManager.Instance.ReturnAllAvailableFoodIDs(false).Count);
		Assert.Equal("EnergyPotion,SatietyPotion,InsomniaPotion", Names(true));
	}
}
