/*
 * Test harness that forces landscape, awards a random coin amount and adds it to the shared total
 * when returning to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameTest : MonoBehaviour
{
	private int money;

	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void AddSomeMoney()
	{
		// The integer overload excludes the upper bound, giving 5 to 99.
		money = UnityEngine.Random.Range(5, 100);
		GameObject.Find("MoneyText").GetComponent<Text>().text = "Money given: " + money;
	}

	public void ExitMiniGame()
	{
		VariablesManager.money += money;
		Application.LoadLevel("MainScene");
	}
}
