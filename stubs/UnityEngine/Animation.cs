// Stand-in for UnityEngine's legacy Animation and the Animator (the Unity engine is not available here): no
// pose is computed; a played clip counts as playing for its length over its speed, by Time.time (looping and
// clamped-forever clips until another is played or Stop).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		/// <summary>Seconds (set by the start).</summary>
		public float length { get; set; } = 1f;
	}

	// A clip on one Animation component; a view onto that component's lists.
	public sealed class AnimationState
	{
		readonly Animation owner;
		readonly int index;
		internal AnimationState (Animation owner, int index) { this.owner = owner; this.index = index; }

		public string name { get { return owner.names [index]; } }
		public AnimationClip clip { get { return owner.clips [index]; } }
		public float length { get { return clip.length; } }
		public float speed { get { return owner.speeds [index]; } set { owner.speeds [index] = value; } }
		public WrapMode wrapMode { get { return owner.wraps [index]; } set { owner.wraps [index] = value; } }
		public float time { get { return owner.playing == index ? (Time.time - owner.startedAt) * speed : 0f; } }
	}

	public class Animation : Behaviour
	{
		internal List<AnimationClip> clips = new List<AnimationClip> ();
		internal List<string> names = new List<string> ();
		internal List<float> speeds = new List<float> ();
		internal List<WrapMode> wraps = new List<WrapMode> ();
		internal int playing = -1;
		internal float startedAt;

		/// <summary>Adds a clip under a name (the start uses it to fill the component).</summary>
		public void AddClip (AnimationClip clip, string newName)
		{
			int i = names.IndexOf (newName);
			if (i < 0) {
				names.Add (newName);
				clips.Add (clip);
				speeds.Add (1f);
				wraps.Add (WrapMode.Default);
			} else clips [i] = clip;
		}

		// The clip's state, or null when there is no clip of that name.
		public AnimationState this [string name] {
			get { int i = names.IndexOf (name); return i < 0 ? null : new AnimationState (this, i); }
		}

		public bool Play (string animation)
		{
			int i = names.IndexOf (animation);
			if (i < 0) return false;
			playing = i;
			startedAt = Time.time;
			return true;
		}
		public void Stop () { playing = -1; }

		public bool IsPlaying (string name)
		{
			if (playing < 0 || names [playing] != name) return false;
			WrapMode w = wraps [playing];
			if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
			return speeds [playing] != 0f && Time.time - startedAt < clips [playing].length / Mathf.Abs (speeds [playing]);
		}
		public bool isPlaying { get { return playing >= 0 && IsPlaying (names [playing]); } }
	}

	public class Animator : Behaviour
	{
		internal List<string> triggers = new List<string> ();

		// Kept until the controller consumes it; there is no controller here.
		public void SetTrigger (string name) { if (!triggers.Contains (name)) triggers.Add (name); }
	}
}
