// The start: does the host's part that Unity plays for the game. It builds the five scenes in code,
// loads Intro, then runs frames and takes typed commands until standard input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
		Host.Load("Intro");
		Scenes.Print();
		for (string line; (line = Console.ReadLine()) != null; Scenes.Print())
			try
			{
				var scene = Host.Scene;
				Scenes.Run(line);
				// A scene that the command loaded is shown after its first frame, as a screen shows it.
				while (scene != Host.Scene)
				{
					scene = Host.Scene;
					Host.Frame();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
	}
}

/// <summary>
/// The scenes in build order, built with the objects and inspector links their scripts need, and the
/// commands a player types.
/// </summary>
public static class Scenes
{
	public static void Register(string prefsPath)
	{
		Host.Reset(prefsPath);
		Host.AddScene("Intro", Intro);
		Host.AddScene("LoadingScreen", () => Add<LoadingScreenManager>("LoadingScreenManager"));
		Host.AddScene("Title", Title);
		Host.AddScene("Shop", Shop);
		Host.AddScene("Game", Game);
	}

	static void Intro()
	{
		var intro = Add<IntroManager>("IntroManager");
		Clips(intro);
		intro.LogoModel = Obj("Logo").transform;
	}

	static void Title()
	{
		Add<SaveManager>("SaveManager");
		Obj("Music").AddComponent<AudioSource>().gameObject.AddComponent<Music>();
		Clips(Add<SoundManager>("SoundManager"));
		var title = Add<TitleManager>("TitleManager");
		title.txtCoins = Txt("txtCoins");
		title.MusicToggle = Tgl("MusicToggle", null, title.ToggleMusic);
		title.AudioToggle = Tgl("AudioToggle", null, title.ToggleSound);
		title.MusicToggle.selectOnDown = title.AudioToggle;
		title.AudioToggle.selectOnUp = title.MusicToggle;
		title.YesNoDialogWindow = Dialog();

		var records = Add<RecordButton>("RecordsPanel");
		records.Arrow = Obj("Arrow", records.transform).transform;
		var recordManager = Add<RecordManager>("RecordManager", records.transform);
		foreach (var field in new[] { "txtScore", "txtRound", "txtTime" })
			Link(recordManager, field, Txt(field, records.transform, "-"));

		Add<WebLink>("WebLink").URL = "https://example.com/";
		var events = Add<EventSystem>("EventSystem");
		events.firstSelectedGameObject = title.MusicToggle.gameObject;
		events.gameObject.AddComponent<TabNavigationHelper>();
	}

	static void Shop()
	{
		Add<SaveManager>("SaveManager");
		var shop = Add<ShopManager>("ShopManager");
		shop.txtCoins = Txt("txtCoins");
		foreach (var name in new[] { "ReloadSpeed", "FirePower", "BallSpeed", "PushBack", "ExplosionBall", "WallDurability" })
		{
			var row = Obj(name == "ExplosionBall" ? "Pierce" : name).transform;
			Link(shop, "txt" + name + "Level", Txt("txt" + name + "Level", row));
			Link(shop, "txt" + name + "Slider", Add<Slider>("txt" + name + "Slider", row)).maxValue = 10f;
			// The price sits in the buy button, which is hidden at level 10.
			Link(shop, "txt" + name + "Price", Txt("txt" + name + "Price", Obj("Price", Obj("BuyButton", row).transform).transform));
		}
	}

	static void Game()
	{
		Add<SaveManager>("SaveManager");
		Add<Camera>("Main Camera").transform.position = new Vector3(0f, 0f, -10f);
		var explosion = Host.Prefab(Obj("Explosion"));
		explosion.tag = "Explosion";
		explosion.AddComponent<Collider2D>().radius = 1f;
		Add<GameManager>("GameManager").ExplosionPrefab = explosion;
		Add<EnemyManager>("EnemyManager").EnemyPrefabs = Enum.GetValues<Enemy.EnemyType>().Select(EnemyPrefab).ToArray();

		var ui = Add<UIManager>("UIManager");
		ui.TextCoins = Txt("TextCoins");
		ui.TextKills = Txt("TextKills", null, "0");
		ui.SliderFenceHealth = Add<Slider>("SliderFenceHealth");
		ui.GameOverPanel = Obj("GameOverPanel", null, false);
		var window = Obj("Window", ui.GameOverPanel.transform).transform;
		Txt("txtValue", Obj("Coins", window).transform);
		var grid = Obj("Grid", window).transform;
		foreach (var name in new[] { "Walkers", "Shielders", "Bombers", "SuperArmors", "SuperBombers", "Runners" })
		{
			var cell = Obj(name, grid).transform;
			Txt("Label", cell, name.StartsWith("Super") || name == "Runners" ? "???" : name);
			Txt("txtValue", cell);
		}

		var menu = Add<MenuManager>("MenuManager");
		menu.MenuPanel = Obj("MenuPanel", null, false);
		menu.MusicToggle = Tgl("MusicToggle", menu.MenuPanel.transform, menu.ToggleMusic);
		menu.AudioToggle = Tgl("AudioToggle", menu.MenuPanel.transform, menu.ToggleAudio);
		menu.YesNoDialogWindow = Dialog();
	}

