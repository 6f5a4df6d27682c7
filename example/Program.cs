// The example plays the engine's part: it builds the scenes "menuGame" and "mainGame" from the game's
// scripts, loads the menu and drives frames from commands read one a line, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes are built in code: each builder action creates the GameObjects and components the scene
/// needs. start must run before run, and it loads scene 0.
/// </summary>
public static class Program
{
	/// <summary>
	/// Sets a world position. The parent link only affects whether the object is active, because
	/// the stub's transform has no local position.
	/// </summary>
	static GameObject make(string name, GameObject parent, float x, float y, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Sprites and clips here carry only a name, which show and the audio stub print.
	/// </summary>
	static T named<T>(string name) where T : UnityEngine.Object, new()
	{
		T t = new T();
		t.name = name;
		return t;
	}

	/// <summary>
	/// A box 0.5 wide and 1 high; touch ignores the z size.
	/// </summary>
	static void collider(GameObject g) { g.AddComponent<Collider2D>().size = new Vector3(0.5f, 1, 0); }

	static GameButtonClick button(string name, GameObject parent, float y, int typeButton, GameObject gPause = null)
	{
		GameButtonClick b = make(name, parent, 0, y).AddComponent<GameButtonClick>();
		b.typeButton = typeButton;
		b.gPause = gPause;
		return b;
	}

	/// <summary>
	/// Buttons stand at y 2, 1, 0 and -1 with typeButton equal to their index: Play 0, Quit 1, Rate
	/// 2, Sound 3.
	/// </summary>
	static void menuGame()
	{
		MenuController menu = make("MenuController", null, 0, 0).AddComponent<MenuController>();
		menu.btnOk = make("Ok", null, -1, -2).AddComponent<Button>();
		menu.btnCancel = make("Cancel", null, 1, -2).AddComponent<Button>();
		string[] names = { "Play", "Quit", "Rate", "Sound" };
		MenuButton[] buttons = new MenuButton[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			buttons[i] = make(names[i], null, 0, 2 - i).AddComponent<MenuButton>();
			buttons[i].typeButton = i;
		}
		buttons[1].btnOk = menu.btnOk;
		buttons[1].btnCancel = menu.btnCancel;
		buttons[3].gSound = buttons[3].gameObject;
		buttons[3].sprSoundOff = named<Sprite>("SoundOff");
		// The Sound button shows its own SpriteRenderer, starting with the same sprite that it
		// holds as sprSoundOn.
		buttons[3].gameObject.AddComponent<SpriteRenderer>().sprite = buttons[3].sprSoundOn = named<Sprite>("SoundOn");
	}

	static void mainGame()
	{
		GameObject prefabs = make("Prefabs", null, 0, 0);
		// Everything under Prefabs is inactive in hierarchy, so Frame runs no scripts or contacts
		// on the templates and show skips them. Instantiated copies have no parent and are active.
		prefabs.SetActive(false);
		GameController game = make("GameController", null, 0, 0).AddComponent<GameController>();
		game.gCar = make("Car", null, 0, -2.17f, -0.2f);
		game.gMiniCar = make("MiniCar", null, -2.23f, -2.31f, -0.2f);
		game.gKm = make("Km", null, 2, -4);
		game.txtScore = make("Score", null, -1.5f, 4.5f).AddComponent<Text>();
		game.txtStage = make("Stage", null, 0, 1).AddComponent<Text>();

		MainCar car = game.gCar.AddComponent<MainCar>();
		game.gCar.AddComponent<AudioSource>();
		collider(game.gCar);
		car.gStar = new GameObject[3];
		for (int i = 0; i < 3; i++) car.gStar[i] = make("Star" + i, null, 1 + 0.4f * i, 4.5f);
		car.acBGMusic = named<AudioClip>("BGMusic");
		car.acCollish = named<AudioClip>("Crash");
		car.acWin = named<AudioClip>("Win");
		car.acLose = named<AudioClip>("Lose");

		// Three tiles, 7.95 apart: y 0, 7.95 and 15.9.
		for (int i = 0; i < 3; i++) make("Road" + i, null, 0, 7.95f * i).AddComponent<Road>();
		BackgroundScroller background = make("Background", null, 0, 0).AddComponent<BackgroundScroller>();
		background.speed = 1;
		background.background_count = 3;
		background.background_height = 8;
		background.lstBackground = new List<Sprite> { named<Sprite>("Grass"), named<Sprite>("Sand") };
		background.gBG = make("BG", prefabs, 0, 0);
		background.gBG.AddComponent<SpriteRenderer>();

		SpawnCar spawn = make("SpawnCar", null, 0, 6).AddComponent<SpawnCar>();
		spawn.startWait = 1;
		spawn.spawnWait = 1;
		spawn.waveWait = 2;
		string[] traffic = { "Traffic", "TrafficLeft", "TrafficRight" };
		spawn.gCars = new GameObject[traffic.Length];
		for (int i = 0; i < traffic.Length; i++)
		{
			spawn.gCars[i] = make(traffic[i], prefabs, 0, 0);
			CarBehaviour behaviour = spawn.gCars[i].AddComponent<CarBehaviour>();
			// Index 1, TrafficLeft, drifts left and index 2, TrafficRight, drifts right.
			behaviour.isMoveLeft = i == 1;
			behaviour.isMoveRight = i == 2;
			behaviour.score = 10;
			collider(spawn.gCars[i]);
		}

		GameObject pause = make("PausePanel", null, 0, 0), gameOver = make("GameOver", null, 0, 0);
		car.gGameOver = gameOver;
		// Pause sits outside the panel, so it stays visible while the panel is hidden.
		button("Pause", null, 4.5f, 2, pause);
		button("Resume", pause, 0.5f, 0, pause);
		button("Restart", pause, -0.5f, 1);
		button("Restart", gameOver, 0.5f, 1);
		button("Menu", gameOver, -0.5f, 3);
		// Hiding the parents makes their buttons inactive in hierarchy, so tap cannot find them
		// until a panel is shown.
		pause.SetActive(false);
		gameOver.SetActive(false);
	}

	public static void start()
	{
		// The two arrays are parallel by index; LoadLevel(string) finds a scene's index in
		// sceneNames.
		Player.sceneNames = new[] { "menuGame", "mainGame" };
		Player.scenes = new Action[] { menuGame, mainGame };
		Player.Load(0);
		// The first frame runs Start on the menu objects before the screen is printed.
		Player.Frame();
		show();
	}

	static void frames(float seconds)
	{
		// Runs 60 frames a second, so 0.25 s gives 15 frames. It stops early once the game quits.
		for (int i = 0; i < Math.Round(seconds * 60) && !Player.quit; i++) Player.Frame();
	}

	public static void run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		// Only a non-negative number in the last word counts as a time, so "wait -1" is rejected.
		bool timed = w.Length > 0 && float.TryParse(w[w.Length - 1], out seconds) && seconds >= 0;
		// Load replaces Player.objects with a new list, so a changed reference shows that the
		// command loaded a scene.
		List<GameObject> scene = Player.objects;
		if (w.Length == 2 && w[0] == "tap")
		{
			// The first active match in creation order is taken. Both panels have a Restart, and
			// only a shown panel's button is active.
			GameObject g = Player.objects.FirstOrDefault(o => o.name == w[1] && o.activeInHierarchy);
			if (g == null)
			{
				Console.WriteLine("no active object named " + w[1]);
				return;
			}
			// Both the OnMouseDown message and any Button's onClick are fired, so sprite buttons
			// and UI buttons respond alike.
			g.SendMessage("OnMouseDown");
			Button b = g.GetComponent<Button>();
			if (b != null) b.onClick.Invoke();
			Player.Frame();
		}
		else if (w.Length == 3 && w[0] == "hold" && (w[1] == "left" || w[1] == "right") && timed)
		{
			// With a width of 480 pixels the press lands at pixel 120 or 360, which is world x
			// -1.2 or 1.2.
			Input.mousePosition = new Vector3(Camera.main.pixelWidth * (w[1] == "left" ? 0.25f : 0.75f), 0, 0);
			Input.mouseHeld = true;
			// The first held frame sees a button-down because wasHeld is still false. The frame
			// after release then sees the button-up.
			frames(seconds);
			Input.mouseHeld = false;
			Player.Frame();
		}
		else if (w.Length == 2 && w[0] == "key" && (w[1] == "escape" || w[1] == "space"))
		{
			// Frame clears the key after one frame, so each key command is a single press.
			Input.key = w[1] == "escape" ? KeyCode.Escape : KeyCode.Space;
			Player.Frame();
		}
		else if (w.Length == 2 && w[0] == "wait" && timed) frames(seconds);
		else
		{
			Console.WriteLine("unknown command: " + line + " (tap NAME, hold left|right SECONDS, key escape|space, wait SECONDS)");
			return;
		}
		// A scene that was loaded shows after its first frame.
		if (Player.objects != scene) Player.Frame();
		show();
	}

	static void show()
	{
		// loadedLevel indexes sceneNames, so the scene's name heads each screen.
		Console.WriteLine(Player.sceneNames[Application.loadedLevel]);
		foreach (GameObject g in Player.objects.Where(o => o.activeInHierarchy))
		{
			// The z rotation is printed in 0..360 with no decimals.
			string line = "  " + g.name + " " + g.transform.position + " rot " + g.transform.eulerAngles.z.ToString("F0");
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			Text text = g.GetComponent<Text>();
			AudioSource audio = g.GetComponent<AudioSource>();
			if (sprite != null && sprite.sprite != null) line += " sprite " + sprite.sprite.name;
			if (text != null && text.enabled) line += " text \"" + text.text + "\"";
			if (audio != null) line += " volume " + audio.volume;
			Console.WriteLine(line);
		}
	}

	public static void Main()
	{
		start();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null) run(line);
	}
}
