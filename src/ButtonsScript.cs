/*
 * Handles input and menu flow for the game scenes through a lazily found singleton. On each press
 * and release the script raycasts 3D colliders, shrinks and restores objects tagged Button, and
 * runs an action by object name only when the press and the release hit the same object. Pausing,
 * the final popup and resuming toggle canPlay and move buttons in and out of the Ignore Raycast
 * layer, which controls what clicks can reach. The script also holds score and coins and runs a
 * one-time connectivity check at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonsScript : MonoBehaviour
{
	private static ButtonsScript instance;

	public GameObject mouseDownObject;
	public GameObject mouseUpObject;
	public string nextScene = "game";
	public GameObject tutorialHolder;
	public GameObject pauseHolder;
	public GameObject finalPopUpHolder;
	public int playerScore;
	public int coins;
	public bool canPlay;
	public bool internetOK;
	public bool internetCheckDone;

	public static ButtonsScript Instance {
		get {
			// The first access searches the scene and caches the result. Later accesses reuse it
			// until the object is destroyed.
			if (instance == null) {
				instance = FindObjectOfType(typeof(ButtonsScript)) as ButtonsScript;
			}
			return instance;
		}
	}

	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		StartCoroutine(CheckForInternetConnection());
	}

	public void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// The pressed object is kept public so other scripts can tell whether a click landed
			// on a button.
			mouseDownObject = RaycastFunction(Input.mousePosition);
            if (mouseDownObject != null)
            {
                if (mouseDownObject.tag == "Button")
                {
                    // Scaling by 0.9 on press and dividing by 0.9 on release restores the original
                    // size.
                    AnimateButton(mouseDownObject, 1);
                }
            }
			Debug.Log(Input.mousePosition);
			if (mouseDownObject == null)
			{
				Debug.Log("null");
			}
			else
			{
				Debug.Log(mouseDownObject.name);
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
            if (mouseDownObject != null)
            {
                if (mouseDownObject.tag == "Button")
                {
                    AnimateButton(mouseDownObject, 2);
                }
            }
			mouseUpObject = RaycastFunction(Input.mousePosition);

			// Dragging off a button before release cancels the click, because the object hit on
			// release must match the one hit on press.
			if (mouseUpObject != null && mouseUpObject == mouseDownObject)
			{
				switch (mouseUpObject.name)
				{
					case "PlayButton":
						StartCoroutine(StartGame());
						break;
					case "ExitButton":
						Application.Quit();
						break;
					case "SettingsButton":
						break;
					case "CoinsButton":
						ShowCoinsScreen();
						break;
					case "LeaderboardButton":
						break;
					case "BackButtonSettingsFrame":
						break;
					case "BackButtonShopFrame":
						break;
					case "OnTextTop":
						break;
					case "OffTextTop":
						break;
					case "OnTextBottom":
						break;
					case "OffTextBottom":
						break;
					case "PauseScreenButton":
						ShowPauseScreen();
						break;
					case "ResumeGameButton":
						HidePauseScreen();
						HideTutorial();
						break;
					case "RestartGameButton":
						RestartGame(true);
						break;
					case "RestartGamePauseButton":
						RestartGame(false);
						break;
					case "MainMenuButton":
						ExitGame(false);
						break;
					case "HomeScreenButton":
						ExitGame(true);
						break;
					case "TutorialScreenButton":
						ShowTutorial();
						break;
					case "TutorialContinueButton":
						HideTutorial();
						break;
					case "TutorialBackButton":
						ExitGame(false);
						break;
					case "WatchVideoButton":
						break;
				}
			}
		}
	}

	public GameObject RaycastFunction(Vector3 screenPoint)
	{
		RaycastHit hit;
		// The ray is cast from the camera through the screen point and stops at 500 units. Objects
		// on the Ignore Raycast layer are skipped by the default mask.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out hit, 500f))
		{
			return hit.transform.gameObject;
		}
		return null;
	}

	private void AnimateButton(GameObject button, int OnOff)
	{
		if (OnOff == 1)
		{
			button.transform.localScale *= 0.9f;
		}
		else
		{
			button.transform.localScale /= 0.9f;
		}
	}

	private void ShowCoinsScreen()
	{
	}

	private void RestartGame(bool showInterstitial)
	{
		playerScore = 0;
		nextScene = "game";
		// Reloads the scene that is currently loaded and resets the score first.
		Application.LoadLevel(Application.loadedLevelName);
	}
	private void ExitGame(bool showInterstitial) {
		playerScore = 0;
		nextScene = "main";
		MiniGameManager.Instance.ExitMiniGame();
	}

	/// <summary>
	/// Buttons moved to Ignore Raycast stop being clickable until ResumeGame moves them back to
	/// Default.
	/// </summary>
	private void PauseGame() {
		canPlay = false;
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		foreach (GameObject button in buttons) {
			button.layer = LayerMask.NameToLayer("Ignore Raycast");
		}
	}
	private void ResumeGame() {
		canPlay = true;
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		foreach (GameObject button in buttons) {
			button.layer = LayerMask.NameToLayer("Default");
		}
	}

	private IEnumerator StartGame()
	{
		yield return null;
		nextScene = "main";
		Application.LoadLevel("ClimbTheTower");
	}

	/// <summary>
	/// Both HidePauseScreen and HideTutorial go through ResumeGame, which sets canPlay and makes
	/// buttons clickable again. The coroutine then waits for the full length of the gate-opening
	/// clip.
	/// </summary>
	public IEnumerator InitializeGame()
	{
		tutorialHolder = GameObject.Find("TutorialHolder");
		pauseHolder = GameObject.Find("PausePopUpHolder");
		finalPopUpHolder = GameObject.Find("FinalPopUpHolder");
		if (AspectChangeScript.Instance != null)
		{
			AspectChangeScript.Instance.RepositionButtons("game");
		}
		HidePauseScreen();
		HideTutorial();
		Animation loadingGateAnim = Camera.main.transform.Find("LoadingGateHolder/AnimationHolder").GetComponent<Animation>();
		loadingGateAnim.Play("LoadingGateOpen");
		// The tutorial is shown only when the WatchedTutorial key is absent from PlayerPrefs.
		bool tutorialWatched = PlayerPrefs.HasKey("WatchedTutorial");
		if (!tutorialWatched)
		{
			ShowTutorial();
		}	
		yield return new WaitForSeconds(loadingGateAnim["LoadingGateOpen"].clip.length);
		if (tutorialWatched)
		{
			canPlay = true;
		}
	}

	private void ShowTutorial()
	{
	}

	private void HideTutorial()
	{
		ResumeGame();
	}

	private void ShowPauseScreen()
	{
		PauseGame();
		pauseHolder.SetActive(true);
	}

	private void HidePauseScreen()
	{
		ResumeGame();
		pauseHolder.SetActive(false);
	}

	public void ShowFinal()
	{
		canPlay = false;
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		foreach (GameObject button in buttons)
		{
			// Only the restart, home and main menu buttons stay clickable on the final popup.
			if (button.name != "RestartGameButton" && button.name != "HomeScreenButton" && button.name != "MainMenuButton") {
				button.layer = LayerMask.NameToLayer("Ignore Raycast");
			}
		}
		finalPopUpHolder.SetActive(true);
		finalPopUpHolder.transform.Find("AnimationHolder/BlackPopUp/ScoreText").gameObject.GetComponent<TextMesh>().text = playerScore.ToString();
		// GetInt returns 0 for a missing key, so the first positive score is always stored as the
		// best score.
		if (playerScore > PlayerPrefs.GetInt("PlayerScore"))
		{
			PlayerPrefs.SetInt("PlayerScore", playerScore);
		}
	}

	public void AddScore(int score)
	{
		playerScore += score;
		CanvasInPenguins.Instance.SetScore(playerScore);
	}

	/// <summary>
	/// The coin total is written to PlayerPrefs on every change so it persists between sessions.
	/// </summary>
	public void AddCoins(int value) {
		coins += value;
		PlayerPrefs.SetInt("Coins", coins);
		CanvasInPenguins.Instance.SetCoins(coins);
	}

	public IEnumerator CheckForInternetConnection()
    {
        WWW www = new WWW("https://www.google.com");
        yield return www;
        // An empty error string counts as connected. internetCheckDone is set on both paths, so a
        // caller can wait on it.
        if (!string.IsNullOrEmpty(www.error))
        {
            internetOK = false;
            internetCheckDone = true;
        }
        else
        {
            internetOK = true;
            internetCheckDone = true;
        }
    }
}
