/*
 * Runs a tower-stacking minigame in which a row of boxes swings on a hook, drops on click and has
 * to land on the row below. Update is a per-frame state machine driven by public flags:
 * shouldCreateElements spawns a new row, shouldCheckBoxes scores the settled row, shouldMoveCamera
 * scrolls one row up and shouldMoveHookOffScreen lifts the empty hook. The flags are cleared here,
 * while the code that sets shouldCheckBoxes and shouldMoveCamera lies outside this class.
 * currentBoxes holds the row in play and previousBoxes the row it must land on, and clouds are
 * spawned and scrolled for parallax as the camera climbs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BuildTheTowerScript : MonoBehaviour
{
    public GameObject[] boxPrefabs;
    public GameObject[] cloudBigPrefabs;
    public GameObject[] cloudSmallPrefabs;
    public int numOfCreatedElements = 8;
    public bool shouldCreateElements;
    public float elementSize;
    private float cameraMovement;
    private float cameraMoveSpeed = 10f;
    private float cameraWidth;
    private GameObject topElemHolder;
    private float topElemHolderY;
    public GameObject[] currentBoxes;
    public GameObject[] previousBoxes;
    private float hookSize;
    private float hookSpeed = 10f;
    private float hookSpeedSave = 5f;
    public bool shouldMoveHookOffScreen;
    public bool shouldMoveCamera;
    public bool shouldCheckBoxes;
    private bool hookStartedMoving;
    private bool firstCloudCreation = true;
    private bool firstSpawn = true;
    private Vector3 bigCloudPosition;
    private Vector3 smallCloudPosition;
    private GameObject lastCreatedCloudBig;
    private GameObject lastCreatedCloudSmall;
    [HideInInspector]
    public bool freezeCreateElementsOnFalse;

    // Use this for initialization
    void Start()
    {
        // Physics2D.gravity is a global setting, so it is reset to standard downward gravity every
        // time the scene starts.
        Physics2D.gravity = new Vector2(0, -9.81f);
        freezeCreateElementsOnFalse = false;
        InitializeGame();
        CanvasInPenguins.Instance.CheckHighscore("BuildTheTower_Highscore");
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing advances until both the buttons script and the minigame manager allow play, so
        // pause and final screens freeze the game.
        if (ButtonsScript.Instance.canPlay && MiniGameManager.Instance.canPlay) {
            if (shouldCheckBoxes)
            {
                CheckBoxes();
            }
            if (shouldCreateElements)
            {
                CreateElements();
            }
            if (shouldMoveCamera)
            {
                MoveCamera();
            }
            // hookStartedMoving stops a new lift coroutine from starting every frame while one is
            // still running.
            if (shouldMoveHookOffScreen && !hookStartedMoving)
            {
                hookStartedMoving = true;
                StartCoroutine(MoveHookCoroutine());
            }
            MoveHook();

            // A drop needs a press that raycast to no object, a hook that is still moving and no
            // selected UI element. Because hookSpeed is 0 from the drop until the next row is
            // created, a second click cannot drop the same row again.
            if (Input.GetMouseButtonDown(0) && ButtonsScript.Instance.mouseDownObject == null
                && hookSpeed != 0 && EventSystem.current.currentSelectedGameObject == null)
            {
                DropElements();
            }

            // This also fires straight after CheckBoxes finds every box lost, because it then sets
            // currentBoxes to null.
            if (!BoxesExist())
            {
                CanvasInPenguins.Instance.GameOver();
            }
        }
    }

    /// <summary>
    /// Must run before any row is created, because it caches the hook height, box width and camera
    /// half-width that the spawning and movement code read.
    /// </summary>
    void InitializeGame() {
        StartCoroutine(ButtonsScript.Instance.InitializeGame());
        topElemHolder = GameObject.Find("Main Camera/GameHolder/TopElements");
        topElemHolderY = topElemHolder.transform.position.y;
        hookSize = GameObject.Find("Hook").GetComponent<Renderer>().bounds.max.y - GameObject.Find("Hook").GetComponent<Renderer>().bounds.min.y;
        shouldCreateElements = true;
        freezeCreateElementsOnFalse = true;
        Invoke("UnfreezeCreateElements", 1f);
        previousBoxes = GameObject.FindGameObjectsWithTag("GroundBoxes");
        // Box spacing is the first prefab's rendered width less 0.13, so all prefabs are laid out
        // on that one width.
        elementSize = boxPrefabs[0].GetComponent<Renderer>().bounds.max.x - boxPrefabs[0].GetComponent<Renderer>().bounds.min.x - 0.13f;
        // Half the visible width of the orthographic camera, used as the left and right limits for
        // the hook and the cloud x range.
        cameraWidth = Camera.main.orthographicSize * Camera.main.aspect;
        bigCloudPosition = new Vector3(Random.Range(-cameraWidth, cameraWidth), cloudBigPrefabs[0].transform.position.y, cloudBigPrefabs[0].transform.position.z);
        smallCloudPosition = new Vector3(Random.Range(-cameraWidth, cameraWidth), cloudSmallPrefabs[0].transform.position.y, cloudSmallPrefabs[0].transform.position.z);
        CreateCloud("All");
    }

    void UnfreezeCreateElements() {
        freezeCreateElementsOnFalse = false;
    }

    void CreateElements()
    {
        // Centres the row on the holder. For example, with 8 boxes and width s the first x is -4s
        // + s/2 = -3.5s, so boxes sit at -3.5s through 3.5s.
        float currentPosX = -((float)numOfCreatedElements / 2) * elementSize + elementSize/2;
        shouldCreateElements = false;
        shouldCheckBoxes = false;
        freezeCreateElementsOnFalse = true;
        Invoke("UnfreezeCreateElements", 0.5f);
        int rand = Random.Range(0, 2);
        // The row starts just past one screen edge and moves inward. For example, rand 0 places it
        // at -cameraWidth - hookSize/2 and gives it a positive speed to the right.
        float hookPreparedX = rand == 0 ? -cameraWidth - hookSize / 2 : cameraWidth + hookSize / 2;
        hookSpeed = rand == 0 ? Mathf.Abs(hookSpeedSave) : Mathf.Abs(hookSpeedSave) * -1;
        topElemHolder.transform.localPosition = new Vector3(hookPreparedX, topElemHolderY, topElemHolder.transform.position.z);
        // The surviving boxes of the row just played are packed, in order, into a new
        // previousBoxes, which becomes the landing row for the next check.
        if (BoxesExist()) {
            previousBoxes = new GameObject[numOfCreatedElements];
            int j = 0;
            for (int i = 0; i < currentBoxes.Length; i++) {
                if (currentBoxes[i] != null) {
                    previousBoxes[j] = currentBoxes[i];
                    j++;
                }
            }
        }
        // The first spawn keeps the ground boxes as the landing row and leaves the bounds alone.
        // Each later spawn moves BoundLeft and BoundRight to the outer edges of the first and last
        // landing boxes.
        if (firstSpawn)
        {
            firstSpawn = false;
        }
        else
        {
            GameObject.Find("BoundLeft").transform.position = new Vector3(previousBoxes[0].transform.position.x - previousBoxes[0].GetComponent<Collider2D>().bounds.extents.x, previousBoxes[0].transform.position.y, GameObject.Find("BoundLeft").transform.position.z);
            GameObject.Find("BoundRight").transform.position = new Vector3(previousBoxes[previousBoxes.Length - 1].transform.position.x + previousBoxes[previousBoxes.Length - 1].GetComponent<Collider2D>().bounds.extents.x, GameObject.Find("BoundLeft").transform.position.y, GameObject.Find("BoundLeft").transform.position.z);
        }
        currentBoxes = new GameObject[numOfCreatedElements];
        for (int i = 0; i < numOfCreatedElements; i++)
        {
            // The integer overload excludes the maximum, so the index is 0 to 7 and boxPrefabs
            // needs at least eight entries.
            int selector = Random.Range(0, 8);
            Vector3 position = new Vector3(currentPosX + i * elementSize, boxPrefabs[selector].transform.position.y, boxPrefabs[selector].transform.position.z);
            currentBoxes[i] = Instantiate(boxPrefabs[selector], position, Quaternion.identity);
            // Passing false keeps the prefab offset as a local position under the hook holder, so
            // the boxes move with it.
            currentBoxes[i].transform.SetParent(topElemHolder.transform, false);
        }
    }

    /// <summary>
    /// Accepts "Big", "Small" or "All". The first call creates three clouds of each requested kind
    /// and every later call creates one.
    /// </summary>
    public void CreateCloud(string size)
    {
        int cloudCountBig;
        int cloudCountSmall;
        if (firstCloudCreation)
        {
            cloudCountBig = 3;
            cloudCountSmall = 3;
            firstCloudCreation = false;
        }
        else
        {
            cloudCountBig = 1;
            cloudCountSmall = 1;
        }
        if (size == "Big" || size == "All")
        {
            for (int i = 0; i < cloudCountBig; i++)
            {
                int prefabSelectorBig = Random.Range(0, cloudBigPrefabs.Length);

                GameObject cloudTempBig = Instantiate(cloudBigPrefabs[prefabSelectorBig], bigCloudPosition, Quaternion.identity);
                // The true argument keeps the world position when the cloud is parented to Ground.
                cloudTempBig.transform.SetParent(GameObject.Find("Ground").transform, true);
                lastCreatedCloudBig = cloudTempBig;
                float positionX = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize * Camera.main.aspect);
                // Each big cloud places the next one 8 units higher at a random x within the
                // camera width, so clouds stack upward. Small clouds use 6 units.
                float positionY = bigCloudPosition.y + 8f;
                bigCloudPosition = new Vector3(positionX, positionY, bigCloudPosition.z);
            }
        }
        if (size == "Small" || size == "All")
        {
            for (int i = 0; i < cloudCountSmall; i++)
            {
                int prefabSelectorSmall = Random.Range(0, cloudSmallPrefabs.Length);
                Debug.Log("Cloud small count: " + cloudCountSmall + ", prefab selector small: " + prefabSelectorSmall + ", cloud small prefabs: " + cloudSmallPrefabs.Length);
                GameObject cloudTempSmall = Instantiate(cloudSmallPrefabs[prefabSelectorSmall], smallCloudPosition, Quaternion.identity);
                cloudTempSmall.transform.SetParent(GameObject.Find("Ground").transform, true);
                lastCreatedCloudSmall = cloudTempSmall;

                float positionX = Random.Range(-Camera.main.orthographicSize * Camera.main.aspect, Camera.main.orthographicSize * Camera.main.aspect);
                float positionY = smallCloudPosition.y + 6f;
                smallCloudPosition = new Vector3(positionX, positionY, smallCloudPosition.z);
            }
        }
    }

    void DropElements()
    {
        // The current signed speed is saved so that CreateElements can reuse its magnitude and
        // MoveHookOffScreen can use it as a lift speed.
        hookSpeedSave = hookSpeed;
        hookSpeed = 0;
        shouldMoveHookOffScreen = true;
        for (int i = 0; i < numOfCreatedElements; i++)
        {
            // Bodies become dynamic so they fall, and they are reparented to Ground with their
            // world position kept so the hook no longer carries them.
            currentBoxes[i].GetComponent<Rigidbody2D>().isKinematic = false;
            currentBoxes[i].transform.SetParent(GameObject.Find("Ground").transform, true);
        }
    }

    /// <summary>
    /// Bounces the holder between -cameraWidth and +cameraWidth by forcing the sign of hookSpeed at
    /// each limit. While hookSpeed is 0 the holder stays still.
    /// </summary>
    void MoveHook()
    {
        if (topElemHolder.transform.position.x >= cameraWidth)
        {
            hookSpeed = Mathf.Abs(hookSpeed) * -1;
        }
        else if (topElemHolder.transform.position.x <= -cameraWidth)
        {
            hookSpeed = Mathf.Abs(hookSpeed);
        }

        topElemHolder.transform.Translate(hookSpeed * Time.deltaTime, 0, 0);
    }

    void MoveHookOffScreen()
    {
        topElemHolder.transform.Translate(0, Mathf.Abs(hookSpeedSave) * Time.deltaTime, 0);

        // Stops once the hook's lower edge passes the top of the camera view.
        if (topElemHolder.transform.position.y - hookSize / 2 > Camera.main.transform.position.y + Camera.main.orthographicSize)
        {
            shouldMoveHookOffScreen = false;
        }
    }

    /// <summary>
    /// Moves the holder toward the top edge of the camera view at 10 units per second, then clears
    /// the lift flags and resets the box script's static collided flag.
    /// </summary>
    IEnumerator MoveHookCoroutine()
    {
        while (!Mathf.Approximately(topElemHolder.transform.position.y, Camera.main.transform.position.y + Camera.main.orthographicSize))
        {
            topElemHolder.transform.position = new Vector3(topElemHolder.transform.position.x, Mathf.MoveTowards(topElemHolder.transform.position.y, Camera.main.transform.position.y + Camera.main.orthographicSize, Time.deltaTime * 10), topElemHolder.transform.position.z);
            yield return null;
        }
        shouldMoveHookOffScreen = false;
        hookStartedMoving = false;
        BuildTheTowerBoxScript.collided = false;
    }

    void MoveCamera()
    {
        Camera.main.transform.Translate(0, cameraMoveSpeed * Time.deltaTime, 0);
        MoveClouds();
        cameraMovement += cameraMoveSpeed * Time.deltaTime;
        // Scrolls until the total distance passes one box width, which is one row. For example,
        // with elementSize 1.2 and speed 10 this takes about 0.12 seconds.
        if (cameraMovement > elementSize)
        {
            shouldMoveCamera = false;
            cameraMovement = 0;
        }
    }

    public void MoveClouds()
    {
        GameObject[] cloudsBig = GameObject.FindGameObjectsWithTag("CloudBig");
        GameObject[] cloudsSmall = GameObject.FindGameObjectsWithTag("CloudSmall");

        foreach (GameObject cloud in cloudsBig)
        {
            // Big clouds move up at a quarter of the camera speed and small clouds at half, so on
            // screen they drift down at different rates.
            cloud.transform.Translate(new Vector3(0, cameraMoveSpeed / 4 * Time.deltaTime, 0));
            if (cloud.transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize)
            {
                Destroy(cloud);
            }
        }
        // A new cloud is spawned once the newest one falls more than 2 units below the top of the
        // view, so the sky above stays filled.
        if (lastCreatedCloudBig.transform.position.y < Camera.main.transform.position.y + Camera.main.orthographicSize - 2f)
        {
            CreateCloud("Big");
        }
        foreach (GameObject cloud in cloudsSmall)
        {
            cloud.transform.Translate(new Vector3(0, cameraMoveSpeed / 2 * Time.deltaTime, 0));
            if (cloud.transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize)
            {
                Destroy(cloud);
            }
        }
        if (lastCreatedCloudSmall.transform.position.y < Camera.main.transform.position.y + Camera.main.orthographicSize - 2f)
        {
            CreateCloud("Small");
        }
    }

    bool BoxesExist()
    {
        if (currentBoxes == null)
        {
            return false;
        }
        for (int i = 0; i < currentBoxes.Length; i++)
        {
            if (currentBoxes[i] != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts a box as lost if it was destroyed or if its bottom lies below the top of the first
    /// landing box. Lost boxes are cleared from the array, and the survivors become the new row
    /// size and the score for this check.
    /// </summary>
    void CheckBoxes()
    {
        
        int lostBoxes = 0;
        for (int i = 0; i < currentBoxes.Length; i++)
        {
            if (currentBoxes[i] == null)
            {
                lostBoxes++;
            }
            else
            {
                // For example, with elementSize 1 and the landing box at y 0, a box at y 0.9 has
                // its bottom at 0.4, which is below 0.5, so it is lost.
                if (currentBoxes[i].transform.position.y - elementSize/2 < previousBoxes[0].transform.position.y + elementSize/2)
                {
                    lostBoxes++;
                    currentBoxes[i] = null;
                }
            }
        }
        if (numOfCreatedElements != lostBoxes)
        {
            numOfCreatedElements -= lostBoxes;
        }
        else
        {
            currentBoxes = null;
            numOfCreatedElements = 0;
        }

        ButtonsScript.Instance.AddScore(numOfCreatedElements);
        // Coins are the score divided by ten with integer division, doubled if the double-coins
        // purchase is set. A score of 57 gives 5 coins, or 10 when doubled.
        CanvasInPenguins.Instance.SetCoins(GlobalVariables.doubleCoinsBought ? ButtonsScript.Instance.playerScore / 10 * 2 : ButtonsScript.Instance.playerScore / 10);

        // While its magnitude is under 30, the hook speed grows by 0.5 percent per check. For
        // example, 5 becomes 5.025.
        if (hookSpeedSave < 30 && hookSpeedSave > -30)
        {
            hookSpeedSave = hookSpeedSave * 1.005f;
        }
    }

    void StartGame() {
    }
}
