/*
 * Handles what the fruit-game pet touches. Trigger objects are classified by name: fruit adds
 * score, hazards cost the shield or the round, and bonuses add score, grant a shield or start a
 * frenzy in FruitGameScript. Each trigger object is destroyed afterwards. An unshielded hit plays
 * the death effects, freezes the body, and runs GameOver 1.5 s later through MiniGameManager.
 * Touching the basket empties the bag sprites and adds a bonus score.
 */
using UnityEngine;

public class MonkeyScript : MonoBehaviour
{
	private FruitGameScript gameScript;

	private Animator animator;

	private ParticleSystem collect;

	public SpriteRenderer BagHalfFull;

	public SpriteRenderer BagFull;

	private void Start()
	{
		base.transform.Find("Shield").gameObject.SetActive(false);
		animator = base.transform.Find("AnimationHolder").GetComponent<Animator>();
		collect = base.transform.Find("ParticleCollected").GetComponent<ParticleSystem>();
		// FruitGameScript has to be on the object named Main Camera.
		gameScript = GameObject.Find("Main Camera").GetComponent<FruitGameScript>();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Names are matched by substring and the blocks are not exclusive, so one name can trigger
		// several of them.
		if (other.name.Contains("Collect"))
		{
			// Banana stacks and whole watermelons give 20; every other collectible gives 10.
			if (other.name.Contains("BananaStack") || other.name.Contains("WatermelonWhole"))
			{
				gameScript.AddScore(20, true);
			}
			else
			{
				gameScript.AddScore(10, true);
			}
			collect.Play();
			SoundManagerMiniGames.Instance.Play_FoodCollect();
			// The bag shows full above a multiplier of 10 and half-full above 0; otherwise it
			// keeps its current look.
			if (gameScript.multiplier > 10)
			{
				BagFull.enabled = true;
				BagHalfFull.enabled = false;
			}
			else if (gameScript.multiplier > 0)
			{
				BagFull.enabled = false;
				BagHalfFull.enabled = true;
			}
		}
		if (other.name.Contains("Damage"))
		{
			// An active shield absorbs one hit and is then removed.
			if (base.transform.Find("Shield").gameObject.activeSelf)
			{
				base.transform.Find("Shield").gameObject.SetActive(false);
			}
			else
			{
				// Coins are banked at once; the later call in GameOver then adds nothing unless
				// more were earned.
				MiniGameManager.Instance.IncreaseMoney();
				animator.Play("FruitGamePetDeath");
				base.transform.Find("ParticleExplosion").GetComponent<ParticleSystem>().Play();
				gameScript.canPlay = false;
				// A static body and a disabled collider stop all movement and contacts during the
				// death animation.
				GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
				GetComponent<Collider2D>().enabled = false;
				Invoke("GameOver", 1.5f);
			}
			SoundManagerMiniGames.Instance.Play_BombHit();
		}
		if (other.name.Contains("Bonus"))
		{
			if (other.name.Contains("1K"))
			{
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost();
				gameScript.AddScore(1000, false);
			}
			else if (other.name.Contains("2K"))
			{
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost();
				gameScript.AddScore(2000, false);
			}
			else if (other.name.Contains("4K"))
			{
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost();
				gameScript.AddScore(4000, false);
			}
			else if (other.name.Contains("8K"))
			{
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost();
				gameScript.AddScore(8000, false);
			}
			else if (other.name.Contains("Shield"))
			{
				SoundManagerMiniGames.Instance.Play_CollectShield();
				base.gameObject.transform.Find("Shield").gameObject.SetActive(true);
			}
			else if (other.name.Contains("Frenzy"))
			{
				SoundManagerMiniGames.Instance.Play_CollectScoreBoost();
				StartCoroutine(gameScript.FruitFrenzy());
			}
		}
		// Runs for every trigger, whatever its name.
		UnityEngine.Object.Destroy(other.gameObject);
	}

	private void GameOver()
	{
		MiniGameManager.Instance.ToggleNativeAd(false);
		// Check 1 makes the availability answer only show or hide the double-coins button.
		MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
		AdsManager.Instance.IsVideoRewardAvailable("3");
		if (GlobalVariables.chosenMiniGameMusic == 1)
		{
			SoundManager.Instance.Stop_GameplayMusicMiniGames1();
		}
		else
		{
			SoundManager.Instance.Stop_GameplayMusicMiniGames2();
		}
		SoundManagerMiniGames.Instance.Play_GameOver();
		MiniGameManager.Instance.FinalScore();
		if (!GlobalVariables.removeAdsBought)
		{
			MiniGameManager.Instance.ShowAd();
		}
		MiniGameManager.Instance.IncreaseMoney();
		gameScript.PauseGame(2);
		MiniGameManager.Instance.canPlay = false;
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		// Reaching the basket empties the bag display and lets FruitGameScript add its bonus.
		if (other.collider.name.Contains("Basket"))
		{
			BagFull.enabled = false;
			BagHalfFull.enabled = false;
			gameScript.AddBonusScore();
		}
	}
}
