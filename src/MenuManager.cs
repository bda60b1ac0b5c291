/*
 * Drives the in-game pause menu: shows or hides its panel, asks before returning to the title, and
 * switches music and sound, saving each change at once. The toggles are set from GlobalSettings so
 * they match what was loaded earlier.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

	public GameObject MenuPanel;
	public YesNoDialogWindow YesNoDialogWindow;

	public Toggle MusicToggle;
	public Toggle AudioToggle;

	void Awake () {
		MusicToggle.isOn = GlobalSettings.Music;
		AudioToggle.isOn = GlobalSettings.Audio;
	}
	
	public void ToggleMenu()
	{
		if(MenuPanel.activeSelf)
		{
			MenuPanel.SetActive(false);
		}
		else
		{
			MenuPanel.SetActive(true);
		}
	}

	public void ContinueGame()
	{
		MenuPanel.SetActive(false);
	}

	public void QuitGame()
	{
		YesNoDialogWindow.SetYesNoActions(OnYes, null);
		YesNoDialogWindow.Show("Quit game?", "Are you sure you want to quit?", "Yes", "No");
	}

	void OnYes()
	{
		Application.LoadLevel("Title");
	}

	#region Toggles
	public void ToggleMusic(bool on)
	{
		GlobalSettings.Music = on;

		if(!on)
		{
			// Relies on the persistent Music object from an earlier scene being present.
			Music.Singleton.MusicSource.Stop();
		}
		else
		{
			Music.Singleton.MusicSource.Play();
		}

		SaveManager.Singleton.SaveSettings();
	}

	public void ToggleAudio(bool on)
	{
		GlobalSettings.Audio = on;

		SaveManager.Singleton.SaveSettings();
	}
	#endregion
}
