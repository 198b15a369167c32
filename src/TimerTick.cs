using UnityEngine;

public class TimerTick : MonoBehaviour
{
	public static TimerTick Instance
	{
		get
		{
			if (TimerTick.instance == null)
			{
				TimerTick.instance = (FindObjectOfType(typeof(TimerTick)) as TimerTick);
			}
			return TimerTick.instance;
		}
	}

	private static TimerTick instance;

	[HideInInspector]
	public float[] fillAmounts = new float[1];

	public void StartTicking(bool flag, int index)
	{
	}
}
