/*
 * Runs the feeding mini-game: a conveyor of random foods where pressing the button whose name
 * contains the front food's name feeds the pet, and a wrong button costs time. StartGame calls
 * InitializeGame, which builds six foods and starts ButtonsScript. Update routes released
 * FoodButton presses to ClickOnButton. A correct press blocks further clicks until EatingAnimation
 * ends. The front food is then destroyed and a new one appended, and score and coins grow unless
 * the Timer has already called game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedThePenguinScript : MonoBehaviour
{
    public GameObject[] foodPrefabs;
    /// <summary>
    /// Index 0 is always the food being eaten next; list order matches x order along the conveyor.
    /// </summary>
    private List<GameObject> foodList;
    public float timeRemaining;
    public float timeToAdd;
    public int correctAnswersToAddTime;
    private int currentCorrectAnswers;
    public float timeToRemove;
    private bool canClickButton = true;
    private int coins;
    private bool gameOverCalled;
    private Transform timerLifeBg;
    private Image progressBar;
    /// <summary>
    /// Fraction of the bar lost per second, so the bar empties over the starting time; 60 seconds
    /// gives 1/60 per second.
    /// </summary>
    private float reduceTimeRatio;
    /// <summary>
    /// The first correct press does not shift the conveyor; each later one moves every food 4.7
    /// units left.
    /// </summary>
    private bool firstTimeEat = true;

    void Start()
    {
        CanvasInPenguins.Instance.CheckHighscore("FeedTheAnimal_Highscore");
        timerLifeBg = GameObject.Find("TimerLifeBg").transform;
        timerLifeBg.Find("NumberPlusMinusHolder/+2").GetComponent<Text>().text = "+" + timeToAdd;
        timerLifeBg.Find("NumberPlusMinusHolder/-2").GetComponent<Text>().text = "-" + timeToRemove;

        progressBar = GameObject.Find("TimerBarr").GetComponent<Image>();
        reduceTimeRatio = 1f / timeRemaining;
        progressBar.color = Color.green;
    }

    void Awake()
    {
        // Runs in Awake, before any Start, so the Timer gets the starting seconds first;
        // DontRequireReceiver means no error is raised if no component handles SetSeconds.
        GameObject.Find("Timer").SendMessage("SetSeconds", timeRemaining, SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        // A press counts on mouse release and only for an object ButtonsScript recorded on press
        // whose name contains FoodButton. More than 0.8 s must remain, and canClickButton must be
        // true, which it is not while an eating animation runs.
        if (canClickButton && Input.GetMouseButtonUp(0) &&
            MiniGameManager.Instance.canPlay && ButtonsScript.Instance.mouseDownObject != null &&
            ButtonsScript.Instance.mouseDownObject.name.Contains("FoodButton") &&
            timeRemaining > 0.8f)
        {
            ClickOnButton(ButtonsScript.Instance.mouseDownObject);
        }
    }

    void InitializeGame()
    {
        foodList = new List<GameObject>();     
        CreateFood(6);
        Timer.instance.gamePaused = false;
        StartCoroutine(ButtonsScript.Instance.InitializeGame());
    }

    void CreateFood(int number)
    {
        // The initial six foods sit at x 3.7 to 27.2, spaced 4.7 apart; a single replacement is
        // placed at 31.9, one 4.7 step past the last initial food.
        float startXPos = number == 1 ? 31.9f : 3.7f;

        for (int i = 0; i < number; i++)
        {
            // The integer overload of Random.Range excludes the upper bound, so only prefabs 0 to
            // 4 are used.
            int index = Random.Range(0, 5);

            Vector3 position = new Vector3(startXPos + 4.7f * i,
                foodPrefabs[index].transform.position.y,
                foodPrefabs[index].transform.position.z);

            GameObject newFood = Instantiate(foodPrefabs[index],
                position, Quaternion.identity);

            foodList.Add(newFood);
        }
    }

    private void ClickOnButton(GameObject button)
    {
        // The food type is the instance name up to "Prefab", so a clone named "FishPrefab(Clone)"
        // gives "Fish", which is matched against the button name as a substring.
        string foodName = foodList[0].name.Split(new string[] { "Prefab" }, System.StringSplitOptions.None)[0];

        if (button.name.Contains(foodName))
        {
            canClickButton = false;
            currentCorrectAnswers++;
            // The counter resets at each bonus; with correctAnswersToAddTime set to 5, every fifth
            // correct press adds timeToAdd.
            if (currentCorrectAnswers == correctAnswersToAddTime)
            {
                AddTime(timeToAdd);
                SoundManagerMiniGames.Instance.Play_TimeBonus();
                currentCorrectAnswers = 0;
                CanvasInPenguins.Instance.transform.Find("UI/TimerLifeBg").
                    GetComponent<Animator>().Play("FeedTheAnimalTimerPlus", 0, 0f);
            }

            GameObject.Find("FeedTheAnimalHolder/Treadmil/AnimationHolder").
                GetComponent<Animation>().Play("FeedTheAnimalTreadmil");
            GameObject.Find("FeedTheAnimalHolder/PetHolder").
                GetComponent<Animator>().Play("FeedTheAnimalPetEat", 0, 0f);

            if (firstTimeEat)
            {
                firstTimeEat = false;
            }
            else
            {
                for (int i = 0; i < foodList.Count; i++)
                {
                    Vector3 newPosition = new Vector3(
                    foodList[i].transform.position.x - 4.7f,
                    foodList[i].transform.position.y,
                    foodList[i].transform.position.z);
                    foodList[i].transform.position = newPosition;
                }
            }

            // The front food's first child plays EatFood, and every other food's first child plays
            // MoveFood.
            foodList[0].transform.GetChild(0).
                GetComponent<Animation>().Play("EatFood");

            for (int i = 1; i < foodList.Count; i++)
            {
                foodList[i].transform.GetChild(0).
                    GetComponent<Animation>().Play("MoveFood");
            }

            SoundManagerMiniGames.Instance.Play_MoveAssembly();
            SoundManagerMiniGames.Instance.Play_EatFood();

            StartCoroutine(EatingAnimation());
        }
        else
        {
            AddTime(-timeToRemove);
            SoundManagerMiniGames.Instance.Play_TimePenalty();
            CanvasInPenguins.Instance.transform.Find("UI/TimerLifeBg").
                    GetComponent<Animator>().Play("FeedTheAnimalTimerMinus", 0, 0f);
        }
    }

    IEnumerator EatingAnimation()
    {
        // Waits for the front food's EatFood clip length before removing it, so the list stays
        // unchanged while the animation runs.
        yield return new WaitForSeconds(foodList[0].transform.GetChild(0).
            GetComponent<Animation>()["EatFood"].length);
        canClickButton = true;
        Destroy(foodList[0]);
        foodList.RemoveAt(0);
        CreateFood(1);

        // After game over the food is still replaced, but score and coins stop increasing.
        if (!GameObject.Find("Timer").GetComponent<Timer>().gameoverCalled)
        {
            ButtonsScript.Instance.AddScore(1);
            coins++;
            // Only the displayed coins are doubled when double coins were bought; the stored count
            // stays single.
            CanvasInPenguins.Instance.SetCoins(GlobalVariables.doubleCoinsBought ? coins * 2 : coins);
        }
    }

    /// <summary>
    /// Ticks once per fixedDeltaTime by restarting itself, lowering the shown time and the bar. The
    /// bar turns yellow below 30 s and red below 10 s.
    /// </summary>
    IEnumerator UpdateTime()
    {
        if(timeRemaining > 0f)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            timeRemaining -= Time.fixedDeltaTime;
            GameObject.Find("Timer").GetComponent<Text>().text = timeRemaining.ToString("n0");
            progressBar.fillAmount -= reduceTimeRatio * Time.fixedDeltaTime;

            if (timeRemaining < 10f)
            {
                progressBar.color = Color.red;
            }
            else if (timeRemaining < 30f)
            {
                progressBar.color = Color.yellow;
            }

            StartCoroutine(UpdateTime());
        }  
        else
        {
            // Clamps to zero so any final overshoot shows 0 and an empty bar.
            timeRemaining = 0f;
            GameObject.Find("Timer").GetComponent<Text>().text = timeRemaining.ToString("n0");
            progressBar.fillAmount = 0f;
        }       
    }

    private void AddTime(float amount)
    {
        // Time changes go to the Timer component; timeRemaining in this script is not changed
        // here.
        GameObject.Find("Timer").GetComponent<Timer>().AddTime(amount);
    }

    void StartGame()
    {
        InitializeGame();
    }
}
