using System;
using UnityEngine;

public class VoiceRepeater : MonoBehaviour
{
	public void StartTalking(string microphoneDevice, int frequency)
	{
	}

	public void RegisterStartListen(Action callback)
	{
	}

	public void RegisterStartTalking(Action callback)
	{
	}

	public void RegisterEndTalking(Action callback)
	{
	}

	public void RegisterTalking(Action<float> callback)
	{
	}

	public void RegisterTalkingLevelMute(Action<float> callback)
	{
	}
}
