/*
 * Keeps a pause flag that PauseGame sets at once and UnpauseGame clears after a delay.
 */
using UnityEngine;

public class WhackAMoleManager : MonoBehaviour
{
	[HideInInspector]
	public bool gamePaused;

	public void PauseGame()
	{
		// Drops any pending delayed unpause, so it cannot undo this pause.
		CancelInvoke("Unpause");
		gamePaused = true;
	}

	public void UnpauseGame(float delay)
	{
		Invoke("Unpause", delay);
	}

	private void Unpause()
	{
		gamePaused = false;
	}
}