	static GameObject EnemyPrefab(Enemy.EnemyType type)
	{
		var enemy = Add<Enemy>(type.ToString());
		enemy.Type = type;
		enemy.ExplodeOnDeath = type == Enemy.EnemyType.Bomber;
		enemy.EnemySprite = Add<Animation>("Sprite", enemy.transform).transform;
		enemy.gameObject.AddComponent<Collider2D>().radius = 0.3f;
		return Host.Prefab(enemy.gameObject);
	}

	static YesNoDialogWindow Dialog()
	{
		var dialog = Add<YesNoDialogWindow>("YesNoDialogWindow");
		foreach (var field in new[] { "txtTitle", "txtMessage", "txtYes", "txtNo" })
			Link(dialog, field, Txt(field, dialog.transform));
		dialog.gameObject.SetActive(false);
		return dialog;
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.SetActive(active);
		return obj;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	static Text Txt(string name, Transform parent = null, string text = "")
	{
		var txt = Add<Text>(name, parent);
		txt.text = text;
		return txt;
	}

	static Toggle Tgl(string name, Transform parent, Action<bool> onValueChanged)
	{
		var toggle = Add<Toggle>(name, parent);
		toggle.onValueChanged = onValueChanged;
		return toggle;
	}

	// Sets an inspector field by its name, as the editor does.
	static T Link<T>(Component component, string field, T value)
	{
		component.GetType().GetField(field).SetValue(component, value);
		return value;
	}

	// Art and sound are not here: each clip field gets a blank clip named after the field.
	static void Clips(Component component)
	{
		foreach (var field in component.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(component, new AudioClip { name = field.Name });
	}

	/// <summary>
	/// Runs one command: wait S, key K [K2], click NAME, or Type.Method [args] on the scene's
	/// component of that type; a click and a method call run in a frame, as a button's event does.
	/// </summary>
	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "wait")
		{
			Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		if (words[0] == "key")
		{
			Host.Frame(words.Skip(1).Select(k => Enum.Parse<KeyCode>(k)).ToArray());
			return;
		}
		if (words[0] == "click")
		{
			var toggle = Host.Live<Toggle>().First(t => t.gameObject.name == words[1]);
			toggle.isOn = !toggle.isOn;
			toggle.onValueChanged(toggle.isOn);
		}
		else
		{
			var name = words[0].Split('.');
			var type = name.Length == 2 ? typeof(GameManager).Assembly.GetType(name[0]) : null;
			if (type == null)
				throw new ArgumentException("unknown command: " + line);
			var method = type.GetMethods().First(m => m.Name == name[1] && m.GetParameters().Length == words.Length - 1);
			var args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture));
			method.Invoke(Host.Live<Component>().First(type.IsInstanceOfType), args.ToArray());
		}
		Host.Frame();
	}

	/// <summary>
	/// Prints the screen: the scene, each active text, slider and toggle, the enemies, and the music.
	/// </summary>
	public static void Print()
	{
		Console.WriteLine("[" + Host.Scene + "]");
		foreach (var c in Host.Live<Component>())
		{
			var value = c is Text t ? t.text : c is Slider s ? s.value.ToString("0.#", CultureInfo.InvariantCulture) : c is Toggle g ? (g.isOn ? "on" : "off") : null;
			if (c is Enemy e)
				Console.WriteLine($"  {e.Type} at ({e.transform.position.x:0.0}, {e.transform.position.y:0.0}), health {e.Health}");
			else if (value != null)
				Console.WriteLine("  " + (c.transform.parent ? c.transform.parent.gameObject.name + "/" : "") + c.gameObject.name + ": " + value);
		}
		Console.WriteLine("  music " + (Music.Singleton && Music.Singleton.MusicSource.isPlaying ? "playing" : "off"));
	}
}
