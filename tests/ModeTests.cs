using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>Playing: Practice, Pass and Play, pausing on every HUD, and skipping to the next ball.</summary>
public class ModeTests
{
	static readonly int[] All = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, None = { };
	static readonly string[] PassAndPlay = { "Button_PassNPlay", "Button_Action_1", "Button_Action_2" };
	static readonly Vector3 PlayView = new Vector3(0, 0.61f, -1.4f);

	/// <summary>From the splash (which readies the ads) through the menus into a mode, tutorial done.</summary>
	static void Play(params string[] taps)
	{
		World.Reset();
		PlayerPrefs.SetInt("Tutorial", 0);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
		World.Wait(8f);
		foreach (string tap in taps)
			World.Tap(tap);
	}

	static GameModeHandler Mode { get { return Register._GamePlayHandler._GameModeHandler; } }
	static PinSetter Lane(int lane) { return Register._GamePlayHandler._PinSetterHandler.GetPinSetter(lane); }
	static Transform Ball { get { GameObject ball = GameObject.Find("Ball"); return ball == null ? null : ball.transform; } }
	static bool Shown(string name) { GameObject item = GameObject.Find(name); return item != null && item.transform.lossyScale.x > 0.5f; }
	static string Cheer() { return World.Screen<HUDCheering>("HUDCheering")._Message.sprite.name; }

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 900 && !done(); i++)
			Engine.Step(World.Frame);
		Assert.True(done());
	}

	/// <summary>A press and release that the game reads in the same two frames, with no settling time after.</summary>
	static void Press(Vector3 point)
	{
		Engine.MouseDown(point);
		Engine.Step(World.Frame);
		Engine.MouseUp(point);
		Engine.Step(World.Frame);
	}

	/// <summary>A tap on the screen's corner, where no button is: it skips straight to the next ball.</summary>
	static void Skip()
	{
		Press(new Vector3(10, 10, 0));
		Assert.Equal(0f, Ball.position.z);
	}

	/// <summary>
	/// Waits for the ball to grow in, swipes it up the screen and dx to the side (straight, it takes pins 0, 1, 2, 4,
	/// 7 and 8; at dx 50 it passes them all), pushes the given pins into the pit as a hit would, and waits for the result.
	/// </summary>
	static void Bowl(float dx, params int[] knock)
	{
		Until(() => Ball != null && Ball.position.z == 0f);
		World.Wait(1.1f);
		Pin[] pins = Lane(Mode._CurrentPlayer).GetPins().ToArray();
		World.Swipe("Ball", dx, 300);
		foreach (int pin in knock)
			pins[pin].GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 12);
		Until(() => Shown("TapToSkip") || World.Screen<GameOverPassAndPlay>("GameOverPassAndPlay") != null);
	}

	[Fact]
	public void PracticeCheersEachBallAndEndsTheFrameOnAStrikeOrTheSecondBallWithoutScoring()
	{
		Play("Button_Practice", "Button_Play");
		Bowl(50);
		Assert.Equal("Miss", Cheer());
		Skip();
		Assert.Equal(10, Lane(0).GetUnFallenPins().Count);

		Bowl(0);
		Assert.Contains(Cheer(), new[] { "Great", "Nice" });
		Skip();
		Assert.Equal(10, Lane(0).GetUnFallenPins().Count);

		Bowl(0, All);
		Assert.Equal("Strike", Cheer());
		Skip();
		Assert.Equal(10, Lane(0).GetUnFallenPins().Count);

		Bowl(0);
		Assert.Contains(Cheer(), new[] { "Great", "Nice" });
		Skip();
		Assert.Equal(4, Lane(0).GetUnFallenPins().Count);
		Bowl(0, 3, 5, 6, 9);
		Assert.Equal("Spare", Cheer());
		Skip();
		Assert.Equal(10, Lane(0).GetUnFallenPins().Count);
		Assert.Equal(0, ScoreKeeper.Instance.GetScoreDataForPlayer(0).GetTotalScore());
		Assert.Equal(0, ScoreKeeper.Instance.GetScoreDataForPlayer(0)._CurrentFrameNumber);

		World.Wait(0.5f);
		World.Back();
		World.Tap("Button_Menu");
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		Assert.Null(World.Screen<HUDPractice>("HUDPractice"));
		Assert.Null(Mode);
	}

	[Fact]
	public void PassAndPlayAlternatesFramesOnTwoLanesThenShowsBothCardsAndTheWinner()
	{
		Play(PassAndPlay);
		HUDPassAndPlay hud = World.Screen<HUDPassAndPlay>("HUDPassAndPlay");
		// Each on their own lane from their own spawn point, with the ball the select screen gave them (0 and 1).
		Transform[] spawns = { Register._GamePlayHandler._SpawnPoint._PlayerPosition1, Register._GamePlayHandler._SpawnPoint._PlayerPosition2 };
		Until(() => Ball != null);
		for (int frame = 0; frame < 10; frame++)
		{
			for (int player = 0; player < 2; player++)
			{
				// Player 1 strikes throughout (two more balls in frame 10): 300; player 2 leaves 4 pins twice in
				// frames 1 and 10 and strikes in between: 234.
				int[][] balls = frame == 9 && player == 0 ? new[] { All, All, All }
					: frame < 9 && (frame > 0 || player == 0) ? new[] { All } : new[] { None, None };
				foreach (int[] knock in balls)
				{
					Assert.Equal(player, Mode._CurrentPlayer);
					Assert.Equal(spawns[player].position.x, Ball.position.x);
					Assert.Equal("Ball" + player, Ball.GetComponent<MeshRenderer>().material.mainTexture.name);
					Assert.Equal(spawns[player].position.x, Camera.main.transform.position.x);
					Bowl(0, knock);
					if (World.Screen<GameOverPassAndPlay>("GameOverPassAndPlay") != null)
						break;
					Assert.Equal("Player" + (player + 1), hud._ScoreCard._PlayerName.text);
					Assert.True(hud._ScoreCardBG.transform.lossyScale.x > 0.5f);
					if (frame == 0 && player == 0)
					{
						// The first hand-over runs to the camera's move ("FocusPlay2") over to the second lane.
						Until(() => Camera.main.transform.position.z < 4f);
						Assert.True(Camera.main.transform.position.x > 1f);
					}
					Skip();
				}
			}
		}
		World.Wait(1f);
		GameOverPassAndPlay over = World.Screen<GameOverPassAndPlay>("GameOverPassAndPlay");
		Assert.Null(World.Screen<HUDPassAndPlay>("HUDPassAndPlay"));
		Assert.Equal("PLAYER 1", over._ScoreText.text);
		Assert.Equal(new[] { "Player1 1 300", "Player2 2 234" }, new[] { over._ScoreCard1, over._ScoreCard2 }.Select(card =>
			card._PlayerName.text + " " + card._PlayerNumber.text + " " + card._FrameScoreTextArray[9].text));
		Assert.Contains((CSocialHandler.ACHIEVEMENT_31, 100.0), Social.ReportedProgress);
	}

	[Fact]
	public void PassAndPlayGameOverNamesPlayer2OrADrawByTotal()
	{
		foreach ((int first, int second, string winner) in new[] { (3, 7, "PLAYER 2"), (5, 5, "DRAW") })
		{
			World.StartGameScene();
			ScoreKeeper.Instance.ClearAllScores();
			ScoreKeeper.Instance.CreateWithNumberOfPlayers(2);
			ScoreKeeper.Instance.GetScoreDataForPlayer(0)._FrameScores[0]._ScoreChance1 = first;
			ScoreKeeper.Instance.GetScoreDataForPlayer(1)._FrameScores[0]._ScoreChance1 = second;
			World.Main.LoadScreen("GameOverPassAndPlay");
			World.Wait(0.5f);
			Assert.Equal(winner, World.Screen<GameOverPassAndPlay>("GameOverPassAndPlay")._ScoreText.text);
		}
	}

	static string Cards(string pause)
	{
		return string.Join(" ", World.Main.GetActiveMenuItemManager(pause).GetComponentsInChildren<ScoreCard>().Select(card => card._PlayerName.text + "/" + card._PlayerNumber.text));
	}

	[Fact]
	public void EveryHudPausesTheGameAndItsPauseScreenResumesRestartsOrLeavesForTheMenu()
	{
		var huds = new[]
		{
			("HUDPractice", "PausePractice", new[] { "Button_Practice", "Button_Play" }, "", ""),
			("HUDQuickStrike", "PauseQuickStrike", new[] { "Button_QuickStrike", "Button_Play" }, "Player1/1", "Player1/1"),
			("HUDPassAndPlay", "PausePassAndPlay", PassAndPlay, "Player1/1 Player2/2", ""),
			("HUDTrickShot", "PauseTrickShot", new[] { "Button_TrickShot", "Button_Level1" }, "", ""),
			("GameplayHUD", "PauseScreen", PassAndPlay, "Player1/1", "Player2/2"),
		};
		foreach ((string hud, string pause, string[] taps, string cards, string nextCard) in huds)
		{
			Play(taps.Take(taps.Length - 1).ToArray());
			Press(Program.ScreenPointOf(taps.Last()));
			if (hud == "GameplayHUD")
			{
				World.Main.RemoveMenuScreen("HUDPassAndPlay");
				World.Main.LoadScreen(hud).DoEntryAnimation();
			}
			// Paused during the camera move to the lane, before the ball comes in.
			World.Wait(0.5f);
			Press(Program.ScreenPointOf("Button_Pause"));
			Vector3 camera = Camera.main.transform.position;
			World.Wait(1.5f);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(camera, Camera.main.transform.position);
			Assert.Null(Ball);
			Assert.Equal(cards, Cards(pause));
			if (GameObject.Find("Button_NextPlayer") != null)
			{
				World.Tap("Button_NextPlayer");
				Assert.Equal(nextCard, Cards(pause));
				World.Tap("Button_PreviousPlayer");
				World.Tap("Button_PreviousPlayer");
				Assert.Equal(nextCard, Cards(pause));
			}
			World.Tap("Button_MusicToggle");
			if (GameObject.Find("Button_SoundToggle") != null)
				World.Tap("Button_SoundToggle");
			Assert.True(CSoundManager.Instance.MusicPlayer.Mute && CSoundManager.Instance.SFXPlayer.Mute);
			Assert.Equal(0, InterstitialAd.Shown);

			World.Tap("Button_Resume");
			Assert.Equal(1f, Time.timeScale);
			Assert.Null(World.Main.GetActiveMenuItemManager(pause));
			Until(() => Ball != null && Ball.localScale.x == 0.22f);
			World.Wait(0.5f);
			if (hud == "GameplayHUD")
				World.Tap("Button_Pause");
			else
				World.Back();
			Assert.NotNull(World.Main.GetActiveMenuItemManager(pause));
			Assert.Equal(1, InterstitialAd.Shown);

			GameModeHandler before = Mode;
			World.Tap("Button_Restart");
			Assert.Equal(1f, Time.timeScale);
			Assert.Null(World.Main.GetActiveMenuItemManager(pause));
			Assert.True(Mode != before && Mode.GetType() == before.GetType());
			if (hud == "GameplayHUD")
				World.Main.RemoveMenuScreen("HUDPassAndPlay");
			Assert.NotNull(World.Main.GetActiveMenuItemManager(hud));
			Until(() => Ball != null);

			// Paused while the ball grows in: it stops growing.
			World.Wait(0.4f);
			Press(Program.ScreenPointOf("Button_Pause"));
			float scale = Ball.localScale.x;
			World.Wait(1f);
			Assert.NotEqual(0.22f, scale);
			Assert.Equal(scale, Ball.localScale.x);
			World.Tap("Button_Menu");
			Assert.Equal(1f, Time.timeScale);
			Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
			Assert.Null(World.Main.GetActiveMenuItemManager(hud));
			Assert.Null(Mode);
			Assert.Null(Ball);
		}
	}

	[Fact]
	public void ATapOffTheButtonsSkipsThePinSetterOrTheCameraMoveToTheNextBall()
	{
		Play("Button_Practice", "Button_Play");
		Bowl(0);
		Pin[] standing = Lane(0).GetUnFallenPins().ToArray();
		Vector3[] places = standing.Select(pin => pin.transform.position).ToArray();
		// The pause button is away while the pins are set: the back key does nothing.
		World.Wait(0.5f);
		World.Back();
		Assert.Null(World.Main.GetActiveMenuItemManager("PausePractice"));
		Assert.All(standing, pin => Assert.True(pin.GetComponent<Rigidbody>().isKinematic));
		Skip();
		Assert.Equal(PlayView, Camera.main.transform.position);
		Assert.Equal(0.7f, GameObject.Find("PinFrame").transform.localPosition.y);
		Assert.Equal(standing, Lane(0).GetPins().Where(pin => pin.gameObject.activeInHierarchy));
		Assert.Equal(places, standing.Select(pin => pin.transform.position));
		Assert.All(standing, pin => Assert.False(pin.GetComponent<Rigidbody>().isKinematic));
		World.Wait(0.5f);
		Assert.False(Shown("TapToSkip"));

		// The pin setter runs its course this time; the tap comes during the camera move back to the lane.
		Bowl(0);
		Until(() => Camera.main.transform.position.z < 8f);
		Assert.True(Shown("TapToSkip"));
		Skip();
		Assert.Equal(PlayView, Camera.main.transform.position);
		Assert.Equal(10, Lane(0).GetPins().Count(pin => pin.gameObject.activeInHierarchy && !pin._Collected));
	}
}
