// Scene table: climb the tower (ClimbTheTowerScript on a wider camera, the pet on the ground between the two walls,
// the obstacle and diamond prefabs, the scrolling background, and the trigger under the camera that clears what
// the climb leaves behind); the older frame's 3-D buttons (ButtonsScript): PlayButton starts the game again, beside
// it the exit, pause and tutorial buttons, and the tutorial, pause and final pop-up holders with their buttons.
using UnityEngine;

public static partial class SceneTable
{
	static void ClimbTheTower()
	{
		ClimbTheTowerScript game = MiniGameFrame<ClimbTheTowerScript>();
		game.GetComponent<Camera>().orthographicSize = 9f;
		Obj("Main Camera/DestroyWall").transform.localPosition = new Vector3(0f, -11f, 0f);
		Add<WallScript>("Main Camera/DestroyWall");
		foreach (string button in new[] { "PlayButton", "ExitButton", "PauseScreenButton", "TutorialScreenButton",
			"TutorialHolder/TutorialContinueButton", "TutorialHolder/TutorialBackButton", "PausePopUpHolder/ResumeGameButton",
			"PausePopUpHolder/RestartGamePauseButton", "PausePopUpHolder/MainMenuButton", "FinalPopUpHolder/RestartGameButton",
			"FinalPopUpHolder/HomeScreenButton" })
		{
			Obj(button).tag = "Button";
			Obj(button).GetComponent<Collider>();
		}
		Obj("FinalPopUpHolder/AnimationHolder/BlackPopUp/ScoreText").GetComponent<TextMesh>();

		game.penguin = Obj("Penguin");
		game.penguin.transform.position = new Vector3(0f, -8.4f, 0f);
		game.penguin.GetComponent<Rigidbody2D>().isKinematic = true;
		Obj("Penguin/AnimatonHolder").GetComponent<Animator>().currentState = "StandIdle";
		Hidden("Penguin/PenguinExplodeParticle");
		game.penguin.AddComponent<ClimbTheTowerPenguinScript>();

		game.obstaclePrefabs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject obstacle = game.obstaclePrefabs[i] = Prefab("Obstacle" + (i + 1));
			obstacle.tag = "Obstacle";
			obstacle.transform.position = new Vector3(4f, 0f, 0f);
			obstacle.GetComponent<SpriteRenderer>().sprite = new Sprite("Obstacle" + (i + 1));
		}
		game.diamondCollect = Prefab("DiamondCollect");
		game.diamondCollect.tag = "Collectable";
		game.diamondCollect.GetComponent<BoxCollider2D>().isTrigger = true;
		game.diamondCollect.transform.Find("AnimationHolder").GetComponent<Animator>();

		Obj("Ground");
		Obj("BackgroundGround").transform.position = new Vector3(0f, -9f, 0f);
		Obj("BackgroundWallLeft").transform.position = new Vector3(-5f, 0f, 0f);
		Obj("BackgroundWallRight").transform.position = new Vector3(5f, 0f, 0f);
		Add<ScrollingScript>("Background").isHorizontal = false;
		for (int i = 0; i < 2; i++)
		{
			GameObject part = Obj("Background/BackgroundPart" + (i + 1));
			part.transform.position = new Vector3(0f, i * 18f, 0f);
			part.transform.localScale = new Vector3(10f, 18f, 1f);
			part.GetComponent<SpriteRenderer>().sprite = new Sprite("TowerBackground");
		}
	}
}
