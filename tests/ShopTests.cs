/*
 * Checks the main scene's shops: room, wardrobe and parrot shops, browsing item categories, buying
 * with coins, locked items, new-item counters, and what is saved for the next launch. Start
 * launches the main scene and sets the coin balance directly, and Browse opens a shop and steps
 * through one category with RoomsAndWardrobe commands. Results are read from the UI, from static
 * game state, and from saved prefs through Pref. Tests that check saving quit and relaunch with
 * keepPrefs, so the stored prefs are read back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// These are the UI paths of the bottom bar in the living-room, wardrobe and parrot shops.
	/// </summary>
	const string LR = "Canvas/LivingRoomShop/BottomInterface/";
	const string WA = "Canvas/WardrobeShop/BottomInterface/";
	const string PA = "Canvas/ParrotShop/BottomInterface/";

	static void Start(int coins = 300, bool keepPrefs = false)
	{
		Game.Start("MainScene", keepPrefs);
		Game.Do("wait 0.1");
		// The coins are set after the scene has run for 0.1 seconds, replacing whatever balance it
		// loaded.
		VariablesManager.money = coins;
	}

	static string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

	static bool Shown(string path) { return Game.Find(path).activeInHierarchy; }

	/// <summary>
	/// An answer such as AI_LRCA = 1 loses the key plus the three characters of " = ", so
	/// Substring(7 + 3) leaves 1.
	/// </summary>
	static string Pref(string key) { return Game.Do("prefs " + key).Substring(key.Length + 3); }

	static string Sprite(string path) { return Game.Find(path).GetComponent<SpriteRenderer>().sprite.name; }

	static Material Skin() { return Game.Find("Pet/Body").GetComponent<SkinnedMeshRenderer>().material; }

	static void Browse(string open, int category, int steps)
	{
		// open names a VariablesManager method, category is an index into RoomsAndWardrobe's
		// categories, and steps is the number of forward moves.
		Game.Do("call VariablesManager " + open);
		Game.Do("call RoomsAndWardrobe OpenItemCategory " + category);
		for (int i = 0; i < steps; i++) Game.Do("call RoomsAndWardrobe NextInCategory 1");
	}

	[Fact]
	public void ShopMenuOpensWithRedNewItemCounters()
	{
		Start();
		Game.Do("call VariablesManager OpenShopCategories");
		Assert.True(Shown("Canvas/ShopCategories/AnimationHolder"));
		Assert.True(Shown("Canvas/ShopCategories/AnimationHolder/ButtonLivingRoom/RedCircle"));
		Assert.Equal("2", Text("Canvas/ShopCategories/AnimationHolder/ButtonParrot/RedCircle/NewItemsText"));
		// The same call closes the menu again.
		Game.Do("call VariablesManager OpenShopCategories");
		Assert.False(Shown("Canvas/ShopCategories/AnimationHolder"));
	}

	[Fact]
	public void EachRoomShopOpensAndClosesAgain()
	{
		Start();
		foreach (string room in new[] { "LivingRoom", "Kitchen", "Fitness", "Bedroom" })
		{
			Game.Do("call VariablesManager Open" + room + "Shop");
			Assert.True(Shown("Canvas/" + room + "Shop"));
			// Each room shop hides the main interface while it is open and brings it back on
			// closing.
			Assert.False(Shown("Canvas/Interface"));
			Game.Do("call VariablesManager Close" + room + "Shop");
			Assert.False(Shown("Canvas/" + room + "Shop"));
			Assert.True(Shown("Canvas/Interface"));
		}
	}

	[Fact]
	public void BrowsingShowsNamePriceOrLockAndTheItemInTheRoom()
	{
		Start();
		Browse("OpenLivingRoomShop", 0, 0);
		Assert.Equal("Old Armchair", Text(LR + "ItemName"));
		// The first chair is owned and selected, so the selection toggle shows instead of a price.
		Assert.True(Shown(LR + "ButtonBuy/BgImageSelection/ON"));
		Game.Do("call RoomsAndWardrobe NextInCategory 1");
		Assert.Equal("150", Text(LR + "ButtonBuy/BgImageButtonBuy/Price"));
		// Browsing previews the item in the room, and closing the shop at the end puts the owned
		// chair back.
		Assert.Equal("Green Sofa", Sprite("1_LivingRoom/Chair"));
		Game.Do("call RoomsAndWardrobe NextInCategory 1");
		// The third chair needs level 2, so the locked panel shows its price of 400 and the
		// required level.
		Assert.True(Shown(LR + "ButtonBuy/BgImageLocked"));
		Assert.Equal("400", Text(LR + "ButtonBuy/BgImageLocked/Price"));
		Assert.Equal("2", Text(LR + "ButtonBuy/BgImageLocked/RequiredLevel"));
		Game.Do("call VariablesManager CloseLivingRoomShop");
		Assert.Equal("Old Armchair", Sprite("1_LivingRoom/Chair"));
	}

	[Fact]
	public void BuyingPaysEarnsAndSavesThenOwnedItemsSwitch()
	{
		Start();
		Browse("OpenLivingRoomShop", 1, 1);
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Game.Do("wait 1");
		// The second item of category 1 costs 120, so 300 - 120 = 180. The purchase also updates
		// the saved level string, appends CA#1 to the owned codes and sets the selected index
		// AI_LRCA to 1.
		Assert.Equal(180, VariablesManager.money);
		Assert.Equal("1_32_400", Pref("AllForLevel"));
		Assert.EndsWith("_TV#0_CA#1", Pref("LivingRoomItems"));
		Assert.Equal("1", Pref("AI_LRCA"));
		// Stepping back to the owned item and buying it selects it again without charging.
		Game.Do("call RoomsAndWardrobe NextInCategory -1");
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Assert.Equal("0", Pref("AI_LRCA"));
		Assert.Equal(180, VariablesManager.money);
	}

	[Fact]
	public void TooFewCoinsOpenGetCoins()
	{
		Start(coins: 100);
		Browse("OpenLivingRoomShop", 0, 1);
		// The price of 150 is more than the 100 coins, so the coin offer opens and nothing is
		// charged or recorded.
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Assert.True(Shown("Canvas/GetCoins"));
		Assert.Equal(100, VariablesManager.money);
		Assert.DoesNotContain("CH#1", Pref("LivingRoomItems"));
	}

	[Fact]
	public void ALockedItemAsksFirstAndCostsPricePlusTheFee()
	{
		Start(coins: 2000);
		Browse("OpenLivingRoomShop", 0, 2);
		// The first buy only opens the confirmation. It shows 1400, the 400 price plus a 1000 fee,
		// and the required level, while the coins stay at 2000.
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Assert.True(Shown(LR + "BuyLockedItemPopup"));
		Assert.Equal("1400", Text(LR + "BuyLockedItemPopup/AnimationHolder/Body/ButtonsHolder/ButtonBuy/Price"));
		Assert.Equal("2", Text(LR + "BuyLockedItemPopup/AnimationHolder/Body/ContentHolder/TextBG/Level"));
		Assert.Equal(2000, VariablesManager.money);
		// Buying again from the popup pays, so 2000 - 1400 = 600, and chair 2 becomes the selected
		// one.
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Assert.Equal(600, VariablesManager.money);
		Assert.Equal("2", Pref("AI_LRCH"));
	}

	[Fact]
	public void TheLockedItemPopupClosesBackToTheShop()
	{
		Start();
		Browse("OpenLivingRoomShop", 0, 2);
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		// Calling Close and then TurnOff hides the popup. Escape on a reopened popup starts its
		// departing animation and returns escape handling to the shop with buyingLockedItem
		// cleared.
		Game.Do("call RoomsAndWardrobe CloseLockedItemPopup");
		Game.Do("call RoomsAndWardrobe TurnOffLockedItemPopup");
		Assert.False(Shown(LR + "BuyLockedItemPopup"));
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Game.Do("key Escape");
		Assert.Equal("PopupDeparting", Game.Find(LR + "BuyLockedItemPopup").GetComponent<Animator>().currentState);
		Assert.Equal(VariablesManager.location.LivingRoomShop, VariablesManager.Instance.currentLocationForEscapeButton);
		Assert.False(RoomsAndWardrobe.Instance.buyingLockedItem);
		Assert.True(Shown("Canvas/LivingRoomShop"));
	}

	[Fact]
	public void TheWardrobePreviewsOnThePetAndTakesItOffOnClosing()
	{
		Start();
		// As the assertions show, categories 15 to 18 hold fur, eyes, clothes and hats. Clothes
		// set a decal texture and set blend shape 32 to 100.
		Browse("OpenWardrobe", 15, 1);
		Assert.Equal("Spotted Fur", Skin().GetTexture("_MainTex").name);
		Browse("OpenWardrobe", 16, 1);
		Assert.Equal("Blue Eyes", Game.Find("Pet/Eyes").GetComponent<MeshRenderer>().material.GetTexture("_MainTex").name);
		Browse("OpenWardrobe", 17, 0);
		Assert.Equal("T-Shirt", Skin().GetTexture("_DecalTex").name);
		Assert.Equal(100f, RoomsAndWardrobe.Instance.pet.GetBlendShapeWeight(32));
		Browse("OpenWardrobe", 18, 0);
		Assert.True(Shown("Pet/Head/HeadCap"));
		Assert.Equal("Dressing", Game.Find("Pet").GetComponent<Animator>().currentState);
		// Closing the wardrobe drops the unbought previews: the hat is hidden, the fur goes back
		// to Natural Fur and there is no decal.
		Game.Do("call VariablesManager CloseWardrobeShop");
		Assert.False(Shown("Pet/Head/HeadCap"));
		Assert.Equal("Natural Fur", Skin().GetTexture("_MainTex").name);
		Assert.Null(Skin().GetTexture("_DecalTex"));
	}

	[Fact]
	public void ClothesAndHatsComeOffAgain()
	{
		Start(coins: 1000);
		Browse("OpenWardrobe", 17, 0);
		// The first buy puts the item on, and a second buy on the same item takes it off. Taking
		// it off saves -1 as the selected index and clears the decal and the blend shape.
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Assert.Equal("-1", Pref("AI_WACL"));
		Assert.Null(Skin().GetTexture("_DecalTex"));
		Assert.Equal(0f, RoomsAndWardrobe.Instance.pet.GetBlendShapeWeight(32));
		Browse("OpenWardrobe", 18, 0);
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Assert.True(Shown("Pet/Head/HeadCap"));
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Assert.False(Shown("Pet/Head/HeadCap"));
		Assert.Equal("-1", Pref("AI_WAHE"));
	}

	[Fact]
	public void ParrotsAreBoughtShownAndHiddenAndTheStoreParrotStaysUnpaid()
	{
		Start(coins: 1000);
		Game.Do("call VariablesManager OpenParrotShop");
		Assert.Equal("Green Parrot", Text(PA + "ItemName"));
		// The first parrot costs 150 (1000 to 850), is recorded in Parrots and appears as a clone
		// under ActiveParrot. Buying it again hides it and saves -1.
		Game.Do("call RoomsAndWardrobe BuyParrot");
		Assert.Equal(850, VariablesManager.money);
		Assert.Equal("0", Pref("Parrots"));
		Assert.True(Shown("ActiveParrot/ParrotGreen(Clone)"));
		Game.Do("call RoomsAndWardrobe BuyParrot");
		Assert.False(Shown("ActiveParrot"));
		Assert.Equal("-1", Pref("AI_PARR"));
		// The next parrot has a store price. Buying it charges no coins and adds nothing to
		// Parrots, and it is not shown after closing.
		Game.Do("call RoomsAndWardrobe NextInCategory_Parrots 1");
		Assert.Equal("1.99$", Text(PA + "ButtonBuy/BgImageButtonBuyInapp/Price"));
		Game.Do("call RoomsAndWardrobe BuyParrot");
		Assert.Equal(850, VariablesManager.money);
		Assert.Equal("0", Pref("Parrots"));
		Game.Do("call VariablesManager CloseParrotShop");
		Assert.False(Shown("ParrotSlot/ParrotRainbow"));
	}

	[Fact]
	public void TheIndicatorShowsWhereTheFitnessEquipmentGoes()
	{
		Start();
		Game.Do("call VariablesManager OpenFitnessShop");
		Assert.True(Shown("Canvas/FitnessShop/Indicators/EquipmentTop"));
		// Item 1 of category 8 moves the indicator from the top spot to the bottom spot.
		Browse("OpenFitnessShop", 8, 1);
		Assert.True(Shown("Canvas/FitnessShop/Indicators/EquipmentBottom"));
		Assert.False(Shown("Canvas/FitnessShop/Indicators/EquipmentTop"));
	}

	[Fact]
	public void ALevelUpListsTheItemsItUnlocksAndOpensTheirShop()
	{
		Start();
		// Gaining 400 experience triggers a level-up whose panel names the two items it unlocks,
		// and opening item 2 jumps to its shop entry.
		Game.Do("call VariablesManager UpdateExp 400");
		Game.Do("wait 1");
		Assert.Equal("Leather Sofa", Text("Canvas/NewLevelHolder/AnimationHolder/Items/Item1/Name"));
		Assert.Equal("Mirror", Text("Canvas/NewLevelHolder/AnimationHolder/Items/Item2/Name"));
		Game.Do("call VariablesManager OpenUnlockedItem 2");
		Game.Do("wait 0.5");
		Assert.True(Shown("Canvas/LivingRoomShop"));
		Assert.Equal("Mirror", Text(LR + "ItemName"));
		Assert.Equal("350", Text(LR + "ButtonBuy/BgImageButtonBuy/Price"));
	}

	[Fact]
	public void EverythingBoughtIsThereAfterARestart()
	{
		Start(coins: 1000);
		Browse("OpenFitnessShop", 9, 1);
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Browse("OpenWardrobe", 18, 1);
		Game.Do("call RoomsAndWardrobe BuyCategoryItem");
		Game.Do("call VariablesManager OpenParrotShop");
		Game.Do("call RoomsAndWardrobe BuyParrot");
		// After quitting and relaunching with prefs kept, the kettlebell replaces the light
		// dumbbells, the headphones are worn and mark the ears covered, and the parrot returns.
		Game.Do("quit");
		Start(keepPrefs: true);
		Assert.True(Game.Find("Pet/GymWeight/Kettlebell").activeSelf);
		Assert.False(Game.Find("Pet/GymWeight/DumbbellsLight").activeSelf);
		Assert.True(Shown("Pet/Head/HeadHeadphones"));
		Assert.True(RoomsAndWardrobe.Instance.earCovered);
		Assert.True(Shown("ActiveParrot/ParrotGreen(Clone)"));
		Assert.True(VariablesManager.Instance.atLeastOneParrotBought);
	}

	[Fact]
	public void OwnedItemCodesAreReadBackAtTheStart()
	{
		Start();
		// Owned codes are category#index pairs joined by underscores. CH#3 together with AI_LRCH 3
		// selects the fourth chair, and Save flushes the prefs before the relaunch.
		PlayerPrefs.SetString("LivingRoomItems", "CH#0_CA#0_WA#0_WP#0_WP#1_WP#2_WP#3_TV#0_CH#3");
		PlayerPrefs.SetInt("AI_LRCH", 3);
		PlayerPrefs.Save();
		Start(keepPrefs: true);
		Assert.Equal("Royal Throne", Sprite("1_LivingRoom/Chair"));
		Browse("OpenLivingRoomShop", 0, 0);
		Assert.Equal("Royal Throne", Text(LR + "ItemName"));
		Assert.True(Shown(LR + "ButtonBuy/BgImageSelection/ON"));
	}

	[Fact]
	public void BrowsingWrapsAroundBothWays()
	{
		Start();
		Browse("OpenLivingRoomShop", 0, 0);
		// From the first chair, -1 wraps to the last (the fourth chair), and +1 wraps back to the
		// first.
		Game.Do("call RoomsAndWardrobe NextInCategory -1");
		Assert.Equal("Royal Throne", Text(LR + "ItemName"));
		Game.Do("call RoomsAndWardrobe NextInCategory 1");
		Assert.Equal("Old Armchair", Text(LR + "ItemName"));
	}

	[Fact]
	public void NewItemsAreCountedUpToTheLevelUntilSeen()
	{
		Start();
		Game.Do("call VariablesManager OpenShopCategories");
		// At level 1 one chair counts as new. Browsing to index 1 marks the first two chairs seen,
		// saved as 1#1#0#0 with one flag per chair.
		Assert.Equal("1", Text("Canvas/LivingRoomShop/NewItemsChair/NewItemsText"));
		Browse("OpenLivingRoomShop", 0, 1);
		Game.Do("call VariablesManager CloseLivingRoomShop");
		Assert.False(Game.Find("Canvas/LivingRoomShop/NewItemsChair").activeSelf);
		Assert.Equal("1#1#0#0", Pref("LRCH_Seen"));
		// Raising the level to 2 adds the chair locked at level 2 to the count, so the counter
		// shows 1 again.
		VariablesManager.level = 2;
		Game.Do("call VariablesManager OpenShopCategories");
		Assert.Equal("1", Text("Canvas/LivingRoomShop/NewItemsChair/NewItemsText"));
	}
}
