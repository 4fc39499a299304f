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
	}

	public class AudioListener : Behaviour { public static bool pause; }
}
