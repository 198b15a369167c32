using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance
	{
		get
		{
			if (SoundManager.instance == null)
			{
				SoundManager.instance = (FindObjectOfType(typeof(SoundManager)) as SoundManager);
			}
			return SoundManager.instance;
		}
	}

	private static SoundManager instance;

	public static int soundOn = 1;

	public static int musicOn = 1;

	public static bool forceTurnOff;

	public AudioSource legHop;

	public void Play_ButtonClick4()
	{
	}

	public void Play_DrinkPotion()
	{
	}

	public void Play_EarnMoney()
	{
	}

	public void Play_GameplayMusicMiniGames1()
	{
	}

	public void Play_GameplayMusicMiniGames2()
	{
	}

	public void Play_LevelUp()
	{
	}

	public void Play_PetSnoring()
	{
	}

	public void Play_PetWakingUp()
	{
	}

	public void Play_PopupOpen()
	{
	}

	public void Play_SpendMoney()
	{
	}

	public void Play_SwitchOnOff()
	{
	}

	public void Stop_GameplayMusicMiniGames1()
	{
	}

	public void Stop_GameplayMusicMiniGames2()
	{
	}

	public void Stop_LegHop()
	{
		legHop.Stop();
	}

	public void Stop_LiftingWeights()
	{
	}

	public void Stop_PetSnoring()
	{
	}

	public void Stop_ThreadmillLevel1()
	{
	}

	public void Stop_ThreadmillLevel2()
	{
	}

	public void Stop_ThreadmillLevel3()
	{
	}
}
