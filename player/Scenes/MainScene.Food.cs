// Scene table, main scene: the kitchen's food plates and arrows, the food shop's screens and FoodManager with its prices.
using UnityEngine;

public static partial class SceneTable
{
	static partial void MainSceneFood()
	{
		// Five plates on the kitchen's food tray; the food on each is dragged to the pet and snaps back (FoodInstance).
		for (int i = 1; i <= 5; i++)
		{
			GameObject plateFood = Obj("2_Kitchen/FoodSlot" + i + "/Food");
			plateFood.GetComponent<SpriteRenderer>();
			plateFood.AddComponent<FoodInstance>();
			plateFood.SetActive(false);
		}

		// The food shop (Canvas/FoodShop/AnimationHolder, hidden in MainScene.cs): categories, a category's foods,
		// make-your-own food with its tutorial, grow food.
		Obj("Canvas/FoodShop/AnimationHolder/AllCategories").GetComponent<Animator>();
		Hidden("Canvas/FoodShop/AnimationHolder/BuyFood");
		Hidden("Canvas/FoodShop/AnimationHolder/MakeYourOwnFood");
		Obj("Canvas/FoodShop/AnimationHolder/MakeYourOwnFood/MixerBottom/BowlFront").GetComponent<Canvas>();
		Hidden("Canvas/FoodShop/AnimationHolder/MakeYourOwnFood/Tutorial");
		Hidden("Canvas/FoodShop/AnimationHolder/GrowFood");
		Obj("Canvas/FoodShop/AnimationHolder/CoinsHolder/ButtonGetCoins/CoinsText");
		Obj("Canvas/FoodShop/AnimationHolder/ButtonExit");

		FoodManager manager = Add<FoodManager>("Canvas/FoodShop");
		manager.arrowLeft = Hidden("2_Kitchen/ArrowLeft");
		manager.arrowRight = Hidden("2_Kitchen/ArrowRight");
		manager.priceType1 = 10;
		manager.priceType2 = 20;
		manager.priceType3 = 40;
		manager.priceType1_specials = 30;
		manager.priceType2_specials = 50;
		manager.priceType3_specials = 100;
		manager.priceOfEnergyPotion = 50;
	}
}
