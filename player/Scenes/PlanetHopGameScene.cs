// Scene table: planet hop: PlanetHopGameScript on the camera, the start planet 3.36 below the camera, the pet with
// PlanetHopPlayerScript falling onto it, the side walls, and the planet, black hole, star, coin and star ring prefabs.
using UnityEngine;

public static partial class SceneTable
{
	static void PlanetHopGameScene()
	{
		PlanetHopGameScript game = MiniGameFrame<PlanetHopGameScript>();
		game.transform.position = new Vector3(0f, 0f, -10f);

		HopPlanet(Obj("StartPlanet")).transform.position = new Vector3(0f, -3.36f, 0f);
		foreach (string wall in new[] { "LeftWall", "RightWall" })
		{
			GameObject side = Obj(wall);
			side.transform.position = new Vector3(wall == "LeftWall" ? -3.3f : 3.3f, 0f, 0f);
			side.transform.localScale = new Vector3(0.5f, 1000f, 1f);
			side.GetComponent<BoxCollider2D>().isTrigger = true;
		}

		GameObject player = Obj("Player");
		player.transform.position = new Vector3(0f, -1.7f, 0f);
		player.GetComponent<SpriteRenderer>().sprite = new Sprite("Player");
		player.GetComponent<CircleCollider2D>();
		player.GetComponent<Rigidbody2D>();
		Obj("Player/PlanetDistance").transform.localPosition = new Vector3(0f, -0.4f, 0f);
		game.player = player;
		game.playerScript = player.AddComponent<PlanetHopPlayerScript>();

		game.planetPrefabs = new[] { HopPlanet(Prefab("Planet1")), HopPlanet(Prefab("Planet2")), HopPlanet(Prefab("Planet3")) };
		game.blackHolePrefab = Prefab("BlackHole");
		game.blackHolePrefab.GetComponent<SpriteRenderer>().sprite = new Sprite("BlackHole");
		game.blackHolePrefab.AddComponent<PlanetHopPlanetScript>();
		game.starPrefab = HopPickup(Prefab("Star"), "Star");
		game.coinPrefab = HopPickup(Prefab("Coin"), "Coin");
		game.coinPrefab.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
		// Eight stars that the code places round the next planet (turning one in five into a coin).
		game.circularStarHolderPrefab = Prefab("CircularStarHolder");
		game.circularStarHolderPrefab.AddComponent<PlanetHopPlanetScript>();
		for (int i = 0; i < 8; i++)
			HopPickup(game.circularStarHolderPrefab.transform.Find("Star" + i).gameObject, "Star").name = "Star";
	}

	/// <summary>A planet 2.5 across that turns (PlanetHopPlanetScript) and that the pet lands on.</summary>
	static GameObject HopPlanet(GameObject planet)
	{
		planet.transform.localScale = new Vector3(2.5f, 2.5f, 1f);
		planet.GetComponent<SpriteRenderer>().sprite = new Sprite(planet.name);
		planet.GetComponent<CircleCollider2D>();
		planet.AddComponent<PlanetHopPlanetScript>();
		return planet;
	}

	/// <summary>A star or coin to pick up: a sprite and a trigger collider.</summary>
	static GameObject HopPickup(GameObject pickup, string sprite)
	{
		pickup.GetComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		pickup.GetComponent<CircleCollider2D>().isTrigger = true;
		return pickup;
	}
}
