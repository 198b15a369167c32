// Scene table: elevators (ElevatorsGameScript on the camera, the pet on the starting elevator Elevator0, the five
// elevator prefabs with their blockade and landing windows, the diamond, and the top and bottom walls).
using UnityEngine;

public static partial class SceneTable
{
	static void ElevatorsGameScene()
	{
		ElevatorsGameScript game = MiniGameFrame<ElevatorsGameScript>();

		game.player = Obj("Pet");
		game.player.transform.position = new Vector3(-1.6f, 0.3f, 0f);
		game.player.GetComponent<Rigidbody2D>().isKinematic = true;
		game.player.GetComponent<Animator>();
		Obj("Pet/ParticleCollected").GetComponent<ParticleSystem>();
		game.player.AddComponent<PlayerScript>();

		Elevator(Obj("Elevator0")).transform.position = new Vector3(-1.6f, 0f, 0f);
		game.elevatorPrefabs = new GameObject[5];
		for (int i = 0; i < 5; i++)
			game.elevatorPrefabs[i] = Elevator(Prefab("Elevator" + (i + 1)));

		game.diamondPrefab = Prefab("Diamond");
		game.diamondPrefab.tag = "Collectable";
		game.diamondPrefab.GetComponent<CircleCollider2D>().isTrigger = true;

		Obj("TopWall").transform.position = new Vector3(0f, 6f, 0f);
		Obj("BottomWall").transform.position = new Vector3(0f, -6f, 0f);
	}

	/// <summary>An elevator: the Blockade the pet hits, and the landing windows (LandingPart up to TopPart, and
	/// LandingPart2 up to TopPart2) under Movable.</summary>
	static GameObject Elevator(GameObject elevator)
	{
		elevator.transform.Find("Blockade").GetComponent<BoxCollider2D>();
		float[] heights = { 0.6f, 0f, -1.4f, -2f };
		string[] parts = { "TopPart", "LandingPart", "TopPart2", "LandingPart2" };
		for (int i = 0; i < parts.Length; i++)
			elevator.transform.Find("Movable/" + parts[i]).localPosition = new Vector3(0f, heights[i], 0f);
		return elevator;
	}
}
