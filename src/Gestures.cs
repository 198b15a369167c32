/*
 * Turns taps and drags on the pet's scene into actions each frame. Update raycasts each new press,
 * and Touched routes it by what was hit: the pet strokes, gym items start exercise, a plate food
 * starts a drag, the neck starts a neck drag, and the pet's child parts play gestures. A release
 * ends stroking and the neck drag. gesturesEnabled gates strokes, neck drags and part gestures,
 * and starting exercise turns it off until DefaultGymPosition.
 */
using UnityEngine;

public class Gestures : MonoBehaviour
{
	/// <summary>
	/// Awake sets the cached instance directly; the lookup covers reads that happen before it.
	/// </summary>
	public static Gestures Instance
	{
		get
		{
			if (Gestures.instance == null)
			{
				Gestures.instance = (FindObjectOfType(typeof(Gestures)) as Gestures);
			}
			return Gestures.instance;
		}
	}

	private static Gestures instance;

	public Animator animator;

	public GameObject neck;

	public GameObject gymWeight;

	public GameObject gymWeightIcon;

	[HideInInspector]
	public bool gesturesEnabled = true;

	[HideInInspector]
	public bool petFollowControls;

	[HideInInspector]
	public bool initiateNeckDrag;

	[HideInInspector]
	public Vector3 tempNeckPosition;

	[HideInInspector]
	public float bottomNeckLimit;

	/// <summary>
	/// Set to 1 when exercise starts and back to 0 by DefaultGymPosition.
	/// </summary>
	[HideInInspector]
	public float cooldownFitness;

	/// <summary>
	/// Treadmill speed level, 0 when off and 1-3 while running; it is also passed to the Animator's
	/// ThreadmillLevel.
	/// </summary>
	[HideInInspector]
	public int runOnThreadmill;

	/// <summary>
	/// Makes FillFitness start once per run rather than on every speed-up.
	/// </summary>
	[HideInInspector]
	public bool startedRunningRegular;

	/// <summary>
	/// True from a stroke until the next release, so NoTickle only stops what a stroke started.
	/// </summary>
	private bool stroking;

	private Transform heldFood;

	void Awake()
	{
		instance = this;
	}

	// The neck's place until a room sets its own (VariablesManager.GetNeckPosWithDelay).
	void Start()
	{
		tempNeckPosition = neck.transform.position;
		bottomNeckLimit = tempNeckPosition.y;
	}

