using System.Collections.Generic;
using UnityEngine;

public class FoodManager : MonoBehaviour
{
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

	public List<FoodManagerInit.Food> fruits;

	public int priceOfEnergyPotion;

	public int priceType1;

	public int priceType2;

	public int priceType3;

	public int priceType1_specials;

	public int priceType2_specials;

	public int priceType3_specials;

	[HideInInspector]
	public List<int> boughtFood = new List<int>();

	[HideInInspector]
	public int currentCategory;

	[HideInInspector]
	public int ShopLocation;

	[HideInInspector]
	public int numberOfEnergyPotions;

	[HideInInspector]
	public int cooldownForGrowFoodInstant;

	public void AddFood(int id)
	{
	}

	public void AddFoodWithID(int id, int amount)
	{
	}

	public List<int> ReturnAllAvailableFoodIDs(bool potions)
	{
		return new List<int>();
	}

	public Sprite ReturnSpriteForID(int id)
	{
		return null;
	}

	public void DetermineIndexAndTypeOfSelectedFood(Transform food, int selectedFoodIndex, int foodPlateIndex)
	{
	}

	public void RepositionCoinsAndExitBecauseOfGrowFood(bool value)
	{
	}

	public void CheckAndUnlockItems()
	{
	}

	public void CloseFoodShop()
	{
	}

	public void CloseTutorialMakeYourOwnFood()
	{
	}

	public void DisableAllPlatesBeforeKitchenShop()
	{
	}

	public void EnableAllPlatesAfterKitchenShop()
	{
	}

	public void FillArrayBoughtFood()
	{
	}

	public void OpenFastFood()
	{
	}

	public void OpenBagels()
	{
	}

	public void OpenFruits()
	{
	}

	public void OpenVegetables()
	{
	}

	public void OpenDesserts()
	{
	}

	public void OpenDrinks()
	{
	}

	public void OpenMakeYourOwnFoodInstant()
	{
	}

	public void OpenGrowFoodInstant()
	{
	}

	public void SetFoodOnPlates()
	{
	}

	public void SpendOneDrinkPotion()
	{
	}

	public void StopGrowFoodTimers()
	{
	}
}
