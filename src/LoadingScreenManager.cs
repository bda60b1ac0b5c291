/*
 * Loads whatever scene name another scene put in LevelToLoad, asynchronously; the default is Game.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreenManager : MonoBehaviour {

	public static string LevelToLoad = "Game";

	IEnumerator Start ()
	{
		AsyncOperation async = Application.LoadLevelAsync(LevelToLoad);
		yield return async;
	}
}
