/*
 * Keeps the pet's food stock and drives the kitchen plates and the food shop screens. Awake builds
 * the seven category lists from FoodManagerInit and adds the quantities saved under "BoughtFood".
 * After that, quantity changes go through ChangeQuantity and then FillArrayBoughtFood, which
 * rebuilds boughtFood, refreshes numberOfEnergyPotions and saves again. Food is addressed by an id
 * of category * 100 + index, which FoodList and FoodWithID decode. The plates show a window of
 * five boughtFood entries starting at firstFoodOnPlates, and FeedPet uses up one item and redraws
 * them. The shop switches among four panels under AnimationHolder, while a coroutine counts down
 * the grow-food pot and saves its remaining seconds with a timestamp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FoodManager : MonoBehaviour
{
	/// <summary>
	/// Finds the scene's FoodManager on the first read and caches it; if the scene has none, this
	/// returns null.
	/// </summary>
	public static FoodManager Instance
	{
		get
		{
			if (FoodManager.instance == null)
			{
				FoodManager.instance = (FindObjectOfType(typeof(FoodManager)) as FoodManager);
			}
			return FoodManager.instance;
		}
	}

	private static FoodManager instance;

	public GameObject arrowLeft;

	public GameObject arrowRight;

	public int priceOfEnergyPotion;

	/// <summary>
	/// Shop prices by food type, looked up by PriceOfType: types 1-3 use priceType1-3 and types 4-6
	/// use the _specials fields.
	/// </summary>
	public int priceType1;

	public int priceType2;

	public int priceType3;

	public int priceType1_specials;

	public int priceType2_specials;

	public int priceType3_specials;

	[HideInInspector]
	public List<FoodManagerInit.Food> fastFood;

	[HideInInspector]
	public List<FoodManagerInit.Food> bagels;

	[HideInInspector]
	public List<FoodManagerInit.Food> fruits;

	[HideInInspector]
	public List<FoodManagerInit.Food> vegetables;

	[HideInInspector]
	public List<FoodManagerInit.Food> desserts;

	[HideInInspector]
	public List<FoodManagerInit.Food> drinks;

	[HideInInspector]
	public List<FoodManagerInit.Food> potions;

	// Ids of the owned foods and potions in the order they lie on the plates; an id is category * 100 + index.
	[HideInInspector]
	public List<int> boughtFood = new List<int>();

	[HideInInspector]
	public int currentCategory;

	[HideInInspector]
	public int ShopLocation;
	//1 - food categories, 2 - the foods of a category, 3 - make your own food, 4 - grow food
	//5, 6 - make your own food / grow food closed from the banner

	[HideInInspector]
	public int numberOfEnergyPotions;

	/// <summary>
	/// Set to 1 when the grow-food screen opens and back to 0 by CloseFoodShop.
	/// </summary>
	[HideInInspector]
	public int cooldownForGrowFoodInstant;

	/// <summary>
	/// Width of the plate window: SetFoodOnPlates fills FoodSlot1 to FoodSlot5, and ArrowClicked
	/// pages by this many.
	/// </summary>
	int numberOfPlates = 5;
	/// <summary>
	/// Index into boughtFood of the food on the first plate; ArrowClicked and the reset in
	/// SetFoodOnPlates keep it a multiple of numberOfPlates.
	/// </summary>
	int firstFoodOnPlates = 0;
	/// <summary>
	/// Seconds one pot takes to grow, and the value the countdown restarts at after a vegetable is
	/// added.
	/// </summary>
	int growFoodTime = 600;
	int growFoodSecondsLeft;

	private void Awake()
	{
		// Fresh lists start with every quantity at zero, because NewFood never sets it, so the
		// saved counts below are added onto zero.
		fastFood = FoodManagerInit.Foods(1);
		bagels = FoodManagerInit.Foods(2);
		fruits = FoodManagerInit.Foods(3);
		vegetables = FoodManagerInit.Foods(4);
		desserts = FoodManagerInit.Foods(5);
		drinks = FoodManagerInit.Foods(6);
		potions = FoodManagerInit.Foods(7);

		// "BoughtFood" = "id#quantity;id#quantity..."
		string[] saved = PlayerPrefs.GetString("BoughtFood").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
		// An entry such as "402#3" adds 3 to index 2 of the vegetables list; when nothing was
		// saved, the split yields no entries and nothing is added.
		for (int i = 0; i < saved.Length; i++)
		{
			string[] food = saved[i].Split('#');
			ChangeQuantity(int.Parse(food[0]), int.Parse(food[1]));
		}

		// Rebuilds boughtFood from the loaded quantities and writes the same data back.
		FillArrayBoughtFood();
	}

	/// <summary>
	/// Maps a category number to its list; any number other than 1-6, including 7, gives the
	/// potions list.
	/// </summary>
	List<FoodManagerInit.Food> FoodList(int category)
	{
		switch (category)
		{
			case 1:
				return fastFood;
			case 2:
				return bagels;
			case 3:
				return fruits;
			case 4:
				return vegetables;
			case 5:
				return desserts;
			case 6:
				return drinks;
			default:
				return potions;
		}
	}

	/// <summary>
	/// The hundreds give the category and the remainder gives the index, e.g. 402 is vegetables[2]
	/// (Corn).
	/// </summary>
	FoodManagerInit.Food FoodWithID(int id)
	{
		return FoodList(id / 100)[id % 100];
	}

	/// <summary>
	/// Food is a struct, so the list element is copied out, changed and stored back; changing only
	/// the copy would leave the list untouched.
	/// </summary>
	void ChangeQuantity(int id, int amount)
	{
		List<FoodManagerInit.Food> list = FoodList(id / 100);
		FoodManagerInit.Food food = list[id % 100];
		food.quantity += amount;
		list[id % 100] = food;
	}

	/// <summary>
	/// Any type other than 1-5, including the potions' 0, falls to priceType3_specials.
	/// </summary>
	int PriceOfType(int type)
	{
		switch (type)
		{
			case 1:
				return priceType1;
			case 2:
				return priceType2;
			case 3:
				return priceType3;
			case 4:
				return priceType1_specials;
			case 5:
				return priceType2_specials;
			default:
				return priceType3_specials;
		}
	}

	/// <summary>
	/// Adds one of item id from the open category and updates that item's counter in the shop grid,
	/// whose Item children are numbered from 1 (index 0 is Item1).
	/// </summary>
	public void AddFood(int id)
	{
		AddFoodWithID(currentCategory * 100 + id, 1);
		transform.Find("AnimationHolder/BuyFood/Items/Item" + (id + 1) + "/QuantityText").GetComponent<Text>().text = FoodList(currentCategory)[id].quantity.ToString();
	}

	// The buy button of a food in the shop: a locked food is not bought; without coins enough Get Coins opens.
	public void BuyFood(int id)
	{
		FoodManagerInit.Food food = FoodList(currentCategory)[id];
		if (food.requiredLevel > VariablesManager.level)
			return;

		// The price follows the food's type, not its category, so every type-2 food costs
		// priceType2 whichever list it is in.
		int price = PriceOfType(food.type);
		if (VariablesManager.money >= price)
		{
			// Coins are taken before the food is added; AddFood saves the new stock at once.
			VariablesManager.Instance.UpdateMoney(-price);
			AddFood(id);
		}
		else
		{
			VariablesManager.Instance.OpenGetCoins();
		}
	}

	/// <summary>
	/// Takes a full id, such as 400 from the grow-food pot, and saves the change straight away
	/// through FillArrayBoughtFood.
	/// </summary>
	public void AddFoodWithID(int id, int amount)
	{
		ChangeQuantity(id, amount);
		FillArrayBoughtFood();
	}

	/// <summary>
	/// Lists the ids of every unlocked item, owned or not: only category 7 when potions is true,
	/// otherwise categories 1-6. At level 3, for example, fast food gives only 100 (Fries, level
	/// 2), because HotDog needs level 4.
	/// </summary>
	public List<int> ReturnAllAvailableFoodIDs(bool potions)
	{
		List<int> ids = new List<int>();

		for (int category = potions ? 7 : 1; category <= (potions ? 7 : 6); category++)
		{
			List<FoodManagerInit.Food> list = FoodList(category);
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].requiredLevel <= VariablesManager.level)
				{
					ids.Add(category * 100 + i);
				}
			}
		}

		return ids;
	}

	public Sprite ReturnSpriteForID(int id)
	{
		return FoodWithID(id).sprite;
	}

	/// <summary>
	/// Rebuilds boughtFood in category-then-index order, so plates show food before potions, and
	/// writes the same items as the "id#quantity;" string that Awake reads back. Items with a
	/// quantity of zero or less are left out of both. For example, 2 carrots and 1 energy potion
	/// give [400, 700] and "400#2;700#1;".
	/// </summary>
	public void FillArrayBoughtFood()
	{
		boughtFood.Clear();
		string saved = string.Empty;

		for (int category = 1; category <= 7; category++)
		{
			List<FoodManagerInit.Food> list = FoodList(category);
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].quantity > 0)
				{
					boughtFood.Add(category * 100 + i);
					saved += (category * 100 + i) + "#" + list[i].quantity + ";";
				}
			}
		}

		// The energy potion is index 0 of category 7, so its id is 700.
		numberOfEnergyPotions = potions[0].quantity;

		PlayerPrefs.SetString("BoughtFood", saved);
		PlayerPrefs.Save();
	}

	public void SpendOneDrinkPotion()
	{
		// Uses up one of id 700, the first potion in the catalogue.
		ChangeQuantity(700, -1);
		FillArrayBoughtFood();
	}

	#region Kitchen plates

	/// <summary>
	/// Plates past the end of boughtFood are hidden. If eating has emptied the last page, the
	/// window returns to the start. For example, with 7 items and first at 5, plates show items 5
	/// and 6 and hide three; the left arrow shows and the right arrow hides, since 5 + 5 &lt; 7 is
	/// false.
	/// </summary>
	public void SetFoodOnPlates()
	{
		if (firstFoodOnPlates >= boughtFood.Count)
		{
			firstFoodOnPlates = 0;
		}

		for (int i = 0; i < numberOfPlates; i++)
		{
			Transform food = VariablesManager.Instance.kitchen.Find("FoodSlot" + (i + 1) + "/Food");
			if (firstFoodOnPlates + i < boughtFood.Count)
			{
				PutFoodOnPlate(food, firstFoodOnPlates + i, i);
			}
			else
			{
				food.gameObject.SetActive(false);
			}
		}

		arrowLeft.SetActive(firstFoodOnPlates > 0);
		arrowRight.SetActive(firstFoodOnPlates + numberOfPlates < boughtFood.Count);
	}

	/// <summary>
	/// Stores both indices on the plate's FoodInstance, so a later drag knows which boughtFood
	/// entry it carries and which plate it sits on.
	/// </summary>
	void PutFoodOnPlate(Transform food, int selectedFoodIndex, int foodPlateIndex)
	{
		FoodManagerInit.Food f = FoodWithID(boughtFood[selectedFoodIndex]);
		food.GetComponent<SpriteRenderer>().sprite = f.sprite;
		food.Find("QuantityText").GetComponent<Text>().text = f.quantity.ToString();
		food.GetComponent<FoodInstance>().selectedFoodIndex = selectedFoodIndex;
		food.GetComponent<FoodInstance>().foodPlateIndex = foodPlateIndex;
		food.gameObject.SetActive(true);
	}

	// The arrows beside the plates: -1 shows the previous plateful of food, 1 the next.
	public void ArrowClicked(int direction)
	{
		// Clamped at 0 when going back; a step past the end is reset to 0 by SetFoodOnPlates.
		firstFoodOnPlates = Mathf.Max(0, firstFoodOnPlates + direction * numberOfPlates);
		SetFoodOnPlates();
		SoundManager.Instance.Play_ButtonClick4();
	}

	/// <summary>
	/// Redraws one plate for a given boughtFood index and hides it when the index is past the end
	/// of the list.
	/// </summary>
	public void DetermineIndexAndTypeOfSelectedFood(Transform food, int selectedFoodIndex, int foodPlateIndex)
	{
		if (selectedFoodIndex < boughtFood.Count)
		{
			PutFoodOnPlate(food, selectedFoodIndex, foodPlateIndex);
		}
		else
		{
			food.gameObject.SetActive(false);
		}
	}

	// The food of a plate let go on the pet: it eats or drinks it and one of it is used up; a full pet eats nothing (false).
	public bool FeedPet(int selectedFoodIndex)
	{
		// The id is read before the quantity changes; boughtFood is rebuilt afterwards, and plate
		// indices match it again only after SetFoodOnPlates runs.
		int id = boughtFood[selectedFoodIndex];
		VariablesManager vm = VariablesManager.Instance;

		// During the tutorial, any item counts toward the tutorial's hunger step, even a potion,
		// and the full-hunger check is skipped.
		if (vm.tutorialFinished < 1)
		{
			vm.StartCoroutine(vm.IncreaseHungerFullTutorial());
		}
		else if (id == 700)
		{
			vm.DrinkEnergyPotionFromFoodTray();
		}
		else if (id == 701)
		{
			vm.DrinkSatietyPotionFromFoodTray();
		}
		else if (id == 702)
		{
			vm.DrinkInsomniaPotionFromFoodTray();
		}
		else if (id == 703)
		{
			vm.DrinkMaxPotionFromFoodTray();
		}
		else if (vm.hunger >= 100)
		{
			return false;
		}
		else
		{
			vm.StartCoroutine(vm.IncreaseHungerWithFoodType(FoodWithID(id).type));
		}

		// One item is used up whichever branch ran; then the stock is saved and the plates are
		// redrawn.
		ChangeQuantity(id, -1);
		FillArrayBoughtFood();
		SetFoodOnPlates();
		return true;
	}

	/// <summary>
	/// Hides the plate slots and both arrows; EnableAllPlatesAfterKitchenShop shows the slots again
	/// but leaves the arrows to the next SetFoodOnPlates.
	/// </summary>
	public void DisableAllPlatesBeforeKitchenShop()
	{
		for (int i = 1; i <= numberOfPlates; i++)
		{
			VariablesManager.Instance.kitchen.Find("FoodSlot" + i).gameObject.SetActive(false);
		}

		arrowLeft.SetActive(false);
		arrowRight.SetActive(false);
	}

	public void EnableAllPlatesAfterKitchenShop()
	{
		for (int i = 1; i <= numberOfPlates; i++)
		{
			VariablesManager.Instance.kitchen.Find("FoodSlot" + i).gameObject.SetActive(true);
		}
	}

	#endregion

	#region Food shop

	/// <summary>
	/// Activates the shop holder and the one panel whose name matches; any other string hides all
	/// four panels.
	/// </summary>
	void ShowScreen(string screen)
	{
		Transform holder = transform.Find("AnimationHolder");
		holder.gameObject.SetActive(true);
		holder.Find("AllCategories").gameObject.SetActive(screen == "AllCategories");
		holder.Find("BuyFood").gameObject.SetActive(screen == "BuyFood");
		holder.Find("MakeYourOwnFood").gameObject.SetActive(screen == "MakeYourOwnFood");
		holder.Find("GrowFood").gameObject.SetActive(screen == "GrowFood");
	}

	/// <summary>
	/// Each food gets an Item child numbered from 1 that shows its sprite, price, owned count and a
	/// lock with the level needed. Grid children beyond the list's length are hidden, so shorter
	/// lists leave spare slots hidden.
	/// </summary>
	void OpenCategory(int category)
	{
		currentCategory = category;
		ShopLocation = 2;
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.BuyFood;
		ShowScreen("BuyFood");

		List<FoodManagerInit.Food> list = FoodList(category);
		Transform items = transform.Find("AnimationHolder/BuyFood/Items");
		for (int i = 0; i < list.Count; i++)
		{
			Transform item = items.Find("Item" + (i + 1));
			item.gameObject.SetActive(true);
			item.GetComponent<Image>().sprite = list[i].sprite;
			item.Find("PriceText").GetComponent<Text>().text = PriceOfType(list[i].type).ToString();
			item.Find("QuantityText").GetComponent<Text>().text = list[i].quantity.ToString();
			// Locked when requiredLevel is above the player's level; BuyFood refuses locked items
			// as well.
			item.Find("Locked").gameObject.SetActive(list[i].requiredLevel > VariablesManager.level);
			item.Find("Locked/LevelText").GetComponent<Text>().text = list[i].requiredLevel.ToString();
		}
		for (int i = list.Count; i < items.childCount; i++)
		{
			items.GetChild(i).gameObject.SetActive(false);
		}

		SoundManager.Instance.Play_ButtonClick4();
	}

	/// <summary>
	/// Button handlers for the six shop categories; potions (category 7) have no category screen
	/// here.
	/// </summary>
	public void OpenFastFood()
	{
		OpenCategory(1);
	}

	public void OpenBagels()
	{
		OpenCategory(2);
	}

	public void OpenFruits()
	{
		OpenCategory(3);
	}

	public void OpenVegetables()
	{
		OpenCategory(4);
	}

	public void OpenDesserts()
	{
		OpenCategory(5);
	}

	public void OpenDrinks()
	{
		OpenCategory(6);
	}

	public void CloseFoodShop()
	{
		// Stops the pot countdown; the saved "GrowFoodTime" and "GrowFoodDate" let
		// OpenGrowFoodInstant work out the time that passed while closed.
		StopGrowFoodTimers();
		transform.Find("AnimationHolder/MakeYourOwnFood/Tutorial").gameObject.SetActive(false);
		// Panels return to the categories screen before the holder is hidden, so the next opening
		// starts there.
		ShowScreen("AllCategories");
		transform.Find("AnimationHolder").gameObject.SetActive(false);

		ShopLocation = 0;
		cooldownForGrowFoodInstant = 0;
		VariablesManager.Instance.parrotNoSounds = false;
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Default;
		VariablesManager.Instance.DetermineCameraPositionAfterShop();
		SoundManager.Instance.Play_ButtonClick4();
	}

	// true: the coins holder and exit button stand where the food shop has them; false: lower, for the grow-food screen.
	public void RepositionCoinsAndExitBecauseOfGrowFood(bool value)
	{
		float y = value ? 580f : 480f;
		((RectTransform)transform.Find("AnimationHolder/CoinsHolder")).anchoredPosition = new Vector2(-230f, y);
		((RectTransform)transform.Find("AnimationHolder/ButtonExit")).anchoredPosition = new Vector2(280f, y);
	}

	/// <summary>
	/// The tutorial shows while "MakeFoodTutorial" reads 0, which is also what GetInt returns while
	/// the key is missing, so it appears on the first visit until CloseTutorialMakeYourOwnFood
	/// stores 1.
	/// </summary>
	public void OpenMakeYourOwnFoodInstant()
	{
		ShowScreen("MakeYourOwnFood");
		RepositionCoinsAndExitBecauseOfGrowFood(true);
		transform.Find("AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>().overrideSorting = true;
		ShopLocation = 3;

		if (PlayerPrefs.GetInt("MakeFoodTutorial") == 0)
		{
			transform.Find("AnimationHolder/MakeYourOwnFood/Tutorial").gameObject.SetActive(true);
			VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.MakeFoodTutorial;
		}
	}

	public void CloseTutorialMakeYourOwnFood()
	{
		transform.Find("AnimationHolder/MakeYourOwnFood/Tutorial").gameObject.SetActive(false);
		PlayerPrefs.SetInt("MakeFoodTutorial", 1);
		PlayerPrefs.Save();
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.MakeYourOwnFood;
		SoundManager.Instance.Play_ButtonClick4();
	}

	#endregion

	#region Grow food

	public void OpenGrowFoodInstant()
	{
		ShowScreen("GrowFood");
		RepositionCoinsAndExitBecauseOfGrowFood(false);
		ShopLocation = 4;
		cooldownForGrowFoodInstant = 1;

		// The pot keeps growing while the screen is closed or the app is away: "GrowFoodTime" seconds were left at "GrowFoodDate".
		growFoodSecondsLeft = growFoodTime;
		if (PlayerPrefs.HasKey("GrowFoodDate"))
		{
			// Example: 120 seconds saved and 50 seconds away leave 70. An absence longer than the
			// saved time leaves zero or less, and the first tick then adds one vegetable.
			TimeSpan away = DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("GrowFoodDate"));
			growFoodSecondsLeft = PlayerPrefs.GetInt("GrowFoodTime") - (int)away.TotalSeconds;
		}

		// Started by name so that StopGrowFoodTimers can stop it by the same name.
		StartCoroutine("GrowFoodTimer");
	}

	public void StopGrowFoodTimers()
	{
		StopCoroutine("GrowFoodTimer");
	}

	/// <summary>
	/// Runs once a second. When the count reaches zero, it adds one of id 400 (the first vegetables
	/// entry) and restarts at growFoodTime. It then saves the seconds left with the current time
	/// and shows them as hh:mm:ss, e.g. 600 shows 00:10:00.
	/// </summary>
	IEnumerator GrowFoodTimer()
	{
		while (true)
		{
			if (growFoodSecondsLeft <= 0)
			{
				// The pot's vegetable is grown: it joins the food on the plates and a new one is planted.
				AddFoodWithID(400, 1);
				growFoodSecondsLeft = growFoodTime;
			}

			PlayerPrefs.SetInt("GrowFoodTime", growFoodSecondsLeft);
			PlayerPrefs.SetString("GrowFoodDate", DateTime.Now.ToString());
			transform.Find("AnimationHolder/GrowFood/TimerText").GetComponent<Text>().text = TimeSpan.FromSeconds(growFoodSecondsLeft).ToString();

			yield return new WaitForSeconds(1f);
			growFoodSecondsLeft--;
		}
	}

	#endregion

	/// <summary>
	/// Finds the foods of categories 1-6 whose requiredLevel equals the current level exactly and
	/// fills up to three unlock slots for RoomsAndWardrobe. The static unlockedItemsSoFar is not
	/// reset here, so slots already taken count toward the three. Reaching level 5, for example,
	/// matches CheeseBagel, Corn and OrangeJuice.
	/// </summary>
	public void CheckAndUnlockItems()
	{
		for (int category = 1; category <= 6; category++)
		{
			List<FoodManagerInit.Food> list = FoodList(category);
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].requiredLevel != VariablesManager.level)
				{
					continue;
				}

				if (VariablesManager.unlockedItemsSoFar >= 3)
				{
					return;
				}

				VariablesManager.unlockedItemsSoFar++;
				Transform icon;
				Text itemName;
				if (VariablesManager.unlockedItemsSoFar == 1)
				{
					icon = RoomsAndWardrobe.Instance.icon1;
					itemName = RoomsAndWardrobe.Instance.name1;
					// The stored item id is the index within its list, paired with the category
					// label string, not the combined id.
					VariablesManager.unlockedItemID1 = i;
					VariablesManager.categoryID1 = list[i].category;
				}
				else if (VariablesManager.unlockedItemsSoFar == 2)
				{
					icon = RoomsAndWardrobe.Instance.icon2;
					itemName = RoomsAndWardrobe.Instance.name2;
					VariablesManager.unlockedItemID2 = i;
					VariablesManager.categoryID2 = list[i].category;
				}
				else
				{
					icon = RoomsAndWardrobe.Instance.icon3;
					itemName = RoomsAndWardrobe.Instance.name3;
					VariablesManager.unlockedItemID3 = i;
					VariablesManager.categoryID3 = list[i].category;
				}

				icon.GetComponent<Image>().sprite = list[i].sprite;
				itemName.text = list[i].name;
			}
		}
	}
}
