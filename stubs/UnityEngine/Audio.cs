// Part of the engine stand-in (stubs/UnityEngine): audio sources and clips, the microphone (read from a WAV file), mixers.
using System;
using System.IO;
using System.Text;
using UnityEngine.Audio;

namespace UnityEngine
{
	/// <summary>Samples kept in memory (interleaved); a clip made with a name only is a blank placeholder of length 0.</summary>
	public class AudioClip : Object
	{
		private float[] data = new float[0];

		public int samples { get; private set; }

		public int channels { get; private set; } = 1;

		public int frequency { get; private set; }

		public AudioClip() { }

		public AudioClip(string name) { this.name = name; }

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip(name);
			clip.samples = Math.Max(0, lengthSamples);
			clip.channels = Math.Max(1, channels);
			clip.frequency = frequency;
			clip.data = new float[clip.samples * clip.channels];
			return clip;
		}

		/// <summary>Copies samples from offsetSamples on into data, wrapping round the end of the clip.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			if (this.data.Length == 0) return false;
			int n = this.data.Length;
			int start = (int)(((long)offsetSamples * channels % n + n) % n);
			for (int i = 0; i < data.Length; i++) data[i] = this.data[(start + i) % n];
			return true;
		}

		/// <summary>Copies data into the clip from offsetSamples on, wrapping round the end of the clip.</summary>
		public bool SetData(float[] data, int offsetSamples)
		{
			if (this.data.Length == 0) return false;
			int n = this.data.Length;
			int start = (int)(((long)offsetSamples * channels % n + n) % n);
			for (int i = 0; i < data.Length; i++) this.data[(start + i) % n] = data[i];
			return true;
		}

		internal void SetSample(long index, float value)
		{
			if (data.Length > 0) data[index % data.Length] = value;
		}
	}

	/// <summary>Play and Stop set isPlaying; a clip with a length stops by itself once it has played through (simulated time).</summary>
	public class AudioSource : Behaviour
	{
		private bool playing;
		private float endsAt;

		public AudioClip clip;

		public float volume = 1f;

		public float pitch = 1f;

		public bool loop;

		public AudioMixerGroup outputAudioMixerGroup;

		public AudioSource() { }

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && endsAt > 0f && Time.time >= endsAt) playing = false;
				return playing;
			}
		}

		public void Play()
		{
			playing = true;
			float len = clip != null ? clip.length : 0f;
			endsAt = len > 0f && pitch != 0f ? Time.time + len / Math.Abs(pitch) : 0f;
		}

		public void Stop() { playing = false; }
	}

	/// <summary>
	/// One stand-in microphone. Its clip fills as simulated (unscaled) time passes with the samples of the WAV file named by
	/// wavPath (PET_MIC_WAV; 16-bit PCM, mono or stereo, mixed to mono and resampled to the asked frequency),
	/// then silence; all silence when wavPath is unset.
	/// </summary>
	public static class Microphone
	{
		public static string wavPath = Environment.GetEnvironmentVariable("PET_MIC_WAV");

		private static AudioClip clip;
		private static float[] source = new float[0];
		private static bool looping;
		private static bool recording;
		private static float startedAt;
		private static long written;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			if (frequency <= 0) frequency = 44100;
			if (lengthSec <= 0) lengthSec = 1;
			clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			source = ReadWav(wavPath, frequency);
			looping = loop;
			recording = true;
			startedAt = Time.realtimeSinceStartup;
			written = 0;
			return clip;
		}

		public static void End(string deviceName)
		{
			Advance();
			recording = false;
		}

		/// <summary>Samples recorded so far (wrapping round the clip when looping); 0 when not recording.</summary>
		public static int GetPosition(string deviceName)
		{
			Advance();
			if (!recording || clip == null) return 0;
			return (int)(written % clip.samples);
		}

		private static void Advance()
		{
			if (!recording || clip == null) return;
			int n = clip.samples;
			long due = (long)Math.Round((double)(Time.realtimeSinceStartup - startedAt) * clip.frequency);
			if (!looping && due > n) due = n;
			for (long i = Math.Max(written, due - n); i < due; i++)
				clip.SetSample(i, i < source.Length ? source[i] : 0f);
			if (due > written) written = due;
			if (!looping && written >= n) recording = false;
		}

		/// <summary>The file's samples mixed to mono at the given frequency; none when the path is unset or unreadable.</summary>
		private static float[] ReadWav(string path, int frequency)
		{
			if (string.IsNullOrEmpty(path)) return new float[0];
			try
			{
				byte[] b = File.ReadAllBytes(path);
				if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
					throw new InvalidDataException("not a RIFF/WAVE file");
				int format = 0, channels = 0, rate = 0, bits = 0, dataStart = -1, dataLength = 0;
				int pos = 12;
				while (pos + 8 <= b.Length)
				{
					string id = Encoding.ASCII.GetString(b, pos, 4);
					int len = BitConverter.ToInt32(b, pos + 4);
					int body = pos + 8;
					if (id == "fmt " && body + 16 <= b.Length)
					{
						format = BitConverter.ToUInt16(b, body);
						channels = BitConverter.ToUInt16(b, body + 2);
						rate = BitConverter.ToInt32(b, body + 4);
						bits = BitConverter.ToUInt16(b, body + 14);
					}
					else if (id == "data")
					{
						dataStart = body;
						dataLength = Math.Min(len < 0 ? int.MaxValue : len, b.Length - body);
						break;
					}
					if (len < 0) break;
					pos = body + len + (len & 1);
				}
				if ((format != 1 && format != 0xFFFE) || bits != 16 || channels < 1 || rate <= 0 || dataStart < 0)
					throw new InvalidDataException("only 16-bit PCM WAV files are read");
				int frames = dataLength / (2 * channels);
				float[] mono = new float[frames];
				for (int f = 0; f < frames; f++)
				{
					float sum = 0f;
					for (int c = 0; c < channels; c++) sum += BitConverter.ToInt16(b, dataStart + (f * channels + c) * 2) / 32768f;
					mono[f] = sum / channels;
				}
				if (rate == frequency || frames == 0) return mono;
				float[] resampled = new float[(long)frames * frequency / rate];
				for (long i = 0; i < resampled.Length; i++) resampled[i] = mono[Math.Min(frames - 1, i * rate / frequency)];
				return resampled;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Microphone: cannot read " + path + ": " + e.Message);
				return new float[0];
			}
		}
	}
}

namespace UnityEngine.Audio
{
	/// <summary>Keeps the floats set on it.</summary>
	public class AudioMixer : Object
	{
		private System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();

		public AudioMixer() { }

		public AudioMixer(string name) { this.name = name; }

		public bool SetFloat(string name, float value)
		{
			floats[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return floats.TryGetValue(name, out value); }
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixerGroup() { }

		public AudioMixerGroup(string name) { this.name = name; }
	}
}
