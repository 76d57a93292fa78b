using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part: registers the scenes, starts the first one, runs the frame loop and
/// turns the command line into input as a device would give it:
///   tap NAME | swipe NAME DX DY | back | wait SECONDS
/// At the end it prints what the screen would show.
/// </summary>
public static class Program
{
	public const float Frame = 1f / 30f;

	public static int Main(string[] args)
	{
		Start();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "tap": Tap(args[++i]); break;
				case "swipe": Swipe(args[++i], Number(args[++i]), Number(args[++i])); break;
				case "back": Back(); break;
				case "wait": Engine.Run(Number(args[++i]), Frame); break;
				default:
					Console.Error.WriteLine("unknown command: " + args[i] + " (tap NAME, swipe NAME DX DY, back, wait SECONDS)");
					return 2;
			}
		}
		Console.WriteLine(DescribeScreen());
		return 0;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>Starts the game as the engine would and plays the splash into the main menu.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
		Engine.Run(10f, Frame);
	}

	/// <summary>The screen point of a named object, through the camera that shows it.</summary>
	public static Vector3 ScreenPointOf(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
			throw new ArgumentException("nothing named " + name + " is on the screen");
		Camera camera = Camera.main;
		if (target.GetComponent<BoxCollider2D>() != null)
		{
			camera = Math.Abs(target.transform.position.x - Scenes.DisplayCameraPosition.x) < 50f
				? GameObject.Find("DisplayCamera").GetComponent<Camera>()
				: GameObject.Find("UICamera").GetComponent<Camera>();
		}
		return camera.WorldToScreenPoint(target.transform.position);
	}

	/// <summary>A press and release on the object, then time for what it starts to settle.</summary>
	public static void Tap(string name)
	{
		Vector3 point = ScreenPointOf(name);
		Engine.MouseDown(point);
		Engine.Step(Frame);
		Engine.MouseUp(point);
		Engine.Step(Frame);
		Engine.Run(1.5f, Frame);
	}

	/// <summary>A press on the object, a drag by dx, dy pixels over a few frames, and a release.</summary>
	public static void Swipe(string name, float dx, float dy)
	{
		Vector3 point = ScreenPointOf(name);
		Engine.MouseDown(point);
		Engine.Step(Frame);
		const int steps = 10;
		for (int i = 1; i <= steps; i++)
		{
			Engine.MouseMove(point + new Vector3(dx * i / steps, dy * i / steps, 0));
			Engine.Step(Frame);
		}
		Engine.MouseUp(point + new Vector3(dx, dy, 0));
		Engine.Step(Frame);
	}

	public static void Back()
	{
		Engine.KeyDown(KeyCode.Escape);
		Engine.Step(Frame);
		Engine.Run(1.5f, Frame);
	}

	static readonly string[] ScreenNames =
	{
		"LoadingScreen", "MainMenu", "BallSelectQuickStrike", "BallSelectPassAndPlay", "TrickShotLevelSelection", "Credits",
		"HUDQuickStrike", "HUDPractice", "HUDPassAndPlay", "HUDTrickShot", "HUDCheering",
		"PauseQuickStrike", "PausePractice", "PausePassAndPlay", "PauseTrickShot",
		"GameOverQuickStrike", "GameOverPassAndPlay", "GameplayHUD", "PauseScreen",
		"BallSelect", "BallSelectPractice", "BallSelection", "DisplayLogo", "DisplayCheering",
	};

	/// <summary>The active screens, each with its visible texts and shown message.</summary>
	public static string DescribeScreen()
	{
		List<string> lines = new List<string>();
		foreach (string managerName in new[] { "Loading", "Main", "DisplayScreen" })
		{
			MenuScreenManager manager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(managerName);
			if (manager == null)
				continue;
			foreach (string screenName in ScreenNames)
			{
				MenuItemManager screen = manager.GetActiveMenuItemManager(screenName);
				if (screen == null)
					continue;
				List<string> shown = new List<string>();
				foreach (TextMesh text in screen.GetComponentsInChildren<TextMesh>())
				{
					if (!string.IsNullOrEmpty(text.text) && !text.gameObject.name.EndsWith("Shadow") && IsVisible(text.transform))
						shown.Add(text.text);
				}
				foreach (SpriteRenderer sprite in screen.GetComponentsInChildren<SpriteRenderer>())
				{
					if (sprite.gameObject.name == "Message" && sprite.sprite != null && IsVisible(sprite.transform))
						shown.Add("[" + sprite.sprite.name + "]");
				}
				List<string> buttons = new List<string>();
				foreach (MenuItem item in screen.GetComponentsInChildren<MenuItem>())
				{
					BoxCollider2D collider = item.GetComponent<BoxCollider2D>();
					if ((item is MenuItemButton || item is MenuItemToggle) && collider != null && collider.enabled && IsVisible(item.transform))
						buttons.Add(item.gameObject.name);
				}
				lines.Add("screen " + screenName + ": " + string.Join(" | ", shown));
				if (buttons.Count > 0)
					lines.Add("  buttons: " + string.Join(" ", buttons));
			}
		}
		return string.Join(Environment.NewLine, lines);
	}

	static bool IsVisible(Transform transform)
	{
		Vector3 scale = transform.lossyScale;
		return Math.Abs(scale.x) > 0.01f && Math.Abs(scale.y) > 0.01f;
	}
}
