// Stand-in for UnityEngine's audio (the Unity engine is not available here): no sound is made; a source
// counts as playing for its clip's length (always when it loops), by Time.time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A clip of lengthSamples / frequency seconds (the start makes clips this way).</summary>
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float startedAt = -1f;

		public void Play () { startedAt = clip == null ? -1f : Time.time; }
		public bool isPlaying { get { return startedAt >= 0f && clip != null && (loop || Time.time - startedAt < clip.length); } }

		// A temporary object that plays the clip once and is destroyed when it ends.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject ("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource> ();
			source.clip = clip;
			source.volume = volume;
			source.Play ();
			Destroy (go, clip.length);
		}
	}
}
