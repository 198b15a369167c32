using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance
	{
		get
		{
			if (AdsManager.instance == null)
			{
				AdsManager.instance = (FindObjectOfType(typeof(AdsManager)) as AdsManager);
			}
			return AdsManager.instance;
		}
	}

	private static AdsManager instance;

	public string adMobAppID = "ca-app-pub-0000000000000000~0000000000";

	public string startInterstitalAdMobId = "ca-app-pub-0000000000000000/0000000000";

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void IsVideoRewardAvailable(string placement)
	{
	}

	public void ShowVideoReward()
	{
	}

	public void ShowInterstitial()
	{
	}

	public void OpenPrivacyPolicy()
	{
	}
}
