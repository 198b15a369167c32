/*
 * Runs an endless upward runner. While the pointer is held, the camera climbs at cameraSpeed and
 * the penguin follows one unit above the pointer. Obstacle chunks are existing scene objects kept
 * as a queue of three stacked sections. When the oldest section's EndPos falls below the camera,
 * that section is deactivated and another is stacked on the newest. The score is the camera's
 * highest integer height.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PenguinEvadeScript : MonoBehaviour 
{
	public GameObject penguin;
	/// <summary>
	/// These are scene objects that are repositioned and reactivated rather than instantiated.
	/// obstacleIndexes keeps any index from being queued twice.
	/// </summary>
	public GameObject[] obstaclePrefabs;
	List<GameObject> obstacles;
	List<int> obstacleIndexes;
	/// <summary>
	/// This is a [min, max) window of prefab indices, because Random.Range with ints excludes the
	/// upper bound.
	/// </summary>
	int[] obstacleRange;

	/// <summary>
	/// Measured in units per second.
	/// </summary>
	float cameraSpeed = 10;
	bool firstClickPenguin = true;

	void Start () 
	{
		obstacles = new List<GameObject>();
		obstacleIndexes = new List<int>();
		obstacleRange = new int[] {0, 5};
		CreateObstacles(3);

		Input.multiTouchEnabled = false;

		InitializeGame ();

		CanvasInPenguins.Instance.CheckHighscore("AnimalEvade_Highscore");
	}

	void Update()
	{
		// A press starts the running sound, holding moves, and releasing stops. Each needs no
		// pressed button object and no selected UI element.
		if (ButtonsScript.Instance.canPlay & (MiniGameManager.Instance.canPlay)) {
			if (Input.GetMouseButtonDown (0) && ButtonsScript.Instance.mouseDownObject == null) {
				if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null) {
					SoundManagerMiniGames.Instance.Play_Running ();
				}
			} else if (Input.GetMouseButton (0) && ButtonsScript.Instance.mouseDownObject == null) {
				if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null) {
					MovePenguin ();	
				}
			} else if (Input.GetMouseButtonUp (0) && ButtonsScript.Instance.mouseDownObject == null) {
				if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null) {
					StopPenguin ();
				}
			}
		}
	}

	void InitializeGame()
	{
		StartCoroutine(ButtonsScript.Instance.InitializeGame());
	}

	void MovePenguin()
	{
		Vector3 cameraPosition = Camera.main.transform.position;
		Camera.main.transform.position = new Vector3(cameraPosition.x, cameraPosition.y + cameraSpeed*Time.deltaTime, cameraPosition.z);
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		penguin.transform.position = new Vector3(mousePosition.x, mousePosition.y + 1, penguin.transform.position.z);

		if (firstClickPenguin) {
			penguin.transform.Find ("AnimationHolder").GetComponent<Animator> ().CrossFade ("RunNew", 0f, -1, 0f);
			firstClickPenguin = false;
		}

		// The score only rises. Coins use integer division by 10 before doubling: a camera y of
		// 57.8 gives score 57, 5 coins, or 10 when doubled.
		if((int)Camera.main.transform.position.y > ButtonsScript.Instance.playerScore)
		{
			ButtonsScript.Instance.playerScore = (int)Camera.main.transform.position.y;
			CanvasInPenguins.Instance.SetScore(ButtonsScript.Instance.playerScore);
			CanvasInPenguins.Instance.SetCoins(GlobalVariables.doubleCoinsBought ? ButtonsScript.Instance.playerScore / 10 * 2 : ButtonsScript.Instance.playerScore / 10);
		}

		// The queue is never empty here, because each removal is followed by adding one.
		if(obstacles.FirstOrDefault().transform.Find("EndPos").transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize)
		{
			obstacles[0].transform.position = new Vector3(-60, obstacles[0].transform.position.y, obstacles[0].transform.position.z);
			obstacles[0].SetActive(false);
			obstacles.RemoveAt(0);
			obstacleIndexes.RemoveAt(0);
			CreateObstacles(1);
		}

	}

	void StopPenguin()
	{
		firstClickPenguin = true;
		SoundManagerMiniGames.Instance.Stop_Running ();
		if (penguin.transform.Find ("AnimationHolder").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("RunNew")) {
			penguin.transform.Find ("AnimationHolder").GetComponent<Animator> ().CrossFade ("NewIdle", 0f, -1, 0f);
		}
	}

	/// <summary>
	/// The retry loop needs enough free indices in the window. The window holds 5 and the queue at
	/// most 3, or 2 during a replacement.
	/// </summary>
	void CreateObstacles(int count)
	{
		for(int i = 0; i < count; i++)
		{
			int randomIndex = Random.Range(obstacleRange[0], obstacleRange[1]);

			while(obstacleIndexes.Contains(randomIndex))
			{
				randomIndex = Random.Range(obstacleRange[0], obstacleRange[1]);
			}

			// The first section's StartPos is placed at the camera's top edge, and later sections
			// meet the previous EndPos. For example, with EndPos at y 40 and a StartPos local y of
			// −8, the new y is 48.
			float cameraYpos = obstacles.Count == 0 ? Camera.main.transform.position.y + Camera.main.orthographicSize - obstaclePrefabs[randomIndex].transform.Find("StartPos").transform.localPosition.y : obstacles.LastOrDefault().transform.Find("EndPos").transform.position.y - obstaclePrefabs[randomIndex].transform.Find("StartPos").transform.localPosition.y;
			Vector3 newPos = new Vector3(0, cameraYpos, obstaclePrefabs[randomIndex].transform.position.z);
			obstaclePrefabs[randomIndex].transform.position = newPos;
			obstaclePrefabs[randomIndex].SetActive(true);

			obstacles.Add(obstaclePrefabs[randomIndex]);
			obstacleIndexes.Add(randomIndex);
		}

		// The window shifts by at most one per call, once playerScore / 100 passes its start. A
		// score of 150 moves {0,5} to {1,6} if there are at least 6 prefabs.
		if(ButtonsScript.Instance.playerScore / 100 > obstacleRange[0] && (obstacleRange[1] < obstaclePrefabs.Length))
		{
			obstacleRange[0]++;
			obstacleRange[1]++;
		}
	}

	void StartGame()
	{
	}
}
