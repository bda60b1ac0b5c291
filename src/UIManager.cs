/*
 * Updates the in-game HUD (coins, kills and a fence health slider with a maximum of 100) and fills
 * the game-over panel. ShowGameOver reads the coins earned this game and the deaths per enemy type
 * from GameManager and EnemyManager. It finds each value text by its path under the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public static UIManager Singleton;

	public Text TextCoins;
	public Text TextKills;

	public Slider SliderFenceHealth;
	public GameObject GameOverPanel;

	void Awake ()
	{
		Singleton = this;

		// Starts the slider full; UpdateFenceSlider then takes health on the same scale, with 100
		// as full.
		SliderFenceHealth.maxValue = 100f;
		SliderFenceHealth.value = 100f;

		// Shows the coin total at once, so GlobalVariables must already be loaded.
		UpdateCoinsText();
	}

	public void UpdateCoinsText()
	{
		TextCoins.text = GlobalVariables.Coins.ToString();
	}

	public void UpdateFenceSlider(float fenceHealth)
	{
		SliderFenceHealth.value = fenceHealth;
	}

	public void ShowGameOver()
	{
		GameOverPanel.SetActive(true);

		// Each Find path must match the panel's hierarchy exactly.
		GameOverPanel.transform.Find("Window/Coins/txtValue").GetComponent<Text>().text = GameManager.Singleton.CoinsGotThisGame.ToString();

		GameOverPanel.transform.Find("Window/Grid/Walkers/txtValue").GetComponent<Text>().text = EnemyManager.Singleton.WalkersDied.ToString();
		GameOverPanel.transform.Find("Window/Grid/Shielders/txtValue").GetComponent<Text>().text = EnemyManager.Singleton.ShieldersDied.ToString();
		GameOverPanel.transform.Find("Window/Grid/Bombers/txtValue").GetComponent<Text>().text = EnemyManager.Singleton.BombersDied.ToString();
		GameOverPanel.transform.Find("Window/Grid/SuperArmors/txtValue").GetComponent<Text>().text = EnemyManager.Singleton.SuperArmorsDied.ToString();
		GameOverPanel.transform.Find("Window/Grid/SuperBombers/txtValue").GetComponent<Text>().text = EnemyManager.Singleton.SuperBombersDied.ToString();
		GameOverPanel.transform.Find("Window/Grid/Runners/txtValue").GetComponent<Text>().text = EnemyManager.Singleton.RunnersDied.ToString();

		// Names a special enemy only once the player has seen it; otherwise the label's scene text
		// stands.
		if(GlobalVariables.SeenSuperArmor)
		{
			GameOverPanel.transform.Find("Window/Grid/SuperArmors/Label").GetComponent<Text>().text = "Super Armors";
		}

		if(GlobalVariables.SeenSuperBomber)
		{
			GameOverPanel.transform.Find("Window/Grid/SuperBombers/Label").GetComponent<Text>().text = "Super Bombers";
		}

		if(GlobalVariables.SeenRunner)
		{
			GameOverPanel.transform.Find("Window/Grid/Runners/Label").GetComponent<Text>().text = "Runners";
		}
	}

	public void UpdateEnemiesDied(int amountOfEnemiesDied)
	{
		// Takes the total from the caller; this class keeps no count of its own.
		TextKills.text = amountOfEnemiesDied.ToString();
	}
}
