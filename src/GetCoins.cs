using UnityEngine;
using UnityEngine.UI;

public class GetCoins : MonoBehaviour
{
	public static Text lastMoneyObj;

	public void CloseGetCoins()
	{
	}
}
