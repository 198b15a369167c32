/*
 * Handles the Get Coins panel's buttons. Closing restores the money label kept in lastMoneyObj,
 * showing the current balance, and the escape-button location saved before opening; the games-room
 * button hands over to VariablesManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCoins : MonoBehaviour
{
	public static Text lastMoneyObj;

	public void CloseGetCoins()
	{
		SoundManager.Instance.Play_ButtonClick4();

		VariablesManager.Instance.moneyText = lastMoneyObj;
		VariablesManager.Instance.moneyText.text = VariablesManager.money.ToString();
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.Instance.previousLocationForEscapeButton;

		// Parrot sounds return only when the restored location is Default.
		if (VariablesManager.Instance.currentLocationForEscapeButton == VariablesManager.location.Default)
		{
			VariablesManager.Instance.parrotNoSounds = false;
		}

		gameObject.SetActive(false);
	}

	// The games room opened from here returns here when it closes (VariablesManager.CloseMiniGamesRoom).
	public void ShowMiniGamesRoom()
	{
		VariablesManager.Instance.ShowMiniGamesRoom();
		VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.GameRoomFromGetCoins;
		gameObject.SetActive(false);
	}
}
