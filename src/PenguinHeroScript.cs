/*
 * Runs a stick-bridge minigame: holding the mouse grows a stick from the current wall, releasing
 * tips it over, and the penguin walks across it. Update drives a chain of flags (creatingStick,
 * expandingStick, rotatingStick, movePenguin, moveCamera), and each step clears its own flag and
 * sets the next one. When the stick misses, fallingStick replaces the camera step. lastWallX and
 * lastWallSize describe the target wall, and CreateNewWall rewrites them, so any code that needs
 * the old wall must read it before that call. A successful crossing awards score and coins, then
 * slides the camera and a fresh wall into view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class PenguinHeroScript : MonoBehaviour
{
    public GameObject penguin, stick, wallPrefab, diamondPrefab;

    private bool creatingStick, expandingStick, rotatingStick, fallingStick, movePenguin, moveCamera;
    private Vector3 stickStartingPos;
    private float totalAnimationFrames = 20, stickNewX, currentAnimationFrame;
    private bool isStickShorter;
    private GameObject lastWall;
    /// <summary>
    /// lastWallX is the right edge of the target wall and lastWallSize is its width, so lastWallX -
    /// lastWallSize is its left edge.
    /// </summary>
    public float lastWallX, previousWallX, lastWallSize;

    private Vector3 wallStartPos, penguinStartPos, penguinEndPos, cameraStartPos, cameraEndPos;
    /// <summary>
    /// When this is not 1, MovePenguin keeps the penguin one body height below its starting y.
    /// </summary>
    public int penguinRotation = 1;

    private float penguinTime, cameraTime;

    private int wallCounter, nextDiamond;

    private Transform coinParticle;

    private void Start()
    {
        CanvasInPenguins.Instance.CheckHighscore("StickHero_Highscore");

        // Physics2D.gravity is global to 2D physics, so it is reset here to plain downward
        // gravity.
        Physics2D.gravity = new Vector2(0, -9.81f);

        InitializeGame();

        coinParticle = GameObject.Find("CoinParticleHolder").transform;
    }

    private void Update()
    {
        if (ButtonsScript.Instance.canPlay && MiniGameManager.Instance.canPlay)
        {
            // creatingStick stays true from this press until MoveStick runs after the camera move,
            // so presses during a turn are ignored, and presses on UI objects are skipped too.
            if (Input.GetMouseButtonDown(0) && ButtonsScript.Instance.mouseDownObject == null && creatingStick == false
                    && EventSystem.current.currentSelectedGameObject == null )
            {
                SoundManagerMiniGames.Instance.Play_ExtendStick();
                creatingStick = true;
                expandingStick = true;
            }

            if (Input.GetMouseButton(0) && expandingStick == true)
            {
                CreateStick();
            }

            if (Input.GetMouseButtonUp(0) && expandingStick == true)
            {
                SoundManagerMiniGames.Instance.Stop_ExtendStick();
                expandingStick = false;
                rotatingStick = true;
            }

            // DropStick can set movePenguin, which the check below then handles in this same
            // frame.
            if (rotatingStick == true)
            {
                DropStick(true);
            }

            if (fallingStick == true)
                DropStick(false);

            if (movePenguin == true)
                MovePenguin();

            if (moveCamera == true)
                MoveCamera();
        }
    }

    /// <summary>
    /// Makes the next-platform sound play once per camera move; MoveCamera clears it when the move
    /// ends.
    /// </summary>
    private bool soundPlayed;

    private void MoveCamera()
    {
        // The new wall's resting place puts its centre at lastWallX - lastWallSize / 2, so its
        // right edge lands on lastWallX as computed in CreateNewWall.
        Vector3 lastWallMoveEndPos = new Vector3(lastWallX - lastWallSize / 2, lastWall.transform.position.y, lastWall.transform.position.z);

        Camera.main.transform.position = Vector3.Lerp(cameraStartPos, cameraEndPos, cameraTime);
        lastWall.transform.position = Vector3.Lerp(wallStartPos, lastWallMoveEndPos, cameraTime);

        // At twice real time, cameraTime reaches 1 in half a second. Lerp clamps at 1, so the
        // camera ends exactly on cameraEndPos and the equality check below becomes true.
        cameraTime += Time.deltaTime * 2;

        if (soundPlayed == false)
        {
            soundPlayed = true;
            SoundManagerMiniGames.Instance.Play_NextPlatform();
        }

        if (Camera.main.transform.position == cameraEndPos)
        {
            moveCamera = false;
            cameraTime = 0;
            // MoveStick reads stickNewX and lastWall, both set by CreateNewWall during
            // MovePenguin, so it can only run after that call.
            MoveStick();
            soundPlayed = false;
        }
    }

    /// <summary>
    /// Stands the stick upright as a 0.002-high sliver just left of the right edge of the wall the
    /// penguin reached. It also clears creatingStick so the next press is accepted.
    /// </summary>
    private void MoveStick()
    {
        creatingStick = false;
        stick.transform.rotation = new Quaternion(0, 0, 0, 1);
        stick.transform.localScale = new Vector3(stick.transform.localScale.x, 0.002f, stick.transform.localScale.z);
        stick.transform.position = new Vector3(stickNewX, lastWall.GetComponent<Renderer>().bounds.max.y, stick.transform.position.z);
        stickStartingPos = stick.transform.position;
    }

    private IEnumerator WaitForCamera()
    {
        yield return new WaitForSeconds(0.5f);

        moveCamera = true;
    }

    public void CreateNewWall(bool shouldMoveWall)
    {
        // The same 0.5 to 0.9 factor scales both the local x scale and the prefab's renderer
        // width, so the wall's width is the prefab width times scale.
        float scale = Random.Range(0.5f, 0.9f);

        float newWallLocalScaleX = wallPrefab.transform.localScale.x * scale;
        float xBounds = Camera.main.orthographicSize * Camera.main.aspect * 2;

        // The left edge lies at least 3 units past the current wall's right edge, and the new
        // wall's right edge stays within one screen width of the current wall's left edge, where
        // the camera will align it. Example: lastWallX 2, lastWallSize 2, screen width 10 and new
        // width 1.5 give a left edge between 5 and 8.5.
        float newWallLeftX = Random.Range(lastWallX + 3, lastWallX - lastWallSize + xBounds - wallPrefab.transform.GetComponent<Renderer>().bounds.size.x * scale);
        // With shouldMoveWall, the wall spawns three screen widths right of the camera and
        // MoveCamera slides it in from wallStartPos; otherwise it is placed at its final spot
        // directly.
        float newWallX = shouldMoveWall ? Camera.main.transform.position.x + xBounds * 3 : (newWallLeftX + (wallPrefab.transform.GetComponent<Renderer>().bounds.size.x * scale / 2));

        wallStartPos = new Vector3(newWallX, wallPrefab.transform.position.y, wallPrefab.transform.position.z);
        lastWall = Instantiate(wallPrefab, wallStartPos, Quaternion.identity);
        lastWall.transform.localScale = new Vector3(newWallLocalScaleX, lastWall.transform.localScale.y, lastWall.transform.localScale.z);

        previousWallX = lastWallX;
        // stickNewX must read lastWallX before the next line overwrites it with the new wall's
        // right edge.
        stickNewX = lastWallX - 0.05f;
        lastWallX = newWallLeftX + lastWall.transform.GetComponent<Renderer>().bounds.size.x;
        lastWallSize = lastWall.transform.GetComponent<Renderer>().bounds.size.x;
        wallCounter++;
    }

    public void CreateDiamond(float startingX, float endingX, string objectName)
    {
        float diamondX = Random.Range(startingX, endingX);
        Vector3 spawnDiamondPos = new Vector3(diamondX, diamondPrefab.transform.position.y, diamondPrefab.transform.position.z);
        Instantiate(diamondPrefab, spawnDiamondPos, Quaternion.identity);
        // Random.Range with int arguments excludes the maximum, so nextDiamond advances by 1 to 3.
        nextDiamond += Random.Range(1, 4);
    }

    public void CollectDiamond(GameObject diamond)
    {
        penguin.transform.Find("ParticleCollected").GetComponent<ParticleSystem>().Play();
        Destroy(diamond);
        ButtonsScript.Instance.AddCoins(GlobalVariables.doubleCoinsBought ? 2 : 1);
    }

    private void InitializeGame()
    {
        stickStartingPos = stick.transform.position;

        lastWall = GameObject.Find("Wall");
        lastWallSize = lastWall.transform.GetComponent<Renderer>().bounds.size.x;
        // Treats the starting wall's position as its centre, so lastWallX becomes its right edge.
        lastWallX = lastWall.transform.position.x + lastWallSize / 2;

        nextDiamond = Random.Range(1, 4);

        // The first target wall is placed directly, with no slide-in.
        CreateNewWall(false);

        StartCoroutine(ButtonsScript.Instance.InitializeGame());
    }

    private void CreateStick()
    {
        // The stick may grow until its height reaches the gap from its base up to y =
        // orthographicSize.
        float distanceByTheYAxes = (Camera.main.orthographicSize) - stickStartingPos.y;

        if (stick.transform.GetComponent<Renderer>().bounds.size.y < distanceByTheYAxes)
        {
            // Each held frame adds 0.035 to the y scale. The next line recentres the stick so its
            // base stays at stickStartingPos.y while it grows upward.
            stick.transform.localScale = new Vector3(stick.transform.localScale.x, stick.transform.localScale.y + 0.035f, stick.transform.localScale.z);
            stick.transform.position = new Vector3(stick.transform.position.x, stickStartingPos.y + stick.transform.GetComponent<Renderer>().bounds.size.y / 2, stick.transform.position.z);
        }
    }

    private void DropStick(bool dropHorizontally)
    {
        Vector3 pivotPoint = new Vector3(stickStartingPos.x, stickStartingPos.y, stickStartingPos.z);
        // Each call turns the stick 90/20 = 4.5 degrees clockwise about its base, so 20 calls lay
        // it flat. The falling pass turns it another 90 degrees so it hangs down.
        stick.transform.RotateAround(pivotPoint, Vector3.forward, -90 / totalAnimationFrames);
        currentAnimationFrame++;

        if (currentAnimationFrame == totalAnimationFrames)
        {
            currentAnimationFrame = 0;
            // Both flags are cleared because only one of them is active in any pass.
            rotatingStick = false;
            fallingStick = false;

            if (dropHorizontally == true)
            {
                //MOVE PENGUIN
                penguin.transform.Find("PetHolder").GetComponent<Animator>().CrossFade("StickHeroPetIWalk", 0, -1, 0);

                penguinStartPos = penguin.transform.position;
                penguinTime = 0;
                movePenguin = true;

                // The tip of the flat stick is its centre x plus half its width.
                float stickEndPoint = stick.transform.position.x + stick.transform.GetComponent<Renderer>().bounds.size.x / 2;
                // Success requires the tip to land on the target wall. Example: lastWallX 8 and
                // lastWallSize 1.5 give a wall from 6.5 to 8, so a tip at 7 succeeds while a tip
                // at 6 or 8.5 fails. A stick that is too long also sets isStickShorter.
                isStickShorter = (stickEndPoint < lastWallX - lastWallSize || stickEndPoint > lastWallX) ? true : false;
                if (!isStickShorter)
                {
                    GetComponent<Animator>().Play("StickHeroCamera", 0, 0);

                    // Centres the coin effect on the target wall.
                    coinParticle.position = new Vector3(lastWallX - lastWallSize / 2, coinParticle.position.y, coinParticle.position.z);
                    coinParticle.Find("AnimationHolder").GetComponent<Animator>().Play("StickHeroCoin", 0, 0);

                    ButtonsScript.Instance.AddCoins(GlobalVariables.doubleCoinsBought ? 2 : 1);
                    ButtonsScript.Instance.AddScore(1);

                    SoundManagerMiniGames.Instance.Play_BlocksHit();
                    SoundManager.Instance.Play_EarnMoney();
                }

                // On a miss the penguin walks to the stick tip; on success it stops 1 unit short
                // of the target wall's right edge.
                float endX = isStickShorter ? stickEndPoint : lastWallX - 1.00f;
                penguinEndPos = new Vector3(endX, penguin.transform.position.y, penguin.transform.position.z);
            }
        }
    }

    public void MovePenguin()
    {
        Transform body = penguin.transform.Find("PetHolder/AnimtionHolder/PetSideBody"); ;
        float petSize = body.GetComponent<Renderer>().bounds.max.y - body.GetComponent<Renderer>().bounds.min.y;

        float yPos = penguinRotation == 1 ? penguinStartPos.y : penguinStartPos.y - petSize;

        // penguinTime counts real seconds, so the walk takes about one second whatever the
        // distance. The next line pins y so that only x moves.
        penguin.transform.position = Vector3.Lerp(penguinStartPos, penguinEndPos, penguinTime);
        penguin.transform.position = new Vector3(penguin.transform.position.x, yPos, penguin.transform.position.z);
        penguinTime += Time.deltaTime;

        // Lerp clamps at 1, so the penguin always ends within 0.1 of the target.
        if (Mathf.Abs(penguin.transform.position.x - penguinEndPos.x) < 0.1f)
        {
            movePenguin = false;

            if (!isStickShorter)
            {
                penguin.transform.Find("PetHolder").GetComponent<Animator>().CrossFade("StickHeroPetIdle", 0, -1, 0);

                // This is half the screen width, so cameraEndPos lines the view's left edge up
                // with the target wall's left edge. It must be computed before CreateNewWall
                // replaces lastWallX and lastWallSize.
                float xBounds = Camera.main.orthographicSize * Camera.main.aspect;
                cameraStartPos = Camera.main.transform.position;
                cameraEndPos = new Vector3(lastWallX - lastWallSize + xBounds, Camera.main.transform.position.y, Camera.main.transform.position.z);

                CreateNewWall(true);

                penguinTime = 0;
                // The camera waits half a second before it starts moving.
                StartCoroutine(WaitForCamera());
            }
            else
                DropPenguin();
        }
    }

    public void DropPenguin()
    {
        // fallingStick makes Update keep turning the stick past flat, and the trigger collider
        // stops the penguin colliding.
        fallingStick = true;
        movePenguin = false;
        penguin.GetComponent<PolygonCollider2D>().isTrigger = true;
    }

    public void GameOver()
    {
    }

    private void StartGame()
    {

    }
}
