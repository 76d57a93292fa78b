/*
 * Pause menu for the main game mode, which shows the score card and the audio toggles. Awake
 * requests an interstitial ad, puts every child menu item in its "Start" state and matches the
 * music and sound toggles to the sound manager's mute flags. Start reads the current player from
 * the game-mode handler, fills the score card for that player and plays the entry animation. The
 * button handlers resume, restart or leave to the main menu by changing screens on the "Main"
 * screen manager and unpausing or unloading gameplay. The player buttons page through each
 * player's scores.
 */
using UnityEngine;

public class PauseScreen : MenuItemManager 
{
	public ScoreCard _ScoreCard;

	public MenuItemToggle _SoundToggle;
	public MenuItemToggle _MusicToggle;

	/// <summary>
	/// Index of the player whose scores are on the card; it starts as the active player and is
	/// changed by the next and previous buttons.
	/// </summary>
	private int miCurrentPlayer;

	private void Awake()
	{
        CAdmobHelper.Instance.ShowInterstitialAds(3);

		foreach(MenuItem menuItem in gameObject.transform.GetComponentsInChildren<MenuItem>())
		{
			menuItem.SetToState("Start");
		}

		SetSoundButtonState();
	}

	private void SetSoundButtonState()
	{
		// Toggle index 0 means unmuted and index 1 means muted, which is the same mapping that
		// OnToggle reads back.
		if(CSoundManager.Instance.MusicPlayer.Mute == false)
			_MusicToggle.SetToggleIndex(0);
		else
			_MusicToggle.SetToggleIndex(1);

		if(CSoundManager.Instance.SFXPlayer.Mute == false)
			_SoundToggle.SetToggleIndex(0);
		else
			_SoundToggle.SetToggleIndex(1);
	}

	private void Start()
	{
		miCurrentPlayer=Register._GamePlayHandler._GameModeHandler._CurrentPlayer;
		SetScores(miCurrentPlayer);
		DoEntryAnimation();
	}

	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName=="Button_Resume")
		{
			Register._GamePlayHandler.SetPause(false);

			MenuScreenManager mMenuScreenManager=MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mMenuScreenManager.RemoveMenuScreen(this);

			// The HUD is looked up after this screen is removed and then shown again with its
			// pause button and pin indicator.
			GameplayHUD mGamePlayHUD=(GameplayHUD)mMenuScreenManager.GetActiveMenuItemManager("GameplayHUD");
			mGamePlayHUD.ShowPause(true);
			mGamePlayHUD._PinIndicatorItem.AnimationTo("Enter",null);
		}
		else if(strButtonName=="Button_Restart")
		{
			MenuScreenManager mMenuScreenManager=MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mMenuScreenManager.RemoveMenuScreen(this);
			// Both screens are removed and a fresh HUD is loaded before gameplay is unpaused,
			// unloaded and loaded again.
			mMenuScreenManager.RemoveMenuScreen("GameplayHUD");

			MenuItemManager mMenuItemManager=mMenuScreenManager.LoadScreen("GameplayHUD",10f);
			
			if(mMenuItemManager!=null)
				mMenuItemManager.DoEntryAnimation();

			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
			
			Register._GamePlayHandler.LoadGame();
		}
		else if(strButtonName=="Button_Menu")
		{
			MenuScreenManager mMenuScreenManager=MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mMenuScreenManager.RemoveMenuScreen("GameplayHUD");
			mMenuScreenManager.RemoveMenuScreen(this);
			
			MenuItemManager mMenuItemManager=mMenuScreenManager.LoadScreen("MainMenu",10f);
			
			if(mMenuItemManager!=null)
				mMenuItemManager.DoEntryAnimation();

			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
		}
		else if(strButtonName=="Button_NextPlayer")
		{
			// Wraps forward, so with 4 players, player 3 goes to player 0.
			miCurrentPlayer=(miCurrentPlayer+1)%ScoreKeeper.Instance._NumberOfPlayers;
			SetScores(miCurrentPlayer);
		}
		else if(strButtonName=="Button_PreviousPlayer")
		{
			miCurrentPlayer--;
			// Wraps backward, so with 4 players, player 0 goes to player 3.
			if(miCurrentPlayer<0)
				miCurrentPlayer=ScoreKeeper.Instance._NumberOfPlayers-1;
			SetScores(miCurrentPlayer);
		}
	}

	public override void OnToggle(MenuItemToggle button)
	{

		Debug.Log("Toggle Clicked");
		if(button.name=="Button_MusicToggle")
		{
			// The index is advanced first and then read, so the value after the click decides the
			// state: 0 unmutes and any other value mutes.
			button.IncrementIndex();
			if(button._CurrentIndex==0)
				CSoundManager.Instance.MusicPlayer.Mute = false;
			else
				CSoundManager.Instance.MusicPlayer.Mute = true;
		}
		else if(button.name=="Button_SoundToggle")
		{
			button.IncrementIndex();
			if(button._CurrentIndex==0)
				CSoundManager.Instance.SFXPlayer.Mute = false;
			else
				CSoundManager.Instance.SFXPlayer.Mute = true;
		}
	}

	private void SetScores(int playerNumber)
	{
		// The score data is fetched by player number and handed to the card along with that
		// number, which the card shows plus one.
		PlayerScoreData mPlayerScoreData=ScoreKeeper.Instance.GetScoreDataForPlayer(playerNumber);
		
		_ScoreCard.UpdateScoresWith(mPlayerScoreData,playerNumber);
	}
}
