/*
 * Runs the pause screen for the two-player Pass and Play mode. On opening it requests an
 * interstitial ad, resets child items, syncs the music toggle to the mute state and fills both
 * players' score cards. Resume, or Escape, unpauses, removes this screen and brings back the HUD's
 * pause button and pin indicator. Restart removes this screen and the HUD, unpauses and reloads
 * the game. Menu removes both, loads the main menu, unpauses and unloads the game.
 */
using UnityEngine;

public class PausePassAndPlay : MenuItemManager
{
	public ScoreCard _ScoreCard1;
	public ScoreCard _ScoreCard2;
	public MenuItemToggle _MusicToggle;
	 
	void Awake()
	{
		// Requested with 3 on every pause, the same as the other pause screens.
		CAdmobHelper.Instance.ShowInterstitialAds (3);
		foreach (MenuItem menuItem in gameObject.transform.GetComponentsInChildren<MenuItem>())
		{
			menuItem.SetToState("Start");
		}
		
		SetSoundButtonState ();
	}
	
	private void SetSoundButtonState()
	{
		if (CSoundManager.Instance.MusicPlayer.Mute == false)
		{
			_MusicToggle.SetToggleIndex(0);
		}
		else
		{
			_MusicToggle.SetToggleIndex(1);
		}
		
	}
	void Start()
	{
		SetScores();
		DoEntryAnimation();	
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName == "Button_Resume")
		{
			
			Register._GamePlayHandler.SetPause(false);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			// The cast relies on "HUDPassAndPlay" still being active, since the resume path does
			// not remove it.
			HUDPassAndPlay hud = (HUDPassAndPlay)mainMenu.GetActiveMenuItemManager ("HUDPassAndPlay");
			hud.ShowPause(true);
			hud._PinIndicatorItem.AnimationTo("Enter");
		}
		else if (strButtonName == "Button_Restart")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			// The HUD is removed as well, then the game is unpaused before UnloadGame and LoadGame
			// rebuild it.
			mainMenu.RemoveMenuScreen("HUDPassAndPlay");
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
			Register._GamePlayHandler.LoadGame();
		}
		else if (strButtonName == "Button_Menu")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen("HUDPassAndPlay");
			mainMenu.RemoveMenuScreen(this);
			// Unlike the other pause screens, DoEntryAnimation is not called on the loaded menu
			// here; MainMenu.Start calls it itself.
			mainMenu.LoadScreen("MainMenu");
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
		}
	}
	
	public override void OnToggle (MenuItemToggle button)
	{
		Debug.Log ("Toggle Clicked");
		if (button.name == "Button_MusicToggle")
		{
			button.IncrementIndex();
			
			// 0 unmutes music and effects, and any other index mutes both.
			if (button._CurrentIndex == 0)
			{
				CSoundManager.Instance.MusicPlayer.Mute = false;
				CSoundManager.Instance.SFXPlayer.Mute   = false;
				
			}
			else
			{
				CSoundManager.Instance.MusicPlayer.Mute = true;
				CSoundManager.Instance.SFXPlayer.Mute   = true;
			}
		}
	}
	
	void SetScores()
	{
		// Player 0 fills the first card and player 1 the second, and each index is also passed to
		// its card.
		PlayerScoreData scoreData1 = ScoreKeeper.Instance.GetScoreDataForPlayer(0);
		_ScoreCard1.UpdateScoresWith(scoreData1,0);
		
		PlayerScoreData scoreData2 = ScoreKeeper.Instance.GetScoreDataForPlayer(1);
		_ScoreCard2.UpdateScoresWith(scoreData2,1);
	}
	public override void CheckBackButtonPressed()
	{
		// Same steps as Resume, ignored while the inherited mbIsAnimating flag is set.
		if (Input.GetKeyDown(KeyCode.Escape) && mbIsAnimating == false)
		{
			Register._GamePlayHandler.SetPause(false);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			HUDPassAndPlay hud = (HUDPassAndPlay)mainMenu.GetActiveMenuItemManager ("HUDPassAndPlay");
			hud.ShowPause(true);
			hud._PinIndicatorItem.AnimationTo("Enter");
		}
	}
}
