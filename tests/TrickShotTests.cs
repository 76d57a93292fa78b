using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TrickShotTests
{
	/// <summary>A returning player (tutorial done, signed in as the splash does) picks a level.</summary>
	static void PickLevel(string level, int unlocked = 0)
	{
		World.Reset();
		CSocialHandler.Instance.Initialize();
		PlayerPrefs.SetInt("Tutorial", 0);
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
		World.Wait(2f);
		if (unlocked > 0)
			PlayerPrefs.SetInt(Common.UnlockedLevelNumber, unlocked);
		World.Tap("Button_TrickShot");
		World.Tap(level);
		World.Wait(2f);
	}

	static DisplayCheering Display
	{
		get { return (DisplayCheering)MenuScreenManagerHandler.Instance.GetMenuScreenManager("DisplayScreen").GetActiveMenuItemManager("DisplayCheering"); }
	}

	/// <summary>The last message, the label and the ball's texture, e.g. "Ready TRICK SHOT 3 Ball2".</summary>
	static string Shown()
	{
		return Display._Message.sprite.name + " " + Display._Label.GetComponent<TextMesh>().text + " " +
			Display._TrickShotNumber.GetComponent<TextMesh>().text + " " +
			GameObject.Find("Ball").GetComponent<MeshRenderer>().material.mainTexture.name;
	}

	static List<Pin> Pins(ePinType type, bool standing)
	{
		PinSetter setter = Register._GamePlayHandler._PinSetterHandler.GetPinSetter(0);
		List<Pin> pins = standing ? setter.GetUnFallenPins() : setter.GetPins();
		return pins.FindAll(p => p._PinType == type);
	}

	/// <summary>
	/// Drags the ball sideways by dx pixels (0: none), then swipes it straight up the lane; a
	/// knocked red pin is sent into the pit as a stray pin would send it.
	/// </summary>
	static void Throw(float dx, bool knockRedPin = false)
	{
		if (dx != 0)
		{
			World.Swipe("Ball", dx, 0);
			World.Wait(1f);
		}
		World.Swipe("Ball", 0, 300);
		if (knockRedPin)
			Pins(ePinType.Red, true)[0].GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 12);
		World.Wait(7f);
	}

	[Fact]
	public void ALevelFailedOnTheRedPinIsRetriedAndAClearedOneUnlocksTheNextWithItsBall()
	{
		PickLevel("Button_Level3");
		Assert.Equal("Ready TRICK SHOT 3 Ball2", Shown());
		Assert.Single(Pins(ePinType.Red, true));
		Assert.Equal(4, Pins(ePinType.Normal, true).Count);

		// A failed throw plays the same level again: the ball dragged away from the red pin
		// leaves the normal pins standing; a straight one with the red pin knocked over too.
		Throw(Pins(ePinType.Red, true)[0].transform.position.x > 0 ? -300f : 300f);
		Assert.Equal("Retry TRICK SHOT 3 Ball2", Shown());
		Assert.Equal(4, Pins(ePinType.Normal, true).Count);
		Throw(0, true);
		Assert.Equal("Retry TRICK SHOT 3 Ball2", Shown());
		Assert.Equal(4, Pins(ePinType.Normal, true).Count);
		Assert.Single(Pins(ePinType.Red, true));
		Assert.Equal(3, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));
		Assert.Empty(Social.ReportedProgress);

		// Straight down the middle: every normal pin falls, the red one stands.
		Throw(0);
		Assert.Matches("^(Great|Nice) TRICK SHOT 4 Ball3$", Shown());
		Assert.Equal(("YOUR_ACHIEVEMENT_3_ID", 100.0), Assert.Single(Social.ReportedProgress));
		Assert.Equal(4, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));
		Assert.Equal(4, PlayerPrefs.GetInt(Common.CurrentLevelNumber));
		Assert.Equal(0, PlayerPrefs.GetInt(Common.BallLocked + 3));
		Assert.Equal(2, Pins(ePinType.Normal, true).Count);
		Assert.Single(Pins(ePinType.Red, true));

		// Ball 20 has no first-run lock key; the pickers read it as locked until level 20 is cleared.
		PlayerPrefs.SetInt(Common.UnlockedLevelNumber, 20);
		World.Tap("Button_Pause");
		World.Tap("Button_Menu");
		World.Tap("Button_TrickShot");
		World.Tap("Button_Tab2");
		World.Tap("Button_Level10");
		World.Wait(2f);
		Throw(0);
		Assert.Matches("^(Great|Nice) TRICK SHOT 21 Ball20$", Shown());
		Assert.Equal(0, PlayerPrefs.GetInt(Common.BallLocked + 20, 1));
	}

	[Fact]
	public void PauseResumesTogglesSoundRestartsTheLevelAndLeavesForTheMenu()
	{
		PickLevel("Button_Level1");
		World.Tap("Button_Pause");
		Assert.NotNull(World.Screen<PauseTrickShot>("PauseTrickShot"));
		Assert.Equal(0f, Time.timeScale);
		World.Tap("Button_MusicToggle");
		Assert.True(CSoundManager.Instance.MusicPlayer.Mute && CSoundManager.Instance.SFXPlayer.Mute);
		World.Tap("Button_MusicToggle");
		Assert.False(CSoundManager.Instance.MusicPlayer.Mute || CSoundManager.Instance.SFXPlayer.Mute);
		World.Tap("Button_Resume");
		Assert.Null(World.Screen<PauseTrickShot>("PauseTrickShot"));
		Assert.Equal(1f, Time.timeScale);

		// Restart: the ball dragged aside comes back to the middle in a fresh start of the level.
		World.Swipe("Ball", 300, 0);
		World.Wait(1f);
		Assert.NotEqual(0f, GameObject.Find("Ball").transform.position.x);
		GameModeHandler mode = Register._GamePlayHandler._GameModeHandler;
		World.Tap("Button_Pause");
		World.Tap("Button_Restart");
		World.Wait(2f);
		Assert.NotSame(mode, Register._GamePlayHandler._GameModeHandler);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Ready TRICK SHOT 1 Ball0", Shown());
		Assert.Equal(0f, GameObject.Find("Ball").transform.position.x);
		Assert.Equal(2, Pins(ePinType.Normal, true).Count);

		World.Tap("Button_Pause");
		World.Tap("Button_Menu");
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		Assert.Null(World.Screen<HUDTrickShot>("HUDTrickShot"));
		Assert.Null(Register._GamePlayHandler._GameModeHandler);
		Assert.Null(GameObject.Find("Ball"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EveryLevelLoadsItsPinsAReplayKeepsWhatIsUnlockedAndTheLastLevelEndsInCredits()
	{
		PickLevel("Button_Level1", 30);

		// Each level through the mode's own loader: a few normal pins and one red pin on lane 1,
		// read alike on a device whose locale writes decimals with a comma.
		MethodInfo load = typeof(TrickShotHandler).GetMethod("LoadLevel", BindingFlags.Instance | BindingFlags.NonPublic);
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			for (int level = Common.TrickShotLevels; level >= 1; level--)
			{
				load.Invoke(Register._GamePlayHandler._GameModeHandler, new object[] { level });
				Assert.InRange(Pins(ePinType.Normal, false).Count, 2, 4);
				Assert.InRange(Pins(ePinType.Red, false).Single().transform.localPosition.x, -0.5f, 0.5f);
			}
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}

		Throw(0);
		Assert.Matches("^(Great|Nice) TRICK SHOT 2 Ball1$", Shown());
		Assert.Equal(30, PlayerPrefs.GetInt(Common.UnlockedLevelNumber));

		World.Tap("Button_Pause");
		World.Tap("Button_Menu");
		World.Tap("Button_TrickShot");
		World.Tap("Button_Tab3");
		World.Tap("Button_Level10");
		World.Wait(2f);
		Assert.Equal("Ready TRICK SHOT 30 Ball29", Shown());
		Throw(0);
		Assert.Matches("^(Great|Nice)", Display._Message.sprite.name);
		Assert.Contains(("YOUR_ACHIEVEMENT_30_ID", 100.0), Social.ReportedProgress);
		Assert.NotNull(World.Screen<Credits>("Credits"));
		Assert.Null(World.Screen<HUDTrickShot>("HUDTrickShot"));
		Assert.Null(Register._GamePlayHandler._GameModeHandler);
		Assert.Equal(30, PlayerPrefs.GetInt(Common.CurrentLevelNumber));
	}
}
