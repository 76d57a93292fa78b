/*
 * Game over screen for quick strike. Awake requests an interstitial ad, resets the child items and
 * matches the music toggle to the mute state. Start logs analytics, fills the current player's
 * score card, shows the final score, reports it to a leaderboard and reports an achievement when
 * the score is exactly 300. Retry, Menu and Escape remove "HUDQuickStrike" and this screen,
 * unpause and unload the game. Retry then loads the game again, while the other two open the main
 * menu.
 */
using UnityEngine;
using Firebase.Analytics;

public class GameOverQuickStrike : MenuItemManager {
	
	public ScoreCard _ScoreCard;
	public MenuItemToggle _MusicToggle;
	public TextMesh _ScoreText;
	
	void Awake()
	{
		CAdmobHelper.Instance.ShowInterstitialAds (10);

		MenuItem[] items = gameObject.transform.GetComponentsInChildren<MenuItem>();
		foreach(MenuItem item in items)
		{
			item.SetToState("Start");
		}
		
		SetSoundButtonState();
	}
	
	void SetSoundButtonState()
	{
		// Index 0 is sound on and 1 is muted, matching OnToggle.
		if(!CSoundManager.Instance.MusicPlayer.Mute)
		{
			_MusicToggle.SetToggleIndex(0);
		}
		else
		{
			_MusicToggle.SetToggleIndex(1);
		}
	}
	
	// Use this for initialization
	void Start () {

		FirebaseAnalytics.LogEvent("GameOverQuickStrike");

		SetScores();
		
		DoEntryAnimation();
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName == "Button_Retry")
		{
			MenuScreenManager oScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			oScreenManager.RemoveMenuScreen("HUDQuickStrike");
			oScreenManager.RemoveMenuScreen(this);
			
			// Pause is cleared before the game is unloaded and reloaded.
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
			Register._GamePlayHandler.LoadGame();
		}
		else if(strButtonName == "Button_Menu")
		{
			MenuScreenManager oScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			oScreenManager.RemoveMenuScreen("HUDQuickStrike");
			oScreenManager.RemoveMenuScreen(this);
			oScreenManager.LoadScreen("MainMenu");
			
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
		}
	}
	
	public override void OnToggle(MenuItemToggle button)
	{
		if(button.gameObject.name == "Button_MusicToggle")
		{
			// The index is advanced before it is read, so the new index sets both music and
			// effects mute.
			button.IncrementIndex();
			if(button._CurrentIndex == 0)
			{
				CSoundManager.Instance.MusicPlayer.Mute = false;
				CSoundManager.Instance.SFXPlayer.Mute = false;
			}
			else
			{
				CSoundManager.Instance.MusicPlayer.Mute = true;
				CSoundManager.Instance.SFXPlayer.Mute = true;
			}
		}
	}
	
	void SetScores()
	{
		// Uses the current player rather than a fixed index.
		PlayerScoreData score = ScoreKeeper.Instance.GetScoreDataForCurrentPlayer();
		
		_ScoreCard.UpdateScoresWith(score, 0);

		// _FinalScore is read after UpdateScoresWith, which must run first for this to show the
		// new score.
		_ScoreText.text = ""+_ScoreCard._FinalScore;

		CSocialHandler.Instance.ReportScore(_ScoreCard._FinalScore, CSocialHandler.LEADERBOARD_1, null);

		// Check Achievement
		if (_ScoreCard._FinalScore == 300) {
			CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_33, 100.0f, null);
		}
	}

	public override void CheckBackButtonPressed()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape does nothing while the screen is animating.
			if(!mbIsAnimating)
			{
				// Go to the main menu
				MenuScreenManager oScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
				oScreenManager.RemoveMenuScreen("HUDQuickStrike");
				oScreenManager.RemoveMenuScreen(this);
				oScreenManager.LoadScreen("MainMenu");
				
				Register._GamePlayHandler.SetPause(false);
				Register._GamePlayHandler.UnloadGame();
			}
		}
	}
}
