/*
 * Runs the main menu. Awake shows the banner ad, resets child items, starts the menu music and
 * sets the music toggle from the current mute state. While the stored "Tutorial" flag is 1, it
 * animates a pointing hand and blocks the Practice, Pass and Play and Trick Shot buttons. Start
 * prepares two fresh pin sets, plays the "Demo" camera animation and loads DisplayLogo onto the
 * display screen. Mode buttons store the chosen mode in PlayerPrefs "ModeNo" before swapping to
 * the next screen, and OnDestroy stops the hand animation.
 */
using UnityEngine;

public class MainMenu : MenuItemManager
{
	public MenuItemButton _RemoveAds;
	public MenuItemToggle _MusicToggle;
	public GameObject _Hand;
	
	/// <summary>
	/// Hand animation set from AnimateHand; stays null when the tutorial is off.
	/// </summary>
	private CAnimationFramework.CAction.CActionSet mActionSet;
	/// <summary>
	/// While true, Practice, Pass and Play and Trick Shot clicks are ignored; Quick Strike and the
	/// non-mode buttons still work.
	/// </summary>
	private bool mbtutorial = false;
	void Awake ()
	{
		CAdmobHelper.Instance.BannerAdsSetHidden (false);
		// Remove Ads is disabled when ads are already off.
		if (Common.AdsEnabled == false)
		{
			_RemoveAds.SetDisabled(true);
		}
		foreach (MenuItem menuItem in gameObject.transform.GetComponentsInChildren<MenuItem>())
		{
			menuItem.SetToState("Start");
		}
		
		CSoundManager.Instance.MusicPlayer.Play (Common.Music_MainMenu, 1);
		SetSoundButtonState ();
		// A missing key reads as 1, so a first run shows the tutorial hand.
		if (PlayerPrefs.GetInt ("Tutorial", 1) == 1) {
						mbtutorial = true;
						AnimateHand ();

				} else {
					mbtutorial = false;
					_Hand.SetActive (false);
				}
         CSocialHandler.Instance.CheckRatePopUp();
	}
	
