/*
 * Handles the player in the elevators mini-game: collisions flag a hit on the next elevator's
 * blockade or make the player kinematic on a landing part, wall triggers end the round, and
 * collectable triggers award coins through a short coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour {
    private ElevatorsGameScript gameScript;
    private ParticleSystem coinCollect;

    // Use this for initialization
    void Start () {
        gameScript = GameObject.Find("Main Camera").GetComponent<ElevatorsGameScript>();
        coinCollect = transform.Find("ParticleCollected").GetComponent<ParticleSystem>();
	}

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.transform.parent != null) {
            // The next elevator is the one numbered score + 1, so with a score of 3 only a
            // Blockade under "Elevator4" counts.
            if (other.gameObject.transform.parent.name == "Elevator" + (gameScript.score + 1).ToString() && other.gameObject.name == "Blockade") {
                gameScript.didHitBlockade = true;
            }
        }

        if (other.gameObject.name == "LandingPart" && gameScript.inCorrectLanding) {
            gameScript.player.GetComponent<Rigidbody2D>().isKinematic = true;
        }
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Money is increased on every wall hit, but the music, game-over, score and ad sequence
        // runs only while the game script's fallen flag is false.
        if (other.name == "TopWall" || other.name == "BottomWall") {
            gameScript.player.GetComponent<Rigidbody2D>().isKinematic = true;
            MiniGameManager.Instance.IncreaseMoney();

            if (!gameScript.fallen) {
                if (GlobalVariables.chosenMiniGameMusic == 1) {
                    SoundManager.Instance.Stop_GameplayMusicMiniGames1();
                }
                else { //in this case chosenMiniGameMusic is == 2
                    SoundManager.Instance.Stop_GameplayMusicMiniGames2();
                }

                SoundManagerMiniGames.Instance.Play_GameOver();
                MiniGameManager.Instance.FinalScore();
                if (!GlobalVariables.removeAdsBought) {
                    MiniGameManager.Instance.ShowAd();
                }
                gameScript.PauseGame(2);
            }
        } else if (other.tag == "Collectable") {
            StartCoroutine(CollectDiamond(other.gameObject));
        }
    }

    public IEnumerator CollectDiamond(GameObject diamondObject) {
        SoundManagerMiniGames.Instance.Play_CoinCollect();
        int amount;
        if (GlobalVariables.doubleCoinsBought) {
            amount = 2;
        }
        else {
            amount = 1;
        }
        gameScript.AddCoins(amount);
        // Disabling the collider first keeps a second trigger from awarding coins again; the
        // particle plays one frame later, and then the diamond is destroyed.
        diamondObject.GetComponent<CircleCollider2D>().enabled = false;
        yield return null;
        coinCollect.Play();
        Destroy(diamondObject);
    }
}
