// Part of the engine stand-in (stubs/UnityEngine): Animator and Animation remember what was played; nothing moves, but a
// clip whose end the code relies on (scene data) leaves its end value once it has played for its length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Blank placeholder clip: length 0.</summary>
	public class AnimationClip : Object
	{
		public float length;

		public AnimationClip() { }

		public AnimationClip(string name) { this.name = name; }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController() { }

		public RuntimeAnimatorController(string name) { this.name = name; }
	}

	/// <summary>The state an Animator last played, answered by GetCurrentAnimatorStateInfo.</summary>
	public struct AnimatorStateInfo
	{
		private readonly string stateName;

		public AnimatorStateInfo(string stateName) { this.stateName = stateName; }

		public string name { get { return stateName ?? ""; } }

		/// <summary>True for the state's name, with or without the "Base Layer." prefix on either side.</summary>
		public bool IsName(string n)
		{
			string s = name;
			if (n == null) return false;
			return n == s || n == "Base Layer." + s || s == "Base Layer." + n;
		}
	}

	/// <summary>What a clip leaves when it has played for its length: a colour on the object's Image, or the object shown or hidden.</summary>
	public class AnimatorClipEnd
	{
		public float length;
		public Color? color;
		public bool? active;
	}

	/// <summary>Remembers the state last played and the parameters set on it; the player and tests deliver the state callbacks.</summary>
	public class Animator : Behaviour
	{
		public string currentState = "";

		/// <summary>The end values of the controller's clips, by state name (the scene's clip assets).</summary>
		public Dictionary<string, AnimatorClipEnd> clipEnds = new Dictionary<string, AnimatorClipEnd>();

		private int plays;
		private bool ending;

		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController("");

		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private Dictionary<string, int> ints = new Dictionary<string, int>();
		private HashSet<string> triggers = new HashSet<string>();

		public Animator() { }

		public void Play(string stateName) { Played(stateName); }

		public void Play(string stateName, int layer, float normalizedTime) { Played(stateName); }

		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
		{
			Played(stateName);
		}

		/// <summary>The state starts (a state still playing its clip goes on); when its clip has an end value, that value is
		/// left once the clip has played through, unless another state has started.</summary>
		private void Played(string stateName)
		{
			if (ending && stateName == currentState) return;
			currentState = stateName;
			int play = ++plays;
			AnimatorClipEnd end;
			ending = clipEnds.TryGetValue(stateName, out end);
			if (!ending) return;
			EngineLoop.After(end.length, () =>
			{
				if (play != plays || destroyed) return;
				ending = false;
				if (end.color.HasValue) gameObject.GetComponent<UI.Image>().color = end.color.Value;
				if (end.active.HasValue) gameObject.SetActive(end.active.Value);
			});
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentState); }

		public bool GetBool(string name)
		{
			bool b;
			return bools.TryGetValue(name, out b) && b;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }

		public int GetInteger(string name)
		{
			int i;
			return ints.TryGetValue(name, out i) ? i : 0;
		}

		public void SetInteger(string name, int value) { ints[name] = value; }

		public void SetTrigger(string name) { triggers.Add(name); }

		/// <summary>True while the trigger is set and not reset (no state machine consumes it here).</summary>
		public bool GetTrigger(string name) { return triggers.Contains(name); }

		/// <summary>The parameters as the player's show prints them.</summary>
		public string Describe()
		{
			string s = "";
			foreach (KeyValuePair<string, bool> kv in bools) s += " " + kv.Key + "=" + kv.Value;
			foreach (KeyValuePair<string, int> kv in ints) s += " " + kv.Key + "=" + kv.Value;
			foreach (string t in triggers) s += " " + t + "(trigger)";
			return s;
		}

		protected internal override void OnCloned()
		{
			base.OnCloned();
			behaviours = new List<StateMachineBehaviour>(behaviours);
			bools = new Dictionary<string, bool>(bools);
			ints = new Dictionary<string, int>(ints);
			triggers = new HashSet<string>(triggers);
		}
	}

	/// <summary>A clip's playback state: a blank placeholder whose length is 0.</summary>
	public class AnimationState
	{
		public string name;

		public AnimationClip clip;

		public AnimationState(string name)
		{
			this.name = name;
			clip = new AnimationClip(name);
		}

		public float length { get { return clip.length; } }
	}

	/// <summary>Legacy animation: remembers the clip last played.</summary>
	public class Animation : Behaviour
	{
		public string currentAnimation = "";

		public Animation() { }

		public bool Play(string animation)
		{
			currentAnimation = animation;
			return true;
		}

		public AnimationState this[string name] { get { return new AnimationState(name); } }
	}
}
