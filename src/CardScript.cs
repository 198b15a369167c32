/*
 * Handles one card: a valid click flips it face up and adds it to the manager's shared
 * clickedCards list, and the second click starts a half-second check on that card. Equal index
 * values mark both cards done and raise the shared hit and pair counters and the score, while a
 * mismatch flips both back. Once hits reaches the current board's pair count, the check asks
 * MemoryGameManager for the next board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class CardScript : MonoBehaviour {

    public Sprite image;
    public bool done;
    public bool turned;
    /// <summary>
    /// Pair id from the shuffled board; image and index are assigned by MemoryGameManager, and two
    /// cards match only when their index values are equal.
    /// </summary>
    public int index;

    Animator anim;

    void Start () {
        GetComponent<SpriteRenderer>().sprite = MemoryGameManager.memoryGameManager.backImage;
        anim = GetComponent<Animator>();

        turned = false;
        done = false;
    }

    private void OnMouseDown() {
        // A click counts only with no UI element selected, play allowed, neither pause flag set,
        // fewer than two cards waiting, and this card neither matched nor already face up; setting
        // turned stops the same card from filling both slots.
        if (EventSystem.current.currentSelectedGameObject == null && MiniGameManager.Instance.canPlay && !MemoryGameManager.gamePaused && MemoryGameManager.clickedCards.Count < 2 && !done && !turned && !Timer.instance.gamePaused) {
            MemoryGameManager.clickedCards.Add(this);
            anim.Play("TurnFront");
            SoundManagerMiniGames.Instance.Play_CardClick();
            turned = true;

            if (MemoryGameManager.clickedCards.Count == 2) {
                StartCoroutine(CheckCards());
            }
        }
    }

    public void TurnToImage() {
        GetComponent<SpriteRenderer>().sprite = MemoryGameManager.memoryGameManager.frontImage;
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = image;
    }

    public void TurnToBack() {
        GetComponent<SpriteRenderer>().sprite = MemoryGameManager.memoryGameManager.backImage;
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
    }

    public void Paired() {
        GetComponent<SpriteRenderer>().sprite = null;
        GetComponent<Animator>().Play("CardIdle");
        // Each card of a pair adds half of pointsForPair, so a pair adds the whole amount; from
        // zero with pointsForPair 5 the shown coins go 2 then 5, or 4 then 10 with double coins,
        // since the cast truncates before doubling.
        MemoryGameManager.memoryGameManager.coins += MemoryGameManager.memoryGameManager.pointsForPair / 2f;
        CanvasInPenguins.Instance.SetCoins(GlobalVariables.doubleCoinsBought ? (int)MemoryGameManager.memoryGameManager.coins * 2 : (int)MemoryGameManager.memoryGameManager.coins);
    }

    public void RemoveContentSprite() {
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
    }



    IEnumerator CheckCards() {
        
        // The wait lets the second flip show, and the full two-entry list blocks further clicks
        // meanwhile.
        yield return new WaitForSeconds(0.5f);

        // On a mismatch both cards lose turned so they can be clicked again, and clearing the list
        // reopens input.
        if (MemoryGameManager.clickedCards[0].index != MemoryGameManager.clickedCards[1].index) {
            MemoryGameManager.clickedCards[0].gameObject.GetComponent<Animator>().Play("TurnBack");
            MemoryGameManager.clickedCards[1].gameObject.GetComponent<Animator>().Play("TurnBack");
            MemoryGameManager.clickedCards[0].GetComponent<CardScript>().turned = false;
            MemoryGameManager.clickedCards[1].GetComponent<CardScript>().turned = false;

            MemoryGameManager.clickedCards.Clear();
        }
        else {
            SoundManagerMiniGames.Instance.Play_CardsPaired();
            MemoryGameManager.clickedCards[0].done = true;
            MemoryGameManager.clickedCards[0].gameObject.GetComponent<Animator>().Play("DoneAnimation");
            MemoryGameManager.clickedCards[1].done = true;
            MemoryGameManager.clickedCards[1].gameObject.GetComponent<Animator>().Play("DoneAnimation");
            MemoryGameManager.clickedCards.Clear();

            MemoryGameManager.hits++;
            MemoryGameManager.pairs++;

            // The score is recomputed from totals rather than added to: 4 pairs at 10 points plus
            // 1 passed level at 50 gives 90.
            CanvasInPenguins.Instance.SetScore(MemoryGameManager.pairs * MemoryGameManager.memoryGameManager.pointsForPair + MemoryGameManager.levelsPassed * MemoryGameManager.memoryGameManager.pointsForCompletedLevel);

            // currentLevel runs one ahead of the board in play, so each case pairs a pair count
            // with its boards: board 3 has 6 pairs, so on the sixth hit currentLevel is 4, 4 - 1
            // == 3, and the next board is built.
            switch (MemoryGameManager.hits) {
                case 3:
                    if (MemoryGameManager.currentLevel - 1 == 1 || MemoryGameManager.currentLevel - 1 == 2) {
                        SoundManagerMiniGames.Instance.Play_ClearBoard();
                        MemoryGameManager.memoryGameManager.SetAppropriateLevel();
                    }
                    break;

                case 6:
                    if (MemoryGameManager.currentLevel - 1 == 3 || MemoryGameManager.currentLevel - 1 == 4) {
                        SoundManagerMiniGames.Instance.Play_ClearBoard();
                        MemoryGameManager.memoryGameManager.SetAppropriateLevel();
                    }
                    break;

                case 8:
                    if (MemoryGameManager.currentLevel - 1 == 5) {
                        SoundManagerMiniGames.Instance.Play_ClearBoard();
                        MemoryGameManager.memoryGameManager.SetAppropriateLevel();
                    }
                    break;

                case 10:
                    if (MemoryGameManager.currentLevel - 1 == 6 || MemoryGameManager.currentLevel - 1 == 7) {
                        SoundManagerMiniGames.Instance.Play_ClearBoard();
                        MemoryGameManager.memoryGameManager.SetAppropriateLevel();
                    }
                    break;
                default:
                    break;
            }
            
        }
    }
}
