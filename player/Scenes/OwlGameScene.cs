// Scene table: the owl jump ("Lion and Spikes"): OwlGameScript on the camera with the spikes on its upper and lower
// edges (TopWall, BottomWall: a missed jump falls on these), the pet with OwlScript on the first floor, the next floor
// (a trigger until the pet is above it) and the floor and coin prefabs.
using UnityEngine;

public static partial class SceneTable
{
	static void OwlGameScene()
	{
		OwlGameScript game = MiniGameFrame<OwlGameScript>();
		GameObject cam = game.gameObject;
		cam.transform.position = new Vector3(0f, 0f, -10f);
		foreach (string wall in new[] { "TopWall", "BottomWall" })
		{
			Transform spikes = cam.transform.Find(wall);
			spikes.localPosition = new Vector3(0f, wall == "TopWall" ? 4.5f : -4.5f, 10f);
			spikes.localScale = new Vector3(6f, 0.5f, 1f);
			spikes.GetComponent<BoxCollider2D>();
		}

		OwlFloor(Obj("Floor-0"), 0).transform.position = new Vector3(0f, -3f, 0f);
		OwlFloor(Obj("Floor-1"), 1).transform.position = new Vector3(0f, 0.5f, 0f);
		Obj("Floor-1").GetComponent<BoxCollider2D>().isTrigger = true;

		GameObject owl = Obj("Owl");
		Obj("Owl/AnimationHolder").GetComponent<Animator>().currentState = "OwlGamePetIdle";
		owl.transform.position = new Vector3(0f, -2.25f, 0f);
		owl.GetComponent<SpriteRenderer>().sprite = new Sprite("Owl");
		owl.GetComponent<BoxCollider2D>();
		owl.GetComponent<Rigidbody2D>();
		owl.AddComponent<OwlScript>();

		game.owl = owl;
		game.floorPrefab = OwlFloor(Prefab("Floor"), 0);
		game.floorPrefab.GetComponent<BoxCollider2D>().isTrigger = true;
		game.coinPrefab = Prefab("Coin");
		game.coinPrefab.GetComponent<SpriteRenderer>().sprite = new Sprite("Coin");
		game.coinPrefab.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
	}

	/// <summary>A floor: a platform sprite 3 wide and 0.5 high, its collider and its number.</summary>
	static GameObject OwlFloor(GameObject floor, int number)
	{
		floor.transform.localScale = new Vector3(3f, 0.5f, 1f);
		floor.GetComponent<SpriteRenderer>().sprite = new Sprite("Floor");
		floor.GetComponent<BoxCollider2D>();
		floor.transform.Find("Text").GetComponent<TextMesh>().text = number.ToString();
		return floor;
	}
}
