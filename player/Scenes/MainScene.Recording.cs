// Scene table: the main scene's recording room (Canvas/RecordingRoom, hidden until opened): TalkAndRepeat with its
// VoiceRepeater and AudioSource, the voice mixer and its effect groups, the effect buttons and their Selected marker,
// and the open/close button sprites that VariablesManager copies.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class SceneTable
{
	static partial void MainSceneRecording()
	{
		Obj("Pet").tag = "Pet";
		const string room = "Canvas/RecordingRoom";
		Obj(room + "/ButtonReferences/CloseRecRoom").GetComponent<Image>().sprite = new Sprite("CloseRecRoom");
		Obj(room + "/ButtonReferences/OpenRecRoom").GetComponent<Image>().sprite = new Sprite("OpenRecRoom");

		TalkAndRepeat talk = Add<TalkAndRepeat>(room);
		Add<VoiceRepeater>(room);
		talk.audioMixer = new AudioMixer("VoiceMixer");
		string[] effects = { "Normal", "Chipmunk", "Monster", "Vertigo" };
		talk.effects = new AudioMixerGroup[effects.Length];
		for (int i = 0; i < effects.Length; i++)
		{
			talk.effects[i] = new AudioMixerGroup(effects[i]);
			GameObject button = Obj(room + "/Effects/" + effects[i]);
			button.AddComponent<Button>();
			((RectTransform)button.transform).anchoredPosition = new Vector2(-300f + 200f * i, -500f);
			Obj(room + "/Effects/" + effects[i] + "/Text").GetComponent<Text>().text = effects[i];
		}
		Obj(room).GetComponent<AudioSource>().outputAudioMixerGroup = talk.effects[0];
		((RectTransform)Obj(room + "/Selected").transform).anchoredPosition = new Vector2(-300f, -500f);
		Obj(room + "/Selected/Text").GetComponent<Text>().text = effects[0];
	}
}
