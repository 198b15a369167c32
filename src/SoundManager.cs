/*
 * Plays the game's sound effects and music through AudioSource fields set in the Inspector, using
 * one instance that survives scene loads and is reached through Instance. Each public Play_ method
 * sends its source through one of three gates: effects check soundOn, pet sounds also check
 * forceTurnOff, and music checks musicOn. The Stop_ methods stop a source with no check. The flags
 * are static and shared by every caller, so a value other than 1, or forceTurnOff set to true,
 * silences later Play_ calls without stopping sounds already playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance
	{
		get
		{
			// If Awake has not run yet, the instance is looked up in the scene. When no
			// SoundManager exists the result stays null, and the search runs again on the next
			// call.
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

	public AudioSource buttonClick4;

	public AudioSource drinkPotion;

	public AudioSource earnMoney;

	public AudioSource spendMoney;

	public AudioSource levelUp;

	public AudioSource popupOpen;

	public AudioSource switchOnOff;

	public AudioSource petSnoring;

	public AudioSource petWakingUp;

	public AudioSource legHop;

	public AudioSource liftingWeights;

	public AudioSource threadmillLevel1;

	public AudioSource threadmillLevel2;

	public AudioSource threadmillLevel3;

	public AudioSource gameplayMusicMiniGames1;

	public AudioSource gameplayMusicMiniGames2;

	void Awake()
	{
		// A second SoundManager destroys only its own component (Destroy(this)), not its
		// GameObject, and the first one stays in Instance.
		if (instance != null && instance != this)
		{
			Destroy(this);
			return;
		}

		instance = this;
		// Keeps this object and its AudioSources alive across Application.LoadLevel, so Instance
		// stays valid in every scene.
		DontDestroyOnLoad(gameObject);
	}

	void PlaySound(AudioSource sound)
	{
		if (soundOn == 1)
		{
			sound.Play();
		}
	}

	/// <summary>
	/// Pet sounds have an extra mute: ShowMiniGamesRoom sets forceTurnOff to true and
	/// CloseMiniGamesRoom sets it back to false.
	/// </summary>
	void PlayPetSound(AudioSource sound)
	{
		if (soundOn == 1 && !forceTurnOff)
		{
			sound.Play();
		}
	}

	void PlayMusic(AudioSource music)
	{
		if (musicOn == 1)
		{
			music.Play();
		}
	}

	public void Play_ButtonClick4()
	{
		PlaySound(buttonClick4);
	}

	public void Play_DrinkPotion()
	{
		PlaySound(drinkPotion);
	}

	public void Play_EarnMoney()
	{
		PlaySound(earnMoney);
	}

	public void Play_GameplayMusicMiniGames1()
	{
		PlayMusic(gameplayMusicMiniGames1);
	}

	public void Play_GameplayMusicMiniGames2()
	{
		PlayMusic(gameplayMusicMiniGames2);
	}

	public void Play_LegHop()
	{
		PlayPetSound(legHop);
	}

	public void Play_LiftingWeights()
	{
		PlayPetSound(liftingWeights);
	}

	public void Play_ThreadmillLevel1()
	{
		PlayPetSound(threadmillLevel1);
	}

	public void Play_ThreadmillLevel2()
	{
		PlayPetSound(threadmillLevel2);
	}

	public void Play_ThreadmillLevel3()
	{
		PlayPetSound(threadmillLevel3);
	}

	public void Play_LevelUp()
	{
		PlaySound(levelUp);
	}

	public void Play_PetSnoring()
	{
		PlayPetSound(petSnoring);
	}

	public void Play_PetWakingUp()
	{
		PlayPetSound(petWakingUp);
	}

	public void Play_PopupOpen()
	{
		PlaySound(popupOpen);
	}

	public void Play_SpendMoney()
	{
		PlaySound(spendMoney);
	}

	public void Play_SwitchOnOff()
	{
		PlaySound(switchOnOff);
	}

	/// <summary>
	/// Stop methods ignore soundOn and musicOn, so a source started before the player muted can
	/// still be stopped.
	/// </summary>
	public void Stop_GameplayMusicMiniGames1()
	{
		gameplayMusicMiniGames1.Stop();
	}

	public void Stop_GameplayMusicMiniGames2()
	{
		gameplayMusicMiniGames2.Stop();
	}

	public void Stop_LegHop()
	{
		legHop.Stop();
	}

	public void Stop_LiftingWeights()
	{
		liftingWeights.Stop();
	}

	public void Stop_PetSnoring()
	{
		petSnoring.Stop();
	}

	public void Stop_ThreadmillLevel1()
	{
		threadmillLevel1.Stop();
	}

	public void Stop_ThreadmillLevel2()
	{
		threadmillLevel2.Stop();
	}

	public void Stop_ThreadmillLevel3()
	{
		threadmillLevel3.Stop();
	}
}
