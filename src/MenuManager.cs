using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public GameObject[] disabledObjects;

	public void ShowPopUpMenu(GameObject menu)
	{
	}

	public void ClosePopUpMenu(GameObject menu)
	{
	}
}
