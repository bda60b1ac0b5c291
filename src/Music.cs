/*
 * Keeps one music player alive across scene loads; any later copy destroys itself, so Singleton
 * stays the first.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	public static Music Singleton;

	public AudioSource MusicSource;

	void Awake ()
	{
		if (Singleton == null) {
			Singleton = this;
			
			DontDestroyOnLoad(this.gameObject);
			
			MusicSource = GetComponent<AudioSource>();
		} else {
			Destroy(this.gameObject);
		}
	}

	public void OnLevelWasLoaded(int level)
	{
	}
}
