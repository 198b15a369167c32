/*
 * Shows and hides pop-up menus by playing Animator states.
 */
using System.Collections;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public GameObject[] disabledObjects;

	public void ShowPopUpMenu(GameObject menu)
	{
		menu.SetActive(true);
		menu.GetComponent<Animator>().Play("Open");
	}

	public void ClosePopUpMenu(GameObject menu)
	{
		menu.GetComponent<Animator>().Play("MainMenuClosed");
		StartCoroutine(DisablePopUpMenu(menu));
	}

	private IEnumerator DisablePopUpMenu(GameObject menu)
	{
		// After 0.9 s the menu is turned off only if it is still in MainMenuClosed, so reopening
		// it during the wait keeps it shown.
		yield return new WaitForSeconds(0.9f);
		if (menu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MainMenuClosed"))
		{
			menu.SetActive(false);
		}
	}
}
