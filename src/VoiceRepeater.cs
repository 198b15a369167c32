/*
 * Talk and repeat: listens to the microphone, notices when the player starts talking (a sample louder than
 * threshold) and stops (silenceTime of quiet), then plays what was said back on this object's AudioSource and
 * listens again. Callbacks: StartListen when listening begins (StartTalking, or the object enabled again),
 * StartTalking when the player's voice is heard, Talking(level) or TalkingLevelMute(level) each frame of the
 * playback as the played level is above or below threshold, EndTalking when the playback is over.
 */
using System;
using UnityEngine;

public class VoiceRepeater : MonoBehaviour
{
	private enum Phase { Off, Listening, Recording, Repeating }

	public float threshold = 0.1f;

	public float silenceTime = 0.5f;

	public int maxRecordingSeconds = 10;

	private Action startListen;
	private Action startTalking;
	private Action endTalking;
	private Action<float> talking;
	private Action<float> talkingLevelMute;

	private AudioSource audioSource;
	private AudioClip microphoneClip;
	private string device;
	private int frequency;
	private bool started;
	private Phase phase;
	private int readPosition;
	private float[] recording;
	private int recordedSamples;
	private int quietSamples;
	private float[] repeated;
	private float repeatTime;

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	void OnEnable()
	{
		if (started)
		{
			Listen();
		}
	}

	void OnDisable()
	{
		if (phase != Phase.Off)
		{
			Microphone.End(device);
			audioSource.Stop();
			phase = Phase.Off;
		}
	}

	public void StartTalking(string microphoneDevice, int frequency)
	{
		device = microphoneDevice;
		this.frequency = frequency;
		started = true;
		Listen();
	}

	public void RegisterStartListen(Action callback)
	{
		startListen += callback;
	}

	public void RegisterStartTalking(Action callback)
	{
		startTalking += callback;
	}

	public void RegisterEndTalking(Action callback)
	{
		endTalking += callback;
	}

	public void RegisterTalking(Action<float> callback)
	{
		talking += callback;
	}

	public void RegisterTalkingLevelMute(Action<float> callback)
	{
		talkingLevelMute += callback;
	}

	private void Listen()
	{
		microphoneClip = Microphone.Start(device, true, maxRecordingSeconds, frequency);
		recording = new float[microphoneClip.samples];
		readPosition = 0;
		phase = Phase.Listening;
		if (startListen != null)
		{
			startListen();
		}
	}

	void Update()
	{
		if (phase == Phase.Listening || phase == Phase.Recording)
		{
			int position = Microphone.GetPosition(device);
			int count = (position - readPosition + microphoneClip.samples) % microphoneClip.samples;
			if (count > 0)
			{
				float[] samples = new float[count];
				microphoneClip.GetData(samples, readPosition);
				readPosition = position;
				Hear(samples);
			}
		}
		else if (phase == Phase.Repeating)
		{
			if (!audioSource.isPlaying)
			{
				// What the microphone heard during the playback is the pet's own voice: skip it.
				readPosition = Microphone.GetPosition(device);
				phase = Phase.Listening;
				if (endTalking != null)
				{
					endTalking();
				}
				return;
			}
			int from = Mathf.Min((int)(repeatTime * frequency), repeated.Length);
			repeatTime += Time.deltaTime;
			int to = Mathf.Min((int)(repeatTime * frequency), repeated.Length);
			float level = 0f;
			for (int i = from; i < to; i++)
			{
				level = Mathf.Max(level, Mathf.Abs(repeated[i]));
			}
			if (level > threshold)
			{
				if (talking != null)
				{
					talking(level);
				}
			}
			else if (talkingLevelMute != null)
			{
				talkingLevelMute(level);
			}
		}
	}

	/// <summary>Samples just recorded: waits for a loud one, keeps what follows, repeats it after silenceTime of quiet.</summary>
	private void Hear(float[] samples)
	{
		foreach (float sample in samples)
		{
			bool loud = Mathf.Abs(sample) > threshold;
			if (phase == Phase.Listening)
			{
				if (!loud)
				{
					continue;
				}
				phase = Phase.Recording;
				recordedSamples = 0;
				quietSamples = 0;
				if (startTalking != null)
				{
					startTalking();
				}
			}
			recording[recordedSamples++] = sample;
			quietSamples = loud ? 0 : quietSamples + 1;
			if (quietSamples >= silenceTime * frequency || recordedSamples == recording.Length)
			{
				Repeat(recordedSamples - quietSamples);
				return;
			}
		}
	}

	private void Repeat(int length)
	{
		repeated = new float[length];
		Array.Copy(recording, repeated, length);
		AudioClip clip = AudioClip.Create("Repeat", length, 1, frequency, false);
		clip.SetData(repeated, 0);
		audioSource.clip = clip;
		audioSource.Play();
		repeatTime = 0f;
		phase = Phase.Repeating;
	}
}
