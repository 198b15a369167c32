/*
 * Runs the memory game by keeping the shared state every card reads (the two-card selection, pause
 * flag, hit, pair and level counters, and the chosen back and front sprites) and by rebuilding the
 * board for each level. Awake resets the counters, picks the card art, sets the timer and starts
 * the first build; CardScript starts each later build once a board's pairs are all found. A build
 * returns the previous images to the pool, draws the new board's images, shuffles a list of pair
 * ids, lays the reused cards out in a centred grid, resets them face down and then advances
 * currentLevel. The score is always recomputed from pairs and passed levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MemoryGameManager : MonoBehaviour {

    /// <summary>
    /// Cards face up and awaiting a match check; static so every CardScript shares it, it holds at
    /// most two entries and is cleared after each check and at each board build.
    /// </summary>
    public static List<CardScript> clickedCards = new List<CardScript>();
    public int size = 0;
    /// <summary>
    /// Card objects reused for every board; entry i takes the i-th shuffled pair id, so the array
    /// needs at least as many cards as the current board has.
    /// </summary>
    public CardScript[] cards;
    public Sprite[] cardBacks;
    public Sprite[] cardFronts;
    /// <summary>
    /// Pool of images to draw from; drawn images move to selectedSprites and go back to the pool
    /// before the next draw, so its total size is kept across boards.
    /// </summary>
    public List<Sprite> listOfAllSprites;
    /// <summary>
    /// Images of the current board; a pair id is a position in this list.
    /// </summary>
    public List<Sprite> selectedSprites;
    public Sprite backImage, frontImage;

    /// <summary>
    /// One pair id per card, each id appearing exactly twice, in random order.
    /// </summary>
    public List<int> randomizedIndices = new List<int>();
    /// <summary>
    /// Spacing in local units between neighbouring card centres; the grid start points are
    /// multiples of it so each board is centred on the parent.
    /// </summary>
    public float distanceBetweenCards = 1.4f;
    string[] finishMessages = new string[] { "Great job!", "Well done!", "Congratulations!", "Awesome!" };

    /// <summary>
    /// hits counts pairs found on the current board and is reset by each build, pairs counts all
    /// pairs this game, and levelsPassed counts boards cleared.
    /// </summary>
    public static int hits,pairs, levelsPassed;
    /// <summary>
    /// Checked by CardScript before a click counts; it is separate from Timer.instance.gamePaused,
    /// which cards also check.
    /// </summary>
    public static bool gamePaused;

    public float timeForLevelCompleted;
    /// <summary>
    /// Set to one more than the board just built, up to 10, so during play currentLevel - 1 names
    /// the board on screen.
    /// </summary>
    public static int currentLevel;

    public Text pointsText;
    int points = 0;
    public int pointsForPair, pointsForCompletedLevel;
    public float startingTime;

    public GameObject menuManager;
    public GameObject finishedGamePanel, settingsPopup;
    public Text finishMessage;

    /// <summary>
    /// Static reference to the live manager, set in Awake, through which cards reach the shared
    /// sprites, coins and level building.
    /// </summary>
    public static MemoryGameManager memoryGameManager;

    /// <summary>
    /// Float because each card of a pair adds half of pointsForPair.
    /// </summary>
    [HideInInspector]
    public float coins = 0;

    /// <summary>
    /// Clears the timer's pause flag, one of the conditions CardScript checks before accepting a
    /// click.
    /// </summary>
    public void StartGame()
    {
        Timer.instance.gamePaused = false;
    }

    /// <summary>
    /// Moves random images from the pool to selectedSprites until it holds the board's pair count:
    /// 3 for levels 1-2, 6 for 3-4, 8 for 5, 10 for 6-7, 15 for 8-9 and 18 for 10. Each draw
    /// removes the entry from the pool, so one pool entry is never drawn twice, and the pool needs
    /// at least that many entries, since drawing from an empty list throws. The count includes
    /// images already selected, so the caller clears selectedSprites first.
    /// </summary>
    public void SelectSpritesForGame()
    {
        switch (currentLevel)
        {
            case 1:
                while (selectedSprites.Count < 3)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 2:
                while (selectedSprites.Count < 3)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 3:
                while (selectedSprites.Count < 6)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 4:
                while (selectedSprites.Count < 6)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 5:
                while (selectedSprites.Count < 8)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 6:
                while (selectedSprites.Count < 10)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 7:
                while (selectedSprites.Count < 10)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 8:
                while (selectedSprites.Count < 15)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 9:
                while (selectedSprites.Count < 15)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
            case 10:
                while (selectedSprites.Count < 18)
                {
                    int index = Random.Range(0, listOfAllSprites.Count);
                    selectedSprites.Add(listOfAllSprites[index]);
                    listOfAllSprites.Remove(listOfAllSprites[index]);
                }
                break;
        }
    }

    /// <summary>
    /// PauseGame and UnpauseGame change only the static flag; the timer's own pause flag is left as
    /// it is.
    /// </summary>
    public void PauseGame()
    {
        gamePaused = true;
    }

    public void UnpauseGame()
    {
        gamePaused = false;
    }

    /// <summary>
    /// Builds the shuffled pair-id sequence: each id from 0 to pairs-1 is listed twice, then a
    /// random entry is repeatedly moved into randomizedIndices, so every id lands exactly twice.
    /// Board 1 lists 0,1,2,0,1,2 and may yield 2,0,1,1,2,0. Sizes are the per-level pair counts of
    /// SelectSpritesForGame, doubled.
    /// </summary>
    void RandomizeIndices()
    {
        // Cleared first because each loop stops on the total count, and entries left from the last
        // board would otherwise count toward it.
        randomizedIndices.Clear();

        switch (currentLevel)
        {
            case 1:
                List<int> listNumbers1 = new List<int>();
                listNumbers1.Add(0);
                listNumbers1.Add(1);
                listNumbers1.Add(2);
                listNumbers1.Add(0);
                listNumbers1.Add(1);
                listNumbers1.Add(2);
                while (randomizedIndices.Count < 6)
                {
                    int number = Random.Range(0, listNumbers1.Count);
                    randomizedIndices.Add(listNumbers1[number]);
                    // Remove drops the first entry equal to the drawn value rather than the one at
                    // that position, which leaves the same remaining ids because duplicates are
                    // equal.
                    listNumbers1.Remove(listNumbers1[number]);
                }
                break;
            case 2:
                List<int> listNumbers2 = new List<int>();
                listNumbers2.Add(0);
                listNumbers2.Add(1);
                listNumbers2.Add(2);
                listNumbers2.Add(0);
                listNumbers2.Add(1);
                listNumbers2.Add(2);
                while (randomizedIndices.Count < 6)
                {
                    int number = Random.Range(0, listNumbers2.Count);
                    randomizedIndices.Add(listNumbers2[number]);
                    listNumbers2.Remove(listNumbers2[number]);
                }
                break;
            case 3:
                List<int> listNumbers3 = new List<int>();
                listNumbers3.Add(0);
                listNumbers3.Add(1);
                listNumbers3.Add(2);
                listNumbers3.Add(3);
                listNumbers3.Add(4);
                listNumbers3.Add(5);
                listNumbers3.Add(0);
                listNumbers3.Add(1);
                listNumbers3.Add(2);
                listNumbers3.Add(3);
                listNumbers3.Add(4);
                listNumbers3.Add(5);
                while (randomizedIndices.Count < 12)
                {
                    int number = Random.Range(0, listNumbers3.Count);
                    randomizedIndices.Add(listNumbers3[number]);
                    listNumbers3.Remove(listNumbers3[number]);
                }
                break;
            case 4:
                List<int> listNumbers4 = new List<int>();
                listNumbers4.Add(0);
                listNumbers4.Add(1);
                listNumbers4.Add(2);
                listNumbers4.Add(3);
                listNumbers4.Add(4);
                listNumbers4.Add(5);
                listNumbers4.Add(0);
                listNumbers4.Add(1);
                listNumbers4.Add(2);
                listNumbers4.Add(3);
                listNumbers4.Add(4);
                listNumbers4.Add(5);
                while (randomizedIndices.Count < 12)
                {
                    int number = Random.Range(0, listNumbers4.Count);
                    randomizedIndices.Add(listNumbers4[number]);
                    listNumbers4.Remove(listNumbers4[number]);
                }
                break;
            case 5:
                List<int> listNumbers5 = new List<int>();
                listNumbers5.Add(0);
                listNumbers5.Add(1);
                listNumbers5.Add(2);
                listNumbers5.Add(3);
                listNumbers5.Add(4);
                listNumbers5.Add(5);
                listNumbers5.Add(6);
                listNumbers5.Add(7);
                listNumbers5.Add(0);
                listNumbers5.Add(1);
                listNumbers5.Add(2);
                listNumbers5.Add(3);
                listNumbers5.Add(4);
                listNumbers5.Add(5);
                listNumbers5.Add(6);
                listNumbers5.Add(7);
                while (randomizedIndices.Count < 16)
                {
                    int number = Random.Range(0, listNumbers5.Count);
                    randomizedIndices.Add(listNumbers5[number]);
                    listNumbers5.Remove(listNumbers5[number]);
                }
                break;
            case 6:
                List<int> listNumbers6 = new List<int>();
                listNumbers6.Add(0);
                listNumbers6.Add(1);
                listNumbers6.Add(2);
                listNumbers6.Add(3);
                listNumbers6.Add(4);
                listNumbers6.Add(5);
                listNumbers6.Add(6);
                listNumbers6.Add(7);
                listNumbers6.Add(8);
                listNumbers6.Add(9);
                listNumbers6.Add(0);
                listNumbers6.Add(1);
                listNumbers6.Add(2);
                listNumbers6.Add(3);
                listNumbers6.Add(4);
                listNumbers6.Add(5);
                listNumbers6.Add(6);
                listNumbers6.Add(7);
                listNumbers6.Add(8);
                listNumbers6.Add(9);
                while (randomizedIndices.Count < 20)
                {
                    int number = Random.Range(0, listNumbers6.Count);
                    randomizedIndices.Add(listNumbers6[number]);
                    listNumbers6.Remove(listNumbers6[number]);
                }
                break;
            case 7:
                List<int> listNumbers7 = new List<int>();
                listNumbers7.Add(0);
                listNumbers7.Add(1);
                listNumbers7.Add(2);
                listNumbers7.Add(3);
                listNumbers7.Add(4);
                listNumbers7.Add(5);
                listNumbers7.Add(6);
                listNumbers7.Add(7);
                listNumbers7.Add(8);
                listNumbers7.Add(9);
                listNumbers7.Add(0);
                listNumbers7.Add(1);
                listNumbers7.Add(2);
                listNumbers7.Add(3);
                listNumbers7.Add(4);
                listNumbers7.Add(5);
                listNumbers7.Add(6);
                listNumbers7.Add(7);
                listNumbers7.Add(8);
                listNumbers7.Add(9);
                while (randomizedIndices.Count < 20)
                {
                    int number = Random.Range(0, listNumbers7.Count);
                    randomizedIndices.Add(listNumbers7[number]);
                    listNumbers7.Remove(listNumbers7[number]);
                }
                break;
            case 8:
                List<int> listNumbers8 = new List<int>();
                listNumbers8.Add(0);
                listNumbers8.Add(1);
                listNumbers8.Add(2);
                listNumbers8.Add(3);
                listNumbers8.Add(4);
                listNumbers8.Add(5);
                listNumbers8.Add(6);
                listNumbers8.Add(7);
                listNumbers8.Add(8);
                listNumbers8.Add(9);
                listNumbers8.Add(10);
                listNumbers8.Add(11);
                listNumbers8.Add(12);
                listNumbers8.Add(13);
                listNumbers8.Add(14);
                listNumbers8.Add(0);
                listNumbers8.Add(1);
                listNumbers8.Add(2);
                listNumbers8.Add(3);
                listNumbers8.Add(4);
                listNumbers8.Add(5);
                listNumbers8.Add(6);
                listNumbers8.Add(7);
                listNumbers8.Add(8);
                listNumbers8.Add(9);
                listNumbers8.Add(10);
                listNumbers8.Add(11);
                listNumbers8.Add(12);
                listNumbers8.Add(13);
                listNumbers8.Add(14);
                while (randomizedIndices.Count < 30)
                {
                    int number = Random.Range(0, listNumbers8.Count);
                    randomizedIndices.Add(listNumbers8[number]);
                    listNumbers8.Remove(listNumbers8[number]);
                }
                break;
            case 9:
                List<int> listNumbers9 = new List<int>();
                listNumbers9.Add(0);
                listNumbers9.Add(1);
                listNumbers9.Add(2);
                listNumbers9.Add(3);
                listNumbers9.Add(4);
                listNumbers9.Add(5);
                listNumbers9.Add(6);
                listNumbers9.Add(7);
                listNumbers9.Add(8);
                listNumbers9.Add(9);
                listNumbers9.Add(10);
                listNumbers9.Add(11);
                listNumbers9.Add(12);
                listNumbers9.Add(13);
                listNumbers9.Add(14);
                listNumbers9.Add(0);
                listNumbers9.Add(1);
                listNumbers9.Add(2);
                listNumbers9.Add(3);
                listNumbers9.Add(4);
                listNumbers9.Add(5);
                listNumbers9.Add(6);
                listNumbers9.Add(7);
                listNumbers9.Add(8);
                listNumbers9.Add(9);
                listNumbers9.Add(10);
                listNumbers9.Add(11);
                listNumbers9.Add(12);
                listNumbers9.Add(13);
                listNumbers9.Add(14);
                while (randomizedIndices.Count < 30)
                {
                    int number = Random.Range(0, listNumbers9.Count);
                    randomizedIndices.Add(listNumbers9[number]);
                    listNumbers9.Remove(listNumbers9[number]);
                }
                break;
            case 10:
                List<int> listNumbers10 = new List<int>();
                listNumbers10.Add(0);
                listNumbers10.Add(1);
                listNumbers10.Add(2);
                listNumbers10.Add(3);
                listNumbers10.Add(4);
                listNumbers10.Add(5);
                listNumbers10.Add(6);
                listNumbers10.Add(7);
                listNumbers10.Add(8);
                listNumbers10.Add(9);
                listNumbers10.Add(10);
                listNumbers10.Add(11);
                listNumbers10.Add(12);
                listNumbers10.Add(13);
                listNumbers10.Add(14);
                listNumbers10.Add(15);
                listNumbers10.Add(16);
                listNumbers10.Add(17);
                listNumbers10.Add(0);
                listNumbers10.Add(1);
                listNumbers10.Add(2);
                listNumbers10.Add(3);
                listNumbers10.Add(4);
                listNumbers10.Add(5);
                listNumbers10.Add(6);
                listNumbers10.Add(7);
                listNumbers10.Add(8);
                listNumbers10.Add(9);
                listNumbers10.Add(10);
                listNumbers10.Add(11);
                listNumbers10.Add(12);
                listNumbers10.Add(13);
                listNumbers10.Add(14);
                listNumbers10.Add(15);
                listNumbers10.Add(16);
                listNumbers10.Add(17);
                while (randomizedIndices.Count < 36)
                {
                    int number = Random.Range(0, listNumbers10.Count);
                    randomizedIndices.Add(listNumbers10[number]);
                    listNumbers10.Remove(listNumbers10[number]);
                }
                break;
        }
    }

    /// <summary>
    /// Gives each card its pair id and image, turns it face down and places it in a grid filled
    /// left to right and top to bottom; the 1-based i makes i % columns == 0 mark a row's last
    /// card, after which x returns to the left and y drops one step. Start points centre the grid:
    /// board 1 puts 6 cards 2 wide, with d = 1.4 at x -0.7 and 0.7 and y 1.4, 0 and -1.4. Needs
    /// randomizedIndices and selectedSprites from the same level.
    /// </summary>
    public void SetSpritesAndIndicesToCards()
    {
        float firstX, firstY;

        switch (currentLevel)
        { 
            case 1:
                firstX = -distanceBetweenCards / 2;
                firstY = distanceBetweenCards;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 2 == 0)
                    {
                        firstX = -distanceBetweenCards / 2;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 2:
                // 6 cards, 3 columns by 2 rows: x at -d, 0 and d, y at d/2 and -d/2.
                firstX = -distanceBetweenCards;
                firstY = distanceBetweenCards / 2;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 3 == 0)
                    {
                        firstX = -distanceBetweenCards;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 3:
                // 12 cards, 3 columns by 4 rows, from y 1.5d down to -1.5d.
                firstX = -distanceBetweenCards;
                firstY = distanceBetweenCards * 3 / 2;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 3 == 0)
                    {
                        firstX = -distanceBetweenCards;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 4:
                // 12 cards, 4 columns by 3 rows; x runs from -1.5d to 1.5d.
                firstX = -distanceBetweenCards * 3 / 2;
                firstY = distanceBetweenCards;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 4 == 0)
                    {
                        firstX = -distanceBetweenCards * 3 / 2;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 5:
                // 16 cards in a centred 4 by 4 grid.
                firstX = -distanceBetweenCards * 3 / 2;
                firstY = distanceBetweenCards * 3 / 2;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 4 == 0)
                    {
                        firstX = -distanceBetweenCards * 3 / 2;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 6:
                // 20 cards, 4 columns by 5 rows, from y 2d down to -2d.
                firstX = -distanceBetweenCards * 3 / 2;
                firstY = distanceBetweenCards * 2;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 4 == 0)
                    {
                        firstX = -distanceBetweenCards * 3 / 2;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 7:
                // 20 cards, 5 columns by 4 rows; x runs from -2d to 2d.
                firstX = -distanceBetweenCards * 2;
                firstY = distanceBetweenCards * 3 / 2;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 5 == 0)
                    {
                        firstX = -distanceBetweenCards * 2;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 8:
                // 30 cards, 5 columns by 6 rows, from y 2.5d down to -2.5d.
                firstX = -distanceBetweenCards * 2;
                firstY = distanceBetweenCards * 5 / 2;

                for (int i = 1; i < randomizedIndices.Count + 1; i++)
                {
                    cards[i - 1].index = randomizedIndices[i - 1];
                    cards[i - 1].image = selectedSprites[randomizedIndices[i - 1]];
                    cards[i - 1].GetComponent<SpriteRenderer>().sprite = backImage;
                    cards[i - 1].transform.localPosition = new Vector3(firstX, firstY, 0);

                    if (i % 5 == 0)
                    {
                        firstX = -distanceBetweenCards * 2;
                        firstY -= distanceBetweenCards;
                    }
                    else
                    {
                        firstX += distanceBetweenCards;
                    }
                }
                break;
            case 9:
                break;
            case 10:
                break;
        }
    }

    /// <summary>
    /// Shows the finish panel through MenuManager only when one is assigned, then picks one of the
    /// four messages at random; the integer Random.Range excludes its upper bound, so indices 0 to
    /// 3 can all come up. finishMessage must be set.
    /// </summary>
    public void FinishedGame()
    {
        if (finishedGamePanel != null)
            menuManager.GetComponent<MenuManager>().ShowPopUpMenu(finishedGamePanel);

        int rnd = Random.Range(0, finishMessages.Length);
        finishMessage.text = finishMessages[rnd];
    }

    /// <summary>
    /// Resets every card in the array, not only those on the current board: clearing done and
    /// turned lets cards accept clicks again, and each shows the shared back with an empty image
    /// child.
    /// </summary>
    public void TurnAllCardsToBack()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<CardScript>().done = false;
            cards[i].GetComponent<CardScript>().turned = false;
            cards[i].GetComponent<SpriteRenderer>().sprite = backImage;
            cards[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    /// <summary>
    /// Runs the build as a coroutine so it can wait before rebuilding; called from Awake for the
    /// first board and from CardScript when a board is cleared.
    /// </summary>
    public void SetAppropriateLevel()
    {
        StartCoroutine(CreatingLevelCoroutine());
    }

    IEnumerator CreatingLevelCoroutine()
    {
        // Cleared before the wait so no selection from the cleared board carries into the new one.
        clickedCards.Clear();
        yield return new WaitForSeconds(0.3f);
        // Returns this board's images to the pool before drawing, since SelectSpritesForGame
        // counts what selectedSprites already holds.
        listOfAllSprites.AddRange(selectedSprites);
        selectedSprites.Clear();

        SelectSpritesForGame();
        RandomizeIndices();
        // Must follow both the draw and the shuffle, as it reads selectedSprites at each shuffled
        // pair id; TurnAllCardsToBack comes last to reset flags on the reused cards.
        SetSpritesAndIndicesToCards();
        TurnAllCardsToBack();

        // Skipped on the first build from Awake, where currentLevel is still 1, so the time bonus
        // and the passed-level count apply only to cleared boards.
        if (currentLevel > 1)
        {
            Timer.instance.AddTime(timeForLevelCompleted);
            levelsPassed++;
        }
            

        hits = 0;

        // Uses the new levelsPassed: clearing board 1 with pointsForPair 10 and
        // pointsForCompletedLevel 50 gives 3 × 10 + 1 × 50 = 80.
        CanvasInPenguins.Instance.SetScore(pairs * pointsForPair + levelsPassed * pointsForCompletedLevel);

        // Advancing after the build leaves currentLevel one ahead of the board in play, which
        // CardScript's checks rely on; at 10 it stops, so building board 10 leaves it at 10.
        if (currentLevel < 10)
            currentLevel++;
    }

    /// <summary>
    /// Awake runs before any card's Start, so the shared sprites and the static reference are ready
    /// when cards read backImage.
    /// </summary>
    private void Awake()
    {
        // Reset here because static values persist across scene loads; hits and clickedCards are
        // reset by the first build instead.
        gamePaused = false;
        currentLevel = 1;
        points = 0;
        pairs = 0;
        levelsPassed = 0;

        // One back and one front sprite are picked per game and shared by every card.
        int backIndex = Random.Range(0, cardBacks.Length);
        int frontIndex = Random.Range(0, cardFronts.Length);
        backImage = cardBacks[backIndex];
        frontImage = cardFronts[frontIndex];
        memoryGameManager = this;

        // Sends startingTime to a SetSeconds method on the object named Timer; DontRequireReceiver
        // suppresses the error when no component has that method, but Find returns null when no
        // active object has that name, and the call then throws.
        GameObject.Find("Timer").SendMessage("SetSeconds", startingTime, SendMessageOptions.DontRequireReceiver);

        // Builds board 1; the build itself waits 0.3 s before drawing.
        SetAppropriateLevel();
    }

    private void Start()
    {
        CanvasInPenguins.Instance.CheckHighscore("MemoryGame_Highscore");
    }

    void Update ()
    {
        // Escape clears only the static pause flag, re-enabling card clicks unless the timer is
        // paused, and returns for this frame.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            gamePaused = false;
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gamePaused = true;
        }
    }
}
