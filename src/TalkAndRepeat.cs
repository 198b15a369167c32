/*
 * Drives the pet's talking animation from a VoiceRepeater on the same object. It also routes that
 * object's AudioSource through a chosen Audio Mixer group to change how the repeated voice sounds.
 * Callbacks are registered in Awake, which Unity runs before Start, so they are in place when
 * Start begins talking.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class TalkAndRepeat : MonoBehaviour
{
	private VoiceRepeater voiceRepeater;
	private GameObject pet;
	private Transform selected;
    public AudioMixer audioMixer;
    public AudioMixerGroup[] effects;
    void Start()
    {
        // VertigoParam must be exposed on the mixer; otherwise SetFloat leaves it unchanged.
        audioMixer.SetFloat("VertigoParam", 0.024900000f);
        Debug.Log("Poceo s mrndzanje");
        voiceRepeater.StartTalking(null, 44100);
    }

    void Awake()
	{
		pet = GameObject.FindGameObjectWithTag("Pet");
		selected = transform.Find("Selected");
		voiceRepeater = GetComponent<VoiceRepeater>();
		voiceRepeater.RegisterStartListen(StartedListening);
		voiceRepeater.RegisterStartTalking(StartedListening);
		voiceRepeater.RegisterEndTalking(DoneRepeating);
		voiceRepeater.RegisterTalking(Talk);
		voiceRepeater.RegisterTalkingLevelMute(Mute);
		Application.HasUserAuthorization(UserAuthorization.Microphone);
	}

	/// <summary>
	/// Also registered as the start-talking callback, so both phases set Talking to 3 when
	/// RoomsAndWardrobe reports an ear covered and to 1 otherwise. Talk then switches it to 2 and
	/// DoneRepeating back to 0, and nothing changes while the pet is inactive.
	/// </summary>
	private void StartedListening()
	{
		if (pet.activeSelf)
		{
			if (RoomsAndWardrobe.Instance.earCovered)
			{
				Gestures.Instance.animator.SetInteger("Talking", 3);
			}
			else
			{
				Gestures.Instance.animator.SetInteger("Talking", 1);
			}
		}
	}

	private void StartedRepeating()
	{
	}
	        

    private void DoneRepeating()
	{
		if (pet.activeSelf)
		{
			Gestures.Instance.animator.SetInteger("Talking", 0);
		}
	}

	private void Talk(float sound)
	{
		if (pet.activeSelf)
		{
			Gestures.Instance.animator.SetInteger("Talking", 2);
		}
	}

	private void Mute(float sound)
	{
	}


    public void SoundEffectGroup(AudioMixerGroup group)
    {
        GetComponent<AudioSource>().outputAudioMixerGroup = group;
        
    }

    /// <summary>
    /// index must lie within effects, or the lookup throws IndexOutOfRangeException.
    /// </summary>
    public void SoundEffect(int index)
    {
        GetComponent<AudioSource>().outputAudioMixerGroup = effects[index];

        Debug.Log("Effets: " + effects[index].name + "aaaaa: "+ GetComponent<AudioSource>().outputAudioMixerGroup.name);
    }

    /// <summary>
    /// Moves the Selected marker onto btn and copies btn's label, so both need a Text component on
    /// their first child.
    /// </summary>
    public void SelectButton(Button btn)
    {
        selected.GetComponent<RectTransform>().anchoredPosition = btn.GetComponent<RectTransform>().anchoredPosition;
        selected.GetChild(0).GetComponent<Text>().text = btn.transform.GetChild(0).GetComponent<Text>().text;
    }
}
