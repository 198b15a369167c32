// Scene table, main scene: the kitchen's food plates and arrows, the food shop's screens and FoodManager with its prices.
using UnityEngine;

public static partial class SceneTable
{
	static partial void MainSceneFood()
	{
		// Five plates in a row below the pet on the kitchen's food tray; the food on each (touched through its collider) is
		// dragged to the pet, and its clip "FoodReturn" brings it back, ending in the event ReturnFoodToOriginalPos (FoodInstance).
		for (int i = 1; i <= 5; i++)
		{
			Obj("2_Kitchen/FoodSlot" + i).transform.localPosition = new Vector3(-3.6f + 1.2f * i, -2.5f, 0f);
			GameObject plateFood = Obj("2_Kitchen/FoodSlot" + i + "/Food");
			plateFood.transform.localPosition = new Vector3(0f, 0f, 1f);
			plateFood.GetComponent<SpriteRenderer>();
			plateFood.GetComponent<Collider>();
			plateFood.GetComponent<Animator>();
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
