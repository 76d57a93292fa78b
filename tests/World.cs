using System;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test starts from: a fresh engine and game (the game's own singletons and Register
/// slots emptied, as a new process would have them), a seeded Random, and the host's scenes.
/// </summary>
public static class World
{
	public const float Frame = Program.Frame;

	public static void Reset()
	{
		foreach (Type type in typeof(GamePlayHandler).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly && (field.FieldType == type || type == typeof(Register)))
					field.SetValue(null, null);
			}
		}
		GamePlayHandler._CurrentGameMode = eGameMode.QuickStrike;
		Common.AdsEnabled = true;
		Engine.Reset();
		AdsRecorder.Reset();
		UnityEngine.Random.InitState(1);
		Scenes.Register();
	}

	/// <summary>Loads "GameScene" as the splash does and lets the main menu enter.</summary>
	public static void StartGameScene()
	{
		Reset();
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
		Engine.Run(2f, Frame);
	}

	public static void Tap(string name) { Program.Tap(name); }
	public static void Swipe(string name, float dx, float dy) { Program.Swipe(name, dx, dy); }
	public static void Back() { Program.Back(); }
	public static void Wait(float seconds) { Engine.Run(seconds, Frame); }

	public static MenuScreenManager Main
	{
		get { return MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main"); }
	}

	public static T Screen<T>(string name) where T : MenuItemManager
	{
		return Main.GetActiveMenuItemManager(name) as T;
	}
}
