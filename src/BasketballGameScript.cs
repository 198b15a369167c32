/*
 * Runs a drag-and-release basketball mini game. Update records where a press starts and where the
 * pointer is, previews the arc with path dots and throws on release. BasketballScript on the ball
 * sets firstTrigger and secondTrigger as it passes the hoop and calls GenerateBall after its third
 * floor hit. A basket adds points and updates CanvasInPenguins, and past nine points the hoop
 * starts moving. A miss costs a life, and at zero lives GameOver shows the end popup. Popups come
 * from MenuManager.disabledObjects, whose halves are chosen by currentOrientation.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class BasketballGameScript : MonoBehaviour
{
    /// <summary>
    /// Cast to int and stored in currentOrientation. Portrait is 0 and Landscape is 1, which also
    /// picks the half of disabledObjects used for popups.
    /// </summary>
    private enum orientation {Portrait, Landscape };

    public GameObject basketball;
    bool canLaunchBall = true;
    EventSystem eventSystem;
    int pathDotCount, totalPathDotCount;
    float gravity, forceConst, deltaTime;
    Vector2 ballVelocity;
    int score, highscore, ballCounter = 1;
    public int lives;
    int initialLives;

    /// <summary>
    /// BasketballScript sets and clears these flags as the ball enters or leaves the top and bottom
    /// hoop triggers. Both being true at once means a basket.
    /// </summary>
    [HideInInspector]
    public bool firstTrigger;
    [HideInInspector]
    public bool secondTrigger;
    bool didHit;
    /// <summary>
    /// True while the edge-of-screen tutorial is showing. It blocks launching until the next
    /// release clears it.
    /// </summary>
    bool tutorialBlock;
    /// <summary>
    /// Set once so that the hoop movement coroutine is started only a single time.
    /// </summary>
    bool shouldMoveHoop;

    Vector3 startDrag, endDrag;

    GameObject basketballNetColliders;
    int currentOrientation;

    // Use this for initialization
    void Start()
    {
        Physics2D.gravity = new Vector2(0, -15f);
        gravity = Physics2D.gravity.y;
        // With gravity at -15 this is -150. The negative sign makes the force in LaunchBall point
        // opposite to the drag, like a slingshot.
        forceConst = 10f * gravity;
        deltaTime = Time.deltaTime;

        initialLives = lives;

        currentOrientation = Camera.main.aspect < 1f ? (int)orientation.Portrait : (int)orientation.Landscape;
        pathDotCount = GameObject.Find("BasketballPath").transform.childCount;
        // Only pathDotCount dots exist, so the preview covers pathDotCount / totalPathDotCount of
        // the flight time. For example, 30 dots give 40 in landscape (75% shown) and 60 in
        // portrait (50% shown).
        totalPathDotCount = currentOrientation == (int)orientation.Landscape ? (int)(pathDotCount / 0.75f) : pathDotCount * 2;

        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

        if (PlayerPrefs.HasKey("BasketballHighscore"))
        {
            highscore = PlayerPrefs.GetInt("BasketballHighscore");
            GameObject.Find("Highscore").GetComponent<Text>().text = highscore.ToString();
        }

        GameObject.Find("Lives").GetComponent<Text>().text = lives.ToString();

        SetOrientation();

        // SetOrientation must run before this, because the random spawn range is measured from the
        // hoop position it sets.
        basketball.transform.position = GenerateBallPosition();

        CanvasInPenguins.Instance.CheckHighscore("BasketballShoot_Highscore");


        MiniGameManager.Instance.StartMeasureTime();

        basketballNetColliders = GameObject.Find("Basketball net back");
    }

    // Update is called once per frame
    void Update()
    {
        // A press counts only when no UI object is selected, the ball is waiting and the tutorial
        // is not blocking. It marks the drag start and shows the path dots.
        if(Input.GetMouseButtonDown(0) && eventSystem.currentSelectedGameObject == null && canLaunchBall
            && !tutorialBlock && MiniGameManager.Instance.canPlay)
        {
            startDrag = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            HideTutorial();

            for (int i = 0; i < pathDotCount; i++)
            {
                GameObject.Find("PathDot" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        if (Input.GetMouseButton(0) && eventSystem.currentSelectedGameObject == null && canLaunchBall && !tutorialBlock)
        {
            endDrag = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Dragging within 0.5 units of any visible screen edge shows the tutorial and blocks
            // this throw.
            if(endDrag.x > Camera.main.orthographicSize * Camera.main.aspect - 0.5f || endDrag.x < -Camera.main.orthographicSize * Camera.main.aspect + 0.5f ||
                endDrag.y > Camera.main.orthographicSize - 0.5f || endDrag.y < -Camera.main.orthographicSize + 0.5f)
            {
                ShowTutorial();
            }

            DrawBallPath();
        }
        if(Input.GetMouseButtonUp(0) && eventSystem.currentSelectedGameObject == null && canLaunchBall
            && !tutorialBlock && MiniGameManager.Instance.canPlay)
        {
            LaunchBall();
        }
        // Releasing after the tutorial appeared only clears the block, so that drag throws
        // nothing.
        if(Input.GetMouseButtonUp(0) && eventSystem.currentSelectedGameObject == null && canLaunchBall
            && tutorialBlock && MiniGameManager.Instance.canPlay)
        {
            tutorialBlock = false;
        }

        // Both flags set means the ball passed the top trigger and then the bottom one. The net
        // colliders turn solid to catch the ball, AddScore clears the flags so this runs once, and
        // the net animation follows 0.1 s later.
        if (firstTrigger && secondTrigger)
        {
            basketballNetColliders.GetComponents<EdgeCollider2D>()[0].isTrigger = false;
            basketballNetColliders.GetComponents<EdgeCollider2D>()[1].isTrigger = false;
            AddScore();
            Invoke("NetAnimation", 0.1f);
        }
    }

    void NetAnimation()
    {
        GameObject.Find("Basketball net front").GetComponent<Animator>().Play("BasketballNet", 0, 0f);
        // The net colliders go back to triggers one second after the animation starts, ready for
        // the next basket.
        Invoke("ResetTriggers", 1f);
    }

    void ResetTriggers()
    {
        basketballNetColliders.GetComponents<EdgeCollider2D>()[0].isTrigger = true;
        basketballNetColliders.GetComponents<EdgeCollider2D>()[1].isTrigger = true;
    }

    void SetOrientation()
    {
        // Only portrait moves anything: the hoop goes 1 unit in from the left edge and 4 below the
        // top, and the walls sit on the visible edges. Landscape keeps the scene layout.
        if(currentOrientation == (int)orientation.Portrait)
        {
            GameObject hoop = GameObject.Find("Hoop");
            GameObject leftWall = GameObject.Find("LeftWall");
            GameObject rightWall = GameObject.Find("RightWall");

            hoop.transform.position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect + 1f, Camera.main.orthographicSize - 4f, hoop.transform.position.z);

            leftWall.transform.position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect, leftWall.transform.position.y, leftWall.transform.position.z);
            rightWall.transform.position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect, rightWall.transform.position.y, rightWall.transform.position.z);

        }
    }

    void GameOver()
    {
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

        // The index is half the array length times the orientation, plus 2. For example, 10
        // entries give 5 per half, so landscape (1) shows entry 7.
        int buttonsCount = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;

        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[buttonsCount * currentOrientation + 2]);

        MiniGameManager.Instance.IncreaseMoney();

        MiniGameManager.Instance.StopMeasureTime();
    }

    public void PauseGame(int popUpMenuIndex)
    {
        // The velocity is saved so ResumeGame can restore it after the body has been put to sleep.
        canLaunchBall = false;

        ballVelocity = basketball.GetComponent<Rigidbody2D>().velocity;
        basketball.GetComponent<Rigidbody2D>().Sleep();

        int buttonsCount = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;

        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[buttonsCount * currentOrientation + popUpMenuIndex]);

        MiniGameManager.Instance.StopMeasureTime();

        
            SoundManager.Instance.Play_ButtonClick4();
    }

    public void ResumeGame(int popUpMenuIndex)
    {
        int buttonsCount = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
        GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[buttonsCount * currentOrientation + popUpMenuIndex]);

        basketball.GetComponent<Rigidbody2D>().WakeUp();
        basketball.GetComponent<Rigidbody2D>().velocity = ballVelocity;
        
        // Throwing is allowed again only if the ball had not been launched yet. It stays Static
        // from GenerateBall until LaunchBall makes it Dynamic.
        canLaunchBall = basketball.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Static;

        MiniGameManager.Instance.StartMeasureTime();

        SoundManager.Instance.Play_ButtonClick4();
    }

    public void LoadLevel(string sceneName)
    {
        if (GlobalVariables.chosenMiniGameMusic == 1)
        {
            SoundManager.Instance.Stop_GameplayMusicMiniGames1();
        }
        else
        {
            SoundManager.Instance.Stop_GameplayMusicMiniGames2();
        }

        if (!GlobalVariables.removeAdsBought)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        Application.LoadLevel(sceneName);
    }

    public void GenerateBall()
    {
        // Runs after the ball's third floor hit. A ball that scored has set didHit; otherwise it
        // costs a life.
        if (!didHit)
        {
            RemoveLife();
        }

        if (lives > 0)
        {
            ballCounter++;

            // ballCounter starts at 1, so balls 5, 10, 15 and so on get the special sprite and
            // ballType 1, which is worth two points in AddScore.
            if (ballCounter > 0 && ballCounter % 5 == 0)
            {
                basketball.GetComponent<SpriteRenderer>().sprite = GameObject.Find("BasketballSpecial_Reference").GetComponent<SpriteRenderer>().sprite;
                basketball.GetComponent<BasketballScript>().ballType = 1;
            }
            else
            {
                basketball.GetComponent<SpriteRenderer>().sprite = GameObject.Find("Basketball_Reference").GetComponent<SpriteRenderer>().sprite;
                basketball.GetComponent<BasketballScript>().ballType = 0;
            }

            // Static freezes the ball at its new spot until the next throw.
            basketball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            basketball.transform.position = GenerateBallPosition();
            canLaunchBall = true;
            didHit = false;
        }
        else
        {
            basketball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GameOver();
        }
    }

    Vector3 GenerateBallPosition()
    {
        // x lies between 2 units right of the hoop and 1 unit inside the right edge. y lies
        // between 2.1 above the bottom edge and the hoop height.
        float xPos = UnityEngine.Random.Range(GameObject.Find("Hoop").transform.position.x + 2, Camera.main.orthographicSize * Camera.main.aspect - 1f);
        float yPos = UnityEngine.Random.Range(-Camera.main.orthographicSize + 2.1f, GameObject.Find("Hoop").transform.position.y);

        return new Vector3(xPos, yPos, 0);
    }

    void ShowTutorial()
    {
        tutorialBlock = true;
        // Entry 6 of disabledObjects is the tutorial object, used the same way in both
        // orientations.
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(true);
    }

    void HideTutorial()
    {
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(false);
    }

    void AddScore()
    {
        SoundManagerMiniGames.Instance.Play_Score();

        if (basketball.GetComponent<BasketballScript>().ballType == 0)
        {
            score++;
        }
        else
        {
            score += 2;
        }
        firstTrigger = false;
        secondTrigger = false;
        didHit = true;

        // Every fifth point adds one to totalPathDotCount, up to twice the dot count, which
        // shortens the preview. A two-point basket can step past a multiple of five and add
        // nothing.
        if(score > 0 && score % 5 == 0 && totalPathDotCount < pathDotCount * 2)
        {
            totalPathDotCount++;
        }

        CanvasInPenguins.Instance.SetScore(score);
        CanvasInPenguins.Instance.SetCoins(GlobalVariables.doubleCoinsBought == true ? score*2 : score);

        // Past nine points the hoop moves to y = 1.5, then swings between 1.5 and -1.5 through
        // MoveHoop.
        if(score > 9 && !shouldMoveHoop)
        {
            shouldMoveHoop = true;

            Vector3 initialPos = GameObject.Find("Hoop").transform.position;
            Vector3 endPos = new Vector3(initialPos.x, 1.5f, initialPos.z);

            StartCoroutine(MoveHoop(initialPos, endPos, 2f, 0f));
        }
    }

    public void RemoveLife()
    {
        lives--;
        // Lives never go below zero, so further misses at zero still show 0.
        if(lives < 0)
        {
            lives = 0;
        }
        GameObject.Find("Lives").GetComponent<Text>().text = lives.ToString();
    }

    void LaunchBall()
    {
        SoundManagerMiniGames.Instance.Play_ThrowBall();
        canLaunchBall = false;

        float forceX = endDrag.x - startDrag.x;
        float forceY = endDrag.y - startDrag.y;

        basketball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        // The force is the drag vector times forceConst times mass. Because forceConst is
        // negative, pulling down and left throws the ball up and right.
        basketball.GetComponent<Rigidbody2D>().AddForce(new Vector2(forceX * forceConst * basketball.GetComponent<Rigidbody2D>().mass, forceY * forceConst * basketball.GetComponent<Rigidbody2D>().mass));

        for (int i = 0; i < pathDotCount; i++)
        {
            GameObject.Find("PathDot" + i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    void DrawBallPath()
    {
        // For the preview, vx and yForce estimate launch speeds from the drag. timeToLand =
        // 2·yForce / -gravity is when a body launched upward at yForce returns to its start
        // height.
        float xForce = startDrag.x - endDrag.x;
        float yForce = (startDrag.y - endDrag.y) * forceConst * Time.fixedDeltaTime;
        float vx = (xForce * forceConst) * Time.fixedDeltaTime;
        float timeToLand = (2 * yForce) / -gravity;

        for (int i = 0; i < pathDotCount; i++)
        {
            GameObject.Find("PathDot" + i.ToString()).GetComponent<SpriteRenderer>().enabled = true;
        }

        for (int i = 0; i < pathDotCount; i++)
        {
            // Dots sample evenly spaced times. For example, timeToLand of 2 s with
            // totalPathDotCount 40 puts dot i at i × 0.05 s.
            float t = timeToLand / (totalPathDotCount) * i;

            float vxt = vx * t;

            float vyt = (yForce * t) + (gravity * t * t) / 2.0f;

            Vector3 position;
            // The offsets are mirrored according to the vertical drag direction, and each dot is
            // placed relative to the ball's current position.
            if(endDrag.y > startDrag.y)
            {
                position = new Vector3(-vxt + basketball.transform.position.x, -vyt + basketball.transform.position.y, 0);
            }
            else
            {
                position = new Vector3(vxt + basketball.transform.position.x, vyt + basketball.transform.position.y, 0);
            }

            GameObject.Find("PathDot" + i.ToString()).transform.position = position;
        }
    }

    /// <summary>
    /// Lerps the hoop over timeToMove seconds in steps of fixedDeltaTime / timeToMove (for example
    /// 0.02 / 2 = 0.01, about 100 steps). It then starts a new run from where the hoop stands
    /// toward the endpoint with y negated. This keeps the hoop swinging for as long as this object
    /// runs.
    /// </summary>
    IEnumerator MoveHoop(Vector3 initialPos, Vector3 endPos, float timeToMove, float currentTime)
    {
        GameObject.Find("Hoop").transform.position = Vector3.Lerp(initialPos, endPos, currentTime);

        currentTime += Time.fixedDeltaTime / timeToMove;

        yield return new WaitForSeconds(Time.fixedDeltaTime);

        if (currentTime >= 1f)
        {
            StartCoroutine(MoveHoop(GameObject.Find("Hoop").transform.position, new Vector3(endPos.x, -endPos.y, endPos.z), timeToMove, 0f));
        }
        else
        {
            StartCoroutine(MoveHoop(initialPos, endPos, timeToMove, currentTime));
        }
    }

    void StartGame()
    {

    }
}
