/*
 * Game over screen for pass and play. Awake requests an interstitial ad, resets the child items
 * and matches the music toggle to the current mute state. Start logs an analytics event, fills
 * both players' score cards, names the winner and reports an achievement. Retry, Menu and Escape
 * each remove the "HUDPassAndPlay" screen and this one, unpause and unload the game. Retry then
 * loads the game again, while the other two open the main menu.
 */
using UnityEngine;
using Firebase.Analytics;

public class GameOverPassAndPlay : MenuItemManager {
	
	public ScoreCard _ScoreCard1;
	public ScoreCard _ScoreCard2;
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
		// Toggle index 0 means sound on and 1 means muted, the same mapping OnToggle uses.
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

		FirebaseAnalytics.LogEvent("GameOverPassAndPlay");

		SetScores();

		DoEntryAnimation();

		CSocialHandler.Instance.ReportAchievement (CSocialHandler.ACHIEVEMENT_31, 100.0f, null);

	}

	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName == "Button_Retry")
		{
			MenuScreenManager oScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			oScreenManager.RemoveMenuScreen("HUDPassAndPlay");
			oScreenManager.RemoveMenuScreen(this);

			// Pause is cleared before the game is unloaded and reloaded.
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
			Register._GamePlayHandler.LoadGame();
		}
		else if(strButtonName == "Button_Menu")
		{
			MenuScreenManager oScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			oScreenManager.RemoveMenuScreen("HUDPassAndPlay");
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
			// The index is advanced first, so the new index decides the mute state. Music and
			// effects are always muted together.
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
	
	/// <summary>
	/// Sets the scores.
	/// </summary>
	void SetScores()
	{
		PlayerScoreData score1 = ScoreKeeper.Instance.GetScoreDataForPlayer(0);
		_ScoreCard1.UpdateScoresWith(score1, 0);
		
		PlayerScoreData score2 = ScoreKeeper.Instance.GetScoreDataForPlayer(1);
		_ScoreCard2.UpdateScoresWith(score2, 1);

		// Totals decide the result. For example, 150 against 150 shows DRAW.
		int score1Num = score1.GetTotalScore ();
		int score2Num = score2.GetTotalScore ();
		Debug.Log ("Score1: " + score1Num + " Score2: " + score2Num);
		if (score1Num > score2Num) {
			_ScoreText.text = "PLAYER 1";
		} else if (score1Num < score2Num) {
			_ScoreText.text = "PLAYER 2";
		} else {
			_ScoreText.text = "DRAW";
		}
	}

	public override void CheckBackButtonPressed()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored while the screen is animating.
			if(!mbIsAnimating)
			{
				// Go to the main menu
				MenuScreenManager oScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
				oScreenManager.RemoveMenuScreen("HUDPassAndPlay");
				oScreenManager.RemoveMenuScreen(this);
				oScreenManager.LoadScreen("MainMenu");
				
				Register._GamePlayHandler.SetPause(false);
				Register._GamePlayHandler.UnloadGame();
			}
		}
	}
}
