using UnityEngine;
using System.Collections.Generic;
using CAnimationFramework.CAction;
using System;

/// <summary>
/// Practice handler defines the game gameplay while it is in play.
/// </summary>
public class PracticeHandler : GameModeHandler
{
    /// <summary>
    /// The state of the handler
    /// </summary>
    public enum eHandlerState
    {
        /// <summary>
        /// Ordered from waiting for input, through ball travel, to the two animation phases that
        /// skipping can cut short.
        /// </summary>
        WaitingForBallThrow = 0,
        WaitingForBallCollection,
        Animating_PinSetter,
        Animating_Camera
    }

    //Listed fields
    private eHandlerState meState;

    //Private fields
    private bool mbResetPinIndicator;
    //Previous score tracking
    private int miChance;
    /// <summary>
    /// First-ball pins knocked down, kept so the second ball can tell a spare from an ordinary hit.
    /// </summary>
    private int miPreviousScore;
    /// <summary>
    /// Pins still standing after the first ball; the second-ball count is measured against this.
    /// </summary>
    private int miPreviousPinRemaining;
    /// <summary>
    /// Set by SkipAllAnimations and cleared once the player's turn begins, so it only affects the
    /// camera move that is pending.
    /// </summary>
    private bool mbSkip;

    /// <summary>
    /// Initializes a new instance of the <see cref="GameModeHandler"/> class.
    /// </summary>
    public PracticeHandler()
    {

    }

    /// <summary>
    /// Public static creation function for creating this class.
    /// Will create an empey gameobject and add this handler to it.
    /// </summary>
    public static PracticeHandler Create()
    {
        //Create game mode gameObject
        GameObject lGameobject = new GameObject();
        lGameobject.name = "PracticeHandler";

        //Add the handler component
        return lGameobject.AddComponent<PracticeHandler>();
    }

    /// <summary>
    /// Sets the gameplay handler.
    /// </summary>
    /// <param name="gameplayHandler">Gameplay handler.</param>
    public void SetGameplayHandler(GamePlayHandler gameplayHandler)
    {
        // Practice shows the banner ad during play.
        CAdmobHelper.Instance.BannerAdsSetHidden(false);

        const string mainMenu = "Main";

        mbInitialized = true;
        mGamePlayHandler = gameplayHandler;
        mPinSetterHandler = mGamePlayHandler._PinSetterHandler;
        mBallHandler = mGamePlayHandler._BallHandler;
        mObjectsManager = mGamePlayHandler._ObjectsHandler;
        mPlayerManager = mGamePlayHandler._PlayerManager;

        //Load the HUD
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        // The HUD must be loaded before any turn handling, since every later step looks it up by
        // this name and does nothing to it when it is absent.
        mainMenuManager.LoadScreen ("HUDPractice", 10.0f);

        //Play Music
        CSoundManager.Instance.MusicPlayer.Play(Common.Music_Crowd, 1.0f);

       
        //Clear old scores
        ScoreKeeper.Instance.ClearAllScores();
        // Practice still uses a single-player score record so shared game code finds player 0.
        ScoreKeeper.Instance.CreateWithNumberOfPlayers(1);
        // The camera is placed at the start of the FocusPlay sequence so the first move below
        // animates from a known pose.
        mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPlay");

        //Create player 1
        Player playerNo1 = mPlayerManager.CreatePlayer("Player", mGamePlayHandler._SpawnPoint._PlayerPosition1.position, 1, PlayerPrefs.GetInt(Common.BallNo_1, 0), false);
        ScoreKeeper.Instance.SetPlayerDetailsForPlayer(playerNo1, 0);

        //Reset the first lane
        mPinSetterHandler.GetPinSetter(0).ResetAllPinsWithOffset(new Vector3(0, 0, 0));

        //Move the camera and play the game
        _CurrentPlayer = 0;
        // Runs after the pins are reset and the player exists, because the turn handed over at the
        // end of the camera move needs both.
        MoveCameraToPlayerPositionAndPlay();
    }
    /// <summary>
    /// Update on ball thrown, to set states
    /// </summary>
    public override void PlayerDidThrowBall()
    {
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        MenuItemManager mainHUD = mainMenuManager.GetActiveMenuItemManager("HUDPractice");
        // Pause is hidden while the ball is in play and shown again when the next turn begins.
        if(mainHUD!=null){mainHUD.GetComponent<HUDPractice>().ShowPause(false);}
        meState = eHandlerState.WaitingForBallCollection;
    }
    /// <summary>
    /// Update the pin indicator.
    /// </summary>
    public override void UpdatePinIndicator(bool animate)
    {
        List<Pin> unFallenPins = mPinSetterHandler.GetPinSetter(_CurrentPlayer).GetUnFallenPins();
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDPractice mainHUD = (HUDPractice)mainMenuManager.GetActiveMenuItemManager("HUDPractice");
        if (mainHUD != null)
        {
            mainHUD._PinIndicator.UpdatePinIndicator(unFallenPins);
        }
    }

