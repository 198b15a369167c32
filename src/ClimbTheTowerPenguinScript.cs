/*
 * Handles the penguin's physics contacts in the climbing mini-game and turns them into actions on
 * the ClimbTheTowerScript found on the Main Camera. Wall hits reverse and mirror the penguin and
 * give it a half-height hop, ground contact plays the idle animation, collectables add coins and
 * obstacles end the game.
 */
using UnityEngine;
using System.Collections;

public class ClimbTheTowerPenguinScript : MonoBehaviour {

	ClimbTheTowerScript climbTheTowerScript;
	
	void Start()
	{
		climbTheTowerScript = GameObject.Find("Main Camera").GetComponent<ClimbTheTowerScript>();
	}

	void OnCollisionEnter2D(Collision2D collision)
	{		
		if(collision.gameObject.name.Contains("BackgroundWall"))
		{
			SoundManagerMiniGames.Instance.Play_Bounce();
			climbTheTowerScript.penguinDirection *= -1;
			// Negating the x scale mirrors the sprite so it faces the new direction.
			climbTheTowerScript.penguin.transform.localScale = new Vector3(climbTheTowerScript.penguin.transform.localScale.x * -1, climbTheTowerScript.penguin.transform.localScale.y,climbTheTowerScript.penguin.transform.localScale.z);

			// 0.5 gives half the vertical launch speed of a tap but the full sideways speed.
			climbTheTowerScript.MovePenguin(0.5f);
		}

        if (collision.gameObject.name.Contains("BackgroundGround"))
		{
			climbTheTowerScript.penguin.transform.Find("AnimatonHolder").GetComponent<Animator>().CrossFade("StandIdle", 0.0f);	

		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.tag.Contains("Collectable"))
		{
			
			SoundManagerMiniGames.Instance.Play_CoinCollect();
			StartCoroutine(CollectDiamond(collider.gameObject));

		}
		
		if(collider.gameObject.tag == "Obstacle")
		{
			ObstacleHit();
		}
	}

	public IEnumerator CollectDiamond(GameObject diamondObject)
	{		
		ButtonsScript.Instance.AddCoins (GlobalVariables.doubleCoinsBought ? 2 : 1);
		diamondObject.transform.Find("AnimationHolder").GetComponent<Animator>().CrossFade("CollectableColected", 0.0f);	
		// The collider is switched off at once so the same diamond cannot be collected again
		// during its 1.5-second animation.
		diamondObject.GetComponent<BoxCollider2D>().enabled = false;

		yield return new WaitForSeconds(1.5f);
		Destroy(diamondObject);
	}

	public void ObstacleHit()
	{		
		SoundManagerMiniGames.Instance.Play_ExplodeClimb();		
		climbTheTowerScript.penguin.GetComponent<Rigidbody2D>().isKinematic = true;
		climbTheTowerScript.penguin.transform.Find("AnimatonHolder").gameObject.SetActive(false);
		climbTheTowerScript.penguin.transform.Find("PenguinExplodeParticle").gameObject.SetActive(true);
		climbTheTowerScript.GameOver();
		// Ends the round on both the climbing script and the shared canvas.
		CanvasInPenguins.Instance.GameOver();
	}
}
