/*
 * iOS handler that forwards score, achievement, screen, rate and share actions to native functions
 * linked into the app instead of Unity's Social API. Initialize first overwrites the shared ID
 * fields with iOS values, then starts the native side. Several native calls sit in try blocks that
 * log the failure and continue; DoShare and the two screen methods have none.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class CSocialHandlerIOS : CSocialHandler
{
	private static int MinRateWaitCount = 5;

	/// <summary>
	/// "__Internal" binds to functions linked into the iOS player itself; a missing one throws at
	/// the call, which is what the try blocks catch.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void InitializeNative();

	[DllImport("__Internal")]
	private static extern void SendHighScore(string leaderboard, int score);

	[DllImport("__Internal")]
	private static extern void SendAchievementComplete(string achievementId);

	[DllImport("__Internal")]
	private static extern void ShowLeaderboard(string leaderboard);

	[DllImport("__Internal")]
	private static extern void ShowAchievements();

	[DllImport("__Internal")]
	private static extern void ShowRatePopUp();

	[DllImport("__Internal")]
	private static extern void CheckForUpdates();

	[DllImport("__Internal")]
	private static extern void ShowShareOptions(string title, string message);

	public override void Initialize()
	{
		try
		{
			// IDs are assigned before the native start, so they keep their iOS values even if that
			// start throws.
			InitializeLeaderBoardAndAchievements();
			InitializeNative();
		}
		catch (Exception)
		{
			Debug.Log("Could not initialize ios plugin");
		}
	}

	/// <summary>
	/// Unlike Android there is no completed flag and the threshold never grows, so with the default
	/// 5 the prompt appears on every 5th call.
	/// </summary>
	public override void CheckRatePopUp()
	{
		int maxWaitCount = PlayerPrefs.GetInt(Common.MaxRateWaitCount, MinRateWaitCount);
		int waitCount = PlayerPrefs.GetInt(Common.RateWaitCount, 0);
		waitCount++;
		PlayerPrefs.SetInt(Common.RateWaitCount, waitCount);
		if (waitCount >= maxWaitCount)
		{
			PlayerPrefs.SetInt(Common.RateWaitCount, 0);
			try
			{
				ShowRatePopUp();
			}
			catch (Exception)
			{
				Debug.Log("Could not show rate pop up");
			}
		}
	}

	public override void DoShare()
	{
		ShowShareOptions(Common.ShareGameTitle, Common.ShareGameMessage);
	}

	public override void ReportScore(int score, string leaderboardId, System.Action<bool> callBack)
	{
		// sent only means the native call returned without throwing; the callback runs at once
		// with it, and no sign-in is checked.
		bool sent = false;
		try
		{
			SendHighScore(leaderboardId, score);
			sent = true;
		}
		catch (Exception)
		{
			Debug.Log("Could not send score");
		}
		if (callBack != null)
			callBack(sent);
	}

	/// <summary>
	/// completion is ignored; the achievement is always sent as complete.
	/// </summary>
	public override void ReportAchievement(string achievementId, float completion, System.Action<bool> callBack)
	{
		bool sent = false;
		try
		{
			SendAchievementComplete(achievementId);
			sent = true;
		}
		catch (Exception)
		{
			Debug.Log("Could not send achievement");
		}
		if (callBack != null)
			callBack(sent);
	}

	public override void ShowAchievementsUI()
	{
		ShowAchievements();
	}

	public override void ShowLeaderboardUI()
	{
		// Only the first leaderboard can be shown.
		ShowLeaderboard(LEADERBOARD_1);
	}

	/// <summary>
	/// Writes the base class's static fields, so every later reader of these IDs sees the iOS
	/// values.
	/// </summary>
	private void InitializeLeaderBoardAndAchievements()
	{
		LEADERBOARD_1 = "com.bowling.quickstrike";
		ACHIEVEMENT_1 = "com.bowling.ach1";
		ACHIEVEMENT_2 = "com.bowling.ach2";
		ACHIEVEMENT_3 = "com.bowling.ach3";
		ACHIEVEMENT_4 = "com.bowling.ach4";
		ACHIEVEMENT_5 = "com.bowling.ach5";
		ACHIEVEMENT_6 = "com.bowling.ach6";
		ACHIEVEMENT_7 = "com.bowling.ach7";
		ACHIEVEMENT_8 = "com.bowling.ach8";
		ACHIEVEMENT_9 = "com.bowling.ach9";
		ACHIEVEMENT_10 = "com.bowling.ach10";
		ACHIEVEMENT_11 = "com.bowling.ach11";
		ACHIEVEMENT_12 = "com.bowling.ach12";
		ACHIEVEMENT_13 = "com.bowling.ach13";
		ACHIEVEMENT_14 = "com.bowling.ach14";
		ACHIEVEMENT_15 = "com.bowling.ach15";
		ACHIEVEMENT_16 = "com.bowling.ach16";
		ACHIEVEMENT_17 = "com.bowling.ach17";
		ACHIEVEMENT_18 = "com.bowling.ach18";
		ACHIEVEMENT_19 = "com.bowling.ach19";
		ACHIEVEMENT_20 = "com.bowling.ach20";
		ACHIEVEMENT_21 = "com.bowling.ach21";
		ACHIEVEMENT_22 = "com.bowling.ach22";
		ACHIEVEMENT_23 = "com.bowling.ach23";
		ACHIEVEMENT_24 = "com.bowling.ach24";
		ACHIEVEMENT_25 = "com.bowling.ach25";
		ACHIEVEMENT_26 = "com.bowling.ach26";
		ACHIEVEMENT_27 = "com.bowling.ach27";
		ACHIEVEMENT_28 = "com.bowling.ach28";
		ACHIEVEMENT_29 = "com.bowling.ach29";
		ACHIEVEMENT_30 = "com.bowling.ach30";
		ACHIEVEMENT_31 = "com.bowling.ach31";
		ACHIEVEMENT_32 = "com.bowling.ach32";
		ACHIEVEMENT_33 = "com.bowling.ach33";
	}
}