	void AnimateHand()
	{
		Vector3 scale = _Hand.transform.localScale;
		// The hand snaps to zero scale first, and `scale` keeps its authored size as the grow
		// target.
		CAnimationFramework.CAction.CSetScale set = CAnimationFramework.CAction.CSetScale.SetScaleWith (_Hand.transform, scale * 0f, true);
		
		CAnimationFramework.CAction.CDelayTime delay = CAnimationFramework.CAction.CDelayTime.Delay (0.5f);

		CAnimationFramework.CAction.CScaleTo grow = CAnimationFramework.CAction.CScaleTo.Scale (_Hand.transform, scale, 1f);
        CAnimationFramework.CAction.CEaseElastic growEase = CAnimationFramework.CAction.CEaseElastic.EaseWith (grow, CAnimationFramework.CAction.EaseType.EaseOut);
		// Each pulse takes 1 s down to 75% and 1 s back up; a hand of scale 2 pulses between 1.5
		// and 2.
		CAnimationFramework.CAction.CScaleTo pulseShrink = CAnimationFramework.CAction.CScaleTo.Scale (_Hand.transform, scale * 0.75f, 1f);
        CAnimationFramework.CAction.CScaleTo pulseGrow = CAnimationFramework.CAction.CScaleTo.Scale (_Hand.transform, scale, 1f);
		CAnimationFramework.CAction.CSequence pulse = CAnimationFramework.CAction.CSequence.SequenceWithActions (pulseShrink, pulseGrow);
		// CRepeat is built with a count of -1; the set is kept in mActionSet so OnDestroy can stop
		// it.
		CAnimationFramework.CAction.CRepeat repeat = CAnimationFramework.CAction.CRepeat.Repeat (pulse, -1);
		
		
		CAnimationFramework.CAction.CSequence seq = CAnimationFramework.CAction.CSequence.SequenceWithActions (set, delay, growEase, repeat);
		
		mActionSet = CAnimationFramework.CAction.CActionSet.CreateWithMainAction (seq, CAnimationFramework.CAction.eActionUpdateMode.Update, CAnimationFramework.CAction.eActionTimeMode.FPSDependant);
		CAnimationFramework.CAction.CSharedActionsHandler.Instance.RunActionSet (mActionSet);
	}
	private void SetSoundButtonState()
	{
		// Index 0 means sound on and 1 means muted, the same mapping OnToggle uses.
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
		Common.DoFirstTimeInitialization ();
		DoEntryAnimation();	
		
		// Pin setters 0 and 1 each get a new pin set, and the camera then plays "Demo" with no
		// callback.
		Register._GamePlayHandler._PinSetterHandler.GetPinSetter (0).CreateNewPinSet ();
		Register._GamePlayHandler._PinSetterHandler.GetPinSetter (1).CreateNewPinSet ();
		
		Register._GamePlayHandler._CameraAnimator.AnimateCamera (Camera.main, "Demo", null);
		MenuScreenManager displayScreen = MenuScreenManagerHandler.Instance.GetMenuScreenManager("DisplayScreen");
		// Clears the "DisplayScreen" manager before loading DisplayLogo into it.
		displayScreen.RemoveAllScreens();
		displayScreen.LoadScreen("DisplayLogo");
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		// Every click is dropped while the inherited mbIsAnimating flag is set.
		if (mbIsAnimating == true)
			return;
		
		if(strButtonName == "Button_Practice" && mbtutorial == false)
		{
			PlayerPrefs.SetInt ("ModeNo", (int)eGameMode.Practice);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			// Practice reuses the Quick Strike ball-select screen and retitles it; the cast
			// assumes that screen is a BallSelectQuickStrike.
			BallSelectQuickStrike menu = (BallSelectQuickStrike) mainMenu.LoadScreen("BallSelectQuickStrike");
			menu._TitleTxt.text = "PRACTICE";
			mainMenu.RemoveMenuScreen(this);
		}
		else if(strButtonName == "Button_QuickStrike")
		{
			PlayerPrefs.SetInt ("ModeNo", (int)eGameMode.QuickStrike);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.LoadScreen("BallSelectQuickStrike");
			mainMenu.RemoveMenuScreen(this);
		}
		else if(strButtonName == "Button_PassNPlay" && mbtutorial == false)
		{
			PlayerPrefs.SetInt ("ModeNo", (int)eGameMode.PassAndPlay);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.LoadScreen("BallSelectPassAndPlay");
			mainMenu.RemoveMenuScreen(this);
		}
		
		else if(strButtonName == "Button_TrickShot" && mbtutorial == false)
		{
			PlayerPrefs.SetInt ("ModeNo", (int)eGameMode.TrickShot);
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.LoadScreen("TrickShotLevelSelection");
			mainMenu.RemoveMenuScreen(this);
		}
		else if(strButtonName == "Button_Share")
		{
			CSocialHandler.Instance.DoShare();
		}
		else if(strButtonName == "Button_LeaderBoard")
		{
			CSocialHandler.Instance.ShowLeaderboardUI();
		}
		else if(strButtonName == "Button_MoreGames")
		{
			// Button_MoreGames opens the achievements UI.
			CSocialHandler.Instance.ShowAchievementsUI();
		}
		else if(strButtonName == "Button_Credits")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.LoadScreen("Credits");
			mainMenu.RemoveMenuScreen(this);
		}
	}
	
	public override void OnToggle (MenuItemToggle button)
	{
		if (button.name == "Button_MusicToggle")
		{
			// The index is advanced first, so the new value decides: 0 unmutes both music and
			// effects, and any other index mutes both.
			button.IncrementIndex();
			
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
	void OnDestroy()
	{
		// Stops the hand pulse started in AnimateHand, if one was started.
		if (mActionSet != null)
		{
			CAnimationFramework.CAction.CSharedActionsHandler.Instance.StopActionSet (mActionSet);
			mActionSet = null;
		}
	}
	void OnRemoveAds()
	{
	}
	void OnPurchaseSuccess(string purchaseId)
	{
	}
	void OnPurchaseFailed(string reason)
	{
		Debug.Log (reason);
	}
	public override void CheckBackButtonPressed()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && mbIsAnimating == false)
		{
			// Escape opens a native yes/no dialog; YES calls OnQuit and NO calls OnDontQuit, which
			// does nothing.
			AndroidNativeDialogueData data = new AndroidNativeDialogueData();
			data._Title = "Quit Application";
			data._Message = "Are you sure you want to quit ?";
			data._ButtonPositive = "YES";
			data._ButtonNegative = "NO";
			data._PositiveResponse = OnQuit;
			data._NegativeResponse = OnDontQuit;
		
			AndroidNativeDialogue.CreateNewDialogue (data);
		}
	}
	void OnDontQuit()
	{
	}
	void OnQuit()
	{
		Application.Quit();
	}
}
