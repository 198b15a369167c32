/*
 * Reacts to the penguin hitting an obstacle by choosing a death animation or explosion from the
 * obstacle's tag, then ends the round once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PenguinEvadePenguinScript : MonoBehaviour 
{
	bool gameOverCalled;

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag.Contains ("Obstacle")) {

			// "FallOnButt" is tested before "Fall" because it also contains "Fall". The direction
			// tags are checked in the order Right, Left, Back.
			if (collider.tag.Contains ("FallOnButt")) {
				SoundManagerMiniGames.Instance.Play_HitTreeOrBox ();
				this.transform.Find ("AnimationHolder").GetComponent<Animator> ().CrossFade ("Death2", 0f, -1, 0f);
				this.transform.GetComponent<Collider2D> ().enabled = false;
			} else if (collider.tag.Contains ("Fall")) {
				SoundManagerMiniGames.Instance.Play_Fall ();

				if (collider.tag.Contains ("Right")) {
					this.transform.Find ("AnimationHolder").GetComponent<Animator> ().CrossFade ("DeathRight", 0f, -1, 0f);
				} else if (collider.tag.Contains ("Left")) {
					this.transform.Find ("AnimationHolder").GetComponent<Animator> ().CrossFade ("DeathLeft", 0f, -1, 0f);
				} else if (collider.tag.Contains ("Back")) {
					this.transform.Find ("AnimationHolder").GetComponent<Animator> ().CrossFade ("DeathBack", 0f, -1, 0f);
				} else { // assume default death animation must be "FallFront")
					this.transform.Find ("AnimationHolder").GetComponent<Animator> ().CrossFade ("Death2Fall", 0f, -1, 0f);
				}
			} else if (collider.tag.Contains ("Explode")) {
				SoundManagerMiniGames.Instance.Play_ExplodeEvade ();
				// The penguin's model is hidden and its explosion particles are shown instead.
				this.transform.Find ("AnimationHolder").gameObject.SetActive(false);
				this.transform.Find ("PenguinExplodeParticle").gameObject.SetActive (true);
			}


			if(collider.name.Contains("Tree"))
			{
				// A tree's animator sits three parents above its collider.
				collider.transform.parent.parent.parent.GetComponent<Animator>().CrossFade("Animate", 0f, -1, 0f);
			}

			// gameOverCalled and the disabled collider ensure that CanvasInPenguins.GameOver runs
			// only once.
			if (!gameOverCalled) {
				gameOverCalled = true;
				CanvasInPenguins.Instance.GameOver();
				SoundManagerMiniGames.Instance.Stop_Running ();
				this.GetComponent<Collider2D>().enabled = false;
			}
		}
	}
}
