// Scene table: the memory game (MemoryGameManager on the camera, 30 cards off-screen until a board lays them out).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void MemoryGame()
	{
		// The Timer is built before the frame and is left for the game script to give its seconds.
		MiniGameTimer();
		MemoryGameManager memory = MiniGameFrame<MemoryGameManager>();
		memory.pointsForPair = 10;
		memory.pointsForCompletedLevel = 50;
		// A round starts with 20 s, and each completed level adds 5 s.
		memory.startingTime = 20f;
		memory.timeForLevelCompleted = 5f;
		memory.cardBacks = new[] { new Sprite("CardBack") };
		memory.cardFronts = new[] { new Sprite("CardFront") };
		memory.listOfAllSprites = new List<Sprite>();
		// CardImage1 to CardImage18. Thirty cards need at most 15 distinct images, so 18 is
		// enough.
		for (int i = 1; i <= 18; i++) memory.listOfAllSprites.Add(new Sprite("CardImage" + i));
		memory.selectedSprites = new List<Sprite>();
		memory.menuManager = Obj("Canvas");
		memory.finishMessage = Obj("Canvas/FinishMessage").GetComponent<Text>();
		memory.cards = new CardScript[30];
		for (int i = 0; i < 30; i++)
		{
			GameObject card = Obj("Cards/Card" + (i + 1));
			// Local x 100 keeps every card out of view until a board positions it.
			card.transform.localPosition = new Vector3(100f, 0f, 0f);
			card.GetComponent<SpriteRenderer>();
			card.GetComponent<Animator>();
			Obj("Cards/Card" + (i + 1) + "/Image").GetComponent<SpriteRenderer>();
			// Cards 1 to 30 are stored at indices 0 to 29 in name order.
			memory.cards[i] = card.AddComponent<CardScript>();
		}
	}
}
