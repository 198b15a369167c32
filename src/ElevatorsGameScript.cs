/*
 * Runs the elevators mini-game: elevators spaced 1.6 units apart, the pet riding the current one,
 * and a tap making it jump to the next. SetElevatorsValues picks the current and next elevators by
 * the names "Elevator"+score and "Elevator"+(score+1), so score also serves as the position in the
 * chain. Once didHitBlockade is true, Update checks the pet's height against the next elevator:
 * inside a landing window it scores and spawns another elevator, otherwise the game ends. Each
 * physics step this object follows the pet's x position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ElevatorsGameScript : MonoBehaviour
{
    /// <summary>
    /// Local pause flag; the game also requires MiniGameManager.Instance.canPlay before a tap or
    /// movement is accepted.
    /// </summary>
    [HideInInspector]
    public bool canPlay = true;
    [HideInInspector]
    public bool inCorrectLanding = true;

    private EventSystem eventSystem;

    public GameObject player;
    public GameObject[] elevatorPrefabs;
    /// <summary>
    /// Raised by 1.6 before each spawn, so the first elevator spawned sits at x = 0 and the seventh
    /// at x = 9.6.
    /// </summary>
    private float nextElevatorPos = -1.6f;
    private GameObject currentElevator;
    private GameObject nextElevator;

    private int currentOrientation;
    [HideInInspector]
    public int score;
    private int highscore;
    [HideInInspector]
    public bool didHitBlockade;
    /// <summary>
    /// Numbers spawned elevators; each new instance is named "Elevator" plus this count, the name
    /// that later Find calls use.
    /// </summary>
    private int elevatorCount;
    private int elevatorMoveDirection;
    private float elevatorMoveSpeed;

    private int coins;
    public GameObject diamondPrefab;
    [HideInInspector]
    public bool fallen;

    private enum orientation
    {
        Portrait = 0,
        Landscape = 1
    }

    void Start()
    {
        CanvasInPenguins.Instance.CheckHighscore("Elevators_Highscore");
        // Portrait when width/height is below 1; the resulting 0 or 1 chooses which half of
        // MenuManager.disabledObjects the pause and resume calls use.
        currentOrientation = Camera.main.aspect < 1f ? (int)orientation.Portrait : (int)orientation.Landscape;
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        // Physics2D.gravity is global, so this sideways-plus-down gravity also pulls the released
        // pet right and stays set after the scene changes.
        Physics2D.gravity = new Vector2(10f, -15f);
        SetOrientation();

        // Seven elevators are spawned at the start, and each successful landing adds one more at
        // the far end.
        for (int i = 0; i < 7; i++)
        {
            CreateElevator();
        }
        SetElevatorsValues();
    }

    void Update()
    {
        // A tap counts only while no UI object is selected in the EventSystem, so pressing buttons
        // does not also make the pet jump.
        if (canPlay && Input.GetMouseButtonDown(0) &&
            eventSystem.currentSelectedGameObject == null &&
            MiniGameManager.Instance.canPlay)
        {
            MovePlayer();
        }

        if (didHitBlockade)
        {
            // The pet has landed if its y lies between TopPart and LandingPart, or between
            // TopPart2 and LandingPart2, under the next elevator's Movable child.
            if ((player.transform.position.y < nextElevator.transform.Find("Movable/TopPart").transform.position.y &&
                player.transform.position.y > nextElevator.transform.Find("Movable/LandingPart").transform.position.y) ||
                (player.transform.position.y < nextElevator.transform.Find("Movable/TopPart2").transform.position.y &&
                player.transform.position.y > nextElevator.transform.Find("Movable/LandingPart2").transform.position.y))
            {
                AddScore(1);               
            }
            else
            {
                // Game over: stops whichever mini-game music was chosen, shows the final score,
                // shows an ad unless ad removal was bought, and opens popup 2. Clearing
                // didHitBlockade keeps this branch from running again on the next frame.
                fallen = true;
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

                PauseGame(2);
                didHitBlockade = false;
            }
        }
    }

    void FixedUpdate()
    {
        if (canPlay && MiniGameManager.Instance.canPlay)
        {
            MoveElevator();
        }
        // Only x follows the pet, kept 1.6 units to its right; y and z stay fixed.
        gameObject.transform.position = new Vector3(
            player.transform.position.x + 1.6f,
            gameObject.transform.position.y, gameObject.transform.position.z);
    }

    void SetOrientation()
    {
    }

    public void PauseGame(int popUpMenuIndex)
    {
        SoundManager.Instance.Play_ButtonClick4();
        canPlay = false;
        // disabledObjects is split into halves, portrait first and then landscape; with 10
        // objects, a landscape pause with index 2 opens element 5*1+2 = 7.
        int startIndex = GameObject.Find("Canvas").GetComponent<MenuManager>().
            disabledObjects.Length / 2;
        GameObject.Find("Canvas").GetComponent<MenuManager>().
            ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().
            disabledObjects[startIndex * currentOrientation + popUpMenuIndex]);
    }

    public void ResumeGame(int popUpMenuIndex)
    {
        SoundManager.Instance.Play_ButtonClick4();
        canPlay = true;
        int startIndex = GameObject.Find("Canvas").GetComponent<MenuManager>().
            disabledObjects.Length / 2;
        GameObject.Find("Canvas").GetComponent<MenuManager>().
            ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().
            disabledObjects[startIndex * currentOrientation + popUpMenuIndex]);
    }

    public void LoadLevel(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }

    private void ShowTutorial()
    {
        GameObject.Find("Canvas").GetComponent<MenuManager>().
            disabledObjects[6].SetActive(true);
    }

    private void HideTutorial()
    {
       GameObject.Find("Canvas").GetComponent<MenuManager>().
            disabledObjects[6].SetActive(false);
    }

    public void AddScore(int amount)
    {
        // Raising score moves SetElevatorsValues on to the next pair by name. The new elevator
        // spawned here keeps seven ahead of the start.
        score += amount;
        CanvasInPenguins.Instance.SetScore(score);
        didHitBlockade = false;
        inCorrectLanding = true;
        
        CreateElevator();
        SetElevatorsValues();
    }

    public void CreateElevator()
    {
        nextElevatorPos += 1.6f;
        elevatorCount++;

        int elevatorIndex;
        // 80% of spawns use prefab 0; the other 20% choose uniformly from all prefabs, prefab 0
        // included.
        if (Random.Range(0.0f, 1.0f) <= 0.8f)
        {
           elevatorIndex = 0;
        }
        else
        {
            elevatorIndex = Random.Range(0, elevatorPrefabs.Length);
        }

        float upPos;
        // Vertical range by prefab name: Elevator1 spans -3.5 to 3, Elevator2 -2 to 3, Elevator3
        // -1 to 3, Elevator4 -1 to 1, and Elevator5 or any other name -1 to 0.25.
        if (elevatorPrefabs[elevatorIndex].name == "Elevator1" ||
            elevatorPrefabs[elevatorIndex].name == "Elevator2" ||
            elevatorPrefabs[elevatorIndex].name == "Elevator3")
        {
            upPos = 3f;
        }
        else if (elevatorPrefabs[elevatorIndex].name == "Elevator4")
        {
            upPos = 1f;
        }
        else
        {
            upPos = 0.25f;
        }

        float downPos = -1f;
        if (elevatorPrefabs[elevatorIndex].name == "Elevator1")
        {
            downPos = -3.5f;
        }
        else if (elevatorPrefabs[elevatorIndex].name == "Elevator2")
        {
            downPos = -2f;
        }
        else if (elevatorPrefabs[elevatorIndex].name == "Elevator3" ||
            elevatorPrefabs[elevatorIndex].name == "Elevator5" ||
            elevatorPrefabs[elevatorIndex].name == "Elevator4")
        {
            downPos = -1f;
        }

        float yPos = Random.Range(downPos, upPos);

        if (elevatorCount > 0)
        {
            GameObject previousElevator = GameObject.Find("Elevator" + (elevatorCount - 1).ToString());
            // A height within 1 unit of the previous elevator is moved by 3 units. Example: range
            // -3.5 to 3, previous at 0.5 and roll 1.0; since 1.0+3 > 3, the height becomes -2.0.
            if (yPos < previousElevator.transform.position.y + 1f &&
            yPos > previousElevator.transform.position.y - 1f)
            {
                if (yPos + 3f > upPos)
                {
                    yPos -= 3f;
                }
                else if (yPos - 3f < downPos)
                {
                    yPos += 3f;
                }
                else
                {
                    yPos -= 3f;
                }
                Debug.Log(yPos);
            }
        }


        Vector3 newPosition = new Vector3(nextElevatorPos, yPos,
            elevatorPrefabs[0].transform.position.z);
        // The instance is renamed from the prefab name to its count, so lookups by number find it.
        GameObject newElevator = Instantiate(elevatorPrefabs[elevatorIndex], newPosition, Quaternion.identity);
        newElevator.name = "Elevator" + elevatorCount;
        // A diamond may appear 0.25 units below the new elevator's position.
        CreateDiamond(newPosition);
    }

    private void MovePlayer()
    {
        SoundManagerMiniGames.Instance.Play_JumpElevators();
        // A jump makes the pet dynamic so gravity moves it, and turns the current Blockade
        // collider into a trigger so the pet can pass through it. It also restarts the jump
        // animation from time 0.
        inCorrectLanding = false;
        player.GetComponent<Rigidbody2D>().isKinematic = false;
        currentElevator.transform.Find("Blockade").
            GetComponent<BoxCollider2D>().isTrigger = true;
        player.GetComponent<Animator>().Play(
            "ElevatorsPetJump", 
            0, 
            0f);
    }

    private void SetElevatorsValues()
    {
        currentElevator = GameObject.Find("Elevator" + score.ToString());
        nextElevator = GameObject.Find("Elevator" + (score + 1).ToString());

        // Direction is -1 when the current landing is above the next one, so the current elevator
        // carries the pet down towards the next landing; otherwise it goes up.
        elevatorMoveDirection = currentElevator.transform.Find("Movable/LandingPart").
            transform.position.y > nextElevator.transform.Find("Movable/LandingPart").transform.position.y ?
            -1 : 1;

        // At score 0 the speed is exactly one fixedDeltaTime per step, for example 0.02 units per
        // step with a 0.02 s timestep.
        if (score == 0)
        {
            elevatorMoveSpeed = Time.fixedDeltaTime;
        }
        else
        {
            // heightDif is the landing gap divided by 3, and the speed is random between
            // fixedDeltaTime*(1+heightDif/2) and fixedDeltaTime*(1+heightDif). A gap of 3 with a
            // 0.02 s step gives 0.03 to 0.04 units per step.
            float heightDif = Mathf.Abs(
                currentElevator.transform.Find("Movable/LandingPart").transform.position.y -
                nextElevator.transform.Find("Movable/LandingPart").transform.position.y) / 3f;

            elevatorMoveSpeed = Random.Range(
                Time.fixedDeltaTime + Time.fixedDeltaTime * heightDif / 2f,
                Time.fixedDeltaTime + Time.fixedDeltaTime * heightDif);
        }
    }

    private void MoveElevator()
    {
        // Elevator and pet move by the same amount each physics step, so the pet rides along with
        // it.
        currentElevator.transform.Translate(new Vector3(
            0f,
            elevatorMoveDirection * elevatorMoveSpeed,
            0f));
        player.transform.Translate(new Vector3(
            0f,
            elevatorMoveDirection * elevatorMoveSpeed,
            0f));
    }

    public void AddCoins(int amount)
    {
        coins += amount;
        // The running total goes to the text object named Coins and to MiniGameManager.
        GameObject.Find("Coins").GetComponent<Text>().text = coins.ToString();
        MiniGameManager.Instance.SetMoney(coins);
    }

    public void CreateDiamond(Vector3 position)
    {
        // Each spawned elevator has a 30% chance of getting a diamond.
        if ((Random.Range(0f, 1f) < 0.3f ? 1 : 0) == 1)
        {
            GameObject newDiamond = Instantiate(diamondPrefab,
                position - new Vector3(0f, 0.25f, 0f),
                Quaternion.identity);
        }
    }

    private void StartGame()
    {
    }
}
