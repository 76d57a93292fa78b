using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing: a turn, Quick Strike to its game-over screen, and the game-over screens' buttons and
/// back key. The plain physics rolls the ball into the pins it meets (a swipe straight up the
/// middle of a full rack takes 0, 1, 2, 4, 7 and 8); where a test needs a given result it sends
/// the other pins rolling into the pit itself, as a hit would.
/// </summary>
public class PlayTests
{
	static GameModeHandler Mode { get { return Register._GamePlayHandler._GameModeHandler; } }
	static PinSetter Lane { get { return Register._GamePlayHandler._PinSetterHandler.GetPinSetter(Mode._CurrentPlayer); } }
	static PlayerScoreData Score(int player = 0) { return ScoreKeeper.Instance.GetScoreDataForPlayer(player); }
	static Transform Ball { get { GameObject ball = GameObject.Find("Ball"); return ball == null ? null : ball.transform; } }
	static bool Shown(string screen) { return World.Main.GetActiveMenuItemManager(screen) != null; }

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, expected + " != " + actual);
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
			World.Wait(0.1f);
		Assert.True(done());
	}

	/// <summary>From the splash (which signs in and loads the ads) through the menu taps to the first ball.</summary>
	static void StartFromSplash(params string[] taps)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
		World.Wait(8f);
		foreach (string tap in taps)
			World.Tap(tap);
		World.Wait(2f);
	}

	static void Knock(params int[] pins)
	{
		foreach (int number in pins)
			Lane.GetPins()[number].GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 6);
	}

	/// <summary>
	/// A ball swiped up the middle, the given pins knocked; waits for the result and returns the
	/// cheering message shown (null if none), then taps to skip the sweep.
	/// </summary>
	static string Bowl(params int[] knock)
	{
		PlayerScoreData score = Score(Mode._CurrentPlayer);
		int before = score._CurrentFrameNumber * 3 + score._CurrentChanceNumber;
		World.Swipe("Ball", 0, 300);
		Knock(knock);
		Until(() => score._CurrentFrameNumber * 3 + score._CurrentChanceNumber != before);
		HUDCheering cheering = World.Screen<HUDCheering>("HUDCheering");
		if (Shown("HUDQuickStrike") || Shown("HUDPassAndPlay"))
			World.Tap("TapToSkip");
		return cheering == null ? null : cheering._Message.sprite.name;
	}

	static void Strikes(int balls)
	{
		for (int i = 0; i < balls; i++)
			Assert.Equal("Strike", Bowl(3, 5, 6, 9));
	}

	[Fact]
	public void ATurnPlacesAimsAndThrowsTheBallThenTheSetterSweepsForTheNext()
	{
		World.StartGameScene();
		World.Tap("Button_QuickStrike");
		World.Tap("Button_Play");
		Until(() => Ball != null);
		Vector3 start = Ball.position;
		Near(Register._GamePlayHandler._SpawnPoint._PlayerPosition1.position, start);
		Assert.True(Ball.localScale.x < 0.2f);
		World.Wait(1.5f);
		Assert.Equal(0.22f, Ball.localScale.x, 3);
		List<Vector3> rack = new List<Vector3>();
		foreach (Pin pin in Lane.GetPins())
			rack.Add(pin.transform.position);

		// A drag along the ball moves it sideways, no further than 0.45, and the camera follows over.
		World.Swipe("Ball", 600, 0);
		Near(start + new Vector3(0.45f, 0, 0), Ball.position);
		World.Wait(0.5f);
		Assert.Equal(0.45f, Camera.main.transform.position.x, 3);

		// A swipe up from the ball shows the arrow; the release throws the ball its way at 10 to 12.
		Vector3 point = Program.ScreenPointOf("Ball");
		Engine.MouseDown(point);
		for (int i = 1; i <= 10; i++)
		{
			Engine.Step(World.Frame);
			Engine.MouseMove(point + new Vector3(-3 * i, 30 * i, 0));
		}
		Engine.Step(World.Frame);
		Transform arrow = GameObject.Find("ArrowHolder").transform;
		Assert.True(arrow.localScale.x > 0.5f);
		Vector3 aim = arrow.right;
		Assert.True(aim.x < 0f && aim.z > 0.99f);
		Engine.MouseUp(point + new Vector3(-30, 300, 0));
		Engine.Step(World.Frame);
		Vector3 velocity = Ball.GetComponent<Rigidbody>().velocity;
		Assert.InRange(velocity.magnitude, 10f, 12f);
		Near(aim, Vector3.Normalize(velocity));
		Assert.Contains(Common.SFX_BallRoll, AudioSource.Played);
		Assert.Contains(Common.SFX_Throw, AudioSource.Played);
		World.Wait(1f);
		Assert.True(Camera.main.transform.position.z > 2f);

		// The trigger takes the ball, the pins settle, and the indicator shows those left standing.
		Until(() => Score()._CurrentChanceNumber == 1);
		List<Pin> standing = Lane.GetUnFallenPins();
		Assert.InRange(standing.Count, 1, 9);
		Assert.All(Lane.GetFallenPins(), pin => Assert.True(pin._Collected));
		PinIndicator indicator = World.Screen<HUDQuickStrike>("HUDQuickStrike")._PinIndicator;
		for (int i = 0; i < 10; i++)
			Assert.Equal(standing.Exists(pin => pin._PinNo == i) ? indicator._ActiveSprite : indicator._DeActiveSprite, indicator._PinIndicatorArray[i].sprite);

		// A new chance: the standing pins are lifted while the fallen ones are swept away, then set back.
		Transform kept = standing[0].transform;
		Vector3 place = kept.position;
		GameObject fallen = Lane.GetFallenPins()[0].gameObject;
		Until(() => kept.position.y > place.y + 0.6f);
		Until(() => !fallen.activeInHierarchy);
		Until(() => Ball != null && Ball.position == start);
		Near(place, kept.position);
		Near(new Vector3(0, 0.61f, -1.4f), Camera.main.transform.position);
		Assert.True(Ball.localScale.x < 0.2f);

		// A new frame: a fresh rack.
		World.Wait(1f);
		Bowl();
		Assert.Equal(1, Score()._CurrentFrameNumber);
		Assert.Equal(10, Lane.GetUnFallenPins().Count);
		for (int i = 0; i < 10; i++)
		{
			Assert.True(Lane.GetPins()[i].gameObject.activeInHierarchy);
			Near(rack[i], Lane.GetPins()[i].transform.position);
			Assert.Equal(indicator._ActiveSprite, indicator._PinIndicatorArray[i].sprite);
		}
	}

	[Fact]
	public void AQuickStrikeGameOfStrikesScoresThreeHundredAndRetryStartsANewGame()
	{
		World.Reset();
		StartFromSplash("Button_QuickStrike", "Button_Play");
		BannerView.Log.Clear();
		Assert.Equal("Strike", Bowl(3, 5, 6, 9));
		HUDQuickStrike hud = World.Screen<HUDQuickStrike>("HUDQuickStrike");
		Assert.Equal("x", hud._ScoreCard._ChanceScoreTextArray[1].text);
		Assert.True(hud._ScoreCardBG.transform.localScale.x > 0.9f);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 1));
		Assert.Equal(new[] { "Hide" }, BannerView.Log);
		World.Wait(1f);
		Assert.Equal(0f, hud._ScoreCardBG.transform.localScale.x);
		Assert.False(Shown("HUDCheering"));
		Assert.Equal(new[] { "Hide", "Show" }, BannerView.Log);

		Strikes(10); // to the last frame's second extra ball, which ends the game
		Assert.Null(Bowl(3, 5, 6, 9));
		Assert.Equal(Common.SFX_CrowdCheer, AudioSource.Played[AudioSource.Played.Count - 1]);
		World.Wait(1f);
		GameOverQuickStrike over = World.Screen<GameOverQuickStrike>("GameOverQuickStrike");
		Assert.False(Shown("HUDQuickStrike"));
		Assert.Equal("300", over._ScoreText.text);
		Assert.Equal("300", over._ScoreCard._FrameScoreTextArray[9].text);
		Assert.Equal("x", over._ScoreCard._ChanceScoreTextArray[20].text);
		Assert.Contains((CSocialHandler.LEADERBOARD_1, 300L), Social.ReportedScores);
		Assert.Contains((CSocialHandler.ACHIEVEMENT_33, 100.0), Social.ReportedProgress);

		World.Tap("Button_Retry");
		Assert.False(Shown("GameOverQuickStrike"));
		Assert.Equal(0, Score().GetTotalScore());
		World.Wait(2f);
		Bowl();
		Assert.Equal(6, Score().GetTotalScore());
	}

	[Fact]
	public void SparesMissesAndTheLastFramesBonusBallScoreAndMenuLeavesTheGameOverScreen()
	{
		World.Reset();
		StartFromSplash("Button_QuickStrike", "Button_Play");
		// 6 and spare; 6 and miss; seven strikes; 6, spare and one extra ball of 6.
		Assert.Contains(Bowl(), new[] { "Great", "Nice" });
		Assert.Equal("Spare", Bowl(3, 5, 6, 9));
		Bowl();
		Assert.Equal("Miss", Bowl());
		Strikes(7);
		Bowl();
		Assert.Equal("Strike", Bowl(3, 5, 6, 9));
		Assert.Null(Bowl());
		World.Wait(1f);
		ScoreCard card = World.Screen<GameOverQuickStrike>("GameOverQuickStrike")._ScoreCard;
		string[] chances = { "6", "/", "6", "-", "", "x", "", "x", "", "x", "", "x", "", "x", "", "x", "", "x", "6", "/", "6" };
		string[] frames = { "16", "22", "52", "82", "112", "142", "172", "198", "218", "234" };
		for (int i = 0; i < 21; i++)
			Assert.Equal(chances[i], card._ChanceScoreTextArray[i].text);
		for (int i = 0; i < 10; i++)
			Assert.Equal(frames[i], card._FrameScoreTextArray[i].text);
		Assert.Contains((CSocialHandler.LEADERBOARD_1, 234L), Social.ReportedScores);
		Assert.Empty(Social.ReportedProgress);

		World.Tap("Button_MusicToggle");
		Assert.True(CSoundManager.Instance.MusicPlayer.Mute && CSoundManager.Instance.SFXPlayer.Mute);
		World.Tap("Button_Menu");
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		Assert.False(Shown("GameOverQuickStrike") || Shown("HUDQuickStrike"));
		Assert.Null(Ball);
		Assert.False(World.Screen<MainMenu>("MainMenu")._Hand.activeInHierarchy);
	}

	[Fact]
	public void APassAndPlayGameEndsOnItsGameOverScreenAndTheBackKeyLeavesIt()
	{
		World.Reset();
		PlayerPrefs.SetInt("Tutorial", 0); // Pass and Play opens once the tutorial is over
		StartFromSplash("Button_PassNPlay", "Button_Action_1", "Button_Action_2");
		BannerView.Log.Clear();
		Assert.Equal("Strike", Bowl(3, 5, 6, 9));
		Assert.Equal(new[] { "Hide" }, BannerView.Log);
		World.Wait(1f);
		Assert.Equal(new[] { "Hide", "Show" }, BannerView.Log);
		// Turn about: player 1 strikes all through; player 2 too, but for a last frame of 6 and 0.
		Strikes(19);
		Bowl(3, 5, 6, 9);
		Bowl();
		Assert.Null(Bowl());
		World.Wait(1f);
		Assert.Equal(300, Score(0).GetTotalScore());
		Assert.Equal(258, Score(1).GetTotalScore());
		Assert.Equal("PLAYER 1", World.Screen<GameOverPassAndPlay>("GameOverPassAndPlay")._ScoreText.text);
		Assert.Contains((CSocialHandler.ACHIEVEMENT_31, 100.0), Social.ReportedProgress);

		World.Back();
		Assert.NotNull(World.Screen<MainMenu>("MainMenu"));
		Assert.False(Shown("GameOverPassAndPlay") || Shown("HUDPassAndPlay"));
		Assert.Null(Ball);
	}
}
