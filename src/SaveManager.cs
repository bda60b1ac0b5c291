/*
 * Loads and stores player progress in PlayerPrefs: coins, upgrade levels, enemy-seen flags and
 * sound settings. Awake sets Singleton and fills GlobalVariables. Each Save method writes one
 * group and then flushes it with PlayerPrefs.Save. Missing keys read as zero or false.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {

	public static SaveManager Singleton;

	void Awake ()
	{
		// Unlike Music and SoundManager, each new instance replaces Singleton, so the current
		// scene's manager wins.
		Singleton = this;

		LoadSave();
	}

	public void LoadSave()
	{
		// Coins
		GlobalVariables.Coins = PlayerPrefs.GetInt("Coins",0);

		// Easy
		GlobalVariables.ReloadSpeed = PlayerPrefs.GetInt("ReloadSpeed",0);
		GlobalVariables.FirePower = PlayerPrefs.GetInt("FirePower",0);
		GlobalVariables.BallSpeed = PlayerPrefs.GetInt("BallSpeed",0);
		GlobalVariables.PushBack = PlayerPrefs.GetInt("PushBack",0);
		GlobalVariables.Pierce = PlayerPrefs.GetInt("Pierce",0);
		GlobalVariables.WallDurability = PlayerPrefs.GetInt("WallDurability",0);

		// Enemies
		GlobalVariables.SeenSuperArmor = PlayerPrefsX.GetBool("SeenSuperArmor",false);
		GlobalVariables.SeenSuperBomber = PlayerPrefsX.GetBool("SeenSuperBomber",false);
		// SeenRunner lives under the key SeenSuperUnknown; SaveSeenEnemies uses the same key, so
		// both must change together.
		GlobalVariables.SeenRunner = PlayerPrefsX.GetBool("SeenSuperUnknown",false);
	}

	public void SaveCoins()
	{
		PlayerPrefs.SetInt("Coins",GlobalVariables.Coins);
		PlayerPrefs.Save();
	}

	public void SaveUpgrades()
	{
		PlayerPrefs.SetInt("ReloadSpeed",GlobalVariables.ReloadSpeed);
		PlayerPrefs.SetInt("FirePower",GlobalVariables.FirePower);
		PlayerPrefs.SetInt("BallSpeed",GlobalVariables.BallSpeed);
		PlayerPrefs.SetInt("PushBack",GlobalVariables.PushBack);
		PlayerPrefs.SetInt("Pierce",GlobalVariables.Pierce);
		PlayerPrefs.SetInt("WallDurability",GlobalVariables.WallDurability);
		PlayerPrefs.Save();
	}

	public void SaveSeenEnemies()
	{
		PlayerPrefsX.SetBool("SeenSuperArmor",GlobalVariables.SeenSuperArmor);
		PlayerPrefsX.SetBool("SeenSuperBomber",GlobalVariables.SeenSuperBomber);
		PlayerPrefsX.SetBool("SeenSuperUnknown",GlobalVariables.SeenRunner);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Saved at once, since the title's quit ends the process without a normal shutdown.
	/// </summary>
	public void SaveSettings()
	{
		// Read back by IntroManager and TitleManager, with true as the default.
		PlayerPrefsX.SetBool("Music",GlobalSettings.Music);
		PlayerPrefsX.SetBool("Audio",GlobalSettings.Audio);
		PlayerPrefs.Save();
	}
}
