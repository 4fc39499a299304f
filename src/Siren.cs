/*
 * Play picks a clip from a using Utils.nbRandom and plays it on the attached AudioSource at volume
 * 0.47; Stop halts it.
 */
using UnityEngine;

public class Siren : MonoBehaviour {
		
	public AudioClip[] a;
	
	void Start()
	{
		audio.volume=0.47f;
	}
	
	public void Play()
	{
		audio.clip=a[Utils.nbRandom(a.Length)];
		audio.Play();
	}
	
	public void Stop()
	{
		audio.Stop();
	}
}
