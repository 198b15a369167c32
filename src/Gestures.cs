using UnityEngine;

public class Gestures : MonoBehaviour
{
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
	public bool gesturesEnabled;

	[HideInInspector]
	public bool petFollowControls;

	[HideInInspector]
	public bool initiateNeckDrag;

	[HideInInspector]
	public Vector3 tempNeckPosition;

	[HideInInspector]
	public float bottomNeckLimit;

	[HideInInspector]
	public float cooldownFitness;

	[HideInInspector]
	public int runOnThreadmill;

	[HideInInspector]
	public bool startedRunningRegular;

	public void ShowNeedMessage(int need)
	{
	}

	public void ReturnFoodInstant()
	{
	}

	public void NoTickle()
	{
	}

	public void CheckAndDisableBall()
	{
	}

	public void DefaultGymPosition()
	{
	}

	public void CancelBeginLiftingWeights()
	{
	}

	public void CancelBeginRunOnThreadmill()
	{
	}
}
