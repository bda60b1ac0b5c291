/*
 * Plays the opening logo sequence. It reads the saved sound settings and drops the logo in with a
 * jump sound, then spins it with a second sound. Two seconds later it sends the loading screen to
 * the Title scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class IntroManager : MonoBehaviour {

	public AudioClip IntroSound;
	public AudioClip JumpSound;
	public Transform LogoModel;

	void Start () {
		GlobalSettings.Music = PlayerPrefsX.GetBool("Music",true);
		GlobalSettings.Audio = PlayerPrefsX.GetBool("Audio",true);
		StartCoroutine(DoIntro());
	}

	IEnumerator DoIntro()
	{
		// From() makes the logo start at local Y 20 and move to its placed height.
		LogoModel.DOLocalMoveY(20f, 0.8f).From();
		yield return new WaitForSeconds(0.2f);
		if(GlobalSettings.Audio) AudioSource.PlayClipAtPoint(JumpSound, Vector3.zero);
		yield return new WaitForSeconds(0.6f);
		LogoModel.DORotate(new Vector3(270f, -180f, 0f), 0.5f, RotateMode.FastBeyond360);
		if(GlobalSettings.Audio) AudioSource.PlayClipAtPoint(IntroSound, Vector3.zero);
		yield return new WaitForSeconds(2f);
		LoadingScreenManager.LevelToLoad = "Title";
		Application.LoadLevel("LoadingScreen");
	}
}
