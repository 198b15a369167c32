// Scene table: build the tower (the scene's name follows its highscore key BuildTheTower_Highscore, as ClimbTheTower's
// and StickHero's do). BuildTheTowerScript on the camera, the hook that carries each row under the camera, the
// ground row, the eight box prefabs and the big and small cloud prefabs.
using UnityEngine;

public static partial class SceneTable
{
	static void BuildTheTower()
	{
		BuildTheTowerScript game = MiniGameFrame<BuildTheTowerScript>();
		Obj("Main Camera/GameHolder/TopElements").transform.localPosition = new Vector3(0f, 4f, 0f);
		Obj("Main Camera/GameHolder/TopElements/Hook").transform.localPosition = new Vector3(0f, 0.5f, 0f);
		Obj("Main Camera/GameHolder/TopElements/Hook").GetComponent<SpriteRenderer>().sprite = new Sprite("Hook");

		GameObject ground = Obj("Ground/GroundBoxes");
		ground.tag = "GroundBoxes";
		ground.transform.position = new Vector3(0f, -4.6f, 0f);
		ground.transform.localScale = new Vector3(6f, 0.8f, 1f);
		ground.GetComponent<SpriteRenderer>().sprite = new Sprite("GroundBoxes");
		ground.GetComponent<BoxCollider2D>();
		Obj("Ground/BoundLeft");
		Obj("Ground/BoundRight");

		game.boxPrefabs = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject box = game.boxPrefabs[i] = Prefab("Box" + (i + 1));
			box.transform.position = new Vector3(0f, -0.5f, 0f);
			box.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			box.GetComponent<SpriteRenderer>().sprite = new Sprite("Box" + (i + 1));
			box.GetComponent<BoxCollider2D>();
			box.GetComponent<Rigidbody2D>().isKinematic = true;
			box.transform.Find("SmokeParticle").gameObject.SetActive(false);
			box.AddComponent<BuildTheTowerBoxScript>();
		}
		game.cloudBigPrefabs = Clouds("CloudBig", 2f);
		game.cloudSmallPrefabs = Clouds("CloudSmall", 0f);
	}

	/// <summary>Three cloud prefabs tagged with their size; the first cloud of each size starts at height y.</summary>
	static GameObject[] Clouds(string size, float y)
	{
		GameObject[] clouds = new GameObject[3];
		for (int i = 0; i < clouds.Length; i++)
		{
			clouds[i] = Prefab(size + (i + 1));
			clouds[i].tag = size;
			clouds[i].transform.position = new Vector3(0f, y, 1f);
			clouds[i].GetComponent<SpriteRenderer>().sprite = new Sprite(size + (i + 1));
		}
		return clouds;
	}
}
