/*
 * Gameplay tests for four mini-game scenes: Fruit, Owl, penguin evade and planet hop. Play starts
 * a scene past its tutorial and stores the coins held at the start in Pet, so a test that checks
 * the payout must call Play first. The pet's touches go in as player commands. Catches and hits
 * are sent by hand as OnTriggerEnter2D or OnCollisionEnter2D messages, found either by a path or
 * by a polled name. Game.Start seeds Random with a fixed value, so the spawn order is the same on
 * every run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FruitOwlEvadeAndPlanetHopTests
{
	/// <summary>
	/// Ui is the parent of the Score, Coins and Highscore labels. PopUp is the game-over pop-up,
	/// which every game here opens when it ends.
	/// </summary>
	const string Ui = "Canvas/UI/TimerLifeBg/InterfaceBg/", PopUp = "Canvas/PopUps/PopUpGameOverPortrait";

	static string Text(string name) { return Game.Find(Ui + name).GetComponent<Text>().text; }

	static string State(string path) { return Game.Find(path).GetComponent<Animator>().currentState; }

	/// <summary>The pet's coins when the game started.</summary>
	static int Pet;

	/// <summary>
	/// Each game's script sits on the "Main Camera" object, so the script can be read from there.
	/// </summary>
	static T Script<T>() where T : Component { return Game.Find("Main Camera").GetComponent<T>(); }

	/// <summary>Starts a mini-game on its first visit and closes the tutorial.</summary>
	static void Play(string scene)
	{
		Game.Start(scene);
		// Reads the coins held before this game, so a test can compare the saved coins with Pet
		// plus the coins won.
		Pet = VariablesManager.money;
		Game.Do("wait 0.6");
		Game.Do("call MiniGameManager CloseTutorial");
		Game.Do("wait 1");
	}

	/// <summary>Waits (up to a minute) until an object whose name contains the text is in the scene; returns its name.</summary>
	static string Spawned(string text)
	{
		// Polls 120 times with 0.5 s waits, which is at most a minute. If nothing turns up, it
		// returns null.
		for (int i = 0; i < 120; i++)
		{
			// Only active root objects count, so a fruit inside a frenzy wave, which has a parent,
			// is not found here.
			GameObject go = EngineLoop.AllObjects().FirstOrDefault(g => g.transform.parent == null && g.activeSelf && g.name.Contains(text));
			if (go != null) return go.name;
			Game.Do("wait 0.5");
		}
		return null;
	}

	/// <summary>The pet catches the first object whose name contains the text (once it is there); returns its name.</summary>
	static string Catch(string text)
	{
		string name = Spawned(text);
		// Objects that spawn carry a suffix such as "-Collect", "-Damage" or "-Bonus". The Monkey
		// reads it on contact, and the short wait lets the effect apply.
		Game.Do("send Monkey OnTriggerEnter2D " + name);
		Game.Do("wait 0.02");
		return name;
	}

	/// <summary>A collision delivered with the player's send (paths with spaces in quotes).</summary>
	static void Collide(string path, string other)
	{
		// An empty reply from the player means the message was delivered. The quotes keep a path
		// such as "Main Camera/BottomWall" as one argument.
		Assert.Equal("", Game.Do("send \"" + path + "\" OnCollisionEnter2D \"" + other + "\""));
	}

	// ---- Fruit ----

	[Fact]
	public void FruitRisesFallsScoresBanksAndABombEndsTheGame()
	{
		Play("FruitGameScene");
		Game.Do("down 540 960");
		// Holding the screen sets the pet's vertical speed to 6 and plays the "up" animation.
		// Letting go sets it to −6 and plays the "down" animation.
		Assert.Equal(6f, Game.Find("Monkey").GetComponent<Rigidbody2D>().velocity.y);
		Assert.Equal("FruitGamePetUp", State("Monkey/AnimationHolder"));
		Game.Do("up 540 960");
		Assert.Equal(-6f, Game.Find("Monkey").GetComponent<Rigidbody2D>().velocity.y);
		Assert.Equal("FruitGamePetDown", State("Monkey/AnimationHolder"));
		int score = 0;
		for (int i = 0; i < 2; i++)
		{
			string fruit = Catch("-Collect");
			score += fruit.Contains("BananaStack") || fruit.Contains("WatermelonWhole") ? 20 : 10;
		}
		Assert.Equal(score.ToString(), Text("Score"));
		// Each catch raises the multiplier by one from 1, so after two catches it is 3. The basket
		// banks the carried score times that: 20 fruit points become 60, for example.
		Game.Do("send Monkey OnCollisionEnter2D Basket");
		score *= 3;
		Assert.Equal(score.ToString(), Text("Score"));
		Assert.True(Game.Find("Basket/FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled);
		Assert.NotNull(Spawned("-Bonus"));
		// A bomb plays the death animation. The pop-up opens after a delay, so the test waits 1.6
		// s before reading the final score and the saved highscore.
		Catch("Bomb(Clone)-Damage");
		Assert.Equal("FruitGamePetDeath", State("Monkey/AnimationHolder"));
		Game.Do("wait 1.6");
		Assert.True(Game.Find(PopUp).activeSelf);
		Assert.Equal(score.ToString(), Game.Find(PopUp + "/AnimationHolder/Body/BodyContent/ScoreFinalSlot/ScoreFinalSlotText").GetComponent<Text>().text);
		Assert.Equal(score, PlayerPrefs.GetInt("FruitGame_Highscore"));
	}

	[Fact]
	public void ABananaStackOrAWatermelonScoresTwentyOtherFruitTen()
	{
		Play("FruitGameScene");
		FruitGameScript game = Script<FruitGameScript>();
		bool big = false, small = false;
		// Catches up to 40 fruits until both a 20-point fruit and a 10-point fruit have been seen.
		// Each catch also raises the multiplier by exactly one.
		for (int i = 0; i < 40 && !(big && small); i++)
		{
			int before = game.score, multiplier = game.multiplier;
			string fruit = Catch("-Collect");
			bool isBig = fruit.Contains("BananaStack") || fruit.Contains("WatermelonWhole");
			Assert.Equal(isBig ? 20 : 10, game.score - before);
			Assert.Equal(multiplier + 1, game.multiplier);
			big |= isBig;
			small |= !isBig;
		}
		Assert.True(big && small);
	}

	[Theory]
	[InlineData(2, "1K", "Shield", "2K")]
	[InlineData(16, "2K", "Frenzy", "4K", "8K")]
	public void TheBasketBanksTheCarriedFruitTimesTheMultiplierAndGivesABonusByIt(int multiplier, params string[] bonuses)
	{
		Play("FruitGameScene");
		FruitGameScript game = Script<FruitGameScript>();
		// Each call adds 10 carried points and raises the multiplier, so m − 1 calls leave the
		// multiplier at m. With m = 2 the basket banks 10 × 2 = 20; with m = 16 it banks 150 × 16
		// = 2400. The multiplier then goes back to 1.
		for (int i = 1; i < multiplier; i++) game.AddScore(10, true);
		Game.Do("send Monkey OnCollisionEnter2D Basket");
		Assert.Equal((multiplier - 1) * 10 * multiplier, game.score);
		Assert.Equal(1, game.multiplier);
		string bonus = Spawned("-Bonus");
		// The bonus that spawns depends on the multiplier banked. The part of its name before
		// "(Clone)" must be one of the names given for that case.
		Assert.Contains(bonus.Substring(0, bonus.IndexOf('(')), bonuses);
	}

	[Theory]
	[InlineData(0, 1000)]
	[InlineData(2, 2000)]
	[InlineData(4, 4000)]
	[InlineData(5, 8000)]
	public void APointsBonusAddsItsPoints(int index, int points)
	{
		Play("FruitGameScene");
		// Instantiating the bonus from the script's list and adding "-Bonus" to its name lets
		// Catch find it. Entries 0, 2, 4 and 5 add their points to the score.
		Object.Instantiate(Script<FruitGameScript>().bonuses[index]).name += "-Bonus";
		Catch("-Bonus");
		Assert.Equal(points.ToString(), Text("Score"));
	}

	[Fact]
	public void AShieldTakesOneBomb()
	{
		Play("FruitGameScene");
		Object.Instantiate(Script<FruitGameScript>().bonuses[1]).name += "-Bonus";
		Catch("-Bonus");
		Assert.True(Game.Find("Monkey/Shield").activeSelf);
		// The shield takes the first bomb: it is hidden afterwards and play goes on. The second
		// bomb ends the game.
		Catch("Bomb(Clone)-Damage");
		Assert.False(Game.Find("Monkey/Shield").activeSelf);
		Assert.True(Script<FruitGameScript>().canPlay);
		Catch("Bomb(Clone)-Damage");
		Assert.False(Script<FruitGameScript>().canPlay);
	}

	[Fact]
	public void FruitFrenzySendsTwoColumnsOfFruitFromBothSides()
	{
		Play("FruitGameScene");
		Object.Instantiate(Script<FruitGameScript>().bonuses[3]).name += "-Bonus";
		Catch("-Bonus");
		// Entry 3 starts a frenzy: two waves of 12 fruits each, one moving at x +3 and the other
		// at −3. A fruit inside a wave still scores 10.
		GameObject[] waves = EngineLoop.AllObjects().Where(g => g.name == "FruitFrenzySpawn(Clone)").ToArray();
		Assert.Equal(2, waves.Length);
		Assert.Equal(12, waves[0].transform.childCount);
		Assert.Equal(3f, waves[0].transform.GetChild(0).GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(-3f, waves[1].transform.GetChild(0).GetComponent<Rigidbody2D>().velocity.x);
		Game.Do("send Monkey OnTriggerEnter2D FruitFrenzySpawn(Clone)/Fruit0-Collect");
		Assert.Equal("10", Text("Score"));
	}

	[Theory]
	[InlineData(false, "2")]
	[InlineData(true, "4")]
	public void EveryTenThousandPointsPayCoins(bool doubleCoins, string coins)
	{
		Play("FruitGameScene");
		GlobalVariables.doubleCoinsBought = doubleCoins;
		// 9990 points pay nothing yet. The next 10 points reach 10000, which pays 2 coins, or 4
		// with double coins bought.
		Script<FruitGameScript>().AddScore(9990, false);
		Assert.Equal("0", Text("Coins"));
		Script<FruitGameScript>().AddScore(10, true);
		Assert.Equal(coins, Text("Coins"));
	}

	// ---- Owl ----

	[Fact]
	public void OwlJumpsLandsOnTheNextFloorScoresAndAMissedJumpFallsOnTheLowerSpikes()
	{
		Play("OwlGameScene");
		for (int floor = 1; floor <= 2; floor++)
		{
			Game.Do("down 540 960");
			Game.Do("wait 0.2");
			Game.Do("up 540 960");
			Assert.Equal("OwlGamePetFlying", State("Owl/AnimationHolder"));
			// Puts the owl one unit above the floor, as the jump would. Leaving the floor's
			// trigger turns its collider solid, so the landing collision that follows counts.
			// Score and coins then equal the floor number.
			Game.Find("Owl").transform.position = Game.Find("Floor-" + floor).transform.position + Vector3.up;
			Game.Do("send Owl OnTriggerExit2D Floor-" + floor);
			Assert.False(Game.Find("Floor-" + floor).GetComponent<BoxCollider2D>().isTrigger);
			Game.Do("send Owl OnCollisionEnter2D Floor-" + floor);
			Assert.Equal(floor.ToString(), Text("Score"));
			Assert.Equal(floor.ToString(), Text("Coins"));
			// After a landing, the next floor and a coin are spawned.
			Game.Do("wait 0.6");
			Assert.NotNull(Game.Find("Floor-" + (floor + 1)));
			Assert.NotNull(Game.Find("Coin"));
		}
		// A jump with no landing after it: the floor passed is removed, and hitting the camera's
		// bottom wall ends the game. The highscore is saved as 2, and 2 coins are added to the
		// starting coins.
		Game.Do("down 540 960");
		Game.Do("up 540 960");
		Game.Do("wait 0.6");
		Assert.DoesNotContain(EngineLoop.AllObjects(), g => g.name == "Floor-2");
		Collide("Owl", "Main Camera/BottomWall");
		Assert.Equal("OwlGamePetDeath", State("Owl/AnimationHolder"));
		Assert.True(Game.Find(PopUp).activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("OwlCantSleep_Highscore"));
		Assert.Equal(Pet + 2, PlayerPrefs.GetInt("Kinta"));
	}

	[Fact]
	public void HoldingChargesTheJumpAndATapJumpsWithTheLeastForce()
	{
		Play("OwlGameScene");
		Game.Do("down 540 960");
		Game.Do("up 540 960");
		// A quick tap gives the least force, a vertical speed of 90 × fixedDeltaTime.
		Assert.Equal(90f * Time.fixedDeltaTime, Game.Find("Owl").GetComponent<Rigidbody2D>().velocity.y, 3);
		// Landing on Floor-0 and zeroing the speed make the owl ready to jump again from rest. The
		// test then expects the larger product for a 0.2 s hold.
		Game.Do("send Owl OnCollisionEnter2D Floor-0");
		Game.Find("Owl").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Game.Do("down 540 960");
		Game.Do("wait 0.2");
		Game.Do("up 540 960");
		Assert.Equal(11 * 2.5f * 7.81f * Time.fixedDeltaTime, Game.Find("Owl").GetComponent<Rigidbody2D>().velocity.y, 3);
	}

	// ---- Penguin evade ----

	[Fact]
	public void DraggingClimbsScoresTheHeightAndAnObstacleEndsTheGame()
	{
		Play("AnimalEvade");
		// The first obstacle is the only active prefab standing at y 10. After the climb it has
		// been passed and turned off, and three other obstacles are active.
		GameObject first = Script<PenguinEvadeScript>().obstaclePrefabs.Single(o => o.activeSelf && o.transform.position.y == 10f);
		Game.Do("down 540 960");
		// Holding for 2.5 s climbs the camera to y 25, with the penguin one unit above it. The
		// height is also the score, and it has paid 2 coins by then.
		Game.Do("wait 2.5");
		Assert.Equal("RunNew", State("Penguin/AnimationHolder"));
		float height = Game.Find("Main Camera").transform.position.y;
		Assert.Equal(25f, height, 3);
		Assert.Equal(height + 1, Game.Find("Penguin").transform.position.y, 3);
		Assert.Equal("25", Text("Score"));
		Assert.Equal("2", Text("Coins"));
		Assert.False(first.activeSelf);
		Assert.Equal(3, Script<PenguinEvadeScript>().obstaclePrefabs.Count(o => o.activeSelf));
		Game.Do("up 540 960");
		Assert.Equal("NewIdle", State("Penguin/AnimationHolder"));
		// An obstacle hit plays a death, opens the pop-up, saves the highscore and pays the coins
		// won.
		Game.Do("send Penguin OnTriggerEnter2D Cliff/Edge/Drop");
		Assert.Equal("DeathRight", State("Penguin/AnimationHolder"));
		Assert.True(Game.Find(PopUp).activeSelf);
		Assert.Equal(25, PlayerPrefs.GetInt("AnimalEvade_Highscore"));
		Assert.Equal(Pet + 2, PlayerPrefs.GetInt("Kinta"));
	}

	[Theory]
	[InlineData("Boxes/Crates/Box", "Death2")]
	[InlineData("Trees/Forest/Pines/Tree", "DeathBack")]
	[InlineData("IceHole/Ice/Hole", "DeathLeft")]
	[InlineData("Rocks/RockFall/Stones/Rock", "Death2Fall")]
	public void TheObstacleTagChoosesTheDeath(string obstacle, string death)
	{
		Play("AnimalEvade");
		// Each path leads to an obstacle object, and the object picks the death animation. The
		// penguin's collider is turned off, so nothing else is hit afterwards.
		Game.Do("send Penguin OnTriggerEnter2D " + obstacle);
		Assert.Equal(death, State("Penguin/AnimationHolder"));
		Assert.False(Game.Find("Penguin").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void AMineExplodesThePetAndTheGameEndsOnce()
	{
		Play("AnimalEvade");
		// A mine hides the pet's animation and shows the explosion. The second mine does not open
		// the pop-up again, because the game has already ended.
		Game.Do("send Penguin OnTriggerEnter2D Mines/Field/Mine");
		Assert.False(Game.Find("Penguin/AnimationHolder").activeSelf);
		Assert.True(Game.Find("Penguin/PenguinExplodeParticle").activeSelf);
		Game.Find(PopUp).SetActive(false);
		Game.Do("send Penguin OnTriggerEnter2D Mines/Field/Mine");
		Assert.False(Game.Find(PopUp).activeSelf);
	}

	[Fact]
	public void DoubleCoinsDoubleTheEvadeCoins()
	{
		Play("AnimalEvade");
		GlobalVariables.doubleCoinsBought = true;
		Game.Do("down 540 960");
		Game.Do("wait 2.5");
		Assert.Equal("4", Text("Coins"));
	}

	// ---- Planet hop ----

	/// <summary>The pet, on its planet or flying.</summary>
	static GameObject Hopper() { return EngineLoop.AllObjects().First(g => g.name == "Player"); }

	/// <summary>Taps, then lands on the next planet from below, as the physics would.</summary>
	static void Hop()
	{
		// The next planet is read from the player script. The player is then put 1.6 units below
		// that planet's centre, and the landing is sent by hand, as the physics would deliver it.
		Transform next = Hopper().GetComponent<PlanetHopPlayerScript>().nextPlanet;
		Game.Do("down 540 960");
		Game.Do("up 540 960");
		Hopper().transform.position = next.position - new Vector3(0f, 1.6f, 0f);
		EngineLoop.Send(Hopper(), "OnCollisionEnter2D", new Collision2D(next.gameObject));
	}

	[Fact]
	public void ATapLaunchesANewPlanetScoresAndFallingBackEndsTheGame()
	{
		Play("PlanetHopGameScene");
		Game.Do("send Player OnCollisionEnter2D StartPlanet");
		Assert.Equal("0", Text("Score"));
		Game.Do("wait 0.5");
		Game.Do("down 540 960");
		// Pressing launches the player away from the planet's centre at ten times its offset.
		Vector2 away = (Game.Find("Player").transform.position - Game.Find("StartPlanet").transform.position) * 10;
		Assert.Equal(away.x, Game.Find("Player").GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(away.y, Game.Find("Player").GetComponent<Rigidbody2D>().velocity.y, 3);
		Game.Do("up 540 960");
		// Each hop scores 100, and a new planet clone appears for each landing.
		Hop();
		Assert.Equal("100", Text("Score"));
		Assert.Equal(2, EngineLoop.AllObjects().Count(g => g.name.StartsWith("Planet") && g.name.EndsWith("(Clone)")));
		Hop();
		Assert.Equal("200", Text("Score"));
		GameObject current = Script<PlanetHopGameScript>().currentPlanet;
		Game.Do("down 540 960");
		// After 0.6 s in the air, coming back down onto the same planet ends the game. Within half
		// a second it would not (see the last test).
		Game.Do("wait 0.6");
		EngineLoop.Send(Game.Find("Player"), "OnCollisionEnter2D", new Collision2D(current));
		Assert.True(Game.Find(PopUp).activeSelf);
		Assert.Equal(200, PlayerPrefs.GetInt("PlanetHop_Highscore"));
	}

	[Fact]
	public void TheNextPlanetHasARingOfStarsOrABlackHoleWithALineOfStars()
	{
		Play("PlanetHopGameScene");
		Game.Do("send Player OnCollisionEnter2D StartPlanet");
		bool ring = false, line = false;
		for (int i = 0; i < 20 && !(ring && line); i++)
		{
			// For up to 20 hops, the planet after each hop brings either a ring of stars or a
			// black hole, never both and never neither. Gravity has a sideways part only when
			// there is a black hole.
			int rings = EngineLoop.AllObjects().Count(g => g.name == "CircularStarHolder(Clone)");
			int holes = EngineLoop.AllObjects().Count(g => g.name == "BlackHole(Clone)");
			Hop();
			bool hole = EngineLoop.AllObjects().Count(g => g.name == "BlackHole(Clone)") > holes;
			Assert.NotEqual(hole, EngineLoop.AllObjects().Count(g => g.name == "CircularStarHolder(Clone)") > rings);
			Assert.Equal(hole, Physics2D.gravity.x != 0f);
			ring |= !hole;
			line |= hole;
		}
		Assert.True(ring && line);
	}

	[Theory]
	[InlineData(false, "1")]
	[InlineData(true, "2")]
	public void AStarAddsTwentyAndACoinOneOrTwo(bool doubleCoins, string coins)
	{
		Play("PlanetHopGameScene");
		GlobalVariables.doubleCoinsBought = doubleCoins;
		Game.Do("send Player OnCollisionEnter2D StartPlanet");
		Object.Instantiate(Script<PlanetHopGameScript>().starPrefab);
		Object.Instantiate(Script<PlanetHopGameScript>().coinPrefab);
		// The player sits on StartPlanet after landing there. A star adds 20 points; a coin adds
		// 1, or 2 with double coins.
		Game.Do("send StartPlanet/Player OnTriggerEnter2D Star(Clone)");
		Game.Do("send StartPlanet/Player OnTriggerEnter2D Coin(Clone)");
		Assert.Equal("20", Text("Score"));
		Assert.Equal(coins, Text("Coins"));
	}

	[Fact]
	public void ASideWallEndsTheGameAndPaysTheCoins()
	{
		Play("PlanetHopGameScene");
		Game.Do("send Player OnCollisionEnter2D StartPlanet");
		Object.Instantiate(Script<PlanetHopGameScript>().coinPrefab);
		Game.Do("send StartPlanet/Player OnTriggerEnter2D Coin(Clone)");
		Game.Do("down 540 960");
		// A side wall ends the game and pays the one coin collected.
		Game.Do("send Player OnTriggerEnter2D LeftWall");
		Assert.True(Game.Find(PopUp).activeSelf);
		Assert.Equal(Pet + 1, PlayerPrefs.GetInt("Kinta"));
	}

	[Fact]
	public void LandingBackOnThePlanetWithinHalfASecondIsNoFall()
	{
		Play("PlanetHopGameScene");
		Game.Do("send Player OnCollisionEnter2D StartPlanet");
		Game.Do("down 540 960");
		Game.Do("wait 0.3");
		// Touching the planet again 0.3 s after the launch is not a fall, so no pop-up opens.
		Game.Do("send Player OnCollisionEnter2D StartPlanet");
		Assert.False(Game.Find(PopUp).activeSelf);
	}
}
