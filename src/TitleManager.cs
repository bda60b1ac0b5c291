/*
 * Runs the title screen. It reads saved sound settings into GlobalSettings and its toggles, starts
 * music if it should play, and loads progress to show the coin total. It sends the player to the
 * game or shop through the loading screen. Escape or the quit button asks before ending the
 * process.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour {

	public YesNoDialogWindow YesNoDialogWindow;

	public Text txtCoins;

	public Toggle MusicToggle;
	public Toggle AudioToggle;

	void Awake ()
	{
		GlobalSettings.Music = PlayerPrefsX.GetBool("Music",true);
		GlobalSettings.Audio = PlayerPrefsX.GetBool("Audio",true);

		MusicToggle.isOn = GlobalSettings.Music;
		AudioToggle.isOn = GlobalSettings.Audio;
	}

	void Start ()
	{
		// Starts music only if it isn't already playing, so coming back to the title doesn't
		// restart the track.
		if(GlobalSettings.Music && Music.Singleton.MusicSource && !Music.Singleton.MusicSource.isPlaying)
		{
			Music.Singleton.MusicSource.Play();
		}

		// Restores normal speed on arriving at the title.
		Time.timeScale = 1f;

		SaveManager.Singleton.LoadSave();
		UpdateCoinsText();
	}

	void UpdateCoinsText()
	{
		txtCoins.text = GlobalVariables.Coins.ToString();
	}

	public void LoadGame()
	{
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine("LoadGameRoutine");
	}

	public void LoadShop()
	{
		LoadingScreenManager.LevelToLoad = "Shop";
		Application.LoadLevelAsync("LoadingScreen");
	}

	IEnumerator LoadGameRoutine()
	{
		yield return new WaitForSeconds(0.5f);
		LoadingScreenManager.LevelToLoad = "Game";
		AsyncOperation async = Application.LoadLevelAsync("LoadingScreen");
		yield return async;
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			QuitGame();
		}
	}

	public void QuitGame()
	{
		YesNoDialogWindow.SetYesNoActions(OnYes, null);
		YesNoDialogWindow.Show("Quit game?", "Are you sure you want to quit?", "Yes", "No");
	}

	void OnYes()
	{
		// Ends the process immediately, without Unity's normal quit path.
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}

	#region Toggles
	public void ToggleMusic(bool on)
	{
		GlobalSettings.Music = on;

		if(GlobalSettings.Music && Music.Singleton.MusicSource && !Music.Singleton.MusicSource.isPlaying)
		{
			Music.Singleton.MusicSource.Play();
		}
		else if(!GlobalSettings.Music && Music.Singleton.MusicSource)
		{
			Music.Singleton.MusicSource.Stop();
		}

		// Toggling still works with no SaveManager in the scene, but the change then isn't saved.
		if(SaveManager.Singleton != null)
		{
			SaveManager.Singleton.SaveSettings();
		}
	}
	
	public void ToggleSound(bool on)
	{
		GlobalSettings.Audio = on;

		if(SaveManager.Singleton != null)
		{
			SaveManager.Singleton.SaveSettings();
		}
	}
	#endregion
}
