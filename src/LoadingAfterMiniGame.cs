/*
 * Loads MainScene as soon as this component starts.
 */
using UnityEngine;

public class LoadingAfterMiniGame : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel("MainScene");
	}
}
