// Scene table: feed the animal (FeedThePenguinScript on the camera, five food prefabs and their buttons).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>
	/// Builds the timer and its +2 and −2 texts, the game script, five food prefabs and their
	/// buttons.
	/// </summary>
	static void FeedTheAnimal()
	{
		MiniGameTimer();
		Obj("Canvas/UI/TimerLifeBg").GetComponent<Animator>();
		Obj("Canvas/UI/TimerLifeBg/NumberPlusMinusHolder/+2").GetComponent<Text>();
		Obj("Canvas/UI/TimerLifeBg/NumberPlusMinusHolder/-2").GetComponent<Text>();
		FeedThePenguinScript feed = MiniGameFrame<FeedThePenguinScript>();
		// The game starts with 60 seconds. timeToAdd is 5, timeToRemove is 2, and
		// correctAnswersToAddTime is 5.
		feed.timeRemaining = 60f;
		feed.timeToAdd = 5f;
		feed.timeToRemove = 2f;
		feed.correctAnswersToAddTime = 5;
		string[] foods = { "Fish", "Meat", "Apple", "Carrot", "Cake" };
		feed.foodPrefabs = new GameObject[foods.Length];
		// Food i's prefab and its button share one name from foods; "Fish" gives FishPrefab and
		// FishFoodButton.
		for (int i = 0; i < foods.Length; i++)
		{
			feed.foodPrefabs[i] = Prefab(foods[i] + "Prefab");
			feed.foodPrefabs[i].transform.position = new Vector3(0f, -1f, 0f);
			feed.foodPrefabs[i].transform.Find("Food");
			// The buttons are tagged "Button".
			Obj("FeedTheAnimalHolder/Buttons/" + foods[i] + "FoodButton").tag = "Button";
		}
		Obj("FeedTheAnimalHolder/Treadmil/AnimationHolder").GetComponent<Animation>();
		Obj("FeedTheAnimalHolder/PetHolder").GetComponent<Animator>();
	}
}
