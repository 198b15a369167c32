// Scene table: penguin evade ("Lion Evade"): PenguinEvadeScript and PenguinEvadeCameraScript on the camera, the pet
// with PenguinEvadePenguinScript, and the pool of obstacles (scene objects, hidden until placed ahead of the camera),
// each 10 high from StartPos to EndPos, whose colliders' tags choose the pet's death.
using UnityEngine;

public static partial class SceneTable
{
	static void AnimalEvade()
	{
		PenguinEvadeScript game = MiniGameFrame<PenguinEvadeScript>();
		GameObject cam = game.gameObject;
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<PenguinEvadeCameraScript>();
		cam.GetComponent<BoxCollider2D>().isTrigger = true;

		GameObject penguin = Obj("Penguin");
		penguin.transform.position = new Vector3(0f, -3f, 0f);
		Obj("Penguin/AnimationHolder").GetComponent<Animator>().currentState = "NewIdle";
		Add<PenguinEvadeResetAnimationScript>("Penguin/AnimationHolder");
		Hidden("Penguin/PenguinExplodeParticle");
		penguin.GetComponent<BoxCollider2D>().isTrigger = true;
		penguin.GetComponent<Rigidbody2D>().isKinematic = true;
		penguin.AddComponent<PenguinEvadePenguinScript>();
		game.penguin = penguin;

		// name, the collider's path in it, its tag; "Trigger" animators start when the camera's top reaches them.
		string[,] obstacles = {
			{ "Boxes", "Crates/Box", "ObstacleFallOnButt" },
			{ "Trees", "Forest/Pines/Tree", "ObstacleFallBack" },
			{ "IceHole", "Ice/Hole", "ObstacleFallLeft" },
			{ "Cliff", "Edge/Drop", "ObstacleFallRight" },
			{ "Mines", "Field/Mine", "ObstacleExplode" },
			{ "Rocks", "RockFall/Stones/Rock", "ObstacleFall" },
			{ "Doors", "Gate/Door/Wall", "ObstacleFallOnButt" } };
		Obj("Trees").GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("TreesFall");
		Obj("Rocks/RockFall").GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("RockFallTrigger");
		Obj("Doors/Gate").GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("GateTrigger");
		game.obstaclePrefabs = new GameObject[obstacles.GetLength(0)];
		for (int i = 0; i < obstacles.GetLength(0); i++)
		{
			GameObject obstacle = Obj(obstacles[i, 0]);
			obstacle.transform.Find("StartPos").localPosition = new Vector3(0f, -5f, 0f);
			obstacle.transform.Find("EndPos").localPosition = new Vector3(0f, 5f, 0f);
			Transform collider = obstacle.transform.Find(obstacles[i, 1]);
			collider.gameObject.tag = obstacles[i, 2];
			collider.GetComponent<BoxCollider2D>().isTrigger = true;
			obstacle.SetActive(false);
			game.obstaclePrefabs[i] = obstacle;
		}
	}
}
