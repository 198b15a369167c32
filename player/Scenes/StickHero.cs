// Scene table: penguin hero (PenguinHeroScript on the camera, the pet on the first wall, the stick at its edge, the
// wall prefab, the coin particle and the ground trigger under the walls).
using UnityEngine;

public static partial class SceneTable
{
	static void StickHero()
	{
		PenguinHeroScript game = MiniGameFrame<PenguinHeroScript>();
		game.GetComponent<Animator>();

		GameObject wall = Obj("Wall");
		wall.transform.position = new Vector3(-2f, -4f, 0f);
		wall.transform.localScale = new Vector3(1.6f, 6f, 1f);
		wall.GetComponent<SpriteRenderer>().sprite = new Sprite("Wall");

		game.wallPrefab = Prefab("Wall");
		game.wallPrefab.transform.position = new Vector3(0f, -4f, 0f);
		game.wallPrefab.transform.localScale = new Vector3(2f, 6f, 1f);
		game.wallPrefab.GetComponent<SpriteRenderer>().sprite = new Sprite("Wall");

		game.stick = Obj("Stick");
		game.stick.transform.position = new Vector3(-1.25f, -1f, 0f);
		game.stick.transform.localScale = new Vector3(0.1f, 0.002f, 1f);
		game.stick.GetComponent<SpriteRenderer>().sprite = new Sprite("Stick");

		game.penguin = Obj("Penguin");
		game.penguin.transform.position = new Vector3(-1.8f, -0.5f, 0f);
		game.penguin.GetComponent<PolygonCollider2D>();
		Obj("Penguin/PetHolder").GetComponent<Animator>().currentState = "StickHeroPetIdle";
		Obj("Penguin/PetHolder/AnimtionHolder/PetSideBody").GetComponent<SpriteRenderer>().sprite = new Sprite("PetSideBody");
		Obj("Penguin/ParticleCollected").GetComponent<ParticleSystem>();
		game.penguin.AddComponent<PenguinHeroPenguinScript>();

		Obj("CoinParticleHolder/AnimationHolder").GetComponent<Animator>();
		Obj("GroundLevel").transform.position = new Vector3(0f, -6f, 0f);
	}
}
