/*
 * Counts a round down once a second and shrinks a coloured fill bar in step. When the minutes run
 * out it calls CanvasInPenguins.Instance.GameOver(). Awake leaves the timer paused, so nothing
 * counts until UnpauseTimer runs. AddTime and the per-second tick both change seconds and the bar.
 * In the WhackAMole scene, pausing and unpausing also pause and resume that scene's manager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	private void Awake()
	{
		this.timer = base.GetComponent<Text>();
		this.gameoverCalled = false;
		this.gamePaused = true;
		this.timer.text = this.seconds.ToString();
		Timer.instance = this;
		// Needs an object named TimerBarr that has an Image; the bar always starts green.
		this.progressBar = GameObject.Find("TimerBarr").GetComponent<Image>();
		this.progressBar.color = Color.green;
	}

	private void SetSeconds(float startingTime)
	{
		this.seconds = startingTime;
		// This is the share of the bar that one second is worth. A start of 20 gives 0.05, so each
		// tick removes 0.05 and AddTime(5) gives back 0.25.
		this.reduceTimeRatio = 1f / startingTime;
		this.maxTime = startingTime;
	}

	public void AddTime(float sec)
	{
		this.seconds += sec;
		if (this.seconds > this.maxTime)
		{
			this.seconds = this.maxTime;
		}
		this.progressBar.fillAmount += this.reduceTimeRatio * sec;
		// These are the same limits Update uses: below 0.16 is red, below 0.5 is yellow, and
		// anything else is green.
		if (this.progressBar.fillAmount < 0.16f)
		{
			this.progressBar.color = Color.red;
		}
		else if (this.progressBar.fillAmount < 0.5f)
		{
			this.progressBar.color = Color.yellow;
		}
		else
		{
			this.progressBar.color = Color.green;
		}
	}

	private void PauseTimer()
	{
		this.gamePaused = true;
		if (Application.loadedLevelName.Equals("WhackAMole"))
		{
			Camera.main.GetComponent<WhackAMoleManager>().PauseGame();
		}
	}

	private void UnpauseTimer()
	{
		this.gamePaused = false;
		if (Application.loadedLevelName.Equals("WhackAMole"))
		{
			Camera.main.GetComponent<WhackAMoleManager>().UnpauseGame(0.2f);
		}
	}

	private void Update()
	{
		if (this.gamePaused)
		{
			return;
		}
		// miliseconds runs down from 100 at 100 per second, so this branch fires about once a
		// second.
		if (this.miliseconds <= 0f)
		{
			// At zero seconds a minute is borrowed. With minutes at 0 this makes -1, which
			// triggers the game-over branch below on the same frame.
			if (this.seconds <= 0f)
			{
				this.minutes -= 1f;
				this.seconds = 59f;
			}
			else if (this.seconds >= 0f)
			{
				this.seconds -= 1f;
				this.progressBar.fillAmount -= this.reduceTimeRatio;
				if (this.progressBar.fillAmount < 0.16f)
				{
					this.progressBar.color = Color.red;
				}
				else if (this.progressBar.fillAmount < 0.5f)
				{
					this.progressBar.color = Color.yellow;
				}
				else
				{
					this.progressBar.color = Color.green;
				}
			}
			this.miliseconds = 100f;
		}
		this.miliseconds -= Time.deltaTime * 100f;
		if (this.seconds < 10f)
		{
			this.secondsString = "0" + this.seconds.ToString();
		}
		else
		{
			this.secondsString = this.seconds.ToString();
		}
		// The label turns red for the last five seconds and white otherwise, and its alpha is
		// kept.
		if (this.seconds < 5f)
		{
			Color color = base.GetComponent<Text>().color;
			color.r = 1f;
			color.g = 0f;
			color.b = 0f;
			base.GetComponent<Text>().color = color;
		}
		else
		{
			Color color = base.GetComponent<Text>().color;
			color.r = 1f;
			color.g = 1f;
			color.b = 1f;
			base.GetComponent<Text>().color = color;
		}
		if (this.seconds <= 0f)
		{
			this.secondsString = "0";
		}
		if (this.miliseconds < 10f)
		{
			this.milisecondsString = "0" + ((int)this.miliseconds).ToString();
		}
		else
		{
			this.milisecondsString = ((int)this.miliseconds).ToString();
		}
		if (this.minutes < 0f)
		{
			this.timer.text = "0";
			// gameoverCalled makes GameOver fire only once, and setting gamePaused stops all later
			// Update work.
			if (!this.gameoverCalled)
			{
				this.gameoverCalled = true;
				this.gamePaused = true;
				CanvasInPenguins.Instance.GameOver();
			}
			return;
		}
		this.timer.text = this.secondsString.ToString();
	}

	public Text timer;

	public float minutes;

	private float miliseconds;

	private string secondsString;

	private string milisecondsString;

	public float seconds = 20f;

	public bool gameoverCalled;

	public bool gamePaused;

	public static Timer instance;

	private Image progressBar;

	private float reduceTimeRatio;

	public float maxTime;
}
