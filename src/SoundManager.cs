/*
 * Provides one persistent sound player whose Play methods each play a fixed clip at the world
 * origin, unless sound is off in GlobalSettings. A copy in a later scene destroys itself.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager Singleton;

	public AudioClip GameStartSound;
	public AudioClip ButtonSound;
	public AudioClip ShootSound;
	public AudioClip ExplosionSound;
	public AudioClip CoinSound;
	public AudioClip EnemyDeathSound;
	public AudioClip EnemyHitSound;

	void Awake ()
	{
		if (Singleton == null) {
			DontDestroyOnLoad(this.gameObject);
			
			Singleton = this;
		} else {
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Volume defaults to full; the start and hit sounds play at half.
	/// </summary>
	void PlaySound(AudioClip clip, float volume = 1f)
	{
		if(GlobalSettings.Audio)
		{
			// PlayClipAtPoint creates a temporary source, so overlapping sounds don't cut each
			// other off.
			AudioSource.PlayClipAtPoint(clip, Vector3.zero, volume);
		}
	}
	
	public void PlayGameStartSound()
	{
		PlaySound(GameStartSound, 0.5f);
	}
	
	public void PlayButtonSound()
	{
		PlaySound(ButtonSound, 1f);
	}

	public void PlayShootSound()
	{
		PlaySound(ShootSound);
	}

	public void PlayExplosionSound()
	{
		PlaySound(ExplosionSound);
	}

	public void PlayCoinSound()
	{
		PlaySound(CoinSound);
	}

	public void PlayEnemyDeathSound()
	{
		PlaySound(EnemyDeathSound);
	}

	public void PlayEnemyHitSound()
	{
		PlaySound(EnemyHitSound, 0.5f);
	}
}
