/*
 * Counts the time reward down: timeRewardPeriod seconds after the coins are collected they can be
 * collected again. It lives through every scene, so the countdown goes on in the mini-games, and
 * keeps its state in PlayerPrefs, so that it goes on across a restart, less the time the app was
 * closed or in the background. fillAmounts[0] is the share of the countdown that has passed, shown
 * by the main scene's progress bar.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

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

	public float timeRewardPeriod = 300f;

	private float secondsLeft;

	private bool ticking;

	private void Awake()
	{
		// A main scene loaded again finds the countdown already running and drops its own copy.
		if (TimerTick.instance != null && TimerTick.instance != this)
		{
			Destroy(gameObject);
			return;
		}
		TimerTick.instance = this;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);

		GlobalVariables.timeRewardStatus = PlayerPrefs.GetInt("TimeRewardStatus", GlobalVariables.timeRewardStatus);
		if (GlobalVariables.timeRewardStatus == 1)
		{
			StartTicking(true, -1);
		}
	}

	// continueSaved: go on with the saved countdown (true at start-up), or start a full one. index
	// names the countdown; the time reward (-1 or 0) is the only one.
	public void StartTicking(bool continueSaved, int index)
	{
		secondsLeft = timeRewardPeriod;
		if (continueSaved)
		{
			secondsLeft = PlayerPrefs.GetFloat("TimeRewardLeft", timeRewardPeriod) - SecondsSinceSaved();
		}
		ticking = true;
		fillAmounts[0] = Mathf.Clamp01(1f - secondsLeft / timeRewardPeriod);
		SaveTimeReward();
	}

	private void Update()
	{
		if (!ticking)
		{
			return;
		}
		// Real time: a paused mini-game (timeScale 0) does not stop the countdown.
		secondsLeft -= Time.unscaledDeltaTime;
		fillAmounts[0] = Mathf.Clamp01(1f - secondsLeft / timeRewardPeriod);

		bool inMainScene = Application.loadedLevelName.Equals("MainScene") && VariablesManager.Instance != null;
		if (inMainScene)
		{
			Transform timeRewardTransform = VariablesManager.Instance.transform.Find("Interface/RightBtnsBg/ButtonTimeReward");
			timeRewardTransform.Find("ProgressBar").GetComponent<Image>().fillAmount = fillAmounts[0];
			int seconds = Mathf.CeilToInt(Mathf.Max(secondsLeft, 0f));
			timeRewardTransform.Find("TimerHolder/TimerText").GetComponent<Text>().text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}

		if (secondsLeft <= 0f)
		{
			ticking = false;
			GlobalVariables.timeRewardStatus = 2;
			SaveTimeReward();
			if (inMainScene)
			{
				VariablesManager.Instance.TimeRewardDone();
			}
		}
	}

	private float SecondsSinceSaved()
	{
		string saved = PlayerPrefs.GetString("TimeRewardDate", string.Empty);
		if (saved.Equals(string.Empty))
		{
			return 0f;
		}
		return (float)(DateTime.Now - DateTime.FromBinary(long.Parse(saved))).TotalSeconds;
	}

	private void SaveTimeReward()
	{
		PlayerPrefs.SetInt("TimeRewardStatus", GlobalVariables.timeRewardStatus);
		PlayerPrefs.SetFloat("TimeRewardLeft", secondsLeft);
		PlayerPrefs.SetString("TimeRewardDate", DateTime.Now.ToBinary().ToString());
	}

	private void OnApplicationPause(bool status)
	{
		if (status)
		{
			SaveTimeReward();
			PlayerPrefs.Save();
		}
		else if (ticking)
		{
			secondsLeft -= SecondsSinceSaved();
		}
	}

	private void OnApplicationQuit()
	{
		SaveTimeReward();
	}
}
