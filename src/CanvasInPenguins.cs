/*
 * Runs the shared in-game HUD and pause flow for the penguin mini-games. It finds the score,
 * highscore and coin texts by name. It shows or closes pause and game-over pop-ups through the
 * Canvas object's MenuManager, and stops or restarts time measurement, scene timers and native ads
 * to match. Mini-game scripts reach it through the static Instance and must call CheckHighscore
 * with their preference key before SetScore, because SetHighscore saves nothing while that key is
 * empty. The paused and canClick flags, together with MiniGameManager.canPlay, decide what Escape
 * does in Update.
 */
using UnityEngine;


public class CanvasInPenguins : MonoBehaviour
{
    /// <summary>
    /// Values are used as a block offset into MenuManager.disabledObjects: portrait entries come
    /// first and landscape entries sit three slots later.
    /// </summary>
    enum orientation
    {
        Portrait=0,
        Landscape=1
    }

    private static CanvasInPenguins instance;
    /// <summary>
    /// Looks up the scene's component on first use and caches it; it stays null if the scene has
    /// none and is searched again on the next access.
    /// </summary>
    public static CanvasInPenguins Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(CanvasInPenguins)) as CanvasInPenguins;
            }
            return instance;
        }
    }

    /// <summary>
    /// Holds 0 or 1 from orientation; it is set only in Start, so a later screen rotation does not
    /// change it.
    /// </summary>
    int currentOrientation;

    UnityEngine.UI.Text scoreText;
    UnityEngine.UI.Text hiscoreText;
    UnityEngine.UI.Text coinsText;

    bool paused = false;
    /// <summary>
    /// Preference key for the running mini-game's highscore; it is empty until CheckHighscore sets
    /// it.
    /// </summary>
    string prefsName = "";
    /// <summary>
    /// Blocks Escape from pausing or resuming until ResetCanClick runs.
    /// </summary>
    private bool canClick = true;
    void Awake()
    {
        scoreText = GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>();
        hiscoreText = GameObject.Find("Highscore").GetComponent<UnityEngine.UI.Text>();
        coinsText = GameObject.Find("Coins").GetComponent<UnityEngine.UI.Text>();
        if (!GlobalVariables.inappsAllowed)
        {
            transform.Find("PopUps/PopUpGameOverPortrait/AnimationHolder/Body/BodyContent/PriceHolder").gameObject.SetActive(false);
        }
    }
    void Start()
    {
        // An aspect below 1 counts as portrait: a 1080x1920 screen gives 0.5625, so 0, while a
        // square screen falls to landscape, 1.
        currentOrientation = Camera.main.aspect < 1 ? (int) orientation.Portrait : (int) orientation.Landscape;
        MiniGameManager.Instance.StartMeasureTime();
    }

 
    void Update()
    {
       
        if (Input.GetKeyUp(KeyCode.Escape))
        {            
            // Escape does nothing once GameOver has cleared canPlay, so it cannot open the pause
            // pop-up over the game-over pop-up.
            if (MiniGameManager.Instance.canPlay)
            {
                if (!paused)
                {
                    if (canClick && MiniGameManager.Instance.canPlay)
                    {
                        PauseGame(1);
                    }
                }
                else
                {
                    if (canClick == true)
                    {
                        ResumeGame(1);
                    }
                }
            }
        }
    }


    void UnpauseWithDelay()
    {
        paused = false;
    }

    void ResetCanClick()
    {
        canClick = true;
    }


    public void PauseGame(int popUpMenuIndex)
    {
         
        SoundManager.Instance.Play_ButtonClick4();
        if (ButtonsScript.Instance != null)
        {
            ButtonsScript.Instance.canPlay = false;
        }
        int lengthForObjectDisable = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
        // The pop-up index counts within the orientation's block of three, so pausing with index 1
        // opens entry 1 in portrait and entry 4 in landscape.
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[(3*currentOrientation)+popUpMenuIndex]);
        MiniGameManager.Instance.StopMeasureTime();



        // Only these scenes have a timer to freeze; DontRequireReceiver keeps SendMessage quiet if
        // the Timer object has no PauseTimer method.
        if (Application.loadedLevelName.Equals("FeedTheAnimal") || Application.loadedLevelName.Equals("MemoryGame") ||
            Application.loadedLevelName.Equals("WhackAMole"))
        {
            transform.Find("UI/TimerLifeBg/Timer").SendMessage("PauseTimer", SendMessageOptions.DontRequireReceiver);
        }

        if (Application.loadedLevelName.Equals("FruitGameScene"))
        {
            // The fruit scene stops input by messaging the main camera instead of a timer.
            Camera.main.SendMessage("TurnOffCollider", SendMessageOptions.DontRequireReceiver);
        }

        paused = true;
        // Cancelling first leaves a single pending reset, so the click lock always ends 1.25
        // seconds after the latest pause or resume.
        canClick = false; CancelInvoke("ResetCanClick");
        Invoke("ResetCanClick", 1.25f); // To solve double and one click on buttons in the menu because its same button that is used for go back.
        
        MiniGameManager.Instance.ToggleNativeAd(false);
    }


    public void ResumeGame(int popUpMenuIndex)
    {
        SoundManager.Instance.Play_ButtonClick4();

        if (ButtonsScript.Instance != null)
        {
            ButtonsScript.Instance.canPlay = true;
        }
       
        
        int lengthForObjectDisable = GameObject.Find ("Canvas").GetComponent<MenuManager> ().disabledObjects.Length / 2;
        // Uses the same orientation block and index as PauseGame, so it closes the pop-up that
        // pause opened.
        GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[(3*currentOrientation)+popUpMenuIndex]);
        MiniGameManager.Instance.StartMeasureTime();

        if (Application.loadedLevelName.Equals("FeedTheAnimal") || Application.loadedLevelName.Equals("MemoryGame") ||
            Application.loadedLevelName.Equals("WhackAMole"))
        {
            transform.Find("UI/TimerLifeBg/Timer").SendMessage("UnpauseTimer", SendMessageOptions.DontRequireReceiver);
        }

        if (Application.loadedLevelName.Equals("FruitGameScene"))
        {
            Camera.main.SendMessage("TurnOnCollider", SendMessageOptions.DontRequireReceiver);
        }

        paused = false;
        canClick = false; CancelInvoke("ResetCanClick");
        Invoke("ResetCanClick", 1.25f); // To solve double and one click on buttons in the menu because its same button that is used for go back.
        
        MiniGameManager.Instance.ToggleNativeAd(true);
    }

    //When exit level 
    public void LoadLevel()
    {
        // Time.timeScale carries across scene loads, so it is set back to 1 before the reload.
        Time.timeScale = 1;
        if (GlobalVariables.chosenMiniGameMusic == 1)
        SoundManager.Instance.Stop_GameplayMusicMiniGames1();
        else
            SoundManager.Instance.Stop_GameplayMusicMiniGames2();

        if (GlobalVariables.removeAdsBought == false)
        {
            AdsManager.Instance.ShowInterstitial(); 
            
        }

        // Reloads the scene that is running, so the same mini-game starts over.
        Application.LoadLevel(Application.loadedLevelName);
    }


    public void GameOver()
    {
        MiniGameManager.Instance.ToggleNativeAd(false);
        MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
        AdsManager.Instance.IsVideoRewardAvailable("3");

        if (GlobalVariables.chosenMiniGameMusic == 1)
        SoundManager.Instance.Stop_GameplayMusicMiniGames1();
        else
            SoundManager.Instance.Stop_GameplayMusicMiniGames2();

        SoundManagerMiniGames.Instance.Play_GameOver();
        MiniGameManager.Instance.FinalScore();

        if (GlobalVariables.removeAdsBought == false)
        {
            MiniGameManager.Instance.ShowAd(); 
        }
        ButtonsScript.Instance.canPlay = false;
        int lengthForObjectDisable = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
        // Entry 2 of the orientation block is used here: index 2 in portrait, 5 in landscape.
        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[2+(currentOrientation*3)]);
        MiniGameManager.Instance.IncreaseMoney();
        MiniGameManager.Instance.StopMeasureTime();
        // Clearing canPlay stops the Escape handling in Update and the gameplay loops that check
        // this flag.
        MiniGameManager.Instance.canPlay = false;
        
    }

    public void SetScore(int value)
    {
        scoreText.text = value.ToString();
        // Every score update also checks the stored record, so a new highscore is saved during
        // play and not only at the end.
        SetHighscore(value);
    }


    public void SetCoins(int value)
    {
        coinsText.text = value.ToString();
        // Shows the value and passes the same total on to MiniGameManager.
        MiniGameManager.Instance.SetMoney(value);
    }

    public void SetHighscore(int score)
    {
        if (prefsName != "")
        {
            // Writes only when no record exists or the new score beats it: with 12 stored, a score
            // of 12 changes nothing, while 13 saves and shows 13.
            if (!PlayerPrefs.HasKey(prefsName) || (PlayerPrefs.HasKey(prefsName) && PlayerPrefs.GetInt(prefsName) < score))
            {
                PlayerPrefs.SetInt(prefsName, score);
                hiscoreText.text = score.ToString();
            }
        }
    }

    public void CheckHighscore(string prefsNameForMiniGame)
    {
        prefsName = prefsNameForMiniGame;
        // Without a saved key, the highscore text keeps whatever the scene gave it.
        if (PlayerPrefs.HasKey(prefsName))
        {
            hiscoreText.text = PlayerPrefs.GetInt(prefsName).ToString();
        }
    }


}
