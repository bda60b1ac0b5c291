/*
 * Runs the upgrade shop. For each of six upgrades it shows the level, a slider and the next price,
 * and it lets the player buy the next level. A purchase checks the balance, subtracts the price,
 * raises the level in GlobalVariables, saves coins and upgrades, then redraws that row. Levels run
 * from 0 to 10; each price table holds ten entries indexed by the current level, and level 10
 * shows MAX and hides the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	public static ShopManager Singleton;

	public Text txtCoins;

	public Text txtReloadSpeedPrice;
	public Text txtReloadSpeedLevel;
	public Slider txtReloadSpeedSlider;
	
	public Text txtFirePowerPrice;
	public Text txtFirePowerLevel;
	public Slider txtFirePowerSlider;
	
	public Text txtBallSpeedPrice;
	public Text txtBallSpeedLevel;
	public Slider txtBallSpeedSlider;

	public Text txtPushBackPrice;
	public Text txtPushBackLevel;
	public Slider txtPushBackSlider;
	
	/// <summary>
	/// These ExplosionBall-named fields display the Pierce upgrade; LoadPierce writes to them.
	/// </summary>
	public Text txtExplosionBallPrice;
	public Text txtExplosionBallLevel;
	public Slider txtExplosionBallSlider;
	
	public Text txtWallDurabilityPrice;
	public Text txtWallDurabilityLevel;
	public Slider txtWallDurabilitySlider;
	
	// Prices

	// Reload speed
	int[] _reloadSpeedPrices = { 10, 20, 30, 60, 120, 180, 240, 300, 320, 400 };
	
	// Fire power
	int[] _firePowerPrices = { 25, 50, 75, 200, 300, 400, 450, 500, 550, 600 };
	
	// Ball speed
	int[] _ballSpeedPrices = { 10, 20, 30, 40, 50, 100, 120, 150, 200, 250 };
	
	// Push back
	int[] _pushBackPrices = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
	
	// Pierce
	int[] _piercePrices = { 40, 80, 150, 200, 300, 350, 400, 600, 650, 800 };
	
	// Wall Durability
	int[] _wallDurabilityPrices = { 20, 40, 60, 80, 100, 120, 140, 160, 180, 200 };

	void Awake ()
	{
		Singleton = this;
	}

	void Start ()
	{
		// Reloads stored values first, so the rows reflect what was saved.
		SaveManager.Singleton.LoadSave();
		UpdateCoinsText();

		LoadReloadSpeed();
		LoadFirePower();
		LoadBallSpeed();
		LoadPushBack();
		LoadPierce();
		LoadWallDurability();
	}

	void UpdateCoinsText()
	{
		txtCoins.text = GlobalVariables.Coins.ToString();
	}

	#region Reload Speed

	public void LoadReloadSpeed()
	{
		// The slider is given the raw level count.
		txtReloadSpeedSlider.value = GlobalVariables.ReloadSpeed;
		// Below 10 a next level exists, and its price is the entry at the current level; e.g.
		// level 3 shows "Lv 3" and price 60.
		if(GlobalVariables.ReloadSpeed < 10)
		{
			txtReloadSpeedLevel.text = "Lv " + GlobalVariables.ReloadSpeed;
			txtReloadSpeedPrice.text = _reloadSpeedPrices[GlobalVariables.ReloadSpeed].ToString();
		}
		else
		{
			txtReloadSpeedLevel.text = "MAX";
			// Hides the object two levels above the price text, so the price's place in the
			// hierarchy must not change.
			txtReloadSpeedPrice.transform.parent.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Needs ReloadSpeed below 10, since the price is read from the table first; LoadReloadSpeed
	/// hides the buy row at MAX.
	/// </summary>
	public void OnPressReloadSpeed()
	{
		int price = _reloadSpeedPrices[GlobalVariables.ReloadSpeed];
		// With too few coins nothing changes; an equal amount is enough, e.g. 60 coins at level 3
		// buys level 4 and leaves 0.
		if(GlobalVariables.Coins >= price)
		{
			GlobalVariables.Coins -= price;
			UpdateCoinsText();

			GlobalVariables.ReloadSpeed ++;
			// Coins and level are both saved after the change, so the purchase persists whole.
			SaveManager.Singleton.SaveCoins();
			SaveManager.Singleton.SaveUpgrades();
			// Redraws the row with the next price, or MAX.
			LoadReloadSpeed();
		}
	}
	#endregion

	#region Fire Power
	/// <summary>
	/// Same pattern as reload speed with the fire power table; level 0 shows price 25.
	/// </summary>
	public void LoadFirePower()
	{
		txtFirePowerSlider.value = GlobalVariables.FirePower;
		if(GlobalVariables.FirePower < 10)
		{
			txtFirePowerLevel.text = "Lv " + GlobalVariables.FirePower;
			txtFirePowerPrice.text = _firePowerPrices[GlobalVariables.FirePower].ToString();
		}
		else
		{
			txtFirePowerLevel.text = "MAX";
			txtFirePowerPrice.transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same purchase steps; e.g. 100 coins at level 2 pays 75, leaves 25 and reaches level 3.
	/// </summary>
	public void OnPressFirePower()
	{
		int price = _firePowerPrices[GlobalVariables.FirePower];
		if(GlobalVariables.Coins >= price)
		{
			GlobalVariables.Coins -= price;
			UpdateCoinsText();
			
			GlobalVariables.FirePower ++;
			SaveManager.Singleton.SaveCoins();
			SaveManager.Singleton.SaveUpgrades();
			LoadFirePower();
		}
	}
	#endregion

	#region Ball Speed
	/// <summary>
	/// Same pattern; at level 5 the next ball speed level costs 100.
	/// </summary>
	public void LoadBallSpeed()
	{
		txtBallSpeedSlider.value = GlobalVariables.BallSpeed;
		if(GlobalVariables.BallSpeed < 10)
		{
			txtBallSpeedLevel.text = "Lv " + GlobalVariables.BallSpeed;
			txtBallSpeedPrice.text = _ballSpeedPrices[GlobalVariables.BallSpeed].ToString();
		}
		else
		{
			txtBallSpeedLevel.text = "MAX";
			txtBallSpeedPrice.transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	public void OnPressBallSpeed()
	{
		int price = _ballSpeedPrices[GlobalVariables.BallSpeed];
		if(GlobalVariables.Coins >= price)
		{
			GlobalVariables.Coins -= price;
			UpdateCoinsText();
			
			GlobalVariables.BallSpeed ++;
			SaveManager.Singleton.SaveCoins();
			SaveManager.Singleton.SaveUpgrades();
			LoadBallSpeed();
		}
	}
	#endregion

	#region Push Back
	
	/// <summary>
	/// Same pattern; push back prices rise by 10 per level, from 10 to 100.
	/// </summary>
	public void LoadPushBack()
	{
		txtPushBackSlider.value = GlobalVariables.PushBack;
		if(GlobalVariables.PushBack < 10)
		{
			txtPushBackLevel.text = "Lv " + GlobalVariables.PushBack;
			txtPushBackPrice.text = _pushBackPrices[GlobalVariables.PushBack].ToString();
		}
		else
		{
			txtPushBackLevel.text = "MAX";
			txtPushBackPrice.transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	public void OnPressPushBack()
	{
		int price = _pushBackPrices[GlobalVariables.PushBack];
		if(GlobalVariables.Coins >= price)
		{
			GlobalVariables.Coins -= price;
			UpdateCoinsText();
			
			GlobalVariables.PushBack ++;
			SaveManager.Singleton.SaveCoins();
			SaveManager.Singleton.SaveUpgrades();
			LoadPushBack();
		}
	}
	#endregion
	
	#region Pierce
	/// <summary>
	/// The Pierce level drives the ExplosionBall-named text and slider.
	/// </summary>
	public void LoadPierce()
	{
		txtExplosionBallSlider.value = GlobalVariables.Pierce;
		if(GlobalVariables.Pierce < 10)
		{
			txtExplosionBallLevel.text = "Lv " + GlobalVariables.Pierce;
			txtExplosionBallPrice.text = _piercePrices[GlobalVariables.Pierce].ToString();
		}
		else
		{
			txtExplosionBallLevel.text = "MAX";
			txtExplosionBallPrice.transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same purchase steps; e.g. 90 coins at level 1 pays 80, leaves 10 and reaches level 2.
	/// </summary>
	public void OnPressPierce()
	{
		int price = _piercePrices[GlobalVariables.Pierce];
		if(GlobalVariables.Coins >= price)
		{
			GlobalVariables.Coins -= price;
			UpdateCoinsText();
			
			GlobalVariables.Pierce ++;
			SaveManager.Singleton.SaveCoins();
			SaveManager.Singleton.SaveUpgrades();
			LoadPierce();
		}
	}
	#endregion

	#region Wall Durability
	/// <summary>
	/// Same pattern; wall durability prices rise by 20 per level, from 20 to 200.
	/// </summary>
	public void LoadWallDurability()
	{
		txtWallDurabilitySlider.value = GlobalVariables.WallDurability;
		if(GlobalVariables.WallDurability < 10)
		{
			txtWallDurabilityLevel.text = "Lv " + GlobalVariables.WallDurability;
			txtWallDurabilityPrice.text = _wallDurabilityPrices[GlobalVariables.WallDurability].ToString();
		}
		else
		{
			txtWallDurabilityLevel.text = "MAX";
			txtWallDurabilityPrice.transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	public void OnPressWallDurability()
	{
		int price = _wallDurabilityPrices[GlobalVariables.WallDurability];
		if(GlobalVariables.Coins >= price)
		{
			GlobalVariables.Coins -= price;
			UpdateCoinsText();
			
			GlobalVariables.WallDurability ++;
			SaveManager.Singleton.SaveCoins();
			SaveManager.Singleton.SaveUpgrades();
			LoadWallDurability();
		}
	}
	#endregion

	/// <summary>
	/// Sets the target before loading the loading screen, which reads LevelToLoad in its Start.
	/// </summary>
	public void BackToTitle()
	{
		LoadingScreenManager.LevelToLoad = "Title";
		Application.LoadLevelAsync("LoadingScreen");
	}
}
