/*
 * Turns the owl's physics contacts into game events on the OwlGameScript found on "Main Camera":
 * passing up through floors, landing, and dying on walls.
 */
using UnityEngine;

public class OwlScript : MonoBehaviour 
{
	OwlGameScript gameScript;

	void Start () 
	{
		gameScript = GameObject.Find("Main Camera").GetComponent<OwlGameScript>();
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if(other.name.Contains("Floor"))
		{
			// Once the owl has passed above a floor, that floor's collider becomes solid, so the
			// owl can jump up through it and then land on it.
			if(this.gameObject.transform.position.y > other.gameObject.transform.position.y)
			{
				other.GetComponent<BoxCollider2D>().isTrigger = false;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.name.Contains("Wall"))
		{
			MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
			AdsManager.Instance.IsVideoRewardAvailable ("3");
			SoundManagerMiniGames.Instance.Play_SpikesHit ();
			this.transform.GetChild (0).GetComponent<Animator> ().Play ("OwlGamePetDeath");
			MiniGameManager.Instance.IncreaseMoney ();
			if (GlobalVariables.chosenMiniGameMusic == 1) {
				SoundManager.Instance.Stop_GameplayMusicMiniGames1 ();
			} else {
				SoundManager.Instance.Stop_GameplayMusicMiniGames2 ();
			}
			SoundManagerMiniGames.Instance.Play_GameOver ();
			MiniGameManager.Instance.FinalScore ();

			if (!GlobalVariables.removeAdsBought) {
				MiniGameManager.Instance.ShowAd ();
			}

			// Index 2 selects the game-over pop-up slot through PauseGame's orientation indexing,
			// and this also freezes the owl.
			gameScript.PauseGame(2);

		} else if (other.gameObject.name.Contains("Floor") && other.gameObject.name != "Floor-0" && other.gameObject.name != "Floor-" + gameScript.score)
		{
			gameScript.MoveFloor();
		} else if (other.gameObject.name == "Floor-0")
		{
			// There is no MoveFloor for the start floor, so landing on it re-enables input
			// directly.
			gameScript.canPlay = true;
			this.transform.GetChild (0).GetComponent<Animator> ().Play ("OwlGamePetIdle");
		}
	}
}
