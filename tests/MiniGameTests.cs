/*
 * Tests of the frame that all mini-games share: the games room, the energy check and its potion,
 * the tutorial and tap-to-start, pause, timer, coins, per-game highscores and the double-coins
 * offer. They also test the Memory and Feed-the-animal gameplay and the MiniGameTest scene. Play
 * starts a game past its tutorial. MainScene starts from the loading scene after a mini-game,
 * gives the pet a sleepiness and opens the games room. Coins are checked in the saved "Kinta"
 * value, and the tests that check a payout set VariablesManager.money first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests
{
	const string Ui = "Canvas/UI/TimerLifeBg/", Body = "Canvas/PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/";

	static string Text(string path) { return Game.Find(path).GetComponent<Text>().text; }

	static int Prefs(string key) { return PlayerPrefs.GetInt(key); }

	/// <summary>Starts a mini-game on its first visit and closes the tutorial.</summary>
	static void Play(string scene)
	{
		Game.Start(scene);
		Game.Do("wait 0.6");
		Game.Do("call MiniGameManager CloseTutorial");
		Game.Do("wait 1");
	}

	static void MainScene(int sleepiness, string boughtFood = "")
	{
		Game.Start("LoadingAfterMiniGame");
		// The stock is written before the first wait. The no-energy test expects the one potion in
		// this stock to show.
		PlayerPrefs.SetString("BoughtFood", boughtFood);
		Game.Do("wait 0.1");
		VariablesManager.Instance.sleepiness = sleepiness;
		Game.Do("call VariablesManager ShowMiniGamesRoom");
	}

	[Fact]
	public void TheGamesRoomOpensAndCloses()
	{
		// With sleepiness 100 there is enough energy, so the room simply opens and closes.
		MainScene(100);
		Assert.True(Game.Find("Canvas/GameRoom").activeSelf);
		Game.Do("call VariablesManager CloseMiniGamesRoom");
		Assert.False(Game.Find("Canvas/GameRoom").activeSelf);
	}

	[Fact]
	public void TheGamesRoomOpenedFromGetCoinsGoesBackToGetCoinsByButtonOrEscape()
	{
		// Opened from GetCoins, the games room hides GetCoins. Both the close button and Escape
		// bring GetCoins back, and the last Escape closes it and resets the Escape location to
		// Default.
		VariablesManager vm = Game.House();
		Game.Do("call VariablesManager OpenGetCoins");
		foreach (string close in new[] { "call VariablesManager CloseMiniGamesRoom", "key Escape" })
		{
			Game.Do("call GetCoins ShowMiniGamesRoom");
			Assert.True(Game.Find("Canvas/GameRoom").activeSelf);
			Assert.False(Game.Find("Canvas/GetCoins").activeSelf);
			Game.Do(close);
			Assert.False(Game.Find("Canvas/GameRoom").activeSelf);
			Assert.True(Game.Find("Canvas/GetCoins").activeSelf);
		}
		Game.Do("key Escape");
		Assert.False(Game.Find("Canvas/GetCoins").activeSelf);
		Assert.Equal(VariablesManager.location.Default, vm.currentLocationForEscapeButton);
	}

	[Fact]
	public void WithEnergyAtTheLimitTheMiniGameLoads()
	{
		// 30 is the lowest sleepiness that lets the game load; the next test uses 29. The scene
		// changes about 2 s later.
		MainScene(30);
		Game.Do("call VariablesManager OpenMiniGame 0");
		Game.Do("wait 2.1");
		Assert.Equal("MemoryGame", Game.Scene);
	}

	[Fact]
	public void TooTiredShowsTheNoEnergyPopupWhereAPotionStartsTheGame()
	{
		// At 29 the no-energy pop-up opens and shows the one potion. Without a drink, no scene
		// loads. Drinking uses the potion up, and then the game, index 7, loads.
		MainScene(29, "700#1;");
		Game.Do("call VariablesManager OpenMiniGame 7");
		Assert.True(Game.Find("Canvas/GameRoom/InsufficientEnergy").activeSelf);
		Assert.Equal("1", Text("Canvas/GameRoom/InsufficientEnergy/AnimationHolder/Body/ButtonsHolder/DrinkPotion/QuantityBg/QuantityText"));
		Game.Do("wait 1");
		Assert.Equal("MainScene", Game.Scene);
		Game.Do("call VariablesManager DrinkEnergyPotionForMiniGame");
		Assert.Equal(0, FoodManager.Instance.numberOfEnergyPotions);
		Game.Do("wait 2.1");
		Assert.Equal("FeedTheAnimal", Game.Scene);
	}

	[Fact]
	public void WithoutPotionOrCoinsTheNoEnergyPopupOpensGetCoinsOrCloses()
	{
		// With no potion and no coins, the drink opens GetCoins. Closing the pop-up plays its
		// departing animation and leaves the main scene in place.
		MainScene(10);
		VariablesManager.money = 0;
		Game.Do("call VariablesManager OpenMiniGame 0");
		Game.Do("call VariablesManager DrinkEnergyPotionForMiniGame");
		Assert.True(Game.Find("Canvas/GetCoins").activeSelf);
		Game.Do("call VariablesManager CloseNoEnergyPopup");
		Assert.Equal("PopupDeparting", Game.Find("Canvas/GameRoom/InsufficientEnergy").GetComponent<Animator>().currentState);
		Game.Do("wait 2.1");
		Assert.Equal("MainScene", Game.Scene);
	}

	[Fact]
	public void TheTutorialStartsPlayOnTheFirstVisitAndTapToStartOnARestart()
	{
		Game.Start("MemoryGame");
		Game.Do("wait 0.6");
		// Inside a mini-game the screen never sleeps. On the first visit the tutorial shows and
		// the timer stays paused until the tutorial is closed.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(Game.Find("Canvas/PopUpTutorial").activeSelf);
		Assert.True(Timer.instance.gamePaused);
		Game.Do("call MiniGameManager CloseTutorial");
		Game.Do("wait 1");
		Assert.False(Game.Find("Canvas/PopUpTutorial").activeSelf);
		Assert.True(MiniGameManager.Instance.canPlay);
		Assert.False(Timer.instance.gamePaused);
		// Reloading the level counts as a restart: no tutorial, play stops until TapScreenToStart
		// starts it again and unpauses the timer.
		Game.Do("call CanvasInPenguins LoadLevel");
		Game.Do("wait 0.1");
		Assert.False(MiniGameManager.Instance.canPlay);
		Assert.True(Game.Find("Canvas/TapScreenToStart").activeSelf);
		Assert.False(Game.Find("Canvas/PopUpTutorial").activeSelf);
		Game.Do("call MiniGameManager TapScreenToStart");
		Assert.True(MiniGameManager.Instance.canPlay);
		Assert.False(Timer.instance.gamePaused);
	}

	[Fact]
	public void PauseAndResumeByButtonAndEscapeStopTheTimerAndTheWhackAMoleManager()
	{
		Play("WhackAMole");
		WhackAMoleManager whack = Game.Find("Main Camera").GetComponent<WhackAMoleManager>();
		// Pausing stops both the timer and the whack-a-mole manager. The waits let the pop-up
		// animation finish before the next action, and Escape opens and closes the pause the same
		// way as the button.
		Game.Do("call CanvasInPenguins PauseGame 1");
		Assert.True(Game.Find("Canvas/PopUps/PopUpPause").activeSelf);
		Assert.True(Timer.instance.gamePaused);
		Assert.True(whack.gamePaused);
		Game.Do("wait 1.3");
		Game.Do("call CanvasInPenguins ResumeGame 1");
		Game.Do("wait 1.3");
		Assert.False(Game.Find("Canvas/PopUps/PopUpPause").activeSelf);
		Assert.False(Timer.instance.gamePaused);
		Assert.False(whack.gamePaused);
		Game.Do("key Escape");
		Assert.True(Game.Find("Canvas/PopUps/PopUpPause").activeSelf);
		Game.Do("wait 1.3");
		Game.Do("key Escape");
		Game.Do("wait 1");
		Assert.False(Game.Find("Canvas/PopUps/PopUpPause").activeSelf);
	}

	[Fact]
	public void BackToThePetPaysTheCoinsOnceAndReturnsToTheMainScene()
	{
		Play("MemoryGame");
		// Exiting adds the 10 coins won to the 300 held and saves 310. A second exit, from the
		// reloaded game, leaves the saved coins at 310.
		VariablesManager.money = 300;
		CanvasInPenguins.Instance.SetCoins(10);
		Game.Do("call MiniGameManager ExitMiniGame");
		Assert.Equal(310, Prefs("Kinta"));
		Game.Do("wait 2.1");
		Assert.Equal("MainScene", Game.Scene);
		Game.Do("load MemoryGame");
		Game.Do("wait 1");
		Game.Do("call MiniGameManager ExitMiniGame");
		Assert.Equal(310, Prefs("Kinta"));
	}

	[Fact]
	public void GameOverShowsCoinsScoreAndHighscoreAndPaysOnce()
	{
		Play("MemoryGame");
		VariablesManager.money = 0;
		CanvasInPenguins.Instance.SetScore(40);
		CanvasInPenguins.Instance.SetCoins(7);
		// The timer runs out within the 21 s. The pop-up shows the coins, the score and the
		// highscore (the score, being the first), and pays 7 coins. A later exit pays nothing
		// more.
		Game.Do("wait 21");
		Assert.True(Game.Find("Canvas/PopUps/PopUpGameOverPortrait").activeSelf);
		Assert.False(MiniGameManager.Instance.canPlay);
		Assert.Equal("7", Text(Body + "CoinsFinalSlot/CoinsFinalSlotText"));
		Assert.Equal("40", Text(Body + "ScoreFinalSlot/ScoreFinalSlotText"));
		Assert.Equal("40", Text(Body + "HiscoreFinalSlot/HiScoreFinalSlotText"));
		Assert.Equal(7, Prefs("Kinta"));
		Game.Do("wait 5");
		Game.Do("call MiniGameManager ExitMiniGame");
		Assert.Equal(7, Prefs("Kinta"));
	}

	[Fact]
	public void TheHighscoreIsKeptPerGameAndOnlyRaisedWhenBeaten()
	{
		Play("MemoryGame");
		// A lower score does not replace the highscore. Each game has its own highscore, so
		// FeedTheAnimal shows 0 while MemoryGame keeps 80, saved under "MemoryGame_Highscore".
		CanvasInPenguins.Instance.SetScore(80);
		CanvasInPenguins.Instance.SetScore(50);
		Assert.Equal("50", Text(Ui + "InterfaceBg/Score"));
		Assert.Equal("80", Text(Ui + "InterfaceBg/Highscore"));
		Game.Do("load FeedTheAnimal");
		Game.Do("wait 0.1");
		Assert.Equal("0", Text(Ui + "InterfaceBg/Highscore"));
		Game.Do("load MemoryGame");
		Game.Do("wait 0.1");
		Assert.Equal("80", Text(Ui + "InterfaceBg/Highscore"));
		Assert.Equal(80, Prefs("MemoryGame_Highscore"));
	}

	[Fact]
	public void DoubleCoinsPaysTheWonCoinsAgainAndTheLabelShowsThePrice()
	{
		Game.Start("MemoryGame");
		// The price is set before the tutorial closes, and the label shows it. After the game
		// over, DoubleMoney pays the 6 coins won again: 12 shown and saved. The video offer is
		// then hidden.
		GlobalVariables.priceDoubleCoins = "0.99";
		Game.Do("wait 0.6");
		Game.Do("call MiniGameManager CloseTutorial");
		Assert.Equal("0.99", Text(Body + "PriceHolder/PriceSlot/Price"));
		VariablesManager.money = 0;
		CanvasInPenguins.Instance.SetCoins(6);
		Game.Do("wait 21");
		Game.Do("call MiniGameManager DoubleMoney");
		Assert.Equal("12", Text(Body + "CoinsFinalSlot/CoinsFinalSlotText"));
		Assert.Equal(12, Prefs("Kinta"));
		Assert.False(Game.Find(Body + "WatchVideoHolder").activeSelf);
	}

	[Fact]
	public void TheButtonsScriptFrameOpensTheGateAndFollowsPause()
	{
		Play("FeedTheAnimal");
		// The frame starts with the loading gate opening. ButtonsScript allows play until the game
		// is paused.
		Assert.Equal("LoadingGateOpen", Game.Find("Main Camera/LoadingGateHolder/AnimationHolder").GetComponent<Animation>().currentAnimation);
		Assert.True(ButtonsScript.Instance.canPlay);
		Game.Do("call CanvasInPenguins PauseGame 1");
		Assert.False(ButtonsScript.Instance.canPlay);
	}

	[Fact]
	public void MemoryDealsFaceDownKeepsPairsTurnsBackMismatchesAndDealsTheNextBoard()
	{
		Play("MemoryGame");
		CardScript[] cards = MemoryGameManager.memoryGameManager.cards;
		Assert.Equal("CardBack", cards[0].GetComponent<SpriteRenderer>().sprite.name);
		// a is card 0, b is the other card with the same index (searched from 1 on), and x is the
		// first card with a different index.
		int a = 0, b = System.Array.FindIndex(cards, 1, c => c.index == cards[0].index), x = System.Array.FindIndex(cards, c => c.index != cards[0].index);
		Game.Do("send Cards/Card" + (a + 1) + " OnMouseDown");
		Game.Do("send Cards/Card" + (x + 1) + " OnMouseDown");
		Game.Do("wait 0.6");
		// A mismatched card turns back, and the first card is no longer turned. A matching pair
		// stays done and scores 10.
		Assert.Equal("TurnBack", cards[x].GetComponent<Animator>().currentState);
		Assert.False(cards[a].turned);
		Game.Do("send Cards/Card" + (a + 1) + " OnMouseDown");
		Game.Do("send Cards/Card" + (b + 1) + " OnMouseDown");
		Game.Do("wait 0.6");
		Assert.True(cards[a].done && cards[b].done);
		Assert.Equal("10", Text(Ui + "InterfaceBg/Score"));
		// The Paired messages are what pay the coins for the pair.
		Game.Do("send Cards/Card" + (a + 1) + " Paired");
		Game.Do("send Cards/Card" + (b + 1) + " Paired");
		Assert.Equal("10", Text(Ui + "InterfaceBg/Coins"));
		// Turns every remaining pair of the six cards. Clearing the board counts one level passed.
		// A new board is dealt face down, and the timer is back at 20 s.
		for (int i = 0; i < 6; i++)
			for (int j = i + 1; j < 6; j++)
				if (!cards[i].done && cards[i].index == cards[j].index)
				{
					Game.Do("send Cards/Card" + (i + 1) + " OnMouseDown");
					Game.Do("send Cards/Card" + (j + 1) + " OnMouseDown");
					Game.Do("wait 0.6");
				}
		Game.Do("wait 0.4");
		Assert.Equal(1, MemoryGameManager.levelsPassed);
		Assert.Equal("80", Text(Ui + "InterfaceBg/Score"));
		Assert.False(cards[0].done);
		Assert.Equal(20f, Timer.instance.seconds);
	}

	[Fact]
	public void MemoryBoardSizesFollowTheLevel()
	{
		Play("MemoryGame");
		MemoryGameManager memory = MemoryGameManager.memoryGameManager;
		// Card counts for levels 1 to 8. Every id from 0 to count/2 − 1 must appear exactly twice.
		int[] sizes = { 6, 6, 12, 12, 16, 20, 20, 30 };
		for (int level = 1; level <= 8; level++)
		{
			MemoryGameManager.currentLevel = level;
			memory.SetAppropriateLevel();
			Game.Do("wait 0.4");
			Assert.Equal(sizes[level - 1], memory.randomizedIndices.Count);
			for (int id = 0; id < sizes[level - 1] / 2; id++)
				Assert.Equal(2, memory.randomizedIndices.FindAll(i => i == id).Count);
		}
	}

	static void Press(string food)
	{
		// Presses and releases the food button with that name.
		Game.Do("down 0 0 FeedTheAnimalHolder/Buttons/" + food + "FoodButton");
		Game.Do("up 0 0 FeedTheAnimalHolder/Buttons/" + food + "FoodButton");
	}

	static GameObject[] Foods()
	{
		// Food clones sorted by x, so the first is the food at the front of the line.
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(EngineLoop.AllObjects(), g => g.name.EndsWith("Prefab(Clone)")), g => g.transform.position.x));
	}

	static string FrontFood() { return Foods()[0].name.Replace("Prefab(Clone)", ""); }

	[Fact]
	public void FeedTheAnimalRightButtonsFeedAndAddTimeWrongButtonsCostTime()
	{
		Play("FeedTheAnimal");
		Game.Do("wait 10");
		Assert.Equal("-2", Text(Ui + "NumberPlusMinusHolder/-2"));
		float before = Timer.instance.seconds;
		// A button that does not match the front food costs between 2 and 3 s and scores nothing.
		Press(FrontFood() == "Fish" ? "Cake" : "Fish");
		Assert.InRange(before - Timer.instance.seconds, 2f, 3f);
		Assert.Equal("0", Text(Ui + "InterfaceBg/Score"));
		before = Timer.instance.seconds;
		// Five right presses score 5 and pay 5 coins. Together they add 4 to 5 s to the timer, and
		// the remaining foods stand 4.7 units apart.
		for (int i = 0; i < 5; i++)
		{
			Press(FrontFood());
			Game.Do("wait 0.1");
		}
		Assert.Equal("5", Text(Ui + "InterfaceBg/Score"));
		Assert.Equal("5", Text(Ui + "InterfaceBg/Coins"));
		Assert.InRange(Timer.instance.seconds - before, 4f, 5f);
		Assert.Equal(new[] { 8.4f, 13.1f, 17.8f, 22.5f, 27.2f, 31.9f }, System.Array.ConvertAll(Foods(), g => (float)System.Math.Round(g.transform.position.x, 1)));
	}

	[Fact]
	public void TheTestMiniGameGivesRandomCoinsThatStayWithASavedPet()
	{
		Game.House("Kinta=120");
		Game.Do("load MiniGameTest");
		Game.Do("call MiniGameTest AddSomeMoney");
		// The coins given are read from the label and must lie between 5 and 99. Exiting adds them
		// to the 120 saved coins shown in the main scene.
		int given = int.Parse(Text("Canvas/MoneyText").Replace("Money given: ", ""));
		Assert.InRange(given, 5, 99);
		Game.Do("call MiniGameTest ExitMiniGame");
		Game.Do("wait 0.1");
		Assert.Equal("MainScene", Game.Scene);
		Assert.Equal((120 + given).ToString(), Text("Canvas/ButtonShop/MoneyText"));
	}

	[Fact]
	public void TheTimerCountsDownColoursCapsAndEndsTheGameOnce()
	{
		Play("MemoryGame");
		Image bar = Game.Find(Ui + "TimerBarr").GetComponent<Image>();
		// Added time is capped at 20 s. The bar turns yellow after 11 s and red after 17 s, and
		// the timer text loses its blue.
		Timer.instance.AddTime(5f);
		Assert.Equal(20f, Timer.instance.seconds);
		Game.Do("wait 11");
		Assert.Equal(Color.yellow, bar.color);
		Game.Do("wait 6");
		Assert.Equal(Color.red, bar.color);
		Assert.Equal(0f, Game.Find(Ui + "Timer").GetComponent<Text>().color.b);
		VariablesManager.money = 0;
		CanvasInPenguins.Instance.SetCoins(3);
		Game.Do("wait 4");
		// When time runs out the game ends and pays the 3 coins. Coins set after that are not
		// paid, so the saved value stays 3.
		Assert.True(Timer.instance.gameoverCalled);
		Assert.Equal("0", Text(Ui + "Timer"));
		Assert.Equal(3, Prefs("Kinta"));
		CanvasInPenguins.Instance.SetCoins(3);
		Game.Do("wait 2");
		Assert.Equal(3, Prefs("Kinta"));
	}
}