	void Update()
	{
		// While the pet stands idle, it is checked every few seconds for a need to ask for.
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle") || animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Sad"))
		{
			// CheckConditions runs only when no CheckForConditionsWithDelay invoke is pending on
			// VariablesManager.
			if (!VariablesManager.Instance.IsInvoking("CheckForConditionsWithDelay"))
			{
				VariablesManager.Instance.CheckConditions();
			}
		}

		RaycastHit hit;
		// Only a press that hits an enabled collider reaches Touched.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.enabled)
		{
			Touched(hit.collider.gameObject);
		}

		if (petFollowControls)
		{
			DragFood();
		}

		if (initiateNeckDrag)
		{
			DragNeck();
		}

		// DragFood above handles its own release in the same frame.
		if (Input.GetMouseButtonUp(0))
		{
			NoTickle();
			ReleaseNeck();
		}
	}

	void Touched(GameObject touched)
	{
		if (touched == gameObject)
		{
			StrokePet();
		}
		else if (touched == gymWeightIcon)
		{
			LiftWeights();
		}
		else if (touched.transform == gymWeightIcon.transform.parent.parent.Find("Threadmill_back"))
		{
			RunOnThreadmill();
		}
		else if (touched.name == "Lamp")
		{
			VariablesManager.Instance.RegulateLight();
		}
		else if (touched.GetComponent<FoodInstance>() != null)
		{
			heldFood = touched.transform;
			petFollowControls = true;
		}
		else if (touched.name == "WatchVideoTreasureHolder")
		{
			// The chest asks for a video: its answer opens the chest's popup or says that none is available.
			VariablesManager.Instance.treasureRewardCheck = 2;
			AdsManager.Instance.IsVideoRewardAvailable("2");
		}
		else if (touched == neck)
		{
			GrabNeck();
		}
		else if (touched.transform.parent == transform)
		{
			PlayPartGesture(touched.name);
		}
	}

	// The food taken from a plate follows the finger; let go on the pet, it is eaten, elsewhere it goes back to its plate.
	void DragFood()
	{
		Vector3 finger = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		heldFood.position = new Vector3(finger.x, finger.y, heldFood.position.z);

		if (!Input.GetMouseButtonUp(0))
			return;

		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == gameObject
			&& FoodManager.Instance.FeedPet(heldFood.GetComponent<FoodInstance>().selectedFoodIndex))
		{
			// Clears the drag; FeedPet has already redrawn the plates.
			ReturnFoodInstant();
		}
		else
		{
			petFollowControls = false;
			heldFood.GetComponent<Animator>().Play("FoodReturn");
		}
	}

	// The mouth bites, a leg hops, the stomach and an eye react; the state turns gestures off until it ends.
	void PlayPartGesture(string part)
	{
		if (!gesturesEnabled)
			return;

		switch (part)
		{
			case "Mouth":
				animator.Play("Bite");
				break;
			case "Leg":
				animator.Play("LegHop");
				SoundManager.Instance.Play_LegHop();
				break;
			case "Stomach":
				animator.Play("Stomach");
				break;
			case "Eye":
				animator.Play("Eye");
				break;
		}
	}

	// The neck follows the finger up, never below its place in the room (bottomNeckLimit), and goes back on release.
	void GrabNeck()
	{
		if (gesturesEnabled)
		{
			initiateNeckDrag = true;
		}
	}

	void DragNeck()
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// x and z stay at the resting place, while y follows the finger but never drops below
		// bottomNeckLimit.
		neck.transform.position = new Vector3(tempNeckPosition.x, Mathf.Max(point.y, bottomNeckLimit), tempNeckPosition.z);
	}

	void ReleaseNeck()
	{
		if (initiateNeckDrag)
		{
			initiateNeckDrag = false;
			neck.transform.position = tempNeckPosition;
		}
	}

	// Stroking the pet fills happiness while the finger stays on it.
	void StrokePet()
	{
		if (!gesturesEnabled)
			return;

		// In the tutorial, a stroke counts only when happiness is exactly 20; it turns gestures
		// off and hands over to the tutorial coroutine, and it never sets stroking.
		if (VariablesManager.Instance.tutorialFinished < 1)
		{
			if (VariablesManager.Instance.happiness == 20)
			{
				gesturesEnabled = false;
				VariablesManager.Instance.StartCoroutine(VariablesManager.Instance.IncreaseHappinessFullTutorial());
			}
			return;
		}

		stroking = true;
		animator.Play("Cuddle");
		VariablesManager.Instance.FillHappiness();
	}

	// The pet takes the dumbbell and starts lifting.
	void LiftWeights()
	{
		// Ignored while the treadmill runs or the dumbbell is already out.
		if (runOnThreadmill != 0 || gymWeight.activeSelf)
			return;

		gesturesEnabled = false;
		cooldownFitness = 1;
		gymWeightIcon.SetActive(false);
		gymWeight.SetActive(true);
		animator.Play("LiftingWeights");
		// Sound and fitness gain start 0.5 s later; RunOnThreadmill and DefaultGymPosition cancel
		// this pending call.
		Invoke("BeginLiftingWeights", 0.5f);
	}

	void BeginLiftingWeights()
	{
		SoundManager.Instance.Play_LiftingWeights();

		if (VariablesManager.Instance.tutorialFinished < 1)
		{
			VariablesManager.Instance.StartCoroutine(VariablesManager.Instance.WeightsTutorial(25));
		}
		else
		{
			VariablesManager.Instance.FillFitness();
		}
	}

	// The pet runs on the treadmill, one speed level more a tap (up to 3).
	void RunOnThreadmill()
	{
		if (runOnThreadmill == 3)
			return;

		// When switching from weights, the dumbbell goes back and its pending start is cancelled
		// before the run begins.
		if (gymWeight.activeSelf)
		{
			CancelBeginLiftingWeights();
			gymWeight.SetActive(false);
			gymWeightIcon.SetActive(true);
			SoundManager.Instance.Stop_LiftingWeights();
			if (VariablesManager.Instance.stopFitnessDrop)
			{
				VariablesManager.Instance.StopFillFitness();
			}
		}

		gesturesEnabled = false;
		cooldownFitness = 1;
		runOnThreadmill++;
		animator.SetInteger("ThreadmillLevel", runOnThreadmill);
		VariablesManager.Instance.PositionPetAndShadowOnThreadmill();
		Invoke("BeginRunOnThreadmill", 0.5f);
	}

	void BeginRunOnThreadmill()
	{
		SoundManager.Instance.Stop_ThreadmillLevel1();
		SoundManager.Instance.Stop_ThreadmillLevel2();
		SoundManager.Instance.Stop_ThreadmillLevel3();

		switch (runOnThreadmill)
		{
			case 1:
				SoundManager.Instance.Play_ThreadmillLevel1();
				break;
			case 2:
				SoundManager.Instance.Play_ThreadmillLevel2();
				break;
			case 3:
				SoundManager.Instance.Play_ThreadmillLevel3();
				break;
		}

		if (VariablesManager.Instance.tutorialFinished < 1)
		{
			// The tutorial target rises with speed: level 1 gives 50, level 2 gives 75 and level 3
			// gives 100.
			VariablesManager.Instance.StartCoroutine(VariablesManager.Instance.IncreaseFitnessFullTutorial(25 + runOnThreadmill * 25));
		}
		else if (!startedRunningRegular)
		{
			startedRunningRegular = true;
			VariablesManager.Instance.FillFitness();
		}
	}

	/// <summary>
	/// need 1 shows the food icon and need 2 the fitness icon; any other value shows neither but
	/// still plays the cloud.
	/// </summary>
	public void ShowNeedMessage(int need)
	{
		Transform message = transform.Find("MessageHolder/AnimationHolder");
		message.localScale = Vector3.one;
		message.Find("Food").gameObject.SetActive(need == 1);
		message.Find("Fitness").gameObject.SetActive(need == 2);
		message.GetComponent<Animator>().Play("CloudMessageArrival");
		VariablesManager.Instance.messageShown = true;
	}

	public void ReturnFoodInstant()
	{
		if (petFollowControls)
		{
			petFollowControls = false;
			heldFood.SendMessage("ReturnFoodToOriginalPos");
		}
	}

	public void NoTickle()
	{
		if (stroking)
		{
			stroking = false;
			animator.Play("Idle");
			VariablesManager.Instance.StopFillHappiness();
		}
	}

	public void CheckAndDisableBall()
	{
	}

	// Exercise over: the dumbbell back on its place, the pet off the treadmill, fitness drops again.
	public void DefaultGymPosition()
	{
		CancelBeginLiftingWeights();
		CancelBeginRunOnThreadmill();

		if (runOnThreadmill != 0)
		{
			runOnThreadmill = 0;
			startedRunningRegular = false;
			animator.SetInteger("ThreadmillLevel", runOnThreadmill);
			SoundManager.Instance.Stop_ThreadmillLevel1();
			SoundManager.Instance.Stop_ThreadmillLevel2();
			SoundManager.Instance.Stop_ThreadmillLevel3();
			VariablesManager.Instance.PositionPetAndShadowOffThreadmill();
		}

		if (gymWeight.activeSelf)
		{
			gymWeight.SetActive(false);
			gymWeightIcon.SetActive(true);
			SoundManager.Instance.Stop_LiftingWeights();
		}

		animator.Play("Idle");
		cooldownFitness = 0;

		if (VariablesManager.Instance.stopFitnessDrop)
		{
			VariablesManager.Instance.StopFillFitness();
		}

		// During the tutorial, gestures stay off after exercise.
		if (VariablesManager.Instance.tutorialFinished >= 1)
		{
			gesturesEnabled = true;
		}
	}

	public void CancelBeginLiftingWeights()
	{
		CancelInvoke("BeginLiftingWeights");
	}

	public void CancelBeginRunOnThreadmill()
	{
		CancelInvoke("BeginRunOnThreadmill");
	}
}
