using UnityEngine;

public class WhackAMoleManager : MonoBehaviour
{
	public void PauseGame()
	{
	}

	public void UnpauseGame(float delay)
	{
	}
}
