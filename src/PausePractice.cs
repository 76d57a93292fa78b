/*
 * Runs the pause screen for Practice, which shows no scores. On opening it requests an
 * interstitial ad, resets child items and syncs the music toggle to the mute state. Resume, or
 * Escape, unpauses, removes this screen and brings back the HUD's pin indicator and pause button.
 * Restart removes this screen and the HUD, unpauses and reloads. Menu removes both, loads the main
 * menu, unpauses and unloads the game.
 */
using UnityEngine;

public class PausePractice : MenuItemManager
{
	public MenuItemToggle _MusicToggle;
	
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
		DoEntryAnimation();	
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName == "Button_Resume")
		{
			
			Register._GamePlayHandler.SetPause(false);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			HUDPractice hud = (HUDPractice)mainMenu.GetActiveMenuItemManager ("HUDPractice");
            // Here the pin indicator is animated before the pause button is shown, the reverse of
            // the other pause screens.
            hud._PinIndicatorItem.AnimationTo ("Enter");
			hud.ShowPause(true);
		}
		else if (strButtonName == "Button_Restart")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			// The HUD is removed with this screen, then unpause comes before UnloadGame and
			// LoadGame.
			mainMenu.RemoveMenuScreen("HUDPractice");
			Register._GamePlayHandler.SetPause(false);
			Register._GamePlayHandler.UnloadGame();
			Register._GamePlayHandler.LoadGame();
		}
		else if (strButtonName == "Button_Menu")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen("HUDPractice");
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
		
	public override void CheckBackButtonPressed()
	{
		// Same steps as Resume, ignored while the inherited mbIsAnimating flag is set.
		if (Input.GetKeyDown(KeyCode.Escape) && mbIsAnimating == false)
		{
			Register._GamePlayHandler.SetPause(false);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.RemoveMenuScreen(this);
			HUDPractice hud = (HUDPractice)mainMenu.GetActiveMenuItemManager ("HUDPractice");
            hud._PinIndicatorItem.AnimationTo ("Enter");
			hud.ShowPause(true);
		}
	}
}
