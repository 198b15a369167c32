/*
 * Runs a one-button jumping game in which holding the pointer charges a jump, releasing it
 * launches the owl upward, and landing on a higher floor scrolls the view and spawns a new floor
 * above. LateUpdate drives the input and three animations, each switched on by its own flag:
 * camera and next floor moving up, the floor just left sliding away, and the current floor
 * sinking. OwlScript's collision callbacks call MoveFloor on a landing and PauseGame on a wall
 * hit. Floors are found by the name "Floor-N", where N follows score, so score and floor names
 * must stay in step.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OwlGameScript : MonoBehaviour 
{
	/// <summary>
	/// Cleared by FireOwl and PauseGame; set again when the floor scroll ends, on resume, or by
	/// OwlScript when the owl lands on Floor-0.
	/// </summary>
	public bool canPlay = true;

	EventSystem eventSystem;
	public GameObject owl;
	public GameObject floorPrefab;
	public GameObject coinPrefab;
	public GameObject coin;

	float owlInitialScale;
	float owlScale;

	/// <summary>
	/// Stores 0 for portrait and 1 for landscape; PauseGame and ResumeGame multiply it by half the
	/// pop-up array length to choose a pop-up.
	/// </summary>
	int currentOrientation;
	enum orientation {Portrait, Landscape};

	public int score;
	int highscore;
	int coins;

	/// <summary>
	/// Charged while the pointer is held and reset to zero after each launch.
	/// </summary>
	float force;

	bool gamePaused;

	GameObject previousFloor;
	GameObject currentFloor;
	GameObject nextFloor;
	Vector3 previousFloorPos;
	Vector3 currentFloorPos;
	Vector3 nextFloorPos;
	Vector3 currentFloorEndPos;
	Vector3 nextFloorEndPos;
	Vector3 cameraPos;

	// Use this for initialization
	void Start () 
	{
		// Sets gravity for every 2D body in the scene, and IncreaseForce derives its charge rate
		// from this value.
		Physics2D.gravity = new Vector2(0, -7.81f);

		// An aspect below 1 means the screen is taller than it is wide.
		currentOrientation = Camera.main.aspect < 1f ? (int)orientation.Portrait : (int)orientation.Landscape;

		// The scene must already contain Floor-0 and Floor-1; later floors are created by
		// MoveFloor.
		currentFloor = GameObject.Find("Floor-0");
		nextFloor = GameObject.Find("Floor-1");

		eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

		owlInitialScale = owl.transform.localScale.y;
		owlScale = owlInitialScale;
		SetOrientation();
		// The first coin is placed on top of Floor-1.
		CreateCoin();

		MiniGameManager.Instance.StartMeasureTime ();
		CanvasInPenguins.Instance.CheckHighscore ("OwlCantSleep_Highscore");

		// if the user has bought remove ads: set position of top wall down (just a visual thing to make it look nicer when not ads)
		if (GlobalVariables.removeAdsBought) {
			this.transform.Find ("TopWall").localPosition = new Vector3 (this.transform.Find ("TopWall").localPosition.x,4.15f , this.transform.Find ("TopWall").localPosition.z);
		}
	}

	// Update is called once per frame
	void LateUpdate() 
	{
		// Each animation is skipped while paused, so resuming continues from the stored progress.
		if(animateMoveFloor && !gamePaused)
		{
			AnimateMoveFloor();
		}

		if(animateMovePreviousFloor && !gamePaused)
		{
			AnimateMovePreviousFloor();
		}

		if(animateMoveCurrentFloor && !gamePaused)
		{
			AnimateMoveCurrentFloor();
		}
			

		// A null selected UI object means no UI element is selected, so taps on buttons do not
		// charge a jump.
		if(Input.GetMouseButton(0) && canPlay && eventSystem.currentSelectedGameObject == null && MiniGameManager.Instance.canPlay)
		{
			IncreaseForce();
		}

		if(Input.GetMouseButtonUp(0) && canPlay && eventSystem.currentSelectedGameObject == null && MiniGameManager.Instance.canPlay)
		{
			FireOwl();
		}
	}

	void SetOrientation()
	{ 
		switch(currentOrientation)
		{

		}
	}

	/// <summary>
	/// The pop-up index is half the array length times the orientation plus popUpMenuIndex: with 10
	/// disabled objects, landscape and index 2 gives element 7. The owl is made kinematic so it
	/// freezes mid-air.
	/// </summary>
	public void PauseGame(int popUpMenuIndex)
	{
		SoundManager.Instance.Play_ButtonClick4 ();
		canPlay = false;
		gamePaused = true;

		owl.GetComponent<Rigidbody2D>().isKinematic = true;

		int sortedArrayLength = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length/2;
		GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[sortedArrayLength*currentOrientation + popUpMenuIndex]);

		MiniGameManager.Instance.StopMeasureTime ();
	}

	/// <summary>
	/// Must be given the same popUpMenuIndex as PauseGame so that the same pop-up closes.
	/// </summary>
	public void ResumeGame(int popUpMenuIndex)
	{
		SoundManager.Instance.Play_ButtonClick4 ();
		canPlay = true;
		gamePaused = false;

		owl.GetComponent<Rigidbody2D>().isKinematic = false;

		int sortedArrayLength = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length/2;
		GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[sortedArrayLength*currentOrientation  + popUpMenuIndex]);

		MiniGameManager.Instance.StartMeasureTime ();
	}

	public void LoadLevel(string sceneName)
	{
		// A value of 1 stops the first gameplay track, and any other value stops the second.
		if (GlobalVariables.chosenMiniGameMusic == 1) {
			SoundManager.Instance.Stop_GameplayMusicMiniGames1 ();
		} else {
			SoundManager.Instance.Stop_GameplayMusicMiniGames2 ();
		}

		if (!GlobalVariables.removeAdsBought) {
			AdsManager.Instance.ShowInterstitial ();
		}

		Application.LoadLevel(sceneName);
	}

	void ShowTutorial()
	{
		// The tutorial is fixed at index 6 and ignores orientation.
		GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(true);
	}

	void HideTutorial()
	{
		GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(false);
	}

	/// <summary>
	/// The coin display mirrors the score and is doubled when doubleCoinsBought is set: a score of
	/// 7 shows 14 coins.
	/// </summary>
	public void AddScore(int amount)
	{
		score += amount;

		CanvasInPenguins.Instance.SetScore (score);
		CanvasInPenguins.Instance.SetCoins (GlobalVariables.doubleCoinsBought ? score * 2 : score);
	}

	/// <summary>
	/// Called on each landing by MoveFloor. It destroys the given object, so the coin field is left
	/// referring to a destroyed coin until CreateCoin replaces it.
	/// </summary>
	public void AddCoin(GameObject coin)
	{
		SoundManagerMiniGames.Instance.Play_CoinCollect ();
		coins++;
		Destroy(coin);
	}

	void CreateCoin()
	{
		// Adds the floor's half height and the coin's half height to the floor's centre, so the
		// coin's bottom rests on the floor's top.
		float newYpos = nextFloor.transform.position.y + nextFloor.GetComponent<Renderer>().bounds.size.y/2 + coinPrefab.GetComponent<Renderer>().bounds.size.y/2;
		Vector3 newPos = new Vector3(coinPrefab.transform.position.x, newYpos, coinPrefab.transform.position.z);
		coin = GameObject.Instantiate(coinPrefab, newPos, Quaternion.identity);
		coin.name = "Coin";
	}

	void IncreaseForce()
	{
		// Each held frame adds 2.5 × 7.81 = 19.525, so ten frames give about 195.
		force += 2.5f * -Physics2D.gravity.y;
		owl.transform.Find("AnimationHolder").GetComponent<Animator>().Play("OwlGamePetJumpPrepare");
		// Snaps the owl to the top of currentFloor each frame, using the same half-height
		// stacking, so it rides the sinking floor while charging.
		owl.transform.position = new Vector3(owl.transform.position.x, currentFloor.transform.position.y + currentFloor.GetComponent<Renderer>().bounds.size.y/2 + owl.GetComponent<Renderer>().bounds.size.y/2, owl.transform.position.z);
	}

	void FireOwl()
	{
		SoundManagerMiniGames.Instance.Stop_PrepareForJump ();
		SoundManagerMiniGames.Instance.Play_JumpOwl ();

		// Raises a quick tap to the minimum of 90; a one-frame press gives only 19.525.
		if (force < 90f) {
			force = 90f;
		}
		owl.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, force));
		force = 0;
		canPlay = false;
		// Stops the current floor sinking once the owl leaves it.
		animateMoveCurrentFloor = false;

		owl.transform.Find("AnimationHolder").GetComponent<Animator>().Play("OwlGamePetFlying");
		owl.transform.localScale = new Vector3(owl.transform.localScale.x, owlScale, owl.transform.localScale.z);

		// At score 0 the floor being left is Floor-0, which MoveFloor sends away when score
		// reaches 1.
		if (score > 0) {
			MovePreviousFloor ();
		}
	}

	/// <summary>
	/// Order matters here. AddScore runs first so that score equals the number of the floor just
	/// landed on, and the later lookups of "Floor-" + score depend on that.
	/// </summary>
	public void MoveFloor()
	{
		AddScore(1);
		if(score == 1)
		{
			previousFloor = GameObject.Find("Floor-0");
			previousFloorPos = previousFloor.transform.position;
			cameraPos = Camera.main.transform.position;
			animateMovePreviousFloor = true;
		}
		// The new floor is spawned 2 units above the camera's top edge and is numbered score + 1.
		Vector3 newPos = new Vector3(floorPrefab.transform.position.x, (Camera.main.transform.position.y + Camera.main.orthographicSize + 2), floorPrefab.transform.position.z);
		nextFloor = GameObject.Instantiate(floorPrefab, newPos, Quaternion.identity);
		nextFloor.name = "Floor-" + (score + 1);
		nextFloor.transform.Find("Text").GetComponent<TextMesh>().text = (score + 1).ToString();
		// currentFloorPos holds the camera's start position for the lerp in AnimateMoveFloor.
		currentFloorPos = Camera.main.transform.position;
		nextFloorPos = nextFloor.transform.position;
		// The camera ends 40–60% of orthographicSize above its current y, and the new floor ends
		// 50–53% above it. With the camera at 0 and a size of 5, the camera goes to 2–3 and the
		// floor to 2.5–2.65.
		currentFloorEndPos = new Vector3(Camera.main.transform.position.x, UnityEngine.Random.Range(Camera.main.transform.position.y + Camera.main.orthographicSize*4/10, Camera.main.transform.position.y + Camera.main.orthographicSize*6/10), Camera.main.transform.position.z);
		nextFloorEndPos = new Vector3(floorPrefab.transform.position.x, UnityEngine.Random.Range(Camera.main.transform.position.y + Camera.main.orthographicSize*5/10, Camera.main.transform.position.y + Camera.main.orthographicSize*5.3f/10), floorPrefab.transform.position.z);
		animateMoveFloor = true;
		currentFloor = GameObject.Find("Floor-" + score);
		AddCoin(coin);
		owl.transform.Find("ParticleCollected").GetComponent<ParticleSystem>().Play();

		MoveCurrentFloor();
		owlPositionOffset = owl.transform.position.y - currentFloorPos.y;
		// The owl stays kinematic until AnimateMoveFloor finishes, so it cannot fall during the
		// scroll.
		owl.GetComponent<Rigidbody2D>().isKinematic = true;

		owl.transform.Find("AnimationHolder").GetComponent<Animator>().Play("OwlGamePetIdle");
	}

	float owlPositionOffset;
	float animTime;
	bool animateMoveFloor;
	/// <summary>
	/// animTime grows by 2 × deltaTime, so the scroll lasts about half a second. At the end it
	/// restores physics and input, and creates a coin only if none named "Coin" exists, which stops
	/// duplicates.
	/// </summary>
	public void AnimateMoveFloor()
	{
		Camera.main.transform.position = Vector3.Lerp(currentFloorPos, currentFloorEndPos, animTime);
		nextFloor.transform.position = Vector3.Lerp(nextFloorPos, nextFloorEndPos, animTime);

		animTime += 2*Time.deltaTime;
		if(animTime >= 1)
		{
			animTime = 0;
			animateMoveFloor = false;
			canPlay = true;
			owl.GetComponent<Rigidbody2D>().isKinematic = false;
			if (GameObject.Find("Coin") == null) {
				CreateCoin();
			}
		}
	}

	float animTimePrev;
	bool animateMovePreviousFloor;
	public void MovePreviousFloor()
	{
		// When called from FireOwl, Floor-score is the floor the owl is jumping from.
		previousFloor = GameObject.Find("Floor-" + score);
		previousFloorPos = previousFloor.transform.position;
		cameraPos = Camera.main.transform.position;
		animateMovePreviousFloor = true;		
	}

	public void AnimateMovePreviousFloor()
	{
		// The target is recomputed every frame from the moving camera, at 2 units below its bottom
		// edge. The floor is destroyed after about half a second.
		previousFloor.transform.position = Vector3.Lerp(previousFloorPos, new Vector3(previousFloor.transform.position.x, Camera.main.transform.position.y - Camera.main.orthographicSize - 2, previousFloor.transform.position.z), animTimePrev);

		animTimePrev += 2*Time.deltaTime;
		if(animTimePrev >= 1)
		{
			animTimePrev = 0;
			animateMovePreviousFloor = false;
			Destroy(previousFloor);
		}
	}
		
	bool animateMoveCurrentFloor;
	public void MoveCurrentFloor()
	{
		animateMoveCurrentFloor = true;
	}

	public void AnimateMoveCurrentFloor()
	{
		// The floor and the owl sink together at a quarter unit per second until FireOwl clears
		// the flag.
		currentFloor.transform.position -= new Vector3(0, Time.deltaTime/4, 0);
		owl.transform.position -= new Vector3(0, Time.deltaTime/4, 0);
	}

	void StartGame()
	{
	}
}
