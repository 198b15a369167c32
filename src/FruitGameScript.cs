/*
 * Runs a one-button mini-game in which holding the pointer drives a monkey against a custom
 * gravity axis while fruit and hazards fly across the screen from its edges. Start picks portrait
 * or landscape from the camera aspect, derives the gravity, push and element velocities from that
 * choice, and rearranges scene objects for landscape. StartGame runs InitializeGame, which
 * unfreezes the monkey and starts two spawn coroutines that restart themselves. Fruit points build
 * up in carryingScore and multiplier until AddBonusScore banks them through AddScore. Pausing and
 * resuming toggle canPlay and the monkey's physics, and popups are picked from
 * MenuManager.disabledObjects by orientation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FruitGameScript : MonoBehaviour
{
    /// <summary>
    /// Needs a Rigidbody2D, a Collider2D and a child named AnimationHolder with an Animator, all
    /// fetched when used.
    /// </summary>
    public GameObject monkey;

    /// <summary>
    /// CreateElement picks from the whole array, but FruitFrenzy reads sprites from indices 0 to 2,
    /// so it needs at least three entries.
    /// </summary>
    public GameObject[] collectables;
    public GameObject[] damagers;
    /// <summary>
    /// AddBonusScore indexes 0 to 5, so at least six prefabs are needed.
    /// </summary>
    public GameObject[] bonuses;
    public GameObject fruitFrenzySpawn;
    public GameObject coinPrefab;

    [HideInInspector]
    public int multiplier = 1;

    EventSystem eventSystem;

    GameObject currentBonus;

    /// <summary>
    /// Its values are cast to int, so Portrait is 0 and Landscape is 1 in the popup index math.
    /// </summary>
    enum orientation
    {
        Portrait,
        Landscape
    }
    int currentOrientation;

    /// <summary>
    /// Physics2D gravity is zeroed, so this vector is never applied; it only sets the direction and
    /// size of force.
    /// </summary>
    Vector2 gravity;
    Vector2 force;
    /// <summary>
    /// Saved when the monkey is frozen; only TurnOnCollider restores it.
    /// </summary>
    Vector2 monkeyVelocity;
    [HideInInspector]
    public int score;
    int highscore;
    int coins;

    /// <summary>
    /// Fruit points held back until AddBonusScore multiplies and banks them.
    /// </summary>
    int carryingScore;

    [HideInInspector]
    public bool canPlay;
    /// <summary>
    /// True for the five seconds after FruitFrenzy starts, which stops damage spawns.
    /// </summary>
    bool fruitFrenzy;

    int collectPer15;
    int damagePerMin;

    /// <summary>
    /// Runs across the gravity axis at 3 units per second; spawned elements use it or its negation.
    /// </summary>
    Vector2 elemVelocity;

    Animator animator;
    Transform basket;

    void Start()
    {
        CanvasInPenguins.Instance.CheckHighscore("FruitGame_Highscore");

        animator = monkey.transform.Find("AnimationHolder").GetComponent<Animator>();
        
        // Aspect is width over height, so a 9:16 screen (0.5625) is Portrait and 16:9 is
        // Landscape.
        currentOrientation = Camera.main.aspect < 1f ? (int)orientation.Portrait : (int)orientation.Landscape;
        basket = GameObject.Find("Basket").transform;
        
        if (currentOrientation == (int)orientation.Portrait) //portrait
        {
            // Zeroing the global gravity leaves the monkey moving only by the velocities this
            // script sets.
            Physics2D.gravity = new Vector2(0, 0f);
            gravity = new Vector2(0, -3f);
            elemVelocity = new Vector2(3f, 0);
        }
        else
        {
            Physics2D.gravity = new Vector2(0, 0f);
            gravity = new Vector2(3f, 0);
            elemVelocity = new Vector2(0, 3f);
        }
        // Portrait gravity (0,-3) gives force (0,6): holding moves the monkey up at 6 and
        // releasing moves it down at 6.
        force = -gravity * 2f;

        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

        collectPer15 = 5;
        damagePerMin = 10;

        SetOrientation();

        MiniGameManager.Instance.StartMeasureTime();
    }

    void Update()
    {
        // A selected UI object blocks this, so pressing a button does not move the monkey; the
        // block runs on every frame the button is held.
        if (Input.GetMouseButton(0) && eventSystem.currentSelectedGameObject == null && canPlay && MiniGameManager.Instance.canPlay)
        {
            // Coins are found with a 3D raycast, so they need a 3D collider and a name containing
            // "Coin".
            if (RaycastFunct(Input.mousePosition) != null && RaycastFunct(Input.mousePosition).name.Contains("Coin"))
            {
                AddCoin(RaycastFunct(Input.mousePosition));
            }
            else
            {
                // Velocity is set again each held frame, not added to, so the speed stays
                // constant.
                monkey.GetComponent<Rigidbody2D>().velocity = force;
            }

            animator.Play("FruitGamePetUp");
        }

        if (Input.GetMouseButtonUp(0) && eventSystem.currentSelectedGameObject == null && canPlay && MiniGameManager.Instance.canPlay)
        {
            // Releasing sends the monkey back along gravity at the same speed.
            monkey.GetComponent<Rigidbody2D>().velocity = -force;
            animator.Play("FruitGamePetDown");
        }
    }

    private IEnumerator InitializeGame()
    {
        // Waits one frame before unfreezing the monkey and starting the spawns.
        yield return null;

        monkey.GetComponent<Rigidbody2D>().isKinematic = false;
        monkey.GetComponent<Rigidbody2D>().velocity = -force;

        // Both coroutines restart themselves, so they run until this object is gone.
        StartCoroutine(CreateCollect());
        StartCoroutine(CreateDamage());

        canPlay = true;
    }

    public GameObject RaycastFunct(Vector3 v)
	{
		RaycastHit hit;
		// Returns the first object hit within 500 units, or null if nothing is hit.
		if(Physics.Raycast(Camera.main.ScreenPointToRay(v + Vector3.forward*10), out hit, 500))
		{
			return hit.transform.gameObject;
		}

		return null;
	}

	private void SetOrientation()
	{
		// In landscape, gravity points right, so LeftWall becomes the floor, RightWall the ceiling
		// and TopWall the left barrier, and the basket moves to the right edge.
		if(currentOrientation == (int)orientation.Landscape)
		{
            GameObject basket = GameObject.Find("Basket");
            GameObject vine = GameObject.Find("Vine");
            GameObject botWall = GameObject.Find("LeftWall");
            GameObject topWall = GameObject.Find("RightWall");
            GameObject leftWall = GameObject.Find("TopWall");

            // orthographicSize times aspect is half the view width; with size 5 and aspect 1.78
            // the basket sits at x 7.9.
            basket.transform.position = new Vector3((Camera.main.orthographicSize * Camera.main.aspect) - 1f, 0f, basket.transform.position.z);
            vine.transform.localScale = new Vector3(16f, 0.15f, 1f);
            vine.transform.position = new Vector3(-1f, 0f, vine.transform.position.z);

            botWall.transform.localScale = new Vector3(5f, 0.5f, 1f);
            topWall.transform.localScale = new Vector3(5f, 0.5f, 1f);
            leftWall.transform.localScale = new Vector3(0.5f, 10f, 1f);

            botWall.transform.position = new Vector3(0f, -Camera.main.orthographicSize - 5f, botWall.transform.position.z);
            topWall.transform.position = new Vector3(0f, Camera.main.orthographicSize + 5f, topWall.transform.position.z);
            leftWall.transform.position = new Vector3(-(Camera.main.orthographicSize * Camera.main.aspect), 0f, leftWall.transform.position.z);

            GameObject.Find("Fan").GetComponent<SpriteRenderer>().enabled = true;
        }
	}

    public void PauseGame(int popUpMenuIndex)
    {
        SoundManager.Instance.Play_ButtonClick4();

		canPlay = false;
		monkey.GetComponent<Rigidbody2D>().isKinematic = true;
		// The velocity is saved so TurnOnCollider can restore it; ResumeGame does not use it.
		monkeyVelocity = monkey.GetComponent<Rigidbody2D>().velocity;
		monkey.GetComponent<Collider2D>().enabled = false;

        // disabledObjects is read as two halves, portrait menus first and then landscape; with 8
        // entries, landscape popup 1 is index 4*1+1=5.
        int menuCount = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
		Debug.Log(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[menuCount * currentOrientation + popUpMenuIndex].name);
		GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[menuCount * currentOrientation + popUpMenuIndex]);

        MiniGameManager.Instance.StopMeasureTime();
        MiniGameManager.Instance.ToggleNativeAd(false);

        // The background path is the portrait popup's one in both orientations.
        GameObject.Find("Canvas").transform.Find("PopUps/PopUpRestartPortrait/TransparentBlackBG").gameObject.SetActive(true);
    }

    /// <summary>
    /// Same freeze as PauseGame, without the popup, sound or timing calls; TurnOnCollider undoes
    /// it.
    /// </summary>
    private void TurnOffCollider()
    {
        canPlay = false;
        monkey.GetComponent<Rigidbody2D>().isKinematic = true;
        monkeyVelocity = monkey.GetComponent<Rigidbody2D>().velocity;
        monkey.GetComponent<Collider2D>().enabled = false;
    }

    private void TurnOnCollider()
    {
        canPlay = true;
        monkey.GetComponent<Rigidbody2D>().isKinematic = false;
        monkey.GetComponent<Rigidbody2D>().velocity = monkeyVelocity;
        monkey.GetComponent<Collider2D>().enabled = true;
    }

    public void ResumeGame(int popUpMenuIndex)
    {
        SoundManager.Instance.Play_ButtonClick4();

        canPlay = true;
        monkey.GetComponent<Rigidbody2D>().isKinematic = false;
        // Resuming always restarts the monkey moving along gravity at -force, not at the saved
        // velocity.
        monkey.GetComponent<Rigidbody2D>().velocity = -force;
        monkey.GetComponent<Collider2D>().enabled = true;

        int menuCount = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
        GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[menuCount * currentOrientation + popUpMenuIndex]);

        MiniGameManager.Instance.StartMeasureTime();
        MiniGameManager.Instance.ToggleNativeAd(true);

        GameObject.Find("Canvas").transform.Find("PopUps/PopUpRestartPortrait/TransparentBlackBG").gameObject.SetActive(false);
    }

    public void LoadLevel(string sceneName)
    {
        // Stops track 1 when chosenMiniGameMusic is 1, and track 2 for any other value.
        if(GlobalVariables.chosenMiniGameMusic == 1)
        {
            SoundManager.Instance.Stop_GameplayMusicMiniGames1();
        }
        else
        {
            SoundManager.Instance.Stop_GameplayMusicMiniGames2();
        }
        Application.LoadLevel(sceneName);
        if (!GlobalVariables.removeAdsBought)
        {
            AdsManager.Instance.ShowInterstitial();
        }
    }

    void ShowTutorial()
    {
        // The tutorial uses fixed index 6, with no orientation offset.
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(true);
    }

    void HideTutorial()
    {
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(false);
    }

    public void AddScore(int amount, bool isFruit)
    {
        score += amount;

        if (isFruit) {
			carryingScore += amount;
			multiplier++;
        }
        // Coins are given when the score crosses a multiple of 10000: 9500 plus 700 gives 10200,
        // and 1 > 0 awards them. A jump past two multiples at once still awards only once.
        if(score > 0 && score / 10000 > (score - amount) / 10000)
        {	
            // Two coins, or four when double coins was bought.
            coins += GlobalVariables.doubleCoinsBought ? 4 : 2;
            GameObject.Find("Coins").GetComponent<Text>().text = coins.ToString();
            CanvasInPenguins.Instance.SetCoins(coins);
        }
        CanvasInPenguins.Instance.SetScore(score);
    }

    public void AddBonusScore()
    {
		// A multiplier above 1 means at least one fruit has scored since the last bank.
		if (multiplier > 1) {
			// Random.Range with ints excludes the maximum, so a multiplier above 15 picks prefab 2
			// to 5 and any other picks 0 to 2.
			int r = multiplier > 15 ? Random.Range (2, 6) : Random.Range (0, 3);
			if (currentBonus != null) {
				Destroy (currentBonus);
			}
			// Portrait uses the prefab's own position; landscape puts it 2 units in from the left
			// edge at y 0.
			Vector3 spawnPos = currentOrientation == (int)orientation.Portrait ? bonuses [r].transform.position : new Vector3 (-Camera.main.orthographicSize * Camera.main.aspect + 2f, 0f, bonuses [r].transform.position.z);
            if (GlobalVariables.removeAdsBought)
            {
                spawnPos += Vector3.up * 0.45f;
            }
            if(Camera.main.aspect >= 0.66f)
            {
                spawnPos -= new Vector3(0, 0.3f, 0);
            }
			currentBonus = Instantiate (bonuses [r], spawnPos, Quaternion.identity);
			currentBonus.name += "-Bonus";
			// Three fruits of 100 leave carryingScore 300 and multiplier 4, adding 900; passing
			// false stops that bonus from going back into carryingScore.
			AddScore (carryingScore * (multiplier - 1), false);
			carryingScore = 0;
			multiplier = 1;

			basket.Find ("ParticleCollected").GetComponent<ParticleSystem> ().Play ();
            SoundManagerMiniGames.Instance.Play_StoreInBasket();

            // The first bank shows the half-full basket; once score passes 10000 it switches to
            // the full one and stays there.
            if (score > 10000 && !basket.Find("FruitBasketFull").GetComponent<SpriteRenderer>().enabled)
            {
                basket.Find("FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled = false;
                basket.Find("FruitBasketFull").GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                if (!basket.Find("FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled && !basket.Find("FruitBasketFull").GetComponent<SpriteRenderer>().enabled)
                {
                    basket.Find("FruitBasketHalfFull").GetComponent<SpriteRenderer>().enabled = true;
                }
            }
		}
    }

    private void AddCoin(GameObject coin)
    {
        // Shares the coin count that AddScore raises at milestones, but reports it through
        // MiniGameManager.SetMoney.
        coins++;
        Destroy(coin);

        MiniGameManager.Instance.SetMoney(coins);
    }

    /// <summary>
    /// Spawns two copies of the frenzy prefab on opposite sides, lays their children out in columns
    /// of six and sends them toward each other.
    /// </summary>
    public IEnumerator FruitFrenzy()
    {
        fruitFrenzy = true;

        Vector3 spawnPosition = Vector3.zero;
        if(currentOrientation == (int)orientation.Portrait)
        {
            // Portrait starts one unit beyond the left edge; the second copy is placed at the
            // negated position.
            spawnPosition = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect - 1, 0, 0);
            
        }
        else
        {
            spawnPosition = new Vector3(0, -Camera.main.orthographicSize - 1, 0);
        }

        GameObject fruityFrenzy1 = Instantiate(fruitFrenzySpawn, spawnPosition, Quaternion.identity);
        GameObject fruityFrenzy2 = Instantiate(fruitFrenzySpawn, spawnPosition * -1, Quaternion.identity);

        for (int i = 0; i < fruityFrenzy1.transform.childCount; i++)
        {
            if (currentOrientation == (int)orientation.Portrait)
            {
                // i/6 is the column and i%6 the row: i=7 gives column 1, one unit further out, and
                // row 1 at y 1.5; rows run from 2.5 down to -2.5.
                fruityFrenzy1.transform.GetChild(i).transform.position = new Vector3(i / 6 * -1 + fruityFrenzy1.transform.position.x, 2.5f - i % 6 * 1f, 0);
            }
            else
            {
                fruityFrenzy1.transform.GetChild(i).transform.position = new Vector3(3.75f - i % 6 * 1.5f, i / 6 * -1 + fruityFrenzy1.transform.position.y, 0);
            }
            // The same suffix CreateElement gives spawned fruit.
            fruityFrenzy1.transform.GetChild(i).name += "-" + "Collect";
            fruityFrenzy1.transform.GetChild(i).GetComponent<Rigidbody2D>().velocity = elemVelocity;
            int r = Random.Range(0, 3);
            fruityFrenzy1.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = collectables[r].GetComponent<SpriteRenderer>().sprite;
        }
        for (int i = 0; i < fruityFrenzy2.transform.childCount; i++)
        {
            if (currentOrientation == (int)orientation.Portrait)
            {
                // Mirrors the first copy by negating its x, so the columns spread out to the
                // right.
                fruityFrenzy2.transform.GetChild(i).transform.position = new Vector3((i / 6) * 1 - fruityFrenzy1.transform.position.x, 2.5f - i % 6 * 1f, 0);
            }
            else
            {
                fruityFrenzy2.transform.GetChild(i).transform.position = new Vector3(3.75f - i % 6 * 1.5f, (i / 6) * 1 - fruityFrenzy1.transform.position.y, 0);
            }
            fruityFrenzy2.transform.GetChild(i).name += "-" + "Collect";
            fruityFrenzy2.transform.GetChild(i).GetComponent<Rigidbody2D>().velocity = -elemVelocity;
            int r = Random.Range(0, 3);
            fruityFrenzy2.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = collectables[r].GetComponent<SpriteRenderer>().sprite;
        }

        // Only the flag ends after five seconds; the frenzy fruit keep moving.
        yield return new WaitForSeconds(5f);

        fruitFrenzy = false;
    }

    IEnumerator CreateCoins()
    {
        // Coins land anywhere in the visible area and are destroyed after five seconds.
        float randomWidthCoin1 = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize * Camera.main.aspect);
        float randomHeightCoin1 = Random.Range(-Camera.main.orthographicSize, Camera.main.orthographicSize);
        GameObject coin1 = Instantiate(coinPrefab, new Vector3(randomWidthCoin1, randomHeightCoin1, coinPrefab.transform.position.z), Quaternion.identity);

        float randomWidthCoin2 = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize * Camera.main.aspect);
        float randomHeightCoin2 = Random.Range(-Camera.main.orthographicSize, Camera.main.orthographicSize);
        GameObject coin2 = Instantiate(coinPrefab, new Vector3(randomWidthCoin2, randomHeightCoin2, coinPrefab.transform.position.z), Quaternion.identity);
        
        yield return new WaitForSeconds(5f);

        Destroy(coin1);
        Destroy(coin2);
    }

    IEnumerator CreateCollect()
    {
        // Each pass waits up to collectPer15 times for under 15/n seconds each, so n=5 gives waits
        // under 3 s; the waits still run while canPlay is false.
        for (int i = 0; i < collectPer15; i++)
        {
            if (canPlay)
            {
                CreateElement("Collect");
            }
            float randomTime = Random.Range(0, 15f / collectPer15);
            yield return new WaitForSeconds(randomTime);
        }
        // Grows by 5 per pass: 5, 10, up to 30.
        if (collectPer15 < 30)
        {
            collectPer15 += 5;
        }
        // A fresh coroutine starts the next pass in place of a loop.
        StartCoroutine(CreateCollect());
    }

    IEnumerator CreateDamage()
    {
        for (int i = 0; i < damagePerMin; i++)
        {
            // Waits between 60/(5n) and 60/n seconds, so n=10 gives 1.2 to 6 s before each hazard.
            float randomTime = Random.Range(60f / (5 * damagePerMin), 60f / damagePerMin);
            yield return new WaitForSeconds(randomTime);

            if (canPlay && !fruitFrenzy)
            {
                CreateElement("Damage");
            }
        }
        // Rises by one per pass, up to 12.
        if (damagePerMin < 12)
        {
            damagePerMin += 1;
        }
        StartCoroutine(CreateDamage());
    }

    void CreateElement(string elemType)
    {
        // Any string other than "Collect" picks from damagers.
        GameObject[] element = elemType == "Collect" ? collectables : damagers;
        int randomElement = Random.Range(0, element.Length);
        int side = Random.Range(0, 2);
        float positionX, positionY;
        if (currentOrientation == (int)orientation.Portrait)
        {
            // Portrait keeps y 2 units inside the top and bottom and spawns one unit outside the
            // left or right edge.
            positionY = Random.Range(-Camera.main.orthographicSize + 2f, Camera.main.orthographicSize - 2f);

            positionX = side == 0 ? -Camera.main.orthographicSize * Camera.main.aspect - 1 : Camera.main.orthographicSize * Camera.main.aspect + 1;
        }
        else
        {
            positionY = side == 0 ? -Camera.main.orthographicSize - 1 : Camera.main.orthographicSize + 1;

            // Landscape x stays 1 unit in from the left edge but 2 from the right edge, where the
            // basket is.
            positionX = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect + 1, Camera.main.orthographicSize * Camera.main.aspect - 2f);
        }
        // Side 0 spawns on the negative side and moves positive, so every element crosses the
        // screen.
        Vector2 velocity = side == 0 ? elemVelocity : -elemVelocity;
        GameObject go = Instantiate(element[randomElement], new Vector3(positionX, positionY, element[randomElement].transform.position.z), Quaternion.identity);
        // The name suffix tells later code whether the element is a fruit or a hazard.
        go.name += "-" + elemType;
        go.GetComponent<Rigidbody2D>().velocity = velocity;
    }

    void StartGame()
    {
        StartCoroutine(InitializeGame());
    }
}
