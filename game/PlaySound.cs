/*
 * Plays the assigned AudioSource when Play is called, and does nothing if none is set.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	public AudioSource sound;
	
	public virtual void Play() {
		if(sound)
			sound.Play();
		return;
	}
}
