// Scene table: the fruit catcher (FruitGameScript on the camera, the pet with MonkeyScript, the basket, the edge walls
// that clear what flies past, and the fruit, bomb, bonus and frenzy prefabs).
using UnityEngine;

public static partial class SceneTable
{
	static void FruitGameScene()
	{
		FruitGameScript game = MiniGameFrame<FruitGameScript>();

		GameObject monkey = Obj("Monkey");
		monkey.GetComponent<Rigidbody2D>().isKinematic = true;
		monkey.GetComponent<BoxCollider2D>();
		MonkeyScript monkeyScript = monkey.AddComponent<MonkeyScript>();
		monkeyScript.BagHalfFull = Obj("Monkey/BagHalfFull").GetComponent<SpriteRenderer>();
		monkeyScript.BagFull = Obj("Monkey/BagFull").GetComponent<SpriteRenderer>();
		monkeyScript.BagHalfFull.enabled = monkeyScript.BagFull.enabled = false;

		GameObject basket = Obj("Basket");
		basket.transform.position = new Vector3(0f, -4.5f, 0f);
		basket.GetComponent<BoxCollider2D>();
		Obj("Basket/FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled = false;
		Obj("Basket/FruitBasketFull").GetComponent<SpriteRenderer>().enabled = false;
		Obj("Fan").GetComponent<SpriteRenderer>().enabled = false;
		foreach (string wall in new[] { "LeftWall", "RightWall" })
		{
			Add<WallScript>(wall).GetComponent<BoxCollider2D>().isTrigger = true;
			Obj(wall).transform.position = new Vector3(wall == "LeftWall" ? -5f : 5f, 0f, 0f);
		}

		game.monkey = monkey;
		game.collectables = new[] { FlyingPrefab("Apple"), FlyingPrefab("Banana"), FlyingPrefab("Cherry"), FlyingPrefab("BananaStack"), FlyingPrefab("WatermelonWhole") };
		game.damagers = new[] { FlyingPrefab("Bomb") };
		// Bonus 0-2 while the multiplier is at most 15, 2-5 above it (FruitGameScript.AddBonusScore).
		game.bonuses = new[] { FlyingPrefab("1K"), FlyingPrefab("Shield"), FlyingPrefab("2K"), FlyingPrefab("Frenzy"), FlyingPrefab("4K"), FlyingPrefab("8K") };
		game.fruitFrenzySpawn = Prefab("FruitFrenzySpawn");
		for (int i = 0; i < 12; i++)
			Flying(game.fruitFrenzySpawn.transform.Find("Fruit" + i).gameObject, "Fruit");
		game.coinPrefab = FlyingPrefab("Coin");
	}

	/// <summary>A placeholder prefab that flies (see Flying).</summary>
	static GameObject FlyingPrefab(string name)
	{
		return Flying(Prefab(name), name);
	}

	/// <summary>An object that flies through the scene: a sprite, a trigger collider and a body.</summary>
	static GameObject Flying(GameObject go, string sprite)
	{
		go.GetComponent<SpriteRenderer>().sprite = new Sprite(sprite);
		go.GetComponent<CircleCollider2D>().isTrigger = true;
		go.GetComponent<Rigidbody2D>();
		return go;
	}
}
