/*
 * Drives the player in the planet-hopping mini-game: landing on a new planet freezes the body,
 * parents it to that planet, tells the game script to spawn the next planet and adds score.
 * Touching the planet it left more than half a second after launch, or entering a wall trigger,
 * ends the round with the same sequence of money, music, score and ad calls. Star and coin
 * triggers add score or coins. A limit trigger starts a coroutine that turns the player toward
 * nextPlanet, which is assigned from outside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlanetHopPlayerScript : MonoBehaviour {
    private PlanetHopGameScript gameScript;
    /// <summary>
    /// Counts landings; while it is still 0 a landing gets no rotation and no smoke.
    /// </summary>
    private int landingCount = 0;
    private bool firstLanding = true;

    [HideInInspector]
    public Transform nextPlanet;
    private float rotationAngle;
    private bool rotating;

    private ParticleSystem smoke1, smoke2;

    private Transform planetDistance;
    /// <summary>
    /// Holds the landed planet's centre, not the contact point; CheckDistance measures the
    /// PlanetDistance child against it.
    /// </summary>
    private Vector2 planetContact;
    private float maxDist;

	// Use this for initialization
	void Start () {
        smoke1 = transform.Find("PlayerInner/SmokeLanding").GetComponent<ParticleSystem>();
        smoke2 = transform.Find("PlayerInner/SmokeLanding/Smoke2").GetComponent<ParticleSystem>();
        gameScript = GameObject.Find("Main Camera").GetComponent<PlanetHopGameScript>();
        planetDistance = transform.Find("PlanetDistance");
    }
	
	private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.name.Contains("Planet") && other.gameObject != gameScript.currentPlanet) {
            if (rotating) {
                // The coroutine was started by name, so it must be stopped by name; otherwise the
                // turn toward the next planet would keep overriding the landing rotation.
                StopCoroutine("RotatePlayer");
            }
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

            // Static stops the physics motion, and worldPositionStays keeps the player where it
            // touched, so it now moves with the planet.
            transform.SetParent(other.transform, true);
            gameScript.currentPlanet = other.gameObject;
            gameScript.canPlay = true;
            gameScript.currentCameraPosition = Camera.main.transform.position;

            gameScript.CreatePlanet();
            // Atan of dx/dy from the planet centre to the contact only spans -90 to 90 degrees, so
            // offsets (1, 1) and (-1, -1) both give 45 and a rotation of 135; CheckDistance then
            // decides which half is meant. With dy of 0 the float division gives infinity and the
            // angle becomes 90 or -90.
            float rz = Mathf.Rad2Deg * Mathf.Atan((other.contacts[0].point.x - other.transform.position.x)/(other.contacts[0].point.y - other.transform.position.y));

            planetContact = other.transform.position;

            // Runs 0.1 s later, after the rotation set below has taken effect.
            Invoke("CheckDistance", 0.1f);

            if (landingCount > 0) {
                transform.rotation = Quaternion.Euler(0, 0, 180 - rz);
                smoke1.Play();
                smoke2.Play();
            }
            
            if (firstLanding) {
                firstLanding = false;
            }
            else {
                SoundManagerMiniGames.Instance.Play_LandPlanet();
            }

            // A planet named exactly "Planet" earns no score and does not move the camera.
            if (other.gameObject.name != "Planet") {
                StartCoroutine(gameScript.MoveCamera());
                gameScript.AddScore(100);
            }
            landingCount++;
        } else if (other.gameObject == gameScript.currentPlanet) {
            gameScript.landingTime = Time.time;
            if (gameScript.landingTime - gameScript.launchTime > 0.5f) {
                MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
                AdsManager.Instance.IsVideoRewardAvailable("3");
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                MiniGameManager.Instance.IncreaseMoney();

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
        }
    }

    void CheckDistance() {
        if (maxDist < Vector2.Distance(planetDistance.position, planetContact)) {
            maxDist = Vector2.Distance(planetDistance.position, planetContact);
        }
        // A marker child more than 1.45 units from the planet centre means the player faces the
        // opposite half, so it is turned by 180 degrees.
        if (Vector2.Distance(planetDistance.position, planetContact) > 1.45f) {
            transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z - 180);
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.name.Contains("Wall")) {
            MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
            AdsManager.Instance.IsVideoRewardAvailable("3");
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            MiniGameManager.Instance.IncreaseMoney();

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
        else if (other.name.Contains("Star")) {
            SoundManagerMiniGames.Instance.Play_StarCollect();
            gameScript.AddScore(20);
            Destroy(other.gameObject);
        }
        else if (other.name.Contains("Coin")) {
            SoundManagerMiniGames.Instance.Play_CoinCollect();
            int amount;
            if (GlobalVariables.doubleCoinsBought) {
                amount = 2;
            }
            else {
                amount = 1;
            }
            gameScript.AddCoins(amount);
            Destroy(other.gameObject);
        }
        else if (other.gameObject.name.Contains("Limit")) {
            float rz = Mathf.Rad2Deg * Mathf.Atan((transform.position.x - nextPlanet.transform.position.x)/(transform.position.y - nextPlanet.transform.position.y));
            // Deactivating the limit lets it fire only once; the angle uses the same atan form as
            // a landing, aimed at nextPlanet.
            other.gameObject.SetActive(false);
            rotating = true;
            rotationAngle = rz;
            StartCoroutine("RotatePlayer");
        }
    }
    IEnumerator RotatePlayer() {
        Quaternion end = Quaternion.Euler(0, 0, 180 - rotationAngle);
        // Turns at most 24 degrees per frame, so 90 degrees takes four frames (24, 48, 72, 90);
        // yielding a float waits one frame.
        while (Quaternion.Angle(transform.rotation, end) > 0f) {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, end, 24f);
            yield return Time.deltaTime;
        }
        transform.rotation = Quaternion.Euler(0, 0, 180 - rotationAngle);
    }
}
