/*
 * Pause menu for the trick-shot mode, which has only a single audio toggle. Awake requests an
 * interstitial ad, resets child menu items to "Start" and sets the toggle from the music mute
 * flag. Resume and the Escape key both unpause, remove this screen and show the trick-shot HUD's
 * pause button again. Restart removes this screen and the HUD and reloads gameplay. Menu removes
 * both, loads the main menu and unloads gameplay.
 */
using UnityEngine;

public class PauseTrickShot : MenuItemManager 
{
	public MenuItemToggle _MusicToggle;
	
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
		// Only the music flag is read here, even though the toggle mutes music and sound effects
		// together.
		if(CSoundManager.Instance.MusicPlayer.Mute == false)
		{
			_MusicToggle.SetToggleIndex(0);
		}
		else
			_MusicToggle.SetToggleIndex(1);
		
	}
	
	private void Start()
	{
		DoEntryAnimation();
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName=="Button_Resume")
		{
			Register._GamePlayHandler.SetPause(false);
			
			MenuScreenManager mMenuScreenManager=MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mMenuScreenManager.RemoveMenuScreen(this);
			
			HUDTrickShot trickShotHUD=(HUDTrickShot)mMenuScreenManager.GetActiveMenuItemManager("HUDTrickShot");
			trickShotHUD.ShowPause(true);
		}
		else if(strButtonName=="Button_Restart")
		{
			MenuScreenManager mMenuScreenManager=MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mMenuScreenManager.RemoveMenuScreen(this);
			mMenuScreenManager.RemoveMenuScreen("HUDTrickShot");
			
			// No HUD screen is loaded in this branch before the game is reloaded.
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
			
			Register._GamePlayHandler.LoadGame();
		}
		else if(strButtonName=="Button_Menu")
		{
			MenuScreenManager mMenuScreenManager=MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mMenuScreenManager.RemoveMenuScreen("HUDTrickShot");
			mMenuScreenManager.RemoveMenuScreen(this);
			
			MenuItemManager mMenuItemManager=mMenuScreenManager.LoadScreen("MainMenu",10f);
			
			if(mMenuItemManager!=null)
				mMenuItemManager.DoEntryAnimation();
			
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
		}

	}
	
	public override void OnToggle(MenuItemToggle button)
	{
		
		if(button.name=="Button_MusicToggle")
		{
			// One toggle drives both players: index 0 after the increment unmutes music and
			// effects, and any other index mutes both.
			button.IncrementIndex();
			if(button._CurrentIndex==0)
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
	
	
	public override void CheckBackButtonPressed()
	{
		// Escape is ignored while the screen is animating (mbIsAnimating). Otherwise it does the
		// same steps as the resume button.
		if (Input.GetKeyDown(KeyCode.Escape) && mbIsAnimating == false) 
		{
			Register._GamePlayHandler.SetPause(false);
			
			MenuScreenManager mMenuScreenManager=MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mMenuScreenManager.RemoveMenuScreen(this);
			
			HUDTrickShot trickShotHUD=(HUDTrickShot)mMenuScreenManager.GetActiveMenuItemManager("HUDTrickShot");
			trickShotHUD.ShowPause(true);
		}
	}
}
