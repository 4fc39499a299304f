// Part of the engine stand-in: audio is plain state, Play sets isPlaying and Stop clears it.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip() { name = ""; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		// A one-shot source of its own at the point, gone when the clip ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var go = new GameObject("One shot audio"); go.transform.position = position;
			var source = go.AddComponent<AudioSource>(); source.clip = clip; source.Play();
			Destroy(go, clip != null ? clip.length : 0f);
		}
	}

	public class AudioListener : Behaviour { public static bool pause; }
}
