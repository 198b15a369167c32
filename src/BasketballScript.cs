/*
 * Reports the ball's contacts to BasketballGameScript on the Main Camera. Hoop trigger entries and
 * exits set the basket flags, the third floor hit asks for a new ball, and other hits play sounds
 * or the net animation.
 */
using UnityEngine;

public class BasketballScript : MonoBehaviour {
    BasketballGameScript gameScript;
    int taps;
    public int ballType;

	// Use this for initialization
	void Start () {
        gameScript = GameObject.Find("Main Camera").GetComponent<BasketballGameScript>();
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "HoopTriggerTop")
        {
            // The top trigger counts only while the bottom one is not set, so a ball coming up
            // from below through the hoop cannot score.
            if (!gameScript.secondTrigger)
            {
                gameScript.firstTrigger = true;
            }
        }
        else if(other.name == "HoopTriggerBottom")
        {
            gameScript.secondTrigger = true;
        }
        else if(other.name == "Basketball net back")
        {
            other.transform.parent.Find("Basketball net front").GetComponent<Animator>().Play("BasketballNet");
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.name == "HoopTriggerTop")
        {
            gameScript.firstTrigger = false;
        }
        else if(other.name == "HoopTriggerBottom")
        {
            gameScript.secondTrigger = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.name == "BottomWall")
        {
            SoundManagerMiniGames.Instance.Play_BallFallDown();

            // taps counts floor hits: the first two only increment it, and the third calls
            // GenerateBall and resets it to 0.
            if(taps < 2)
            {
                taps++;
            }
            else
            {
                gameScript.GenerateBall();
                taps = 0;
            }
        }
        else if(other.gameObject.name == "HoopBack" || other.gameObject.name == "HoopFront")
        {
            SoundManagerMiniGames.Instance.Play_HitHoop();
        }
        else if(other.gameObject.name == "HoopBackBoard")
        {
            SoundManagerMiniGames.Instance.Play_BoardHit();
        }
    }
}
