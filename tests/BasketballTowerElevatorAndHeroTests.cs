/*
 * Drives the mini-games through the text commands of Game: each test starts a scene with Play,
 * sends touches, moves and physics messages as commands, then checks the HUD texts, PlayerPrefs
 * keys and object state. The helpers build each game's actions from these commands: a basket, a
 * missed ball, a landed row of boxes, an elevator jump, a stick of a given length. Tests that
 * check payouts read VariablesManager.money first and compare it with the saved "Kinta" value or
 * with money after the game ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BasketballTowerElevatorAndHeroTests
{
	/// <summary>
	/// Path of the HUD holder that the tests read Score, Coins and Lives from in every mini-game.
	/// </summary>
	const string Ui = "Canvas/UI/TimerLifeBg/InterfaceBg/";

	/// <summary>
	/// Returns the string currently shown by the Text component on the object at this path.
	/// </summary>
	static string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

	/// <summary>
	/// True while the portrait game-over popup is active.
	/// </summary>
	static bool GameOverShown { get { return Game.Find("Canvas/PopUps/PopUpGameOverPortrait").activeSelf; } }

	/// <summary>Starts a mini-game on its first visit and closes the tutorial; returns the game's script.</summary>
	static T Play<T>(string scene) where T : Component
	{
		// The waits are part of the contract: 0.1 s lets the scene start before the tutorial is
		// closed, and 1 s lets the game settle before the test acts.
		Game.Start(scene);
		Game.Do("wait 0.1");
		Game.Do("call MiniGameManager CloseTutorial");
		Game.Do("wait 1");
		// The game's script is looked up on the Main Camera, so T must be a component on that
		// object.
		return Game.Find("Main Camera").GetComponent<T>();
	}

	/// <summary>
	/// Each command must answer an empty string; any other reply fails the test and shows that
	/// reply.
	/// </summary>
	static void Do(params string[] commands) { foreach (string c in commands) Assert.Equal("", Game.Do(c)); }

	// ---- Basketball ----

	static void Basket() { Do("send Basketball OnTriggerEnter2D Hoop/HoopTriggerTop", "send Basketball OnTriggerEnter2D Hoop/HoopTriggerBottom", "wait 0.02"); }

	/// <summary>
	/// Three touches of the bottom wall end the current ball; the lives tests show it costs a life
	/// only when that ball scored nothing.
	/// </summary>
	static void ThreeFloorTouches() { for (int i = 0; i < 3; i++) Do("send Basketball OnCollisionEnter2D BottomWall"); }

	[Fact]
	public void BasketballThrowThroughTheHoopScoresAndPays()
	{
		Play<BasketballGameScript>("BasketballGameScene");
		// Pressing shows the aim path dots; releasing hides them and turns the ball into a dynamic
		// body.
		Do("down 700 700");
		Assert.True(Game.Find("BasketballPath/PathDot0").GetComponent<SpriteRenderer>().enabled);
		Do("up 700 700");
		Assert.False(Game.Find("BasketballPath/PathDot0").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(RigidbodyType2D.Dynamic, Game.Find("Basketball").GetComponent<Rigidbody2D>().bodyType);
		// Basket enters the top trigger before the bottom one, the order that counts as a score.
		Basket();
		Assert.Equal("1", Text(Ui + "Score"));
		Assert.Equal("1", Text(Ui + "Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("BasketballShoot_Highscore"));
	}

	[Fact]
	public void BasketballThrowForceFollowsTheDrag()
	{
		Play<BasketballGameScript>("BasketballGameScene");
		Rigidbody2D ball = Game.Find("Basketball").GetComponent<Rigidbody2D>();
		// A drag of 200 pixels upwards; its vertical velocity is the reference throw.
		Do("down 540 500", "drag 540 300", "up 540 300");
		float shortThrow = ball.velocity.y;
		// The ball is ended and given time to come back, and its velocity is zeroed so the next
		// reading holds only the new throw.
		ThreeFloorTouches();
		Do("wait 2");
		ball.velocity = Vector2.zero;
		Do("down 540 500", "drag 540 100", "up 540 100");
		Assert.True(shortThrow > 0f);
		// Twice the drag (400 pixels) gives twice the vertical speed, checked to 3 decimals, so
		// the force grows in proportion to the drag.
		Assert.Equal(2 * shortThrow, ball.velocity.y, 3);
	}

	[Fact]
	public void BasketballBottomTriggerAloneDoesNotScore()
	{
		Play<BasketballGameScript>("BasketballGameScene");
		// Bottom trigger first, then top: no score.
		Do("send Basketball OnTriggerEnter2D Hoop/HoopTriggerBottom", "send Basketball OnTriggerEnter2D Hoop/HoopTriggerTop", "wait 0.1");
		Assert.Equal("0", Text(Ui + "Score"));
	}

	[Fact]
	public void BasketballEveryFifthBallIsSpecialAndScoresTwo()
	{
		Play<BasketballGameScript>("BasketballGameScene");
		// Balls 1 to 4 each score 1; every ball scored, so no life is lost.
		for (int ball = 1; ball < 5; ball++)
		{
			Basket();
			ThreeFloorTouches();
		}
		Assert.Equal("3", Text(Ui + "Lives"));
		Assert.Equal("BasketballSpecial", Game.Find("Basketball").GetComponent<SpriteRenderer>().sprite.name);
		// The fifth, special ball scores 2: 4 + 2 = 6.
		Basket();
		Assert.Equal("6", Text(Ui + "Score"));
		ThreeFloorTouches();
		Assert.Equal("Basketball", Game.Find("Basketball").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void BasketballHoopMovesFromScoreTen()
	{
		Play<BasketballGameScript>("BasketballGameScene");
		Vector3 hoop = Game.Find("Hoop").transform.position;
		// Nine baskets bring the score to 9 and leave the hoop in place; the tenth must move it
		// vertically within half a second.
		for (int i = 0; i < 9; i++) Basket();
		Do("wait 0.5");
		Assert.Equal(hoop, Game.Find("Hoop").transform.position);
		Basket();
		Do("wait 0.5");
		Assert.NotEqual(hoop.y, Game.Find("Hoop").transform.position.y);
	}

	[Fact]
	public void BasketballThreeMissedBallsEndTheGameAndPayTheCoins()
	{
		Play<BasketballGameScript>("BasketballGameScene");
		int money = VariablesManager.money;
		Basket();
		// The first ball scored, so these touches cost nothing; each later group of three touches
		// ends an empty ball: 3 to 2, then 1, then 0 with game over.
		ThreeFloorTouches();
		ThreeFloorTouches();
		Assert.Equal("2", Text(Ui + "Lives"));
		ThreeFloorTouches();
		Assert.False(GameOverShown);
		ThreeFloorTouches();
		Assert.Equal("0", Text(Ui + "Lives"));
		Assert.True(GameOverShown);
		// The single coin from the basket is paid into the saved money when the game ends.
		Assert.Equal(money + 1, PlayerPrefs.GetInt("Kinta"));
	}

	[Fact]
	public void BasketballResumeWhileTheBallFliesDoesNotThrowItAgain()
	{
		Play<BasketballGameScript>("BasketballGameScene");
		Rigidbody2D ball = Game.Find("Basketball").GetComponent<Rigidbody2D>();
		Do("down 540 500", "drag 540 300", "up 540 300");
		Vector2 thrown = ball.velocity;
		// Pausing and resuming while the ball flies must not let a second drag change its
		// velocity.
		Do("call BasketballGameScript PauseGame 1", "call BasketballGameScript ResumeGame 1", "down 540 500", "drag 540 100", "up 540 100");
		Assert.Equal(thrown, ball.velocity);
	}

	// ---- Build the Tower ----

	static void Land(BuildTheTowerScript game, GameObject on, params int[] lost)
	{
		// The press drops the hanging row; 1.2 s lets it fall.
		Do("down 500 500", "wait 1.2");
		// Destroyed boxes are skipped so indexes count only the boxes still in the row.
		GameObject[] row = game.currentBoxes.Where(b => b != null).ToArray();
		// Boxes whose index is in lost are set 0.5 below the surface, the rest 0.8 above it; the
		// tests then count the raised ones as kept.
		for (int i = 0; i < row.Length; i++)
			row[i].transform.position = new Vector3(row[i].transform.position.x, lost.Contains(i) ? on.transform.position.y - 0.5f : on.transform.position.y + 0.8f, 0f);
		// One collision from the last box of the row against the surface settles the whole row.
		EngineLoop.Send(row[row.Length - 1], "OnCollisionEnter2D", new Collision2D(on));
		Do("wait 0.1");
	}

	[Fact]
	public void BuildTheTowerKeepsTheBoxesOnTheTowerAndLosesTheRest()
	{
		BuildTheTowerScript game = Play<BuildTheTowerScript>("BuildTheTower");
		Assert.Equal(8, game.currentBoxes.Length);
		GameObject ground = Game.Find("Ground/GroundBoxes");
		// Row of 8, three lost: score 5, and the next row holds just the 5 kept boxes.
		Land(game, ground, 0, 1, 2);
		Assert.Equal("5", Text(Ui + "Score"));
		Assert.Equal("0", Text(Ui + "Coins"));
		Assert.Equal(5, game.currentBoxes.Length);
		// 5 boxes, one lost: 5 + 4 = 9; then all 4 kept: 9 + 4 = 13, and the first coin shows.
		Land(game, game.previousBoxes[0], 4);
		Assert.Equal("9", Text(Ui + "Score"));
		Land(game, game.previousBoxes[0]);
		Assert.Equal("13", Text(Ui + "Score"));
		Assert.Equal("1", Text(Ui + "Coins"));
		Assert.Equal(13, PlayerPrefs.GetInt("BuildTheTower_Highscore"));
	}

	[Fact]
	public void BuildTheTowerHookSpeedsUpAfterEachRow()
	{
		BuildTheTowerScript game = Play<BuildTheTowerScript>("BuildTheTower");
		Transform hook = Game.Find("Main Camera/GameHolder/TopElements").transform;
		float x = hook.position.x;
		Do("wait 0.02");
		// The hook moves 0.1 per 0.02 s step at first and 0.1005 after one row, 5 thousandths
		// faster.
		Assert.Equal(0.1f, Mathf.Abs(hook.position.x - x), 4);
		Land(game, Game.Find("Ground/GroundBoxes"));
		x = hook.position.x;
		Do("wait 0.02");
		Assert.Equal(0.1005f, Mathf.Abs(hook.position.x - x), 4);
	}

	[Fact]
	public void BuildTheTowerRowThatMissesTheTowerEndsTheGame()
	{
		BuildTheTowerScript game = Play<BuildTheTowerScript>("BuildTheTower");
		Do("down 500 500", "wait 1.5");
		// Every box leaving the camera's collider ends the game and stops play.
		foreach (GameObject box in game.currentBoxes)
			EngineLoop.Send(box, "OnTriggerExit2D", Game.Find("Main Camera").GetComponent<Collider2D>());
		Do("wait 0.1");
		Assert.True(GameOverShown);
		Assert.False(MiniGameManager.Instance.canPlay);
	}

	[Fact]
	public void BuildTheTowerRowThatLandsBesideTheTowerScoresNothingAndEndsTheGame()
	{
		BuildTheTowerScript game = Play<BuildTheTowerScript>("BuildTheTower");
		Land(game, Game.Find("Ground/GroundBoxes"));
		// All 8 boxes of the second row lost: the score stays at the first row's 8 and the game
		// ends.
		Land(game, game.previousBoxes[0], 0, 1, 2, 3, 4, 5, 6, 7);
		Assert.Equal("8", Text(Ui + "Score"));
		Assert.True(GameOverShown);
	}

	[Fact]
	public void BuildTheTowerHookRaisedWhileTheCameraClimbsCarriesTheNextRowAgain()
	{
		BuildTheTowerScript game = Play<BuildTheTowerScript>("BuildTheTower");
		Land(game, Game.Find("Ground/GroundBoxes"));
		Do("down 500 500");
		// The second row is pressed, dropped to y 0 and landed on the first while the camera is
		// still climbing.
		foreach (GameObject box in game.currentBoxes) box.transform.position = new Vector3(box.transform.position.x, 0f, 0f);
		EngineLoop.Send(game.currentBoxes[0], "OnCollisionEnter2D", new Collision2D(game.previousBoxes[0]));
		Do("wait 0.5");
		Land(game, game.previousBoxes[0]);
		// After the third row the hook sits at local height 4.
		Assert.Equal(4f, Game.Find("Main Camera/GameHolder/TopElements").transform.localPosition.y, 3);
	}

	[Fact]
	public void BuildTheTowerLaterCloudsComeFromEveryPrefab()
	{
		Play<BuildTheTowerScript>("BuildTheTower");
		for (int i = 0; i < 12; i++) Do("call BuildTheTowerScript CreateCloud All");
		// The first six Cloud children are skipped; 12 calls must add 24 clouds built from 6
		// different prefabs.
		Transform[] clouds = Game.Find("Ground").transform.Cast<Transform>().Where(t => t.name.StartsWith("Cloud")).Skip(6).ToArray();
		Assert.Equal(24, clouds.Length);
		Assert.Equal(6, clouds.Select(t => t.name).Distinct().Count());
	}

	// ---- Climb the Tower ----

	[Fact]
	public void ClimbTheTowerJumpsScoresByHeightCollectsAndEndsOnAnObstacle()
	{
		ClimbTheTowerScript game = Play<ClimbTheTowerScript>("ClimbTheTower");
		int money = VariablesManager.money;
		// One press makes the penguin jump upwards with the FlayJump animation.
		Do("down 500 500");
		Assert.True(game.penguin.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Assert.Equal("FlayJump", Game.Find("Penguin/AnimatonHolder").GetComponent<Animator>().currentState);
		// At height 6 the score reads 14 and the camera follows to y 6.
		Do("move Penguin 2 6", "wait 0.02");
		Assert.Equal("14", Text(Ui + "Score"));
		Assert.Equal(6f, Game.Find("Main Camera").transform.position.y);
		Do("send Penguin OnTriggerEnter2D DiamondCollect(Clone)");
		Assert.Equal("1", Text(Ui + "Coins"));
		// Touching the first child of Ground explodes the penguin, ends the game, pays the coin
		// and saves 14 as the highscore.
		Do("send Penguin OnTriggerEnter2D Ground/" + Game.Find("Ground").transform.GetChild(0).name);
		Assert.True(Game.Find("Penguin/PenguinExplodeParticle").activeSelf);
		Assert.True(GameOverShown);
		Assert.Equal(money + 1, PlayerPrefs.GetInt("Kinta"));
		Assert.Equal(14, PlayerPrefs.GetInt("ClimbTheTower_Highscore"));
		// PlayButton puts the penguin back at -8.4 and shows the tap-to-start prompt.
		Do("down 500 500 PlayButton", "up 500 500 PlayButton", "wait 0.1");
		Assert.Equal(-8.4f, Game.Find("Penguin").transform.position.y);
		Assert.True(Game.Find("Canvas/TapScreenToStart").activeSelf);
	}

	[Fact]
	public void ClimbTheTowerWallTurnsThePenguinAndBouncesItBack()
	{
		ClimbTheTowerScript game = Play<ClimbTheTowerScript>("ClimbTheTower");
		Do("down 500 500");
		Assert.True(game.penguin.GetComponent<Rigidbody2D>().velocity.x > 0f);
		// The right wall turns direction to -1, mirrors the sprite and sends the penguin left.
		Do("send Penguin OnCollisionEnter2D BackgroundWallRight");
		Assert.Equal(-1, game.penguinDirection);
		Assert.Equal(-1f, game.penguin.transform.localScale.x);
		Assert.True(game.penguin.GetComponent<Rigidbody2D>().velocity.x < 0f);
	}

	/// <summary>A touch on one of the older frame's 3-D buttons (press and release on it).</summary>
	static void Touch(string button) { Do("down 500 500 " + button, "up 500 500 " + button); }

	[Fact]
	public void ClimbTheTowerPauseButtonFreezesTheGameUntilResumeAndRestartStartsAgain()
	{
		ClimbTheTowerScript game = Play<ClimbTheTowerScript>("ClimbTheTower");
		Do("down 500 500", "move Penguin 2 6", "wait 0.02");
		Touch("PauseScreenButton");
		Do("wait 0.02");
		Assert.True(Game.Find("PausePopUpHolder").activeSelf);
		Assert.True(game.penguin.GetComponent<Rigidbody2D>().isKinematic);
		// PlayButton pressed while paused leaves the pause popup open.
		Touch("PlayButton");
		Do("wait 0.1");
		Assert.True(Game.Find("PausePopUpHolder").activeSelf);
		Touch("PausePopUpHolder/ResumeGameButton");
		Do("wait 0.02");
		Assert.False(Game.Find("PausePopUpHolder").activeSelf);
		Assert.False(game.penguin.GetComponent<Rigidbody2D>().isKinematic);
		Touch("PauseScreenButton");
		// Restart from the pause popup resets the score and the penguin.
		Touch("PausePopUpHolder/RestartGamePauseButton");
		Do("wait 0.1");
		Assert.Equal("0", Text(Ui + "Score"));
		Assert.Equal(-8.4f, Game.Find("Penguin").transform.position.y);
		Assert.True(Game.Find("Canvas/TapScreenToStart").activeSelf);
	}

	[Fact]
	public void ClimbTheTowerMainMenuButtonGoesBackToThePetThroughTheLoadingScene()
	{
		Play<ClimbTheTowerScript>("ClimbTheTower");
		int money = VariablesManager.money;
		Do("send Penguin OnTriggerEnter2D DiamondCollect(Clone)");
		Touch("PauseScreenButton");
		// Main menu passes through the loading scene after 2 s, reaches MainScene after 0.1 s
		// more, and pays the collected diamond.
		Touch("PausePopUpHolder/MainMenuButton");
		Do("wait 2");
		Assert.Equal("LoadingAfterMiniGame", Game.Scene);
		Do("wait 0.1");
		Assert.Equal("MainScene", Game.Scene);
		Assert.Equal(money + 1, VariablesManager.money);
	}

	// ---- Elevators ----

	/// <summary>Jumps and lands the pet at this height beside the next elevator's blockade.</summary>
	static void Jump(ElevatorsGameScript game, float height)
	{
		// The next elevator is numbered score + 1 and sits score × 1.6 along x: score 0 gives
		// Elevator1 at x 0, score 1 gives Elevator2 at x 1.6.
		string next = "Elevator" + (game.score + 1);
		Do("down 500 500", "move Pet " + (game.score * 1.6f) + " " + height, "send Pet OnCollisionEnter2D " + next + "/Blockade", "wait 0.02");
	}

	/// <summary>
	/// World height of a named part under the elevator's Movable object.
	/// </summary>
	static float Part(string elevator, string part) { return Game.Find(elevator + "/Movable/" + part).transform.position.y; }

	[Fact]
	public void ElevatorsLandingOnTheNextElevatorScoresAndAddsOne()
	{
		ElevatorsGameScript game = Play<ElevatorsGameScript>("ElevatorsGameScene");
		Jump(game, Part("Elevator1", "LandingPart") + 0.2f);
		Assert.Equal("1", Text(Ui + "Score"));
		// One landing moves Elevator8 forward one step of 1.6, from 9.6 to 11.2.
		Assert.Equal(9.6f + 1.6f, Game.Find("Elevator8").transform.position.x, 3);
		// Landing on the LandingPart makes the pet kinematic.
		Do("send Pet OnCollisionEnter2D Elevator1/Movable/LandingPart");
		Assert.True(game.player.GetComponent<Rigidbody2D>().isKinematic);
		Jump(game, Part("Elevator2", "LandingPart2") + 0.2f);
		Assert.Equal("2", Text(Ui + "Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("Elevators_Highscore"));
	}

	[Fact]
	public void ElevatorsMissIsGameOverAndTheBottomWallPaysTheDiamonds()
	{
		ElevatorsGameScript game = Play<ElevatorsGameScript>("ElevatorsGameScene");
		int money = VariablesManager.money;
		Do("send Pet OnTriggerEnter2D Diamond(Clone)", "wait 0.1");
		Assert.Equal("1", Text(Ui + "Coins"));
		// Landing above TopPart instead ends the game without a score; the diamond is paid only
		// when the pet reaches the bottom wall.
		Jump(game, Part("Elevator1", "TopPart") + 0.2f);
		Assert.True(GameOverShown);
		Assert.Equal("0", Text(Ui + "Score"));
		Do("send Pet OnTriggerEnter2D BottomWall");
		Assert.Equal(money + 1, PlayerPrefs.GetInt("Kinta"));
	}

	[Fact]
	public void ElevatorsTopWallIsGameOver()
	{
		Play<ElevatorsGameScript>("ElevatorsGameScene");
		// Touching the top wall after a jump also ends the game and clears canPlay.
		Do("down 500 500", "send Pet OnTriggerEnter2D TopWall");
		Assert.True(GameOverShown);
		Assert.False(Game.Find("Main Camera").GetComponent<ElevatorsGameScript>().canPlay);
	}

	// ---- Penguin Hero ----

	/// <summary>Holds the touch while the stick grows to this length, releases it and lets the pet walk.</summary>
	static void Stick(float length)
	{
		// The helper assumes the stick starts at 0.002 and grows 0.035 per 0.02 s frame: length
		// 0.702 gives 20 frames, so it holds 19 × 0.02 = 0.38 s.
		int frames = Mathf.RoundToInt((length - 0.002f) / 0.035f);
		// Invariant culture keeps the decimal point in the wait command; the last wait lets the
		// pet walk.
		Do("down 500 500", "wait " + ((frames - 1) * 0.02f).ToString(System.Globalization.CultureInfo.InvariantCulture), "up 500 500", "wait 2");
	}

	static float Gap(out float width)
	{
		// Gap from the stick's x to the near edge of the wall, whose width is its x scale.
		Transform wall = Game.Find("Wall(Clone)").transform;
		width = wall.localScale.x;
		return wall.position.x - width / 2 - Game.Find("Stick").transform.position.x;
	}

	[Fact]
	public void PenguinHeroStickThatReachesTheWallScoresAndPays()
	{
		Play<PenguinHeroScript>("StickHero");
		float width, gap = Gap(out width);
		// A stick reaching the middle of the wall scores, pays a coin and leaves the pet idle; 1.5
		// s later the stick is upright again.
		Stick(gap + width / 2);
		Assert.Equal("1", Text(Ui + "Score"));
		Assert.Equal("1", Text(Ui + "Coins"));
		Assert.Equal("StickHeroPetIdle", Game.Find("Penguin/PetHolder").GetComponent<Animator>().currentState);
		Assert.Equal(1, PlayerPrefs.GetInt("StickHero_Highscore"));
		Do("wait 1.5");
		Assert.Equal(0f, Game.Find("Stick").transform.rotation.z);
	}

	[Fact]
	public void PenguinHeroSecondRoundAfterARestartScoresAgain()
	{
		Play<PenguinHeroScript>("StickHero");
		float width, gap = Gap(out width);
		Stick(gap - 0.3f);
		// A stick 0.3 short drops the pet; the level is reloaded and restarted, and the next round
		// scores from 0 again.
		Do("send Penguin OnTriggerEnter2D GroundLevel", "call CanvasInPenguins LoadLevel", "wait 0.1", "call MiniGameManager TapScreenToStart", "wait 1");
		gap = Gap(out width);
		Stick(gap + width / 2);
		Assert.Equal("1", Text(Ui + "Score"));
	}

	[Theory]
	[InlineData(-0.3f)]
	[InlineData(0.3f)]
	public void PenguinHeroStickTooShortOrTooLongDropsThePetAndEndsTheGame(float miss)
	{
		Play<PenguinHeroScript>("StickHero");
		int money = VariablesManager.money;
		float width, gap = Gap(out width);
		// Too short stops 0.3 before the near edge; too long reaches 0.3 past the far edge.
		Stick(miss < 0 ? gap + miss : gap + width + miss);
		Assert.Equal("0", Text(Ui + "Score"));
		// The pet's collider turns into a trigger so it falls; reaching the ground ends the game
		// and pays nothing.
		Assert.True(Game.Find("Penguin").GetComponent<PolygonCollider2D>().isTrigger);
		Do("send Penguin OnTriggerEnter2D GroundLevel");
		Assert.True(GameOverShown);
		Assert.Equal(money, PlayerPrefs.GetInt("Kinta"));
	}
}
