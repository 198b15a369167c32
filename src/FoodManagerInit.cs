/*
 * Builds the fixed food catalogue: each call to Foods returns a new list for one category. NewFood
 * fills each entry with a name, category label, hunger type, unlock level and a quantity of zero,
 * which FoodManager then raises from saved data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FoodManagerInit
{
	/// <summary>
	/// A value type: a changed copy must be written back into its list for the change to last.
	/// </summary>
	[Serializable]
	public struct Food
	{
		public string name;
		public string category;
		public int type;
		public int requiredLevel;
		public int quantity;
		public Sprite sprite;
	}

	// The food catalogue by the food shop's categories: 1 fast food, 2 bagels, 3 fruits, 4 vegetables, 5 desserts,
	// 6 drinks (with the specials, which the drinks screen shows), 7 the potions (energy, satiety, insomnia, max).
	// type is the hunger a food gives (VariablesManager.IncreaseHungerWithFoodType): 1-3 foods, 4-6 specials; potions 0.
	public static List<Food> Foods(int category)
	{
		// A category outside 1-7 gives an empty list.
		List<Food> list = new List<Food>();

		switch (category)
		{
			case 1:
				list.Add(NewFood("Fries", "Fast Food", 2, 2));
				list.Add(NewFood("HotDog", "Fast Food", 2, 4));
				list.Add(NewFood("Hamburger", "Fast Food", 3, 6));
				list.Add(NewFood("Pizza", "Fast Food", 3, 8));
				break;
			case 2:
				list.Add(NewFood("PlainBagel", "Bagels", 1, 1));
				list.Add(NewFood("SesameBagel", "Bagels", 2, 3));
				list.Add(NewFood("CheeseBagel", "Bagels", 2, 5));
				list.Add(NewFood("SalmonBagel", "Bagels", 3, 9));
				break;
			case 3:
				list.Add(NewFood("Tomato", "Fruits", 1, 1));
				list.Add(NewFood("Apple", "Fruits", 1, 1));
				list.Add(NewFood("Banana", "Fruits", 1, 2));
				list.Add(NewFood("Pineapple", "Fruits", 2, 6));
				break;
			case 4:
				list.Add(NewFood("Carrot", "Vegetables", 1, 1));
				list.Add(NewFood("Broccoli", "Vegetables", 1, 3));
				list.Add(NewFood("Corn", "Vegetables", 2, 5));
				list.Add(NewFood("Pumpkin", "Vegetables", 3, 10));
				break;
			case 5:
				list.Add(NewFood("Cupcake", "Desserts", 2, 2));
				list.Add(NewFood("Donut", "Desserts", 2, 4));
				list.Add(NewFood("IceCream", "Desserts", 2, 7));
				list.Add(NewFood("Cake", "Desserts", 3, 10));
				break;
			case 6:
				list.Add(NewFood("Water", "Drinks", 1, 1));
				list.Add(NewFood("Milk", "Drinks", 1, 3));
				list.Add(NewFood("OrangeJuice", "Drinks", 2, 5));
				// The specials sit inside the drinks list, so their ids are 603-605, and their
				// types 4-6 price them through the _specials fields.
				list.Add(NewFood("Smoothie", "Specials", 4, 4));
				list.Add(NewFood("SuperShake", "Specials", 5, 8));
				list.Add(NewFood("FeastBox", "Specials", 6, 12));
				break;
			case 7:
				// Order matters: FoodManager treats ids 700-703 as these four in this order, and
				// it tracks 700 as the energy potion count.
				list.Add(NewFood("EnergyPotion", "Potions", 0, 1));
				list.Add(NewFood("SatietyPotion", "Potions", 0, 1));
				list.Add(NewFood("InsomniaPotion", "Potions", 0, 3));
				list.Add(NewFood("MaxPotion", "Potions", 0, 5));
				break;
		}

		return list;
	}

	static Food NewFood(string name, string category, int type, int requiredLevel)
	{
		// quantity keeps its default of 0 here.
		Food food = new Food();
		food.name = name;
		food.category = category;
		food.type = type;
		food.requiredLevel = requiredLevel;
		food.sprite = new Sprite(name);
		return food;
	}
}
