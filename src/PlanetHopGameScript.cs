/*
 * Runs a planet-hopping minigame: a tap launches the player outward from its current planet, and
 * CreatePlanet spawns the next planet above it, sometimes with a black hole to one side. Global
 * Physics2D.gravity holds each hop's physics. It is zero for a straight flight, or a sideways pull
 * that CreateCoinPath derives so the player's arc follows the stars and coins it lays out.
 * MoveCamera eases the camera onto currentPlanet. Pop-up and tutorial objects are picked from the
 * canvas MenuManager's disabledObjects by orientation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlanetHopGameScript : MonoBehaviour
{
    enum orientation{ Portrait,Landscape };
    private EventSystem eventSystem;

    public GameObject[] planetPrefabs;
    public GameObject blackHolePrefab,starPrefab,coinPrefab, circularStarHolderPrefab;
    [HideInInspector]
    public GameObject currentPlanet;
    private GameObject currentBlackHole;
    public GameObject player;
    Vector2 playerForce;

    [HideInInspector]
    public bool canPlay=true;

    /// <summary>
    /// 0 means portrait and 1 means landscape; this picks the matching half of disabledObjects.
    /// </summary>
    private int currentOrientation;

    [HideInInspector]
    public int score;

    private int highscore;
    private int coins;

    private float cameraMoveCounter;

    [HideInInspector]
    public Vector3 currentCameraPosition;
    private bool shouldCreateBlackHole;

    public PlanetHopPlayerScript playerScript;

    [HideInInspector]
    public float launchTime;
    [HideInInspector]
    public float landingTime;

    #region Start
    private void Start()
    {
        CanvasInPenguins.Instance.CheckHighscore("PlanetHop_Highscore");

        // An aspect below 1, taller than wide, counts as portrait.
        currentOrientation = Camera.main.aspect < 1 ? (int)orientation.Portrait :
                                        (int)orientation.Landscape;
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        // Plain downward gravity applies until CreatePlanet replaces it.
        Physics2D.gravity = new Vector2(0, -10);
        score = -100;
        SetOrientation();
        MiniGameManager.Instance.StartMeasureTime();
    }
    #endregion

    #region Update
    private void Update()
    {
        if(Input.GetMouseButtonDown(0) && canPlay && eventSystem.currentSelectedGameObject == null && MiniGameManager.Instance.canPlay)
        {
            MovePlayer();
        }
    }
    #endregion

    #region SetOrientation
    private void SetOrientation()
    {
        if (currentOrientation == (int)orientation.Landscape)
        {
            //LEFT WALL
            GameObject leftWall = GameObject.Find("LeftWall");
            // In landscape, the side walls move 3 units beyond the visible left and right edges.
            leftWall.transform.position = new Vector3(-Camera.main.orthographicSize * Camera.main.aspect - 3,
                leftWall.transform.position.y, leftWall.transform.position.z);

            //RIGHT WALL
            GameObject rightWall = GameObject.Find("RightWall");
            rightWall.transform.position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect + 3,
                rightWall.transform.position.y, rightWall.transform.position.z);
        }
    }
    #endregion

    /// <summary>
    /// Builds a gravity vector of length 10 pointing from the player toward the black hole. x is 10
    /// times |xDist| over the distance, signed like xDist, and y keeps the slope yDist/xDist.
    /// Example: xDist 3 and yDist 4 give x = sqrt(100 / (1 + 16/9)) = 6 and y = 8.
    /// </summary>
    private void SetGravity()
    {
        float xDist = currentBlackHole.transform.position.x - player.transform.position.x;
        float yDist = currentBlackHole.transform.position.y - player.transform.position.y;

        int xSign = xDist > 0 ? 1 : -1;

        float x = Mathf.Sqrt(100 / (1 + Mathf.Pow(yDist / xDist, 2))) * xSign;
        float y = yDist / xDist * x;

        Physics2D.gravity = new Vector2(x, y);
    }

    public void PauseGame(int popUpMenuIndex)
    {
        SoundManager.Instance.Play_ButtonClick4();
        canPlay = false;
        // disabledObjects holds portrait pop-ups in its first half and landscape ones in its
        // second. The index is therefore half the length times the orientation plus
        // popUpMenuIndex; with 8 objects, landscape menu 2 is index 6.
        int startIndex = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[startIndex * currentOrientation + popUpMenuIndex]);
        // Pausing stops the play-time measurement, and ResumeGame restarts it.
        MiniGameManager.Instance.StopMeasureTime();
    }

    public void ResumeGame(int popUpMenuIndex)
    {
        SoundManager.Instance.Play_ButtonClick4();
        canPlay = true;
        int startIndex = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
        GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[startIndex * currentOrientation + popUpMenuIndex]);
        MiniGameManager.Instance.StartMeasureTime();
    }

    public void LoadLevel(string sceneName)
    {
        // Stops whichever of the two gameplay tracks was chosen before the scene changes.
        if (GlobalVariables.chosenMiniGameMusic == 1)
            SoundManager.Instance.Stop_GameplayMusicMiniGames1();
        else
            SoundManager.Instance.Stop_GameplayMusicMiniGames2();

        // Shows an interstitial before loading unless ad removal was bought.
        if (!GlobalVariables.removeAdsBought)
            AdsManager.Instance.ShowInterstitial();
        Application.LoadLevel(sceneName);
    }

    #region ShowTutorial
    void ShowTutorial()
    {
        // Index 6 of disabledObjects is used as the tutorial in both orientations.
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(true);
    }

    void HideTutorial()
    {
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(false);
    }
    #endregion

    #region ScoreMethods
    public void AddScore(int amount)
    {
        score += amount;
        CanvasInPenguins.Instance.SetScore(score);
    }
    #endregion

    public void AddCoins(int amount)
    {
        // coins counts only this session's pickups, and the canvas shows that total.
        coins += amount;
        CanvasInPenguins.Instance.SetCoins(coins);
    }

    #region CreatePlanet
    public void CreatePlanet()
    {
        // Half the time a black hole is added, and the next planet is then placed straight above
        // the current one.
        shouldCreateBlackHole = (Random.Range(0f, 1f)) <= 0.5f ? true : false;
        int sign = Random.Range(0f, 1f) <= 0.5f ? 1 : -1;
        float xPos; 
        if(!shouldCreateBlackHole)
            xPos = Random.Range(currentPlanet.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect, currentPlanet.transform.position.x + Camera.main.orthographicSize*Camera.main.aspect);
        else
            xPos = currentPlanet.transform.position.x;

        // The camera rests 3.36 above the current planet (see MoveCamera). This range therefore
        // puts the next planet in the upper half of that view, from halfway between centre and top
        // down to 1.2 below the top.
        float yPos = Random.Range(currentPlanet.transform.position.y + 3.36f + Camera.main.orthographicSize / 2,
                                    currentPlanet.transform.position.y + 3.36f + Camera.main.orthographicSize - 1.2f);
        int planetIndex = Random.Range(0, planetPrefabs.Length);
        Vector3 planetPos = new Vector3(xPos,yPos,0);
        GameObject nextPlanet = Instantiate(planetPrefabs[planetIndex], planetPos, Quaternion.identity);
        playerScript.nextPlanet = nextPlanet.transform;


        if(shouldCreateBlackHole)
        {
            // The black hole sits half a screen width to the chosen side of the current planet,
            // level with the camera's resting height.
            currentBlackHole = Instantiate(blackHolePrefab,
                new Vector3(currentPlanet.transform.position.x + sign * Camera.main.orthographicSize * Camera.main.aspect, currentPlanet.transform.position.y + 3.36f, 0), Quaternion.identity);

            // This gravity points toward the black hole's side. CreateCoinPath reads only the sign
            // of its x and then replaces it, so it must be set before that call.
            Physics2D.gravity = sign * 30 * new Vector2(1f, 0);

            CreateCoinPath(nextPlanet,true);
        }
        else
        {
            // Without a black hole, gravity is zero and the launched player flies in a straight
            // line.
            Physics2D.gravity = Vector2.zero;
            CreateCoinPath(nextPlanet,false);
        }
    }
    #endregion

    #region CreateCoinPath
    public void CreateCoinPath(GameObject nextPlanet,bool lineOrCircle)
    {
        //Using projectile motion formulas
        if(lineOrCircle)
        {
            // The launch speed assumed for the path is the player's offset from the planet centre
            // times 11.
            Vector2 initialVelocity = new Vector2(player.transform.position.x - currentPlanet.transform.position.x, player.transform.position.y - currentPlanet.transform.position.y) * 11;
        
            float initialVelocityLenght = Mathf.Sqrt(Mathf.Pow(initialVelocity.x, 2) + Mathf.Pow(initialVelocity.y, 2));

            float distY = nextPlanet.transform.position.y - currentPlanet.transform.position.y;

            // The arc's greatest sideways offset is a random 0.5 to 1 half-screen-width, on the
            // side opposite the sign of gravity.x set in CreatePlanet.
            float distX = Random.Range(Camera.main.orthographicSize * Camera.main.aspect * Mathf.Sign(Physics2D.gravity.x) * -0.5f,
                                                                  Camera.main.orthographicSize * Camera.main.aspect * Mathf.Sign(Physics2D.gravity.x) * -1f);

            // Uses projectile relations with y as the range axis: tanθ = 4·peak/range gives the
            // angle, g = v²·sin2θ/range the pull that lands the arc distY up at the start x, and
            // 2v·sinθ/g the flight time. Example: distX 2 and distY 8 give θ = atan(1) = 45° and g
            // = v²/8.
            float trajectory = Mathf.Atan(4 * distX / distY);

            float gravity = Mathf.Pow(initialVelocityLenght, 2) * Mathf.Sin(2 * trajectory) / distY;

            float totalTime = 2 * initialVelocityLenght * Mathf.Sin(trajectory) / gravity;

            // Sets sideways gravity to -g, the pull computed above, so the player's flight curves
            // along the same arc the stars are placed on.
            Physics2D.gravity = new Vector2(gravity * -1, 0);

            // The flight time is cut into 12 steps, and only steps 3 to 9 (7 items) spawn
            // anything, which leaves both ends near the planets clear. Each item is a star with
            // 80% chance, otherwise a coin.
            for (int i = 0; i < 12; i++)
            {
                if (i > 2 && i < 10)
                {
                    float time = (totalTime / 12) * i;
                    // Each position is the projectile formula started from the current planet's
                    // centre, with steady motion along y and decelerating motion along x.
                    float deltaY = ((time * initialVelocityLenght) * Mathf.Cos(trajectory)) + currentPlanet.transform.position.y;
                    float deltaX = ((time * initialVelocityLenght) * Mathf.Sin(trajectory)) - (gravity * Mathf.Pow(time, 2)) / 2 + currentPlanet.transform.position.x;

                    Vector3 starPos = new Vector3(deltaX, deltaY, 0);
                    
                    if (Random.Range(0f, 1f) <= 0.8f)
                    {
                        Instantiate(starPrefab, starPos, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(coinPrefab, starPos, Quaternion.identity);
                    }
                }
            }
        }
        else
        {
            // The ring radius is half the planet's width plus 0.3.
            float bgRadius = (nextPlanet.GetComponent<Renderer>().bounds.size.x /2)+0.3f;
            GameObject starHolder = Instantiate(circularStarHolderPrefab, nextPlanet.transform.position, Quaternion.identity);
            // The ring turns opposite to the planet with the same period.
            starHolder.GetComponent<PlanetHopPlanetScript>().SetValues(nextPlanet.GetComponent<PlanetHopPlanetScript>().rotationDirection * -1, nextPlanet.GetComponent<PlanetHopPlanetScript>().secondsToRotate);
            int childIndex = 0;
            // t runs 0, π/4, … 7π/4, giving eight positions, and the -0.1 keeps 2π itself out. The
            // holder therefore needs at least eight children.
            for (float t = 0; t < 2 * Mathf.PI - 0.1f; t += Mathf.PI / 4)
            {
                float x = Mathf.Cos(t)*bgRadius + nextPlanet.transform.position.x;
                float y = Mathf.Sin(t)*bgRadius + nextPlanet.transform.position.y;
                starHolder.transform.GetChild(childIndex).transform.position = new Vector3(x, y, 0);
                // About one in five ring items becomes a coin by taking the coin prefab's sprite
                // and scale and the name "Coin".
                if (Random.Range(0f, 1f) > 0.8f)
                {
                    starHolder.transform.GetChild(childIndex).GetComponent<SpriteRenderer>().sprite = coinPrefab.GetComponent<SpriteRenderer>().sprite;
                    starHolder.transform.GetChild(childIndex).name = "Coin";
                    starHolder.transform.GetChild(childIndex).localScale = coinPrefab.transform.localScale;
                }
                childIndex++;
            }
        }
    }
    #endregion

    #region MovePlayer
    public void MovePlayer()
    {
        this.launchTime = Time.time;
        SoundManagerMiniGames.Instance.Play_JumpPlanet();
        float xDistanceFromPlanet = player.transform.position.x - currentPlanet.transform.position.x;
        float yDistanceFromPlanet = player.transform.position.y - currentPlanet.transform.position.y;

        // The impulse points outward from the planet centre through the player and is scaled by
        // 10.
        playerForce = new Vector2(xDistanceFromPlanet, yDistanceFromPlanet) *10;

        //to stop taping while player is moving
        canPlay = false;
        player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        // Velocity is zeroed and the player is unparented with its world position kept, so the
        // jump starts from rest wherever the planet's rotation left it.
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        player.transform.SetParent(null, true);

        player.GetComponent<Rigidbody2D>().AddForce(playerForce, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Eases the camera from currentCameraPosition toward 3.36 above currentPlanet. Each step lerps
    /// by cameraMoveCounter, adds 4·fixedDeltaTime, waits one fixed step and restarts itself until
    /// the counter reaches 1, then resets it to 0. With a 0.02 fixed step this takes 13 steps.
    /// </summary>
    public IEnumerator MoveCamera()
    {
        Vector3 endPosition = new Vector3(currentPlanet.transform.position.x, currentPlanet.transform.position.y,Camera.main.transform.position.z);
        Vector3 currentPos=Vector3.Lerp(currentCameraPosition, endPosition + 3.36f*Vector3.up, cameraMoveCounter);
        Camera.main.transform.position = currentPos;
        cameraMoveCounter += 4 * Time.fixedDeltaTime;
        yield return new WaitForSeconds(Time.fixedDeltaTime);
        if (cameraMoveCounter < 1)
            StartCoroutine(MoveCamera());
        else
            cameraMoveCounter = 0;
    }
    #endregion

    private void StartGame()
    {
        // shouldRotate is static, so this starts every planet rotating at once.
        PlanetHopPlanetScript.shouldRotate = true;
    }
}
