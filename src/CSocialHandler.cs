/*
 * Base social facade that holds the leaderboard and achievement ID strings and routes sign-in,
 * score and achievement reports and the built-in leaderboard and achievement screens through
 * Unity's Social API. Instance lazily creates the Android subclass, so callers get its overrides.
 * Initialize should run before reporting, since the report methods do nothing until
 * ProcessAuthentication has recorded a successful sign-in. The rate and share methods here only
 * log.
 */
using System;
using UnityEngine;

public class CSocialHandler
{
	/// <summary>
	/// Public static and writable, so code can replace the IDs at runtime, as the iOS handler's
	/// initializer does.
	/// </summary>
	public static string LEADERBOARD_1 = "YOUR_LEADERBOARD_1_ID";

	public static string ACHIEVEMENT_1 = "YOUR_ACHIEVEMENT_1_ID";

	public static string ACHIEVEMENT_2 = "YOUR_ACHIEVEMENT_2_ID";

	public static string ACHIEVEMENT_3 = "YOUR_ACHIEVEMENT_3_ID";

	public static string ACHIEVEMENT_4 = "YOUR_ACHIEVEMENT_4_ID";

	public static string ACHIEVEMENT_5 = "YOUR_ACHIEVEMENT_5_ID";

	public static string ACHIEVEMENT_6 = "YOUR_ACHIEVEMENT_6_ID";

	public static string ACHIEVEMENT_7 = "YOUR_ACHIEVEMENT_7_ID";

	public static string ACHIEVEMENT_8 = "YOUR_ACHIEVEMENT_8_ID";

	public static string ACHIEVEMENT_9 = "YOUR_ACHIEVEMENT_9_ID";

	public static string ACHIEVEMENT_10 = "YOUR_ACHIEVEMENT_10_ID";

	public static string ACHIEVEMENT_11 = "YOUR_ACHIEVEMENT_11_ID";

	public static string ACHIEVEMENT_12 = "YOUR_ACHIEVEMENT_12_ID";

	public static string ACHIEVEMENT_13 = "YOUR_ACHIEVEMENT_13_ID";

	public static string ACHIEVEMENT_14 = "YOUR_ACHIEVEMENT_14_ID";

	public static string ACHIEVEMENT_15 = "YOUR_ACHIEVEMENT_15_ID";

	public static string ACHIEVEMENT_16 = "YOUR_ACHIEVEMENT_16_ID";

	public static string ACHIEVEMENT_17 = "YOUR_ACHIEVEMENT_17_ID";

	public static string ACHIEVEMENT_18 = "YOUR_ACHIEVEMENT_18_ID";

	public static string ACHIEVEMENT_19 = "YOUR_ACHIEVEMENT_19_ID";

	public static string ACHIEVEMENT_20 = "YOUR_ACHIEVEMENT_20_ID";

	public static string ACHIEVEMENT_21 = "YOUR_ACHIEVEMENT_21_ID";

	public static string ACHIEVEMENT_22 = "YOUR_ACHIEVEMENT_22_ID";

	public static string ACHIEVEMENT_23 = "YOUR_ACHIEVEMENT_23_ID";

	public static string ACHIEVEMENT_24 = "YOUR_ACHIEVEMENT_24_ID";

	public static string ACHIEVEMENT_25 = "YOUR_ACHIEVEMENT_25_ID";

	public static string ACHIEVEMENT_26 = "YOUR_ACHIEVEMENT_26_ID";

	public static string ACHIEVEMENT_27 = "YOUR_ACHIEVEMENT_27_ID";

	public static string ACHIEVEMENT_28 = "YOUR_ACHIEVEMENT_28_ID";

	public static string ACHIEVEMENT_29 = "YOUR_ACHIEVEMENT_29_ID";

	public static string ACHIEVEMENT_30 = "YOUR_ACHIEVEMENT_30_ID";

	public static string ACHIEVEMENT_31 = "YOUR_ACHIEVEMENT_31_ID";

	public static string ACHIEVEMENT_32 = "YOUR_ACHIEVEMENT_32_ID";

	public static string ACHIEVEMENT_33 = "YOUR_ACHIEVEMENT_33_ID";

	private static CSocialHandler mInstance;

	protected bool mbAuthenticated;

	/// <summary>
	/// Always constructs CSocialHandlerAndroid on first access; no other subclass is ever chosen
	/// here, and there is no locking.
	/// </summary>
	public static CSocialHandler Instance
	{
		get
		{
			if (CSocialHandler.mInstance == null)
			{
				CSocialHandler.mInstance = new CSocialHandlerAndroid();
			}
			return CSocialHandler.mInstance;
		}
	}

	public virtual void Initialize()
	{
		Debug.Log("CSocial Initialize");
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// Callback for Authenticate; the flag takes the latest outcome, so a failed later attempt
	/// clears an earlier success.
	/// </summary>
	public virtual void ProcessAuthentication(bool success)
	{
		Debug.Log("CSocial Authenticate user");
		if (success)
		{
			mbAuthenticated = true;
		}
		else
		{
			mbAuthenticated = false;
		}
	}

	public virtual void ReportScore(int score, string leaderboardId, System.Action<bool> callBack)
	{
		Debug.Log("CSocial report score: " + score + " leaderboard: " + leaderboardId);
		// When not signed in, callBack is never invoked, so a caller waiting on it gets no result
		// at all.
		if (mbAuthenticated)
		{
			Social.ReportScore(score, leaderboardId, callBack);
		}
	}

	public virtual void ReportAchievement(string achievementId, float completion, System.Action<bool> callBack)
	{
		Debug.Log("CSocial report achievement: " + achievementId);
		if (mbAuthenticated)
		{
			Social.ReportProgress(achievementId, completion, callBack);
		}
	}

	public virtual void ShowAchievementsUI()
	{
		Debug.Log("CSocial show achievements");
		if (mbAuthenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			// Instead of showing the screen, this starts a sign-in; the user must ask again after
			// it succeeds to see the achievements.
			Social.localUser.Authenticate(ProcessAuthentication);
		}
	}

	public virtual void ShowLeaderboardUI()
	{
		Debug.Log("CSocial show leaderboard");
		if (mbAuthenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			// Same as the achievements case: a sign-in is started and the leaderboard is not shown
			// on this call.
			Social.localUser.Authenticate(ProcessAuthentication);
		}
	}

	/// <summary>
	/// Base version only logs; the platform handlers override it with the real prompt.
	/// </summary>
	public virtual void CheckRatePopUp()
	{
		Debug.Log("Do rate pop up with title: " + Common.RateGameTitle);
	}

	public virtual void DoShare()
	{
		Debug.Log("Do share action" + Common.ShareGameTitle);
	}
}
