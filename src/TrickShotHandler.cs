/*
 * Runs the trick-shot mode: each level's pins come from XML, the player throws once, and the
 * result decides whether the same level reloads or the next one is unlocked and loaded. Control
 * loops through callbacks: SetGameplayHandler loads a level and moves the camera, and
 * IsPlayersTurn hands over the turn. PlayerDidThrowBall and BallHasBeenCollected follow the ball,
 * the pin setter calls PinsHaveSettled, and after a short delay CheckWhatToDoNext judges the throw
 * and restarts the loop. meState records the stage for SkipAllAnimations, and the current level
 * lives in PlayerPrefs under Common.CurrentLevelNumber.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CAnimationFramework.CAction;

public class TrickShotHandler:GameModeHandler 
{
    /// <summary>
    /// Stage of the loop; SkipAllAnimations acts only in the two Animating states.
    /// </summary>
    public enum eHandlerState
    {
        WaitingForBallThrow,
        WaitingForBallCollection,
        Animating_PinSetter,
        Animating_Camera,
        
    }

    private DisplayCheering mDisplayCheering;
    private eHandlerState meState;
    /// <summary>
    /// Set by SkipAllAnimations; while it is true, the next camera move to the player snaps instead
    /// of animating. IsPlayersTurn clears it.
    /// </summary>
    private bool mbSkip = false;
    /// <summary>
    /// Starts at 0 and rises by one for every pin CreateObject makes, over the handler's whole
    /// lifetime.
    /// </summary>
    private int miPinNumber;

    /// <summary>
    /// Handlers must be made here, because LoadLevel needs the XMLReadData component added beside
    /// the handler on the same new GameObject.
    /// </summary>
    public static TrickShotHandler Create()
    {
        GameObject tModeObject = new GameObject();
        tModeObject.name = "TrickShotHandler";

        tModeObject.AddComponent<XMLReadData>();

        return tModeObject.AddComponent<TrickShotHandler>();
    }

    /// <summary>
    /// Must be called once right after Create; it fills the inherited component references the rest
    /// of the class uses, then starts the first level.
    /// </summary>
    public void SetGameplayHandler(GamePlayHandler gameplayHandler)
    {
        CAdmobHelper.Instance.BannerAdsSetHidden(false);
        mbInitialized = true;
        mGamePlayHandler = gameplayHandler;
        mPinSetterHandler = mGamePlayHandler._PinSetterHandler;
        mBallHandler = mGamePlayHandler._BallHandler;
        mObjectsManager = mGamePlayHandler._ObjectsHandler;
        mPlayerManager = mGamePlayHandler._PlayerManager;

        // Levels are 1-based; with no saved value, the mode starts at level 1.
        int tTrickShotLevel = PlayerPrefs.GetInt(Common.CurrentLevelNumber, 1);

        MenuScreenManager tManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        tManager.LoadScreen("HUDTrickShot", 10f);

        CSoundManager.Instance.MusicPlayer.Play(Common.Music_Crowd,1f);

        //to show text
        MenuScreenManager tDisplayManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("DisplayScreen");
        tDisplayManager.RemoveAllScreens();
        mDisplayCheering = (DisplayCheering)tDisplayManager.LoadScreen("DisplayCheering", 10f);
        mDisplayCheering.AnimateMessage(eAnimatedMessageType.Ready);
        mDisplayCheering.SetText("TRICK SHOT", "" + tTrickShotLevel);

        // The player image index is the 0-based level, so level 1 uses image 0, matching the
        // CreatePlayer call made when a level is passed.
        int tPlayerImageNumber = PlayerPrefs.GetInt(Common.CurrentLevelNumber, 1) - 1;

        ScoreKeeper.Instance.ClearAllScores();

        // The camera starts at the FocusPins1 start pose; the later camera move then animates or
        // snaps it to FocusPlay.
        mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPins1");
        mPlayerManager.CreatePlayer("Player", mGamePlayHandler._SpawnPoint._PlayerPosition1.position, 1, tPlayerImageNumber,false);
        mPinSetterHandler.GetPinSetter(0).RemoveAllPins();

        // Within this class, _CurrentPlayer is only ever 0, so the pin setter checked after a
        // throw is the same pin setter 0 that is cleared and filled.
        _CurrentPlayer = 0;

        // Reads the level's objects, which come back through CreateObject, before the camera move
        // hands over the turn.
        LoadLevel(PlayerPrefs.GetInt(Common.CurrentLevelNumber, 1));
        MoveCameraToPlayerPositionAndPlay();
    }

    //**********************
    public override void PlayerDidThrowBall()
    {
        // Calls ShowPause(false) on the active HUDTrickShot screen, if any, and moves to waiting
        // for ball collection; IsPlayersTurn turns it back on.
        MenuScreenManager tMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        MenuItemManager tMenuItemManager = tMenuManager.GetActiveMenuItemManager("HUDTrickShot");
        if(tMenuItemManager != null)
        {
            tMenuItemManager.GetComponent<HUDTrickShot>().ShowPause(false);
        }
        meState = eHandlerState.WaitingForBallCollection;

    }

    //**********************
        public override void OnGameOver()
    {

        // Replaces the trick-shot HUD with the GameOverQuickStrike screen.
        MenuScreenManager tMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        tMenuManager.RemoveMenuScreen("HUDTrickShot");

        tMenuManager.LoadScreen("GameOverQuickStrike", 10f);
    }
    //**********************
    
    public override void BallHasBeenCollected()
    {
        // Camera follow stops before the pin check; the pin setter then calls back
        // PinsHaveSettled.
        Register._CameraFollow.StopFollow();
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).CheckAfterBallHit(PinsHaveSettled);
    }

    //**********************
    public override void PinsHaveSettled()
    {
        // Evaluation waits 0.1 s through the shared actions handler before CheckWhatToDoNext runs,
        // rather than judging within this call.
        CDelayTime tDelayTime = CDelayTime.Delay(0.1f);
        CActionSet tActionSet = CActionSet.CreateWithMainAction(tDelayTime, CheckWhatToDoNext,eActionUpdateMode.Update,eActionTimeMode.FPSDependant);
        CSharedActionsHandler.Instance.RunActionSet(tActionSet);
    }

    //**********************
    private void CheckWhatToDoNext()
    {
        // Both the fallen and standing lists are read after that delay, from the pin setter of
        // _CurrentPlayer.
        List<Pin> tFallenPins = mPinSetterHandler.GetPinSetter(_CurrentPlayer).GetFallenPins();
        List<Pin> tUnFallenPins = mPinSetterHandler.GetPinSetter(_CurrentPlayer).GetUnFallenPins();

        // This flag means the throw failed: either the red pin fell, or some normal pin is still
        // standing.
        bool tThrowFailed = false;
        // For a level with normal pins and one red pin, knocking down every normal pin while the
        // red one stands passes. A red pin down fails even if everything else fell, and a single
        // normal pin left standing also fails.
        for(int i=0;i<tFallenPins.Count;i++)
        {
            if(tFallenPins[i]._PinType == ePinType.Red)
            {
                tThrowFailed = true;
                break;
            }
        }

        if(!tThrowFailed)
        {
            for (int i = 0; i < tUnFallenPins.Count; i++)
            {
                if (tUnFallenPins[i]._PinType == ePinType.Normal)
                {
                    tThrowFailed = true;
                    break;
                }
            }
        }

        if (tThrowFailed)
        {
            // Random.Range with int bounds excludes the maximum, so this is 0 or 1, and each of
            // the two pin views is picked half the time.
            int tRandNumber = UnityEngine.Random.Range(0, 2);
            if (tRandNumber == 1)
                mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPins1");
            else
                mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPins2");
            mDisplayCheering.AnimateMessage(eAnimatedMessageType.Retry);

            // On failure, the same level is cleared and reloaded; the player object and the saved
            // level number stay unchanged.
            mPinSetterHandler.GetPinSetter(0).RemoveAllPins();
            //Load level
            LoadLevel(PlayerPrefs.GetInt(Common.CurrentLevelNumber, 1));
            MoveCameraToPlayerPositionAndPlay();

        }
        else
        { 
            int tRandNumber = UnityEngine.Random.Range(0, 2);
            if (tRandNumber == 1)
                mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPins1");
            else
                mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPins2");

            // Again 0 or 1, so Great and Nice are equally likely.
            int tMessageNumber = UnityEngine.Random.Range(0, 2);
            if (tMessageNumber == 0)
                mDisplayCheering.AnimateMessage(eAnimatedMessageType.Great);
            else
                mDisplayCheering.AnimateMessage(eAnimatedMessageType.Nice);

            int tTrickShotLevel = PlayerPrefs.GetInt(Common.CurrentLevelNumber, 1);

            // Reported for the level just cleared; only levels 1 to 30 have an achievement.
            DoAchievement(tTrickShotLevel);

            // Clearing the last level ends the mode: credits replace the HUD, UnloadGame tears
            // down pins, ball, players and this handler's object, and no further level is loaded.
            if (tTrickShotLevel >= Common.TrickShotLevels)
            {
                MenuScreenManager tManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
                tManager.RemoveMenuScreen("HUDTrickShot");
                tManager.LoadScreen("Credits", 10f);
                Register._GamePlayHandler.UnloadGame();
                return;
               
            }

            int tTrickShotLevelNext = tTrickShotLevel + 1;
            // The unlocked maximum only grows: with 3 unlocked, clearing level 5 raises it to 6,
            // while clearing level 2 gives next 3 and leaves it at 3.
            int tMaxTrickShotLevel = PlayerPrefs.GetInt(Common.UnlockedLevelNumber,Common.InitialUnlockedLevelNumber);

            if (tMaxTrickShotLevel < tTrickShotLevelNext)
            {
                Debug.Log("Max:" + tMaxTrickShotLevel + " LevelNext" + tTrickShotLevelNext);
                PlayerPrefs.SetInt(Common.UnlockedLevelNumber, tTrickShotLevelNext);
            }

            // The current level is saved before LoadLevel reads it back below.
            PlayerPrefs.SetInt(Common.CurrentLevelNumber, tTrickShotLevelNext);

            // The BallLocked key is built from the 0-based index of the next level; for next level
            // 6 it is BallLocked + 5, the same index passed to CreatePlayer below. A missing key
            // counts as locked, as the ball pickers read it.
            int tBallLocked=PlayerPrefs.GetInt(Common.BallLocked+(tTrickShotLevelNext-1),1);
            if(tBallLocked==1)
            {
                PlayerPrefs.SetInt(Common.BallLocked+(tTrickShotLevelNext-1), 0);
            }

            mPinSetterHandler.GetPinSetter(0).RemoveAllPins();
            // The player is recreated so its image index follows the new level, 0-based as in
            // SetGameplayHandler.
            mPlayerManager.RemoveAllPlayers();
            mPlayerManager.CreatePlayer("Player", mGamePlayHandler._SpawnPoint._PlayerPosition1.position, 1, tTrickShotLevelNext-1, false);

            LoadLevel(PlayerPrefs.GetInt(Common.CurrentLevelNumber, 1));
            MoveCameraToPlayerPositionAndPlay();
            // The banner shows the new level number; on failure it keeps the old text.
            mDisplayCheering.SetText("TRICK SHOT", "" + tTrickShotLevelNext);
        }

    }

    //**********************
    private void MoveCameraToPlayerPositionAndPlay()
    {
        // The skip path snaps to FocusPlay's end pose and calls IsPlayersTurn directly. Otherwise
        // FocusPlay animates from the current pose with start conditions off, and IsPlayersTurn
        // runs as its callback while the state marks the camera as busy. If FocusPlay is not
        // found, that callback never fires.
        if(mbSkip == true)
        {
            mGamePlayHandler._CameraAnimator.SetCameraToEndOfSequence(Camera.main, "FocusPlay");
            IsPlayersTurn();
        }
        else
        {
            mGamePlayHandler._CameraAnimator.AnimateCamera(Camera.main, "FocusPlay", IsPlayersTurn,false);
            meState = eHandlerState.Animating_Camera;
        }
    }

    //**********************
    private void IsPlayersTurn()
    {
        // Hands the turn to player _CurrentPlayer, shows the HUD pause control again, and resets
        // the skip flag so the next camera move animates.
        mPlayerManager.GetPlayerNumber(_CurrentPlayer).IsYourTurn();


        MenuScreenManager tManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        HUDTrickShot tHudTrickShot =(HUDTrickShot) tManager.GetActiveMenuItemManager("HUDTrickShot");
        if(tHudTrickShot!=null)
        {
            tHudTrickShot.ShowPause(true);
        }

        meState = eHandlerState.WaitingForBallThrow;
        mbSkip = false;
    }

    //**********************
    //From HUD
    public override void SkipAllAnimations()
    {
        // The flag is set first because, in Animating_Camera, MoveCameraToPlayerPositionAndPlay
        // reads it and takes the snap path, whose SetCameraToEndOfSequence stops the running
        // animation. In other states, the flag simply stays set until the next camera move.
        mbSkip = true;
        if(meState==eHandlerState.Animating_PinSetter)
        {
            mPinSetterHandler.GetPinSetter(0).SkipAnimation();
            mPinSetterHandler.GetPinSetter(1).SkipAnimation();
        }
        else if(meState ==eHandlerState.Animating_Camera)
        {
            MoveCameraToPlayerPositionAndPlay();
        }
    }

    //**********************
    private void LoadLevel(int levelNumber)
    {
        // Old pins are cleared before the level is read; XMLReadData receives this handler so it
        // can call CreateObject for each object.
        mPinSetterHandler.GetPinSetter(0).RemoveAllPins();
        GetComponent<XMLReadData>().ReadXmlData(this,levelNumber);
        
        
    }

    //**********************
    private void DoAchievement(int levelNumber)
    {
        // Maps a 1-based level to its achievement, reported at 100 percent with no callback; any
        // other number reports nothing.
        switch(levelNumber)
        {
            case 1:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_1,100f,null);
                break;
            case 2:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_2,100f,null);
                break;
            case 3:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_3,100f,null);
                break;
            case 4:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_4,100f,null);
                break;
            case 5:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_5,100f,null);
                break;
            case 6:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_6,100f,null);
                break;
            case 7:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_7,100f,null);
                break;
            case 8:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_8,100f,null);
                break;
            case 9:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_9,100f,null);
                break;
            case 10:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_10,100f,null);
                break;
            case 11:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_11,100f,null);
                break;  
            case 12:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_12,100f,null);
                break;
            case 13:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_13,100f,null);
                break;
            case 14:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_14,100f,null);
                break;
            case 15:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_15,100f,null);
                break;
            case 16:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_16,100f,null);
                break;
            case 17:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_17,100f,null);
                break;
            case 18:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_18,100f,null);
                break;
            case 19:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_19,100f,null);
                break;
            case 20:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_20,100f,null);
                break;
            case 21:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_21,100f,null);
                break;
            case 22:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_22,100f,null);
                break;
            case 23:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_23,100f,null);
                break;
            case 24:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_24,100f,null);
                break;
            case 25:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_25,100f,null);
                break;
            case 26:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_26,100f,null);
                break;
            case 27:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_27,100f,null);
                break;
            case 28:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_28,100f,null);
                break;
            case 29:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_29,100f,null);
                break;
            case 30:
                CSocialHandler.Instance.ReportAchievement(CSocialHandler.ACHIEVEMENT_30,100f,null);
                break;


        }
    }

    /// <summary>
    /// Called by XMLReadData while a level loads. Names other than "Pin" and "RedPin" are ignored;
    /// each created pin takes the next number from miPinNumber.
    /// </summary>
    public void CreateObject(string name, Vector3 position)
    {
        if (name == "Pin")
        {
            // Every pin goes to pin setter 0 with zero rotation, and the number it takes from
            // miPinNumber keeps counting across reloads.
            mPinSetterHandler.GetPinSetter(0).CreatePin(ePinType.Normal, position, new Vector3(0,0,0),miPinNumber);
            miPinNumber++;
        }
        else if (name == "RedPin")
        {
            mPinSetterHandler.GetPinSetter(0).CreatePin(ePinType.Red, position, new Vector3(0, 0, 0), miPinNumber);
            miPinNumber++;
        }
    }
}
