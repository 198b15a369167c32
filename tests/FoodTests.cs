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
		return Game.House(new[] { "LastDate=" + DateTime.Now, "Happiness=100", "Hunger=100", "Fitness=100", "Sleepiness=100", "LightON=1", "LastActiveRoomID=1" }.Concat(saved).ToArray());
	}

	// Saved food: tomato ×2, apple, carrot ×3, fries, energy potion, satiety potion (ids are category × 100 + index).
	const string Stock = "BoughtFood=300#2;301#1;400#3;100#1;700#1;701#1;";

	static string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

	static string Sprite(string path) { return Game.Find(path).GetComponent<SpriteRenderer>().sprite.name; }

	static bool Shown(string path) { return Game.Find(path).activeInHierarchy; }

	static string Hunger { get { return Text("Canvas/Interface/Button2_Hunger/Percent"); } }

	const string Plate = "2_Kitchen/FoodSlot";

	const string Shop = "Canvas/FoodShop/AnimationHolder";

	[Fact]
	public void OwnedFoodLiesOnThePlatesAndTheArrowsTurnThePage()
	{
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
	public void FeedingRaisesHungerByTheFoodTypeAndGivesThreeTimesItsPrice()
	{
		House("Hunger=40");
		Game.Do("call VariablesManager IncreaseHungerWithFoodType 2");
		Game.Do("wait 1");
		Assert.Equal("60%", Hunger);
		Assert.Equal(60, VariablesManager.currentExp);
	}

	[Fact]
	public void EachFoodTypeGivesItsHungerUpTo100AndAFullPetEatsNothing()
	{
		House("Hunger=0");
		foreach (string step in new[] { "1:10%", "2:30%", "3:70%", "4:95%", "5:100%", "6:100%" })
		{
			Game.Do("call VariablesManager IncreaseHungerWithFoodType " + step.Split(':')[0]);
			Game.Do("wait 1");
			Assert.Equal(step.Split(':')[1], Hunger);
		}
		Game.Do("wait 2");
		Assert.Equal(2, VariablesManager.level);
		Assert.Equal(450 - 400, VariablesManager.currentExp);
	}

	[Fact]
	public void ADraggedFoodReturnsToItsPlate()
	{
		House(Stock);
		Game.Do("call VariablesManager EnterKitchen");
		Game.Do("move " + Plate + "3/Food 25 2");
		Game.Do("send " + Plate + "3/Food ReturnFoodToOriginalPos");
		Assert.Equal(new Vector3(0f, 0f, 1f), Game.Find(Plate + "3/Food").transform.localPosition);
		Assert.Equal("Apple", Sprite(Plate + "3/Food"));
	}

	[Fact]
	public void TheFoodShopOpensItsCategoriesAndClosesWithEscape()
	{
		VariablesManager vm = House();
		Game.Do("call VariablesManager EnterKitchen");
		Game.Do("call VariablesManager OpenFoodShop");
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
		FoodManager.Instance.cooldownForGrowFoodInstant = 1;
		Game.Do("call VariablesManager OpenGrowFoodInstant");
		Assert.False(Shown(Shop));
		FoodManager.Instance.cooldownForGrowFoodInstant = 0;
		Game.Do("call VariablesManager OpenGrowFoodInstant");
		Assert.True(Shown(Shop + "/GrowFood"));
		Game.Do("wait 5.01");
		Assert.Equal("00:09:55", Text(Shop + "/GrowFood/TimerText"));
		Game.Do("pause");
		PlayerPrefs.SetString("GrowFoodDate", DateTime.Now.AddSeconds(-60).ToString());
		Game.Do("resume");
		Assert.Equal("00:08:55", Text(Shop + "/GrowFood/TimerText"));
		Game.Do("wait 550");
		Assert.Equal("BoughtFood = 400#1;", Game.Do("prefs BoughtFood"));
		Game.Do("key Escape");
		Assert.False(Shown(Shop));
	}

	[Fact]
	public void FoodIsSavedOnPauseAndLiesOnThePlatesOnTheNextStart()
	{
		House();
		Game.Do("call VariablesManager OpenFoodShop");
		Game.Do("call FoodManager OpenFruits");
		Game.Do("call FoodManager AddFood 1");
		Game.Do("call FoodManager AddFood 1");
		Game.Do("pause");
		Assert.Equal("BoughtFood = 301#2;", Game.Do("prefs BoughtFood"));
		Game.Do("quit");
		Game.Start(keepPrefs: true);
		Game.Do("wait 5");
		Game.Do("call VariablesManager EnterKitchen");
		Assert.Equal("Apple", Sprite(Plate + "1/Food"));
		Assert.Equal("2", Text(Plate + "1/Food/QuantityText"));
	}

	[Fact]
	public void PotionsFromTheTrayFillTheirBarsAndGiveTheirExperience()
	{
		VariablesManager vm = House("AllForLevel=5_0_5000", "Happiness=50", "Hunger=50", "Fitness=50", "Sleepiness=50");
		Game.Do("call VariablesManager DrinkEnergyPotionFromFoodTray");
		Game.Do("call VariablesManager DrinkInsomniaPotionFromFoodTray");
		Game.Do("wait 1");
		Assert.Equal("100%", Text("Canvas/Interface/Button4_Sleepiness/Percent"));
		Assert.Equal(400, VariablesManager.currentExp);
		Assert.True(vm.insomniaActive);
		Assert.True(PlayerPrefs.HasKey("InsomniaActive"));
		Game.Do("call VariablesManager DrinkMaxPotionFromFoodTray");
		Game.Do("wait 2");
		Assert.Equal("100%", Text("Canvas/Interface/Button1_Happiness/Percent"));
		Assert.Equal("100%", Text("Canvas/Interface/Button3_Fitness/Percent"));
		Assert.Equal("100%", Hunger);
		Assert.Equal(900, VariablesManager.currentExp);
	}

	[Fact]
	public void SatietyHoldsHungerIsRestoredOnResumeAndEndsWhenDue()
	{
		VariablesManager vm = House("Hunger=50");
		Game.Do("call VariablesManager DrinkSatietyPotionFromFoodTray");
		Game.Do("wait 160");
		Assert.Equal("100%", Hunger);
		Assert.True(PlayerPrefs.HasKey("SatietyActive"));
		Game.Do("pause");
		PlayerPrefs.SetString("SatietyActive", DateTime.Now.AddHours(-1).ToString());
		Game.Do("resume");
		Assert.True(vm.satietyActive);
		Assert.Equal("100%", Hunger);
		Game.Do("pause");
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
		Assert.Equal("1", Text("Canvas/Interface/Button4-2_DrinkPotion/QuantityBg/QuantityText"));
		Game.Do("call VariablesManager DrinkEnergyPotion");
		Game.Do("wait 1");
		Assert.Equal("100%", Text("Canvas/Interface/Button4_Sleepiness/Percent"));
		Assert.Equal("BoughtFood = 100#1;300#2;301#1;400#3;701#1;", Game.Do("prefs BoughtFood"));
		Assert.Equal(0, FoodManager.Instance.numberOfEnergyPotions);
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
		Assert.Equal("50", Text("Canvas/GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion/PriceBg/PriceText"));
		Game.Do("call VariablesManager DrinkEnergyPotionForMiniGame");
		Assert.True(Shown("Canvas/GetCoins"));
		Assert.Equal("Kinta = 40", Game.Do("prefs Kinta"));
		Assert.Equal("MainScene", Game.Scene);
	}

	[Fact]
	public void TheKitchenTutorialPutsOneTomatoOnTheFirstPlate()
	{
		Game.Start();
		Game.Do("wait 7");
		Game.Do("call VariablesManager EnterKitchen");
		Assert.Equal("Tomato", Sprite(Plate + "1/Food"));
		Assert.Equal("1", Text(Plate + "1/Food/QuantityText"));
		Assert.False(Shown(Plate + "2"));
		Assert.Equal("BoughtFood = 300#1;", Game.Do("prefs BoughtFood"));
	}

	[Fact]
	public void ALevelUpShowsTheFoodsItUnlocksAndOpensTheirCategory()
	{
		House();
		foreach (System.Reflection.FieldInfo f in typeof(RoomsAndWardrobe).GetFields())
			if (f.GetValue(RoomsAndWardrobe.Instance) is System.Collections.IList list && list.Count > 0 && list[0].GetType().GetField("requiredLevel") != null)
				for (int i = 0; i < list.Count; i++)
				{
					object item = list[i];
					item.GetType().GetField("requiredLevel").SetValue(item, 99);
					list[i] = item;
				}
		Game.Do("call VariablesManager UpdateExp 400");
		Game.Do("wait 2");
		Assert.Equal("Fries", RoomsAndWardrobe.Instance.name1.text);
		Assert.Equal("Banana", RoomsAndWardrobe.Instance.icon2.GetComponent<Image>().sprite.name);
		Assert.Equal("Cupcake", RoomsAndWardrobe.Instance.name3.text);
		Game.Do("call VariablesManager OpenUnlockedItem 2");
		Game.Do("wait 0.3");
		Assert.True(Shown(Shop + "/BuyFood"));
		Assert.Equal(3, FoodManager.Instance.currentCategory);
	}

	[Fact]
	public void FoodsAndPotionsUnlockByLevel()
	{
		House();
		string Names(bool potions) { return string.Join(",", FoodManager.Instance.ReturnAllAvailableFoodIDs(potions).Select(id => FoodManager.Instance.ReturnSpriteForID(id).name)); }
		Assert.Equal("PlainBagel,Tomato,Apple,Carrot,Water", Names(false));
		Assert.Equal("EnergyPotion,SatietyPotion", Names(true));
		VariablesManager.level = 3;
		Assert.Equal(11, FoodManager.Instance.ReturnAllAvailableFoodIDs(false).Count);
		Assert.Equal("EnergyPotion,SatietyPotion,InsomniaPotion", Names(true));
	}
}
