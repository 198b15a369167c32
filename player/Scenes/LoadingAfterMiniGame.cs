// Scene table: the bridge from a mini-game back to the main scene (its loader is not in the tree: the main scene is
// loaded on the first frame), and the test mini-game (MiniGameTest, started with the player's load).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void LoadingAfterMiniGame()
	{
		MainCamera();
		Application.LoadLevel("MainScene");
	}

	static void MiniGameTest()
	{
		MainCamera();
		Obj("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
		Obj("Canvas/MoneyText").GetComponent<Text>();
		Add<MiniGameTest>("Canvas");
	}
}
