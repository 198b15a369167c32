/*
 * Exercises the recording room, where the pet listens through the microphone, repeats the voice it
 * heard and reports each phase through callbacks. OpenRoomHearing writes a synthetic WAV, points
 * Microphone.wavPath at it, builds a fresh house and opens the room. The tests then wait and read
 * the Pet animator's Talking integer, the room's AudioSource, its mixer routing and the
 * VoiceRepeater callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class RecordingTests
{
	/// <summary>Opens the recording room of a pet past its tutorial, with the microphone hearing a WAV made of (seconds, loudness) parts of a 220 Hz tone.</summary>
	private static void OpenRoomHearing(params float[] parts)
	{
		Microphone.wavPath = null;
		if (parts.Length > 0)
		{
			List<short> samples = new List<short>();
			// Parts come in pairs of seconds and loudness. Each pair adds seconds × 22050 samples
			// of a 220 Hz sine scaled by loudness × 32767; for example (1, 0.5) adds 22050 samples
			// peaking at 16383.
			for (int p = 0; p < parts.Length; p += 2)
				for (int i = 0; i < (int)(parts[p] * 22050); i++)
					samples.Add((short)(parts[p + 1] * 32767 * Math.Sin(2 * Math.PI * 220 * i / 22050)));
			Microphone.wavPath = Path.Combine(Path.GetTempPath(), "recording-tests-microphone.wav");
			using (BinaryWriter w = new BinaryWriter(File.Create(Microphone.wavPath)))
			{
				// A 44-byte PCM header: the RIFF size is 36 plus the data bytes, followed by a
				// 16-byte fmt chunk for format 1, one channel, 22050 Hz, 44100 bytes per second
				// (22050 × 2), 2-byte blocks and 16 bits. BinaryWriter writes each ASCII tag one
				// byte per char.
				w.Write("RIFF".ToCharArray()); w.Write(36 + samples.Count * 2); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(22050); w.Write(44100); w.Write((short)2); w.Write((short)16);
				w.Write("data".ToCharArray()); w.Write(samples.Count * 2);
				foreach (short s in samples) w.Write(s);
			}
		}
		Game.House();
		Game.Do("call VariablesManager OpenRecordingRoom");
	}

	private static int Talking { get { return Game.Find("Pet").GetComponent<Animator>().GetInteger("Talking"); } }

	[Fact]
	public void ThePetListensRepeatsTheVoiceAndListensAgain()
	{
		// The input is 0.5 of silence, 1 of half-loud tone, then 3 of silence. Talking is 1 while
		// listening at 1.2, 2 at 2.5 with the AudioSource playing the repeat, and 0 at 3.5; escape
		// restores Idle and the open sprite.
		OpenRoomHearing(0.5f, 0f, 1f, 0.5f, 3f, 0f);
		Assert.True(Game.Find("Canvas/RecordingRoom").activeInHierarchy);
		Assert.Equal("IdleRecording", Game.Find("Pet").GetComponent<Animator>().currentState);
		Assert.Equal("CloseRecRoom", VariablesManager.Instance.btn_RecRoom.sprite.name);
		Game.Do("wait 1.2");
		Assert.Equal(1, Talking);
		Game.Do("wait 1.3");
		Assert.Equal(2, Talking);
		Assert.True(Game.Find("Canvas/RecordingRoom").GetComponent<AudioSource>().isPlaying);
		Game.Do("wait 1");
		Assert.Equal(0, Talking);
		Game.Do("key Escape");
		Assert.False(Game.Find("Canvas/RecordingRoom").activeInHierarchy);
		Assert.Equal("Idle", Game.Find("Pet").GetComponent<Animator>().currentState);
		Assert.Equal("OpenRecRoom", VariablesManager.Instance.btn_RecRoom.sprite.name);
	}

	[Fact]
	public void EffectButtonsRouteTheVoiceAndMoveTheMarker()
	{
		OpenRoomHearing();
		Game.Do("wait 0.1");
		TalkAndRepeat talk = Game.Find("Canvas/RecordingRoom").GetComponent<TalkAndRepeat>();
		AudioSource source = talk.GetComponent<AudioSource>();
		float vertigo;
		// SoundEffect routes the room's AudioSource to effects[index], so index 9 comes back from
		// Game.Do as an IndexOutOfRange error.
		Assert.True(talk.audioMixer.GetFloat("VertigoParam", out vertigo));
		Assert.Equal(0.0249f, vertigo);
		Game.Do("call TalkAndRepeat SoundEffect 1");
		Assert.Same(talk.effects[1], source.outputAudioMixerGroup);
		talk.SoundEffectGroup(talk.effects[3]);
		Assert.Same(talk.effects[3], source.outputAudioMixerGroup);
		Assert.StartsWith("error: IndexOutOfRange", Game.Do("call TalkAndRepeat SoundEffect 9"));
		Game.Do("call TalkAndRepeat SelectButton Canvas/RecordingRoom/Effects/Monster");
		Assert.Equal(Game.Find("Canvas/RecordingRoom/Effects/Monster").transform.localPosition, Game.Find("Canvas/RecordingRoom/Selected").transform.localPosition);
		Assert.Equal("Monster", Game.Find("Canvas/RecordingRoom/Selected/Text").GetComponent<Text>().text);
	}

	[Fact]
	public void AVoiceBelowTheThresholdOrSilenceIsNotRepeated()
	{
		// Neither a tone at 0.09 loudness nor a null wavPath counts as a voice; both keep Talking
		// at 1 and play nothing.
		OpenRoomHearing(0.5f, 0f, 1f, 0.09f, 3f, 0f);
		Game.Do("wait 4");
		Assert.Equal(1, Talking);
		Assert.False(Game.Find("Canvas/RecordingRoom").GetComponent<AudioSource>().isPlaying);
		OpenRoomHearing();
		Game.Do("wait 4");
		Assert.Equal(1, Talking);
	}

	[Fact]
	public void WithHeadphonesOnListeningShowsAs3AndTakenOffAs1()
	{
		Microphone.wavPath = null;
		// Category 18, next item, bought once shows Talking 3; buying it a second time shows
		// Talking 1.
		foreach (int listening in new[] { 3, 1 })
		{
			Game.House();
			Game.Do("call VariablesManager OpenWardrobe");
			Game.Do("call RoomsAndWardrobe OpenItemCategory 18");
			Game.Do("call RoomsAndWardrobe NextInCategory 1");
			Game.Do("call RoomsAndWardrobe BuyCategoryItem");
			if (listening == 1) Game.Do("call RoomsAndWardrobe BuyCategoryItem");
			Game.Do("call VariablesManager CloseWardrobeShop");
			Game.Do("call VariablesManager OpenRecordingRoom");
			Game.Do("wait 0.1");
			Assert.Equal(listening, Talking);
		}
	}

	[Fact]
	public void CallbacksFollowListenTalkPlaybackLevelsEndThenListeningGoesOn()
	{
		// Two 0.3 bursts are split by 0.2 of silence. note drops consecutive repeats, so each run
		// of level callbacks logs once, and the gap logs as mute between two level runs inside a
		// single talk and end.
		OpenRoomHearing(0.3f, 0f, 0.3f, 0.5f, 0.2f, 0f, 0.3f, 0.5f, 3f, 0f);
		VoiceRepeater repeater = Game.Find("Canvas/RecordingRoom").GetComponent<VoiceRepeater>();
		List<string> log = new List<string>();
		Action<string> note = s => { if (log.Count == 0 || log[log.Count - 1] != s) log.Add(s); };
		repeater.RegisterStartListen(() => note("listen"));
		repeater.RegisterStartTalking(() => note("talk"));
		repeater.RegisterTalking(level => note("level"));
		repeater.RegisterTalkingLevelMute(level => note("mute"));
		repeater.RegisterEndTalking(() => note("end"));
		Game.Do("wait 4");
		Assert.Equal("listen talk level mute level end", string.Join(" ", log));
	}
}
