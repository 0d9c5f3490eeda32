/*
 * Plays one random clip from asongs when the object starts.
 */
using UnityEngine;

public class randommusic : MonoBehaviour 
{
	public AudioClip[] asongs = new AudioClip[10];
	
	// Use this for initialization
	void Start ()
	{
		AudioSource currentmusic = gameObject.GetComponent<AudioSource>();
		// Integer Random.Range excludes its maximum, so only indices 1 to 9 are picked.
		currentmusic.clip = asongs[Random.Range(1,10)];
		currentmusic.Play();
		
	}
}
