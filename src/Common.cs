/*
 * Holds game-wide settings and the string keys used for saved preferences, sound clip names and
 * rating and sharing prompts, plus the startup setup. DoFirstTimeInitialization fixes the frame
 * rate and keeps the screen awake. On the first run only, it seeds ball lock flags and the
 * unlocked level value in PlayerPrefs.
 */
using UnityEngine;

public class Common
{
	public static bool AdsEnabled = true;
	
	/// <summary>
	/// Frames per game; ScoreKeeper sizes each player's score sheet from this.
	/// </summary>
	public static int TotalFramesInGame = 10;
	public static int BallsAvailable = 30;
	public static int TrickShotLevels = 30;
	
	public static int InitialUnlockedLevelNumber = 3;
	
	public static string ShouldShowAds = "ShouldShowAds";
	
	public static string CurrentLevelNumber = "LevelNumber";
	public static string UnlockedLevelNumber = "UnlockedLevelNumber";
	public static string BallNo_1 = "BallNo_1";
	public static string BallNo_2 = "BallNo_2";
	public static string PurchasedBall = "PurchasedBall";
	
	public static string BallLocked = "BallLocked";
	public static string BallTexturePath = "BallTextures/Ball";

	public static string Music_MainMenu = "MainMenuMusic";
	public static string Music_Crowd     = "Crowd";
	
	public static string SFX_Loading1    = "Upper01";
	public static string SFX_Loading2    = "Rise05";
	
	public static string SFX_DefaultClick = "Click";
	/// <summary>
	/// Sound clip names passed to the sound manager; Player plays SFX_BallRoll and SFX_Throw
	/// together when the ball is released.
	/// </summary>
	public static string SFX_BallRoll    = "BallRoll";
	public static string SFX_Throw       = "Throw";

	public static string SFX_PinHitPin   = "PinHitPin";
	public static string SFX_PinHitBall  = "PinHitBall";
	
	public static string SFX_CrowdCheer  = "CrowdCheer";
	public static string SFX_CrowdBoo    = "Oops";
	public static string SFX_Strike      = "Strike";
	public static string SFX_Spare       = "Spare";
	public static string SFX_Great       = "Great";
	public static string SFX_Nice        = "Nice";
	public static string SFX_Retry        = "Retry";
	public static string SFX_Split        = "Split";

	public static string SFX_Robotic     = "RoboticFX";
	
	public static string AchievementData_IOS     = "AchievementData_IOS";
	public static string AchievementData_Android = "AchievementData_Android";
	public static string AchievementData         = "AchievementData";
	
	public static string RateGameCompleted   = "RateGameCompleted";
	public static string MaxRateWaitCount    = "MaxRateWaitCount";
	public static string RateWaitCount       = "RateWaitCount";
	public static string RateGameTitle       = "Rate Bowling Nation 3D";
	public static string RateGameMessage     = "If you enjoy playing this game , would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!";
	public static string RateGameLink        = "https://play.google.com/store/apps/details?id=com.lorvador.bowlingnation";
	
	public static string ShareGameTitle   = "Bowling Nation 3D";
	public static string ShareGameMessage = "Bowling Nation 3D is pretty cool. Check it out on Google Play Games. See if you can beat my score! \n\nhttps://play.google.com/store/apps/details?id=com.lorvador.bowlingnation";

	/// <summary>
	/// Meant for startup. The frame-rate and sleep settings apply on every call, but the seeding
	/// block runs once, because it writes the FirstTimeCompleted key it checks for.
	/// </summary>
	public static void DoFirstTimeInitialization()
	{
		Application.targetFrameRate = 30;
		// The shared action handler gets the same 30 as the application's target frame rate.
		CAnimationFramework.CAction.CSharedActionsHandler.Instance.SetAnimationFrameRate(30);
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(!PlayerPrefs.HasKey("FirstTimeCompleted"))
		{
			PlayerPrefs.SetInt("FirstTimeCompleted",1);
			// Writes keys BallLocked0 to BallLocked19, with the index appended to the prefix.
			// Indices 0, 1 and 2 get 0 and the other seventeen get 1.
			for(int i = 0;i<20;i++)
			{
				if(i<=2)
					PlayerPrefs.SetInt(BallLocked+i,0);
				else
					PlayerPrefs.SetInt(BallLocked+i,1);
			}
			
			// Starts the stored unlocked level value at InitialUnlockedLevelNumber, which is 3.
			PlayerPrefs.SetInt(UnlockedLevelNumber,InitialUnlockedLevelNumber);
		}
	}
}
