// Scene table: the bridge from a mini-game back to the main scene (LoadingAfterMiniGame on the camera loads it), and
// the test mini-game (MiniGameTest, started with the player's load).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void LoadingAfterMiniGame()
	{
		MainCamera().AddComponent<LoadingAfterMiniGame>();
	}

	static void MiniGameTest()
	{
		MainCamera();
		Obj("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
		Obj("Canvas/MoneyText").GetComponent<Text>();
		Add<MiniGameTest>("Canvas");
	}
}
