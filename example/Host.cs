// Does the Unity engine's part for the scripts in src/, and no more: builds the scenes Menu and
// Level1 as their Inspector would, runs the frames, and hands each command to the button or
// script it stands for. One command a line on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static readonly string[] scenes = { "Menu", "Level1" };

	/// <summary>
	/// Load sets both to null and fills only the one it builds, and Show tells the scenes apart by
	/// whether level is null.
	/// </summary>
	public static MenuController menu;

	public static GameController level;

	public static void Main()
	{
		Load(0);
		Console.WriteLine(Show());
		string line;
		// The loop ends at the end of input or after a command that called Application.Quit, and
		// that command's result is still printed.
		while (!Application.quitting && (line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
	}

	public static string Run(string line)
	{
		// Splitting into at most two parts gives "load" and "Level1" for "load Level1", and a bare
		// command gets an empty argument.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		// Only the matching arm runs, so the other scene's null controller is never read. A word
		// of the other scene, or "wait" without an invariant-culture number, falls through to
		// null.
		Action action = (Application.loadedLevel, words[0]) switch
		{
			(_, "wait") when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) => () => Wait(seconds),
			(0, "levels") => menu.LevelsButton,
			(0, "about") => menu.AboutButton,
			(0, "back") => menu.BackButton,
			(0, "mute") => menu.Mute,
			(0, "load") => () => menu.LoadLevel(arg),
			(0, "exit") => menu.ExitGame,
			(1, "up") => () => level.player.UpDown(1),
			(1, "down") => () => level.player.UpDown(0),
			(1, "release") => () => level.player.UpDown(2),
			(1, "boost") => level.player.Boost,
			(1, "attack") => level.player.Attack,
			(1, "pause") => level.Pause,
			(1, "retry") => level.Retry,
			(1, "menu") => level.MainMenu,
			_ => null
		};
		if (action == null)
			return $"no command '{line.Trim()}' in {scenes[Application.loadedLevel]}";
		action();
		// Application.LoadLevel only records the request, so the scene changes here, after the
		// script has returned. Clearing the request first keeps the next command from loading the
		// scene again.
		if (Application.levelToLoad != null)
		{
			object next = Application.levelToLoad;
			Application.levelToLoad = null;
			// An int is used as the build index and a name is looked up; an unlisted name such as
			// Level2 gets -1. On failure the current scene stays and only the error is returned.
			int index = next is int number ? number : Array.IndexOf(scenes, next);
			if (index < 0 || index >= scenes.Length)
				return $"no scene '{next}' in the build";
			Load(index);
		}
		return Show();
	}

	/// <summary>
	/// 50 frames a second, each 1/50 s of time scaled by Time.timeScale.
	/// </summary>
	private static void Wait(float seconds)
	{
		// The frame count is rounded, so "wait 0.1" runs 5 frames and "wait 0" runs none. At
		// timeScale 0 the frames still run, but with a deltaTime of 0.
		for (int i = 0; i < Math.Round(seconds * 50); i++)
			Engine.Frame(1f / 50f);
	}

	public static void Load(int index)
	{
		// Every new GameObject adds itself to Engine.objects, so clearing first leaves only this
		// scene's objects and overlaps in play.
		Engine.Clear();
		Application.loadedLevel = index;
		menu = null;
		level = null;
		if (index == 0)
			BuildMenu();
		else
			BuildLevel1();
		// Start runs before any frame, so the state printed right after a load already holds what
		// Start did.
		Engine.Start();
	}

	private static string Show()
	{
		if (level == null)
			return "Menu: music button " + menu.musicButton.image.sprite.name;
		return $"Level1: player {level.player.transform.position} life {level.life.text} score {level.scoreText.text} blast '{level.blastText.text}' end '{level.endText.text}' pause button {level.pauseButton.image.sprite.name}";
	}

	private static void BuildMenu()
	{
		GameObject o = new GameObject("Menu");
		menu = o.AddComponent<MenuController>();
		menu.anim = o.AddComponent<Animator>();
		menu.aud = o.AddComponent<AudioSource>();
		menu.musicButton = NewButton("MusicButton");
		menu.mute = new Sprite { name = "mute" };
		menu.play = new Sprite { name = "play" };
	}

	/// <summary>
	/// The player flies along y = 0 from x = 0 at 15 units a second, the camera 10 ahead of it.
	/// </summary>
	private static void BuildLevel1()
	{
		GameObject o = new GameObject("GameController");
		level = o.AddComponent<GameController>();
		o.AddComponent<AudioSource>();
		level.anim = o.AddComponent<Animator>();
		level.life = new GameObject("Life").AddComponent<Text>();
		level.scoreText = new GameObject("Score").AddComponent<Text>();
		level.endText = new GameObject("End").AddComponent<Text>();
		level.blastText = new GameObject("Blast").AddComponent<Text>();
		level.pauseSprite = new Sprite { name = "pause" };
		level.playSprite = new Sprite { name = "play" };
		level.pauseButton = NewButton("PauseButton");
		level.pauseButton.image.sprite = level.pauseSprite;

		PlayerControler player = level.player = Place("Player", "Player", 0f, 0f, 1f, 1f).AddComponent<PlayerControler>();
		player.gameController = level;

		GameObject view = new GameObject("Camera");
		// With orthographicSize 10 and aspect 2 the view reaches 20 units to either side and 10 up
		// and down, so it first covers x from -10 to 30.
		view.transform.position = new Vector3(10f, 0f, -10f);
		level.cameraController = view.AddComponent<CameraMovement>();
		Camera camera = view.AddComponent<Camera>();
		camera.orthographicSize = 10f;
		camera.aspect = 2f;

		// Boxes overlap when their centres are closer than half their summed sizes, so a 1-unit
		// pickup is hit within 1 unit. Coin1 is reached at player x 29, about 1.93 s in.
		Place("Coin1", "Untagged", 30f, 0f, 1f, 1f).AddComponent<CoinMovement>().gameController = level;
		Place("Coin2", "Untagged", 60f, 0f, 1f, 1f).AddComponent<CoinMovement>().gameController = level;
		Place("Ammo1", "Untagged", 45f, 0f, 1f, 1f).AddComponent<AmmoController>().playerController = player;
		Place("Ammo2", "Untagged", 75f, 0f, 1f, 1f).AddComponent<AmmoController>().playerController = player;

		// The wind covers y from -7 to 7, and the player first overlaps it at x 88.5, about 5.9 s
		// in.
		level.wind = Place("Wind", "Untagged", 90f, 0f, 2f, 14f).AddComponent<WindController>();
		level.wind.gameController = level;
		level.wind.direction = new Vector3(0f, 0.01f, 0f);
		level.wind.gameObject.AddComponent<AudioSource>();

		foreach ((string name, float x) in new[] { ("Bomb1", 120f), ("Bomb2", 160f) })
		{
			BombScript bomb = Place(name, "Untagged", x, 0f, 1f, 1f).AddComponent<BombScript>();
			bomb.playerController = player;
			bomb.player = player.transform;
			bomb.aud = bomb.gameObject.AddComponent<AudioSource>();
			bomb.gameObject.AddComponent<Animator>();
		}

		// The bars span x from -50 to 250, and the player touches one once its y passes 7 or -7.
		Place("DeathBarTop", "DeathBar", 100f, 8f, 300f, 1f);
		Place("DeathBarBottom", "DeathBar", 100f, -8f, 300f, 1f);
		Place("VictoryBar", "VictoryBar", 200f, 0f, 1f, 15f);
	}

	private static GameObject Place(string name, string tag, float x, float y, float width, float height)
	{
		GameObject o = new GameObject(name, tag);
		o.transform.position = new Vector3(x, y, 0f);
		o.AddComponent<Collider>().size = new Vector3(width, height, 1f);
		return o;
	}

	private static Button NewButton(string name)
	{
		GameObject o = new GameObject(name);
		Button button = o.AddComponent<Button>();
		button.image = o.AddComponent<Image>();
		return button;
	}
}