    /// <summary>
    /// Ons the game over.
    /// </summary>
    public override void OnGameOver()
    {
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        mainMenuManager.RemoveMenuScreen ("HUDPractice");
        // Practice ends on the same game-over screen that the quick game uses.
        mainMenuManager.LoadScreen("GameOverQuickStrike", 10.0f);

    }

    /// <summary>
    /// Balls the has been collected.
    /// </summary>
    public override void BallHasBeenCollected()
    {
        // The follow camera is stopped before the pins are checked so it does not keep tracking
        // the collected ball.
        Register._CameraFollow.StopFollow();
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).CheckAfterBallHit(PinsHaveSettled);
    }
    /// <summary>
    /// Pins the have settled.
    /// </summary>
    public override void PinsHaveSettled()
    {
        // The short delay lets CheckWhatToDoNext read the standing pins a little after the settle
        // callback rather than inside it.
        CDelayTime lDelay = CDelayTime.Delay(0.1f);
        CActionSet lActionSet = CActionSet.CreateWithMainAction(lDelay, CheckWhatToDoNext, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
        CSharedActionsHandler.Instance.RunActionSet(lActionSet);
    }

    /// <summary>
    /// This will handle any post pins setting animation data, Updateing, Next frame or next chance, Game Over, etc.
    /// </summary>
    void CheckWhatToDoNext()
    {
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        // The cheering screen is loaded on every settled ball, and its message is chosen below
        // from the pins still standing.
        HUDCheering hudCheering = (HUDCheering)mainMenuManager.LoadScreen("HUDCheering", 10.0f);

        ////Update Counters
        UpdatePinIndicator(false);
        List<Pin> unFallenPins = mPinSetterHandler.GetPinSetter(_CurrentPlayer).GetUnFallenPins();

        // Counts balls within the current practice frame: 1 after the first ball, 2 after the
        // second, then reset to 0 when a new frame starts.
        miChance++;
        if (miChance == 1)
        {
            // Pins knocked down by the first ball of the frame, derived from a full rack of ten; 3
            // pins left standing gives 7 fallen.
            int fallenPins = 10 - unFallenPins.Count;
            miPreviousScore = fallenPins;
            miPreviousPinRemaining = unFallenPins.Count;
            //Strike
            if (fallenPins == 10)
            {
                // A strike ends the frame at once, so the chance counter and the carried
                // first-ball figures are cleared before the next rack.
                miChance = 0;
                miPreviousPinRemaining = 0;
                miPreviousScore = 0;
                NewFrame(MoveCameraToPlayerPositionAndPlay, true);
                hudCheering.AnimateMessage(eAnimatedMessageType.Strike);
                // The HUD pin indicator is only reset later, when the camera move starts the next
                // turn, so the cleared rack stays visible during the cheer.
                mbResetPinIndicator = true;
            }
            //Did hit
            else if (fallenPins > 0)
            {
                NextChance(MoveCameraToPlayerPositionAndPlay);
                // Range with integer bounds excludes the upper value, so this yields 0 or 1 and
                // picks Great or Nice with equal odds.
                int randType = UnityEngine.Random.Range(0, 2);
                if (randType == 0) { hudCheering.AnimateMessage(eAnimatedMessageType.Great); }
                else { hudCheering.AnimateMessage(eAnimatedMessageType.Nice); }
            }
            //Did Miss
            else
            {
                NextChance(MoveCameraToPlayerPositionAndPlay);
                hudCheering.AnimateMessage(eAnimatedMessageType.Miss);
            }
        }
        else if (miChance == 2)
        {
            // Second-ball count is the drop in standing pins since the first ball; 3 left after
            // the first and 1 now gives 2 fallen.
            int secondFallenPins = miPreviousPinRemaining - unFallenPins.Count;
            NewFrame(MoveCameraToPlayerPositionAndPlay, true);
            // Reset here after NewFrame has started, so the next throw is counted as the first
            // ball of a fresh frame.
            miChance = 0;
            //Spare
            if (miPreviousScore + secondFallenPins == 10)
            {
                hudCheering.AnimateMessage(eAnimatedMessageType.Spare);
            }
            //Did hit
            else if (secondFallenPins > 0)
            {
                int randType = UnityEngine.Random.Range(0, 2);
                if (randType == 0) { hudCheering.AnimateMessage(eAnimatedMessageType.Great); }
                else { hudCheering.AnimateMessage(eAnimatedMessageType.Nice); }
            }
            //Did Miss
            else
            {
                hudCheering.AnimateMessage(eAnimatedMessageType.Miss);
            }
            //Reset Variable
            miPreviousScore = 0;
            miPreviousPinRemaining = 0;
            // A second ball always closes the frame, so the indicator is flagged for reset on the
            // next turn whatever the result.
            mbResetPinIndicator = true;
        }
        
    }

    /// <summary>
    /// Dos the message animation for state.
    /// </summary>
    /// <param name="pState">P state.</param>
    void DoMessageAnimationForState(eScoreState pState)
    {
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDCheering hudCheering = (HUDCheering)mainMenuManager.LoadScreen("HUDCheering", 10.0f);

        int randType = 0;
        if (hudCheering != null)
        {
            switch (pState)
            {
                case eScoreState.Strike: hudCheering.AnimateMessage(eAnimatedMessageType.Strike); break;
                case eScoreState.Spare: hudCheering.AnimateMessage(eAnimatedMessageType.Spare); break;
                case eScoreState.Hit:
                    randType = UnityEngine.Random.Range(0, 2);
                    if (randType == 0) { hudCheering.AnimateMessage(eAnimatedMessageType.Great); }
                    else { hudCheering.AnimateMessage(eAnimatedMessageType.Nice); }
                    break;
                case eScoreState.Split: hudCheering.AnimateMessage(eAnimatedMessageType.Split); break;
                case eScoreState.Miss: { hudCheering.AnimateMessage(eAnimatedMessageType.Miss); } break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Starts a new frame
    /// </summary>
    /// <param name="callBack">Call back.</param>
    public override void NewFrame(Action callBack,bool nextPlayer=false)
    {
        //Check is initialized
        if (!mbInitialized) { Initialize(); }

        //Animate pinsetters
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).DoNewFrameAnimation(callBack);
        
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDPractice mainHUD = (HUDPractice)mainMenuManager.GetActiveMenuItemManager("HUDPractice");
        if (mainHUD != null)
        {
            mainHUD.ShowSkip(true);
        }
        
        
        // Marks the pin setter animation as running so a skip request cuts it short instead of
        // moving the camera.
        meState = eHandlerState.Animating_PinSetter;

        // The player switch happens after the animation is started for the current player's pin
        // setter, so the lane being reset is the one just bowled on.
        if (nextPlayer) { GotoNextPlayer();}

    }

    /// <summary>
    /// Next chance for the player
    /// </summary>
    /// <param name="callBack">Call back.</param>
    public override void NextChance(Action callBack, bool nextPlayer = false)
    {
        //Check is initialized
        if (!mbInitialized) { Initialize(); }

        //Animate pinsetters
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).DoNewChanceAnimation(callBack);
        
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDPractice mainHUD = (HUDPractice)mainMenuManager.GetActiveMenuItemManager("HUDPractice");
        if (mainHUD != null)
        {
            mainHUD.ShowSkip(true);
        }
        
        
        meState = eHandlerState.Animating_PinSetter;

        if (nextPlayer) { GotoNextPlayer(); }
    }

    /// <summary>
    /// Moves the camera to player position and play.
    /// </summary>
    void MoveCameraToPlayerPositionAndPlay()
    {

        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDPractice mainHUD = (HUDPractice)mainMenuManager.GetActiveMenuItemManager("HUDPractice");

        //Reset the pin
        if (mbResetPinIndicator)
        {
            mbResetPinIndicator = false;

            if (mainHUD != null)
            {
                mainHUD._PinIndicator.ResetPinIndicator();
            }
        }

        //Check if should Animate or directly Jump to the point
        if (mbSkip)
        {
            // Skipping jumps to the final camera pose and starts the turn straight away without
            // waiting for a callback.
            mGamePlayHandler._CameraAnimator.SetCameraToEndOfSequence(Camera.main, "FocusPlay");
            IsPlayersTurn();
        }
        else
        {
            mGamePlayHandler._CameraAnimator.AnimateCamera(Camera.main, "FocusPlay", IsPlayersTurn, false);
            // Set only on the animated path; on the skip path IsPlayersTurn has already moved the
            // state to WaitingForBallThrow.
            meState = eHandlerState.Animating_Camera;
        }


    }

    /// <summary>
    /// Its the players turn, Prime the ball and set the flag to Recieve balls
    /// </summary>
    void IsPlayersTurn()
    {
        mPlayerManager.GetPlayerNumber(_CurrentPlayer).IsYourTurn();


        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDPractice mainHUD = (HUDPractice)mainMenuManager.GetActiveMenuItemManager("HUDPractice");
        if (mainHUD != null)
        {
            mainHUD.ShowSkip(false);
            mainHUD.ShowPause(true);
        }
        

        meState = eHandlerState.WaitingForBallThrow;
        // Cleared here so a skip applies to one transition only and the next one animates
        // normally.
        mbSkip = false;
    }

    /// <summary>
    /// Skips all animations.
    /// </summary>
    public override void SkipAllAnimations()
    {
        //Set skip flag
        mbSkip = true;

        //Skip any remaining animations
        if (meState == eHandlerState.Animating_PinSetter)
        {
            // Both lane pin setters are told to skip, whichever of them is running.
            mPinSetterHandler.GetPinSetter(0).SkipAnimation();
            mPinSetterHandler.GetPinSetter(1).SkipAnimation();
        }
        else if (meState == eHandlerState.Animating_Camera)
        {
            // Calling again with the skip flag set snaps the camera to the end pose and starts the
            // turn.
            MoveCameraToPlayerPositionAndPlay();
        }
    }
}
