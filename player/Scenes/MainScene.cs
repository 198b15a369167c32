// Scene table: the main scene (the pet's house). The parts of other areas are built by the partial methods below.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void MainScene()
	{
		MainCamera();
		MainSceneFood();
		MainSceneShop();
		MainSceneRewards();
		MainSceneRecording();
		MainSceneGamesRoom();
	}

	/// <summary>The kitchen, food shop and FoodManager (Scenes/MainScene.Food.cs).</summary>
	static partial void MainSceneFood();

	/// <summary>The shops, wardrobe, parrots and RoomsAndWardrobe's catalogue references (Scenes/MainScene.Shop.cs).</summary>
	static partial void MainSceneShop();

	/// <summary>Time reward, treasure chest, banner, ads and cross-promotion objects (Scenes/MainScene.Rewards.cs).</summary>
	static partial void MainSceneRewards();

	/// <summary>The recording room with TalkAndRepeat and VoiceRepeater (Scenes/MainScene.Recording.cs).</summary>
	static partial void MainSceneRecording();

	/// <summary>The games room (Scenes/MainScene.GamesRoom.cs).</summary>
	static partial void MainSceneGamesRoom();
}
