/*
 * Runs the climbing mini-game. Each tap launches the penguin on a fixed arc toward its current
 * direction, the camera follows it upward and the score is its height. Obstacles are built in
 * batches of five slots on alternating sides and diamonds are placed one at a time. Update starts
 * each new batch when the last generated position comes within five units above the top of the
 * camera view. ClimbTheTowerPenguinScript flips penguinDirection and calls MovePenguin on wall
 * hits.
 */
using UnityEngine;

public class ClimbTheTowerScript : MonoBehaviour 
{
	public GameObject[] obstaclePrefabs;
	
	public GameObject diamondCollect;
	
	public GameObject penguin;
		
	int obstacleSide = -1;
	
	float obstacleDistance = 2.0f;
	
	public int penguinDirection = 1;
	
	float maxDistance = 45;
	float maxHeight = 15;
	
	Vector3 lastObstaclePosition;
	bool createNewObstacles;
	
	float lastDiamondY;
	bool createNewDiamond;
	
	
	void Start () 
	{
        // Setting the highscore key first lets SetScore save records from the first update.
        CanvasInPenguins.Instance.CheckHighscore("ClimbTheTower_Highscore");
		InitializeGame();
		Physics2D.gravity = new Vector2(0, -9.81f);
	}
	
	void Update () 
	{		
		if(ButtonsScript.Instance.canPlay && MiniGameManager.Instance.canPlay)
		{   			
			penguin.GetComponent<Rigidbody2D>().isKinematic = false;						
			
			// The camera follows only once the penguin is above y 0.
			if(penguin.transform.position.y > 0)
			{
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, penguin.transform.position.y, Camera.main.transform.position.z);
			}
			
			// The score is the height plus 8.4, truncated, and it only ever rises: at y 1.7 it
			// becomes 10, and falling back keeps 10.
			if((int)(penguin.transform.position.y + 8.4f) > ButtonsScript.Instance.playerScore)
			{
				ButtonsScript.Instance.playerScore = ((int)(penguin.transform.position.y + 8.4f));
				CanvasInPenguins.Instance.SetScore(ButtonsScript.Instance.playerScore);
				
				
			}
			
			// Taps are ignored while a UI element is selected or ButtonsScript holds a pressed
			// object.
			if(Input.GetMouseButtonDown(0) && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null && ButtonsScript.Instance.mouseDownObject == null)
			{			
				MovePenguin(1.0f);							  	
			}
			
			
			
			
			// Generation stays ahead of the view: a new batch is made once the last marker is
			// below camera y plus orthographicSize plus 5.
			if(lastObstaclePosition.y < Camera.main.transform.position.y + Camera.main.orthographicSize + 5f)	
			{
				createNewObstacles = true;
			}
			
			if(lastDiamondY < Camera.main.transform.position.y + Camera.main.orthographicSize + 5f)	
			{
				createNewDiamond = true;
			}
			
			if(createNewObstacles)
			{
				CreateObstacles(lastObstaclePosition);
			}
			
			if(createNewDiamond)
			{
				CreateDiamond();
			}
		}
		else
		{  
			// Making the body kinematic freezes the penguin while play is paused or over.
			penguin.GetComponent<Rigidbody2D>().isKinematic = true;
		}
	}
	
	void InitializeGame()
	{	

		lastDiamondY = Random.Range(1.0f, 15.0f);
		lastObstaclePosition = new Vector3(obstaclePrefabs[0].transform.position.x, 0, obstaclePrefabs[0].transform.position.z);
		
		CreateObstacles(lastObstaclePosition);
		CreateDiamond();
		
		StartCoroutine(ButtonsScript.Instance.InitializeGame());
		
	}
	
	 public void  CreateObstacles(Vector3 obstacleGroupPosition)
	{
		obstacleSide *= -1;
		createNewObstacles = false;
		
		int obstacles = 5;
		
		int obstacleSum = 0;
		
		
		for(int i =0 ; i < obstacles; i++)
		{
			// A slot gets an obstacle when a draw in 0 to 0.7 is at most 0.1*(5+i-2*placed). The
			// first slot's odds are 0.5/0.7, each placed obstacle lowers the threshold by 0.1 and
			// each empty slot raises it by 0.1, up to certainty at 0.7.
			int rand = Random.Range(0.0f, 0.7f) <= (obstacles + i - obstacleSum)*0.1f - obstacleSum*0.1f ? 1 : 0;
			
			// Filled slots are 2 units apart, while an empty slot stretches the gap to 4.
			float dist = rand != 0 ? obstacleDistance : 2 * obstacleDistance;
			float finalHeight = obstacleGroupPosition.y + dist;
			
			if(rand != 0)
			{
				CreateSingleObstacle(finalHeight);
				obstacleSum++;
			}
			
			if(i == obstacles - 1)
			{
				// The next batch starts 2.5 units below the final slot, from (5/4)*2.
				lastObstaclePosition = new Vector3(obstacleGroupPosition.x, finalHeight - (obstacles/4.0f)*obstacleDistance,obstaclePrefabs[0].transform.position.z);			
			}
			
			// obstacleGroupPosition is a struct copy, so this climb does not move the caller's
			// vector.
			obstacleGroupPosition.y += dist;
		}
		
	}
	
	
	public void CreateSingleObstacle(float positionY )
	{
		int pickedID = Random.Range(0,obstaclePrefabs.Length);			 
		// Prefab x times obstacleSide puts the obstacle on the prefab's side or on the mirrored
		// side.
		Vector3 newPosition = new Vector3(obstaclePrefabs[pickedID].transform.position.x*obstacleSide, positionY, obstaclePrefabs[pickedID].transform.position.z);
		
		GameObject newObstacle;
		newObstacle = Instantiate(obstaclePrefabs[pickedID], newPosition , Quaternion.identity);
		// Passing false makes newPosition a local position under Ground.
		newObstacle.transform.SetParent(GameObject.Find("Ground").transform, false);
		if(obstacleSide == -1)
		{
			newObstacle.transform.Rotate(new Vector3(0, 180, 0));
		}
	}
	
	public void CreateDiamond()
	{
		createNewDiamond = false;
		
		float diamondX = Random.Range(-4.0f, 4.0f);
		// Each diamond is 1 to 15 units above the previous one; the seed in InitializeGame puts
		// the first at 2 to 30.
		float diamondY = lastDiamondY + Random.Range(1.0f, 15.0f);			
		
		Instantiate(diamondCollect, new Vector3(diamondX, diamondY, diamondCollect.transform.position.z),Quaternion.identity);    
		
		lastDiamondY = diamondY;
	}
	
	
	public void MovePenguin(float heightOffset)
	{
		SoundManagerMiniGames.Instance.Play_Hop();
		penguin.transform.Find("AnimatonHolder").GetComponent<Animator>().CrossFade("FlayJump", 0.0f);	
		float gravity = Physics.gravity.magnitude;
		
		// Taking Physics.gravity as 9.81 with maxHeight 15, the launch speed is about 17.2 and the
		// flight lasts about 3.5 s, so the sideways speed is about 12.9 and a full jump crosses 45
		// units.
		float speedY = Mathf.Sqrt(2 * gravity * maxHeight);
		
		float timeOfMove = 2 * speedY/gravity;
		
		float speedX = maxDistance*penguinDirection/timeOfMove;
		
		
		
		
		penguin.GetComponent<Rigidbody2D>().velocity = new Vector2(speedX,speedY*heightOffset);
		
	}
	
	public void GameOver()
	{
		
	}
	
	void StartGame()
	{
		
	}
	
	
}
