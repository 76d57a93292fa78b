/*
 * Plays the main menu and the screens it opens as a player would, tapping named buttons and the
 * back key through World. Each test then checks which screen is loaded, what PlayerPrefs hold and
 * which platform calls were made. World.StartGameScene leaves the tutorial flag locking the other
 * modes; StartPastTutorial, or a PlayerPrefs write, gets past it. Android dialogs are read back
 * from AndroidJavaObject.Calls and answered through their recorded listeners, while Social and
 * Application record shown boards, reported progress, opened links and the quit. Open reaches
 * screens that no button loads by swapping them in for the main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>The main menu as it comes back once a first score has been shown in play.</summary>
	static void StartPastTutorial()
	{
		World.StartGameScene();
		PlayerPrefs.SetInt("Tutorial", 0);
		// The flag is read only when the menu is rebuilt, so the scene is reloaded and given 2 s
		// to settle.
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
		World.Wait(2f);
	}

	static int Dialogs(string title)
	{
		// Each dialog sets its title once, so counting setTitle calls with that title counts the
		// dialogs shown.
		return AndroidJavaObject.Calls.Count(c => c.method == "setTitle" && (string)c.args[0] == title);
	}

	/// <summary>Presses the last dialog's button through the listener it was handed, as Android does.</summary>
	static void Press(string setButton)
	{
		// args[1] of the button call is the listener. onClick is invoked by reflection with a null
		// dialog and 0, then 0.1 s lets the menu react.
		object listener = AndroidJavaObject.Calls.Last(c => c.method == setButton).args[1];
		listener.GetType().GetMethod("onClick").Invoke(listener, new object[] { null, 0 });
		World.Wait(0.1f);
	}

	static MenuItemButton Button(string name)
	{
		return GameObject.Find(name).GetComponent<MenuItemButton>();
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	static void BackToMenu()
	{
		// Credits is one screen away, so going there and back rebuilds the main menu and reruns
		// its start-up checks.
		World.Tap("Button_Credits");
		World.Back();
	}

	/// <summary>The same round trip with only the time the credits need to enter and leave.</summary>
	static void QuickBackToMenu()
	{
		// This tap keeps one frame between press and release and allows 0.4 s for each screen
		// change. The rate test makes 34 of these round trips.
		Vector3 point = Program.ScreenPointOf("Button_Credits");
		Engine.MouseDown(point);
		Engine.Step(World.Frame);
		Engine.MouseUp(point);
		World.Wait(0.4f);
		Engine.KeyDown(KeyCode.Escape);
		World.Wait(0.4f);
	}

	[Fact]
	public void ModesOpenTheirPickersOnceTheTutorialIsOver()
	{
		World.StartGameScene();
		// Before the tutorial ends these modes do nothing: the main menu stays and ModeNo stays 0.
		foreach (string locked in new[] { "Button_Practice", "Button_PassNPlay", "Button_TrickShot" })
			World.Tap(locked);
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		Assert.Equal(0, PlayerPrefs.GetInt("ModeNo"));

		PlayerPrefs.SetInt("Tutorial", 0); // as the first score shown in play writes it; read when the menu comes back
		// Each entry gives a button, the screen it opens and the ModeNo it saves. Practice shares
		// the QuickStrike picker and differs only in its title.
		var jobs = new[] { ("Button_QuickStrike", "BallSelectQuickStrike", 2), ("Button_Practice", "BallSelectQuickStrike", 1),
			("Button_PassNPlay", "BallSelectPassAndPlay", 3), ("Button_TrickShot", "TrickShotLevelSelection", 4), ("Button_Credits", "Credits", 0) };
		foreach (var (button, screen, mode) in jobs)
		{
			// ModeNo is reset so each pass shows what the button writes. For Credits it stays 0.
			PlayerPrefs.SetInt("ModeNo", 0);
			World.Tap(button);
			Assert.NotNull(World.Screen<MenuItemManager>(screen));
			Assert.Null(World.Screen<MainMenu>("MainMenu"));
			Assert.Equal(mode, PlayerPrefs.GetInt("ModeNo"));
			if (screen == "BallSelectQuickStrike")
				Assert.Equal(mode == 1 ? "PRACTICE" : "QUICK STRIKE", World.Screen<BallSelectQuickStrike>(screen)._TitleTxt.text);
			World.Back();
		}
	}

	[Fact]
	public void MusicToggleMutesBothPlayersAndIsShownWhenTheMenuComesBack()
	{
		World.StartGameScene();
		World.Tap("Button_MusicToggle");
		Assert.True(CSoundManager.Instance.MusicPlayer.Mute);
		Assert.True(CSoundManager.Instance.SFXPlayer.Mute);
		Assert.Equal(1, PlayerPrefs.GetInt("BGVolumeMute"));
		Assert.Equal(1, PlayerPrefs.GetInt("SFXVolumeMute"));

		// The rebuilt menu reads the saved flag, so the toggle shows index 1 for muted.
		BackToMenu();
		Assert.Equal(1, World.Screen<MainMenu>("MainMenu")._MusicToggle._CurrentIndex);
		World.Tap("Button_MusicToggle");
		Assert.False(CSoundManager.Instance.MusicPlayer.Mute);
		Assert.False(CSoundManager.Instance.SFXPlayer.Mute);
		Assert.Equal(0, PlayerPrefs.GetInt("BGVolumeMute"));
		Assert.Equal(0, PlayerPrefs.GetInt("SFXVolumeMute"));
	}

	[Fact]
	public void SocialButtonsShareShowBoardsAndTheBackKeyAsksToQuit()
	{
		World.StartGameScene();
		World.Tap("Button_Share");
		// Share builds an intent with title and message extras, and starting it is the last
		// platform call.
		Assert.Contains(AndroidJavaObject.Calls, c => c.method == "putExtra" && (string)c.args[1] == Common.ShareGameTitle);
		Assert.Contains(AndroidJavaObject.Calls, c => c.method == "putExtra" && (string)c.args[1] == Common.ShareGameMessage);
		Assert.Equal("startActivity", AndroidJavaObject.Calls.Last().method);

		World.Tap("Button_LeaderBoard");
		// The first leaderboard tap shows no board. The second tap shows the leaderboard, and More
		// Games shows achievements.
		Assert.Empty(Social.ShownUI);
		World.Tap("Button_LeaderBoard");
		World.Tap("Button_MoreGames");
		Assert.Equal(new[] { "Leaderboard", "Achievements" }, Social.ShownUI);

		// Back on the main menu opens a quit dialog. No keeps the menu, and a second Back asks
		// again.
		World.Back();
		Assert.Equal(1, Dialogs("Quit Application"));
		Press("setNegativeButton");
		Assert.False(Application.QuitCalled);
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		World.Back();
		Press("setPositiveButton");
		Assert.True(Application.QuitCalled);
	}

	[Fact]
	public void EveryFifthMainMenuAsksToRateUntilRated()
	{
		World.StartGameScene();
		// The starting menu counts as the first, so four round trips reach the fifth, which asks.
		for (int i = 2; i <= 5; i++)
		{
			Assert.Equal(0, Dialogs(Common.RateGameTitle));
			QuickBackToMenu();
		}
		Assert.Equal(1, Dialogs(Common.RateGameTitle));
		Press("setNegativeButton");
		// After declining, 15 more menus bring exactly one more request.
		for (int i = 1; i <= 15; i++)
			QuickBackToMenu();
		Assert.Equal(2, Dialogs(Common.RateGameTitle));
		Press("setPositiveButton");
		// Accepting opens only the rate link, and no further request comes in the next 15 menus.
		Assert.Equal(new[] { Common.RateGameLink }, Application.OpenedURLs);
		for (int i = 1; i <= 15; i++)
			QuickBackToMenu();
		Assert.Equal(2, Dialogs(Common.RateGameTitle));
	}

	[Fact]
	public void SingleBallPickerWrapsShowsLocksAndPlaysTheChosenMode()
	{
		StartPastTutorial();
		World.Tap("Button_Practice");
		// Previous from the first ball wraps to a locked ball, which shows its unlock text and
		// Unlock in place of Play.
		World.Tap("Button_Previous");
		Assert.Equal("CLEAR TRICK SHOT 29 TO UNLOCK", Text("BallText"));
		Assert.Null(GameObject.Find("Button_Play"));
		Assert.NotNull(GameObject.Find("Button_Unlock"));
		World.Tap("Button_Next");
		Assert.Equal("LETS DO THIS", Text("BallText"));
		Assert.Null(GameObject.Find("Button_Unlock"));
		World.Back();
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));

		World.Tap("Button_Practice");
		// Button_Back leaves the picker the same way the back key does.
		World.Tap("Button_Back");
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		World.Tap("Button_Practice");
		World.Tap("Button_Next");
		// Play saves ball 1 and starts practice, replacing the picker with the practice HUD.
		World.Tap("Button_Play");
		Assert.Equal(1, PlayerPrefs.GetInt(Common.BallNo_1));
		Assert.Equal(eGameMode.Practice, GamePlayHandler._CurrentGameMode);
		Assert.NotNull(World.Screen<HUDPractice>("HUDPractice"));
		Assert.Null(World.Screen<BallSelectQuickStrike>("BallSelectQuickStrike"));
	}

	[Fact]
	public void TwoPlayerPickerSkipsTakenAndLockedBallsAndStartsWhenBothAreReady()
	{
		StartPastTutorial();
		World.Tap("Button_PassNPlay");
		World.Tap("Button_Next_1");
		Assert.Equal(2, PlayerPrefs.GetInt(Common.BallNo_1));
		World.Tap("Button_Next_1");
		Assert.Equal(0, PlayerPrefs.GetInt(Common.BallNo_1));
		World.Tap("Button_Previous_2");
		Assert.Equal(2, PlayerPrefs.GetInt(Common.BallNo_2));

		// Player 2 steps back while player 1's ball is still swapping: each ball ends its own swap.
		BallSelectPassAndPlay picker = World.Screen<BallSelectPassAndPlay>("BallSelectPassAndPlay");
		// A press and release one frame each leave player 1's swap still running when player 2
		// taps.
		Vector3 point = Program.ScreenPointOf("Button_Next_1");
		Engine.MouseDown(point);
		Engine.Step(World.Frame);
		Engine.MouseUp(point);
		Engine.Step(World.Frame);
		World.Tap("Button_Previous_2");
		// Player 1's new ball reached the prefab's scale, so its swap finished despite player 2's.
		Assert.Equal(picker._BallPrefab.transform.localScale.x, picker._BallHolder1.transform.GetChild(0).localScale.x, 2);
		Assert.Equal(1, PlayerPrefs.GetInt(Common.BallNo_1));
		Assert.Equal(0, PlayerPrefs.GetInt(Common.BallNo_2));
		World.Tap("Button_Next_2");
		World.Tap("Button_Previous_1");

		// Action toggles READY. The ball can still change while ready, and a second tap returns to
		// PLAY.
		World.Tap("Button_Action_1");
		Assert.Equal("READY", Text("Button_Action_1Text"));
		World.Tap("Button_Next_1");
		Assert.Equal(0, PlayerPrefs.GetInt(Common.BallNo_1));
		World.Tap("Button_Action_1");
		Assert.Equal("PLAY", Text("Button_Action_1Text"));
		World.Tap("Button_Previous_1");
		Assert.Equal(1, PlayerPrefs.GetInt(Common.BallNo_1));

		// One ready player is not enough. Play starts once the second player is ready, each with
		// the ball last saved.
		World.Tap("Button_Action_2");
		Assert.NotNull(World.Screen<BallSelectPassAndPlay>("BallSelectPassAndPlay"));
		World.Tap("Button_Action_1");
		Assert.Null(World.Screen<BallSelectPassAndPlay>("BallSelectPassAndPlay"));
		Assert.Equal(eGameMode.PassAndPlay, GamePlayHandler._CurrentGameMode);
		Assert.Equal(1, Register._GamePlayHandler._PlayerManager.GetPlayerNumber(0)._BallType);
		Assert.Equal(2, Register._GamePlayHandler._PlayerManager.GetPlayerNumber(1)._BallType);
	}

	[Fact]
	public void LevelPickerPagesAndStartsTheChosenTrickShot()
	{
		StartPastTutorial();
		PlayerPrefs.SetInt(Common.UnlockedLevelNumber, 12); // as clearing trick shots leaves it
		World.Tap("Button_TrickShot");
		// The first page disables its own tab and Left. Buttons carry level numbers, ten to a
		// page: Level10 reads 10 here, and page two's Level2 reads 12.
		Assert.True(Button("Button_Tab1")._IsDisabled);
		Assert.True(Button("Button_Left")._IsDisabled);
		Assert.Equal("10", Button("Button_Level10")._OverlayText.text);

		World.Tap("Button_Right");
		Assert.Equal("12", Button("Button_Level2")._OverlayText.text);
		// Level 13 is past the 12 unlocked, so its button is blank and disabled.
		Assert.Equal(string.Empty, Button("Button_Level3")._OverlayText.text);
		Assert.True(Button("Button_Level3")._IsDisabled);
		Assert.True(Button("Button_Tab2")._IsDisabled);
		Assert.False(Button("Button_Tab1")._IsDisabled);
		World.Tap("Button_Tab3");
		Assert.True(Button("Button_Right")._IsDisabled);
		// Page three is the last page, with Right disabled and even Level1, level 21, locked.
		Assert.True(Button("Button_Level1")._IsDisabled);
		World.Tap("Button_Left");
		Assert.False(Button("Button_Right")._IsDisabled);

		// Level2 on page two starts level 12.
		World.Tap("Button_Level2");
		Assert.Equal(12, PlayerPrefs.GetInt(Common.CurrentLevelNumber));
		Assert.Equal(eGameMode.TrickShot, GamePlayHandler._CurrentGameMode);
		Assert.NotNull(World.Screen<HUDTrickShot>("HUDTrickShot"));
	}

	[Fact]
	public void CreditsGrowTheTrophyVisitTheStudioAndReportTheAchievement()
	{
		World.StartGameScene();
		World.Tap("Button_LeaderBoard");
		World.Tap("Button_Credits");
		Credits credits = World.Screen<Credits>("Credits");
		Transform trophy = credits._BallHolder.transform.GetChild(0);
		// The trophy starts away from scale 1 and reaches 1 within 3 s.
		Assert.NotEqual(1f, trophy.localScale.x, 2);
		World.Wait(3f);
		Assert.Equal(1f, trophy.localScale.x, 2);
		// Opening the credits reports achievement 32.
		Assert.Contains(Social.ReportedProgress, p => p.id == CSocialHandler.ACHIEVEMENT_32);
		World.Tap("Button_Visit");
		Assert.Single(Application.OpenedURLs);
		World.Tap("Button_Back");
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		Assert.Null(World.Screen<Credits>("Credits"));
	}

	/// <summary>Loads a screen that nothing loads by name the way its siblings are, in place of the main menu.</summary>
	static T Open<T>(string name) where T : MenuItemManager
	{
		// The main menu is captured before LoadScreen, so it is the one removed. The 1 s wait lets
		// the new screen enter.
		MenuItemManager menu = World.Screen<MainMenu>("MainMenu");
		World.Main.LoadScreen(name);
		World.Main.RemoveMenuScreen(menu);
		World.Wait(1f);
		return World.Screen<T>(name);
	}

	[Fact]
	public void BallSelectBrowsesWithTheGamesLocksAndPlaysTheChosenBall()
	{
		World.StartGameScene();
		World.Tap("Button_QuickStrike"); // leaves ModeNo 2, the mode Play starts
		World.Tap("Button_Back");
		Open<BallSelect>("BallSelect");
		Assert.Equal("6 lbs", Text("BallText"));
		for (int i = 0; i < 3; i++)
			World.Tap("NextBall");
		Assert.Equal("9 lbs", Text("BallText"));
		// An enabled UnlockBtn marks the ball as locked, and Play then keeps the screen open.
		Assert.False(Button("UnlockBtn")._IsDisabled);
		World.Tap("PlayBtn");
		Assert.NotNull(World.Screen<BallSelect>("BallSelect"));

		// Previous reaches ball 2, which is unlocked, so Play starts mode 2 with the gameplay HUD.
		World.Tap("PreviousBall");
		Assert.True(Button("UnlockBtn")._IsDisabled);
		World.Tap("PlayBtn");
		Assert.Null(World.Screen<BallSelect>("BallSelect"));
		Assert.NotNull(World.Screen<GameplayHUD>("GameplayHUD"));
		Assert.Equal(2, PlayerPrefs.GetInt(Common.BallNo_1));
		Assert.Equal(2, Register._GamePlayHandler._PlayerManager.GetPlayerNumber(0)._BallType);
	}

	[Fact]
	public void BallSelectPracticePlaysOnlyAnUnlockedBall()
	{
		World.StartGameScene();
		World.Tap("Button_QuickStrike");
		World.Tap("Button_Back");
		Open<BallSelectPractice>("BallSelectPractice");
		World.Tap("Button_Previous");
		Assert.Equal("CLEAR TRICK SHOT 29 TO UNLOCK", Text("BallText"));
		Assert.Null(GameObject.Find("Button_Play"));
		World.Tap("Button_Next");
		// With ModeNo 2 left from QuickStrike, Play opens the QuickStrike HUD.
		World.Tap("Button_Play");
		Assert.Null(World.Screen<BallSelectPractice>("BallSelectPractice"));
		Assert.NotNull(World.Screen<HUDQuickStrike>("HUDQuickStrike"));
	}

	[Fact]
	public void BallSelectionMovesItsCirclesAndLocksTheGamesLockedBalls()
	{
		World.StartGameScene();
		BallSelection screen = Open<BallSelection>("BallSelection");
		// Gives one character per ball in _goBallArray: o when any enabled child sprite's name
		// starts with the prefix, otherwise -.
		System.Func<string, string> marks = prefix => string.Concat(screen._goBallArray.Select(ball =>
			ball.transform.GetComponentsInChildren<SpriteRenderer>().Any(r => r.name.StartsWith(prefix) && r.enabled) ? "o" : "-"));
		Assert.Equal("---oooooo", marks("Lock"));
		Assert.Equal("ooo------", marks("SelectedCircle"));

		World.Tap("BallBtn1");
		World.Tap("BallBtn2");
		Assert.Equal("--o------", marks("SelectedCircle"));
		World.Tap("BallBtn2");
		Assert.Equal("-oo------", marks("SelectedCircle"));
		Assert.Equal(0, System.Array.IndexOf(screen.miSelectedCircleArray, 1));
	}
}
