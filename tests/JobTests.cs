/*
 * Drives the game's scenes through Host and Scenes, with one xUnit fact per behaviour, and checks
 * scene names, UI text, component state, PlayerPrefs values and lines captured from Console. The
 * constructor sends Console output to a per-instance writer and registers a fresh temp prefs path,
 * so each fact sees only what it writes. Restart registers the same path again to model a new
 * start of the program. Load, Game and Spawn each run one Host.Frame after acting, so new objects
 * are set up before assertions. Parallel runs are off because Console redirection and static state
 * such as GlobalVariables and the Singleton properties are shared across the process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the example's scenes and the stand-in's frames, then the rules the jobs
/// rest on. Each test starts from its own empty PlayerPrefs file.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// Collects everything written to Console during one test; assertions search it for lines such
	/// as "sound: JumpSound" or "open: " followed by a link.
	/// </summary>
	readonly StringWriter _output = new StringWriter();
	/// <summary>
	/// A new GUID file name per instance keeps prefs files apart, and xUnit creates a fresh
	/// instance for each fact.
	/// </summary>
	readonly string _prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	public JobTests()
	{
		// Redirected before any scene runs, so sounds and opened links logged through Console land
		// in _output.
		Console.SetOut(_output);
		// The file at this path does not exist yet, so every test begins with no saved values.
		Scenes.Register(_prefs);
	}

	/// <summary>
	/// File.Delete throws nothing when the file was never written.
	/// </summary>
	public void Dispose() => File.Delete(_prefs);

	// A new start of the program: only what reached the PlayerPrefs file is left.
	void Restart() => Scenes.Register(_prefs);

	/// <summary>
	/// The frame after the load lets the scene's startup code run, such as filling the title's coin
	/// text, before a test reads anything.
	/// </summary>
	static void Load(string scene)
	{
		Host.Load(scene);
		Host.Frame();
	}

	/// <summary>
	/// Play is always entered by way of Title, the route the game itself takes.
	/// </summary>
	static void Game()
	{
		Load("Title");
		Load("Game");
	}

	static T Find<T>() where T : Component => Host.FindObjectOfType<T>();

	/// <summary>
	/// Reads the first live Text whose GameObject has this name; First throws when none exists,
	/// which fails the test.
	/// </summary>
	static string Shown(string name) => Host.Live<Text>().First(t => t.gameObject.name == name).text;

	/// <summary>
	/// The path is relative to the panel's Window child, for example "Grid/Walkers/txtValue".
	/// </summary>
	static string Summary(string path) => UIManager.Singleton.GameOverPanel.transform.Find("Window/" + path).GetComponent<Text>().text;

	static Enemy Spawn(Enemy.EnemyType type, float x, float y)
	{
		// Prefabs are indexed by the enum's integer value, so their order must match
		// Enemy.EnemyType.
		var prefab = EnemyManager.Singleton.EnemyPrefabs[(int)type];
		var enemy = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity).GetComponent<Enemy>();
		// One frame lets the new enemy initialise, so Health and MoveSpeed read afterwards already
		// include difficulty scaling.
		Host.Frame();
		return enemy;
	}

	[Fact]
	public void IntroReadsSettingsDropsAndSpinsTheLogoThenGoesThroughLoadingToTitle()
	{
		// Saved before Intro loads, to show that Intro copies the stored Music flag into
		// GlobalSettings.
		PlayerPrefsX.SetBool("Music", false);
		Load("Intro");
		var logo = Find<IntroManager>().LogoModel;
		Assert.False(GlobalSettings.Music);
		Assert.True(logo.localPosition.y > 15f);
		// After 1.5 s the logo has landed at the origin with its final rotation; another 1.5 s
		// brings Title.
		Host.Wait(1.5f);
		Assert.Equal(new Vector3(0f, 0f, 0f), logo.localPosition);
		Assert.Equal(new Vector3(270f, -180f, 0f), logo.eulerAngles);
		Host.Wait(1.5f);
		Assert.Equal("Title", Host.Scene);
		Assert.Contains("sound: JumpSound", _output.ToString());
		Assert.Contains("sound: IntroSound", _output.ToString());
	}

	[Fact]
	public void LoadingScreenLoadsTheLevelNamedInLevelToLoad()
	{
		LoadingScreenManager.LevelToLoad = "Shop";
		Load("LoadingScreen");
		Assert.Equal("Shop", Host.Scene);
	}

	[Fact]
	public void TitleShowsCoinsPlaysMusicSwitchesItAndAsksBeforeQuitting()
	{
		PlayerPrefs.SetInt("Coins", 42);
		Load("Title");
		Assert.Equal("42", Shown("txtCoins"));
		Assert.True(Music.Singleton.MusicSource.isPlaying);
		Scenes.Run("click MusicToggle");
		Assert.False(Music.Singleton.MusicSource.isPlaying);
		Assert.False(GlobalSettings.Music);

		Scenes.Run("key Escape");
		// Select(Shown) reads the four dialog fields in the same order as the expected strings.
		Assert.Equal(new[] { "Quit game?", "Are you sure you want to quit?", "Yes", "No" },
			new[] { "txtTitle", "txtMessage", "txtYes", "txtNo" }.Select(Shown));
		Scenes.Run("YesNoDialogWindow.OnNo");
		Assert.False(Find<TitleManager>().YesNoDialogWindow.gameObject.activeSelf);
		Assert.Equal("Title", Host.Scene);
	}

	[Fact]
	public void SettingSwitchedOnTheTitleSurvivesANewStart()
	{
		Load("Title");
		Scenes.Run("click AudioToggle");
		Restart();
		Load("Intro");
		Assert.False(GlobalSettings.Audio);
	}

	[Fact]
	public void TitleLoadsShopAndGameThroughTheLoadingScreen()
	{
		Load("Title");
		Scenes.Run("TitleManager.LoadShop");
		Assert.Equal("LoadingScreen", Host.Scene);
		Host.Frame();
		Assert.Equal("Shop", Host.Scene);
		Scenes.Run("ShopManager.BackToTitle");
		Host.Frame();
		Assert.Equal("Title", Host.Scene);

		Scenes.Run("TitleManager.LoadGame");
		// LoadGame delays the switch: the scene is still Title at 0.4 s and Game by 0.6 s.
		Host.Wait(0.4f);
		Assert.Equal("Title", Host.Scene);
		Host.Wait(0.2f);
		Assert.Equal("Game", Host.Scene);
	}

	[Fact]
	public void ShopSellsEachUpgradeAndSavesCoinsAndLevels()
	{
		var upgrades = new[] { "ReloadSpeed", "FirePower", "BallSpeed", "PushBack", "Pierce", "WallDurability" };
		PlayerPrefs.SetInt("Coins", 200);
		Load("Shop");
		foreach (var upgrade in upgrades)
			Scenes.Run("ShopManager.OnPress" + upgrade);
		// Starting from 200 coins, 85 are left, so the six level-1 prices add up to 115.
		Assert.Equal("85", Shown("txtCoins"));
		Assert.Equal("Lv 1", Shown("txtExplosionBallLevel"));
		Assert.Equal("80", Shown("txtExplosionBallPrice"));
		Assert.Equal(1f, Find<ShopManager>().txtExplosionBallSlider.value);

		Restart();
		Assert.Equal(85, PlayerPrefs.GetInt("Coins"));
		Assert.All(upgrades, upgrade => Assert.Equal(1, PlayerPrefs.GetInt(upgrade)));
	}

	[Fact]
	public void ShopShowsMaxAtLevelTenAndRefusesWithoutCoins()
	{
		// Raising ReloadSpeed from 9 to 10 costs 400 of the 424 coins; the 24 left are too few for
		// FirePower, so its level stays 0.
		PlayerPrefs.SetInt("Coins", 424);
		PlayerPrefs.SetInt("ReloadSpeed", 9);
		Load("Shop");
		var shop = Find<ShopManager>();
		Scenes.Run("ShopManager.OnPressReloadSpeed");
		Assert.Equal("MAX", Shown("txtReloadSpeedLevel"));
		// At the maximum level the price text's grandparent object is turned off.
		Assert.False(shop.txtReloadSpeedPrice.transform.parent.parent.gameObject.activeSelf);

		Scenes.Run("ShopManager.OnPressFirePower");
		Assert.Equal(24, GlobalVariables.Coins);
		Assert.Equal("Lv 0", Shown("txtFirePowerLevel"));
	}

	[Fact]
	public void SaveManagerKeepsProgressAcrossStarts()
	{
		Load("Title");
		GlobalVariables.Coins = 7;
		GlobalVariables.Pierce = 3;
		GlobalVariables.SeenSuperBomber = true;
		SaveManager.Singleton.SaveCoins();
		SaveManager.Singleton.SaveUpgrades();
		SaveManager.Singleton.SaveSeenEnemies();

		Restart();
		Load("Title");
		Assert.Equal(7, GlobalVariables.Coins);
		Assert.Equal(3, GlobalVariables.Pierce);
		Assert.True(GlobalVariables.SeenSuperBomber);
		Assert.False(GlobalVariables.SeenRunner);
	}

	[Fact]
	public void EnemiesComeInRoundsWalkToTheFenceAndDieFromHits()
	{
		Game();
		Host.Wait(1f);
		var enemy = Find<Enemy>();
		Assert.Equal(Enemy.EnemyType.Walker, enemy.Type);
		float y = enemy.transform.position.y;
		Host.Wait(0.5f);
		Assert.True(enemy.transform.position.y < y - 0.4f);

		GlobalVariables.PushBack = 2;
		y = enemy.transform.position.y;
		enemy.Hit(1);
		// With PushBack at 2, one hit pushes the enemy back up the y axis by 9 * FrameTime,
		// compared to 4 decimal places.
		Assert.Equal(y + 9 * Host.FrameTime, enemy.transform.position.y, 4);

		// Ten seconds lets the walker reach the fence and start wearing it down.
		Host.Wait(10f);
		Assert.True(UIManager.Singleton.SliderFenceHealth.value < 100f);
		enemy.Hit(50);
		enemy.Hit(50);
		Assert.Equal("1", Shown("TextKills"));
		// Each run hits with 50; five more kills bring the total to 6 and raise ExtraDifficulty to
		// 1.
		for (int i = 0; i < 5; i++)
			Scenes.Run("Enemy.Hit 50");
		Assert.Equal("6", Shown("TextKills"));
		Assert.Equal(1, GameManager.Singleton.ExtraDifficulty);
	}

	[Fact]
	public void FenceAtZeroShowsTheSummarySavesCoinsAndTheRecord()
	{
		Game();
		var walker = Spawn(Enemy.EnemyType.Walker, 0f, 3f);
		// A drop chance of 101 makes the drop certain, which gives the summary's coin count of 1.
		walker.ChanceToDropCoin = 101f;
		walker.Hit(10);
		// Runners marked as seen get their real label, while unseen SuperArmors show "???".
		GlobalVariables.SeenRunner = true;
		// 100 damage empties the fence and ends the run.
		GameManager.Singleton.DamageBorder(100);

		Assert.True(UIManager.Singleton.GameOverPanel.activeSelf);
		Assert.Equal("1", Summary("Coins/txtValue"));
		Assert.Equal("1", Summary("Grid/Walkers/txtValue"));
		Assert.Equal("0", Summary("Grid/Bombers/txtValue"));
		Assert.Equal("Runners", Summary("Grid/Runners/Label"));
		Assert.Equal("???", Summary("Grid/SuperArmors/Label"));

		Restart();
		Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
		Load("Title");
		// The first run's record shows score 1, round 1 and time 0:00.
		Assert.Equal(new[] { "1", "1", "0:00" }, new[] { "txtScore", "txtRound", "txtTime" }.Select(Shown));
	}

	[Fact]
	public void RecordIsKeptOnlyWhenBeaten()
	{
		// Round 4 is stored beforehand, and the next assertion shows this shorter run does not
		// overwrite it.
		PlayerPrefs.SetInt("Score", 1);
		PlayerPrefs.SetInt("Round", 4);
		Game();
		Spawn(Enemy.EnemyType.Walker, 0f, 3f).Hit(10);
		GameManager.Singleton.DamageBorder(100);
		Assert.Equal(4, PlayerPrefs.GetInt("Round"));
	}

	[Fact]
	public void PauseMenuOpensSwitchesMusicContinuesAndQuitsToTitleAfterYes()
	{
		Game();
		var menu = Find<MenuManager>();
		Scenes.Run("MenuManager.ToggleMenu");
		Assert.True(menu.MenuPanel.activeSelf);
		Scenes.Run("click MusicToggle");
		Assert.False(Music.Singleton.MusicSource.isPlaying);
		Scenes.Run("click AudioToggle");
		Assert.False(GlobalSettings.Audio);
		Scenes.Run("MenuManager.ContinueGame");
		Assert.False(menu.MenuPanel.activeSelf);

		Scenes.Run("MenuManager.QuitGame");
		Assert.Equal("Quit game?", Shown("txtTitle"));
		Scenes.Run("YesNoDialogWindow.OnYes");
		Assert.Equal("Title", Host.Scene);
	}

	[Fact]
	public void RecordsPanelSlidesOpenAndShutAndShowsTheStoredBest()
	{
		PlayerPrefs.SetInt("Score", 12);
		PlayerPrefs.SetInt("Round", 3);
		// 125.5 seconds shows as 2:05, two whole minutes and five whole seconds, with the fraction
		// dropped.
		PlayerPrefs.SetFloat("Time", 125.5f);
		Load("Title");
		Assert.Equal(new[] { "12", "3", "2:05" }, new[] { "txtScore", "txtRound", "txtTime" }.Select(Shown));

		var panel = Find<RecordButton>();
		Scenes.Run("RecordButton.ToggleRecords");
		// Half a second finishes the slide: the panel opens to x = -100 and the arrow flips to -1,
		// and a second toggle brings both back.
		Host.Wait(0.5f);
		Assert.Equal(-100f, panel.transform.localPosition.x, 3);
		Assert.Equal(-1f, panel.Arrow.localScale.x);
		Scenes.Run("RecordButton.ToggleRecords");
		Host.Wait(0.5f);
		Assert.Equal(0f, panel.transform.localPosition.x, 3);
		Assert.Equal(1f, panel.Arrow.localScale.x);
	}

	[Fact]
	public void TabAndShiftTabMoveTheSelectionBetweenTheTitlesToggles()
	{
		Load("Title");
		Assert.Equal("MusicToggle", EventSystem.current.currentSelectedGameObject.name);
		Scenes.Run("key Tab");
		Assert.Equal("AudioToggle", EventSystem.current.currentSelectedGameObject.name);
		Scenes.Run("key LeftShift Tab");
		Assert.Equal("MusicToggle", EventSystem.current.currentSelectedGameObject.name);
	}

	[Fact]
	public void WebLinkOpensItsAddress()
	{
		Load("Title");
		Scenes.Run("WebLink.OpenUrl");
		Assert.Contains("open: " + Find<WebLink>().URL, _output.ToString());
	}

	[Fact]
	public void SoundsPlayOnlyWhileAudioIsOnAndMusicSurvivesSceneChanges()
	{
		Load("Title");
		var music = Music.Singleton;
		Scenes.Run("click AudioToggle");
		Scenes.Run("SoundManager.PlayButtonSound");
		Assert.DoesNotContain("sound: ButtonSound", _output.ToString());
		Scenes.Run("click AudioToggle");
		Scenes.Run("SoundManager.PlayButtonSound");
		Assert.Contains("sound: ButtonSound", _output.ToString());

		Load("Shop");
		Load("Title");
		// Single shows that reloading Title did not create a second Music object.
		Assert.Same(music, Host.Live<Music>().Single());
		Assert.True(music.MusicSource.isPlaying);
	}

	[Fact]
	public void EnemyHealthAndSpeedGrowWithExtraDifficulty()
	{
		Game();
		// Health grows with ExtraDifficulty: 14 at 6 and 32 at 9, with speed also rising into the
		// 2.02 to 2.23 range.
		GameManager.Singleton.ExtraDifficulty = 6;
		Assert.Equal(14, Spawn(Enemy.EnemyType.Walker, 0f, 3f).Health);
		GameManager.Singleton.ExtraDifficulty = 9;
		var enemy = Spawn(Enemy.EnemyType.Walker, 0f, 3f);
		Assert.Equal(32, enemy.Health);
		Assert.InRange(enemy.MoveSpeed, 2.02f, 2.23f);
	}

	[Fact]
	public void BomberAtTheFenceTakesTenAndDiesWhileAWalkerStaysAndWearsItDown()
	{
		Game();
		// A bomber spawned at y = -3 explodes at the fence at once, taking the fence from 100 to
		// 90 and counting as a kill.
		Spawn(Enemy.EnemyType.Bomber, -2f, -3f);
		Assert.Equal(90f, UIManager.Singleton.SliderFenceHealth.value);
		Assert.Equal("1", Shown("TextKills"));
		Assert.Contains("sound: ExplosionSound", _output.ToString());

		var walker = Spawn(Enemy.EnemyType.Walker, 2f, -3f);
		Host.Wait(1f);
		Assert.True(walker);
		// The walker stays at the fence, and after one second it has taken about 5.1 more, leaving
		// 84.9.
		Assert.Equal(84.9f, UIManager.Singleton.SliderFenceHealth.value, 1);
	}

	[Fact]
	public void ExplosionsHurtWhatTheyOverlapButSkipSuperBombers()
	{
		Game();
		var walker = Spawn(Enemy.EnemyType.Walker, 0f, 2f);
		var superBomber = Spawn(Enemy.EnemyType.SuperBomber, 0.5f, 2f);
		var farWalker = Spawn(Enemy.EnemyType.Walker, 2.5f, 2f);
		// The explosion at (0, 2) kills the walker under it, leaves the SuperBomber 0.5 away at 3
		// health, and misses the walker 2.5 away.
		GameManager.Singleton.CreateExplosion(new Vector3(0f, 2f, 0f));
		Host.Frame();
		Assert.False(walker);
		Assert.Equal(3, superBomber.Health);
		Assert.Equal(3, farWalker.Health);
	}

	[Fact]
	public void FirstSuperEnemiesAreMarkedSeenAndStoredUnderTheirKeys()
	{
		Game();
		Spawn(Enemy.EnemyType.SuperArmor, -2f, 4f);
		Spawn(Enemy.EnemyType.SuperBomber, 0f, 4f);
		// A seen Runner is stored under the key SeenSuperUnknown, as the last assertion checks.
		Spawn(Enemy.EnemyType.Runner, 2f, 4f);
		Restart();
		Assert.True(PlayerPrefsX.GetBool("SeenSuperArmor", false));
		Assert.True(PlayerPrefsX.GetBool("SeenSuperBomber", false));
		Assert.True(PlayerPrefsX.GetBool("SeenSuperUnknown", false));
	}
}
