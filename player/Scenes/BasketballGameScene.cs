// Scene table: basketball (BasketballGameScript on the camera, the ball, the hoop with its two score triggers and its
// net, the walls, the aiming dots, the two ball sprites and the lives text).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void BasketballGameScene()
	{
		BasketballGameScript game = MiniGameFrame<BasketballGameScript>();
		game.lives = 3;
		Obj("Canvas/UI/TimerLifeBg/InterfaceBg/Lives").GetComponent<Text>();

		game.basketball = Obj("Basketball");
		game.basketball.GetComponent<SpriteRenderer>().sprite = new Sprite("Basketball");
		game.basketball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
		game.basketball.AddComponent<BasketballScript>();
		Obj("Basketball_Reference").GetComponent<SpriteRenderer>().sprite = new Sprite("Basketball");
		Obj("BasketballSpecial_Reference").GetComponent<SpriteRenderer>().sprite = new Sprite("BasketballSpecial");
		for (int i = 0; i < 10; i++)
			Obj("BasketballPath/PathDot" + i).GetComponent<SpriteRenderer>().enabled = false;

		GameObject netBack = Obj("Hoop/Basketball net back");
		netBack.AddComponent<EdgeCollider2D>().isTrigger = true;
		netBack.AddComponent<EdgeCollider2D>().isTrigger = true;
		Obj("Hoop/Basketball net front").GetComponent<Animator>();
		foreach (string part in new[] { "Hoop/HoopTriggerTop", "Hoop/HoopTriggerBottom", "Hoop/HoopBack", "Hoop/HoopFront", "Hoop/HoopBackBoard", "LeftWall", "RightWall" })
			Obj(part);
		Obj("BottomWall").transform.position = new Vector3(0f, -5f, 0f);
	}
}
