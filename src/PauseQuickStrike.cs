/*
 * Runs the pause screen for Quick Strike. On opening it requests an interstitial ad, resets child
 * items and syncs the music toggle to the mute state. It then shows one score card, starting with
 * the game's current player. Next and Previous cycle that card through every player and wrap at
 * both ends. Resume, Restart, Menu and Escape follow the same steps as the other pause screens,
 * using the "HUDQuickStrike" HUD.
 */
using UnityEngine;

public class PauseQuickStrike : MenuItemManager
{
	public ScoreCard _ScoreCard;
	public MenuItemToggle _MusicToggle;
	/// <summary>
	/// Index of the player the card shows; Start sets it from the game mode handler, and both
	/// cycling buttons keep it within 0 to _NumberOfPlayers - 1.
	/// </summary>
	int miCurrentPlayer = 0;
	 
	void Awake()
	{
        // Requested with 3 on every pause, as on the other pause screens.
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
		miCurrentPlayer = Register._GamePlayHandler._GameModeHandler._CurrentPlayer;
		SetScores(miCurrentPlayer);
		DoEntryAnimation();	
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName == "Button_Resume")
		{
			
			Register._GamePlayHandler.SetPause(false);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			// The cast relies on "HUDQuickStrike" still being active, since the resume path does
			// not remove it.
			HUDQuickStrike hud = (HUDQuickStrike)mainMenu.GetActiveMenuItemManager ("HUDQuickStrike");
			hud.ShowPause(true);
            hud._PinIndicatorItem.AnimationTo ("Enter");
		}
		else if (strButtonName == "Button_Restart")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			mainMenu.RemoveMenuScreen("HUDQuickStrike");
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
			Register._GamePlayHandler.LoadGame();
		}
		else if (strButtonName == "Button_Menu")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen("HUDQuickStrike");
			mainMenu.RemoveMenuScreen(this);
			// LoadScreen's result is checked for null before the entry animation is started on it.
			MenuItemManager mainScreen = mainMenu.LoadScreen("MainMenu");
			if (mainScreen != null)
			{
				mainScreen.DoEntryAnimation();
			}
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
		}
		else if (strButtonName == "Button_NextPlayer")
		{
			// Wraps forward: with 3 players, index 2 becomes (2 + 1) % 3 = 0.
			miCurrentPlayer = (miCurrentPlayer + 1) % ScoreKeeper.Instance._NumberOfPlayers;
			SetScores(miCurrentPlayer);
		}
		else if (strButtonName == "Button_PreviousPlayer")
		{
			// Wraps backward: from 0 it drops to -1 and is reset to _NumberOfPlayers - 1, which is
			// 2 with 3 players.
			miCurrentPlayer--;
			if (miCurrentPlayer < 0)
			{
				miCurrentPlayer = ScoreKeeper.Instance._NumberOfPlayers - 1;
			}
			SetScores(miCurrentPlayer);
		}
	}
	
	public override void OnToggle (MenuItemToggle button)
	{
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
	
	void SetScores(int playerNumber)
	{
		// The player index is passed to the card along with that player's score data.
		PlayerScoreData data = ScoreKeeper.Instance.GetScoreDataForPlayer(playerNumber);
		_ScoreCard.UpdateScoresWith(data,playerNumber);
	}
	public override void CheckBackButtonPressed()
	{
		// Same steps as Resume, ignored while the inherited mbIsAnimating flag is set.
		if (Input.GetKeyDown(KeyCode.Escape) && mbIsAnimating == false)
		{
			Register._GamePlayHandler.SetPause(false);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			HUDQuickStrike hud = (HUDQuickStrike)mainMenu.GetActiveMenuItemManager ("HUDQuickStrike");
			hud.ShowPause(true);
			hud._PinIndicatorItem.AnimationTo("Enter");
		}
	}
}
