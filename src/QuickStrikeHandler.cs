using UnityEngine;
using System;
using System.Collections.Generic;
using CAnimationFramework.CAction;

/// <summary>
/// Quick strike handler defines the game gameplay while it is in play.
/// </summary>
public class QuickStrikeHandler : GameModeHandler
{

    public enum eHandlerState
    {
        WaitingForBallThrow=0,
        WaitingForBallCollection,
        Animating_PinSetter,
        Animating_Camera
    }

    //Listed fields
    private eHandlerState meState;
    //Private fields
    private bool mbResetPinIndicator;
    private bool mbSkip;
    /// <summary>
    /// Initializes a new instance of the <see cref="GameModeHandler"/> class.
    /// </summary>
    public QuickStrikeHandler()
    {


    }

    /// <summary>
    /// Public static creation function for creating this class.
    /// Will create an empey gameobject and add this handler to it.
    /// </summary>
    public static QuickStrikeHandler Create()
    {
        //Create game mode gameObject
        GameObject lGameobject = new GameObject();
        lGameobject.name = "QuickStrikeHandler";

        //Add the handler component
        return lGameobject.AddComponent<QuickStrikeHandler>();
    }

    /// <summary>
    /// Sets the gameplay handler.
    /// </summary>
    /// <param name="gameplayHandler">Gameplay handler.</param>
    public void SetGameplayHandler(GamePlayHandler gameplayHandler)
    {
        const string mainMenu = "Main";

        mbInitialized = true;
        mGamePlayHandler = gameplayHandler;
        mPinSetterHandler = mGamePlayHandler._PinSetterHandler;
        mBallHandler = mGamePlayHandler._BallHandler;
        mObjectsManager = mGamePlayHandler._ObjectsHandler;
        mPlayerManager = mGamePlayHandler._PlayerManager;

        //Load the HUD
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        mainMenuManager.LoadScreen("HUDQuickStrike", 10.0f);

        //Play Music
        CSoundManager.Instance.MusicPlayer.Play(Common.Music_Crowd, 1.0f);

        // The display screen stack is cleared before the logo is shown so no screen from a
        // previous mode stays on top.
        MenuScreenManager displayManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("DisplayScreen");
        displayManager.RemoveAllScreens();
        displayManager.LoadScreen("DisplayLogo", 10.0f);

        //Clear old scores
        ScoreKeeper.Instance.ClearAllScores();
        // Scores are cleared and rebuilt for one player before the player is created and bound to
        // slot 0.
        ScoreKeeper.Instance.CreateWithNumberOfPlayers(1);
        // The camera is put at the start of FocusPlay so the first turn animates from a fixed
        // pose.
        mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPlay");

        //Create player 1
        Player playerNo1 = mPlayerManager.CreatePlayer("Player1", mGamePlayHandler._SpawnPoint._PlayerPosition1.position, 1, PlayerPrefs.GetInt(Common.BallNo_1, 0), false);
        ScoreKeeper.Instance.SetPlayerDetailsForPlayer(playerNo1, 0);

        //Reset the first lane
        mPinSetterHandler.GetPinSetter(0).ResetAllPinsWithOffset(new Vector3(0, 0, 0));

        //Move the camera and play the game
        _CurrentPlayer = 0;
        // Must come last: the turn that starts after the camera move needs the player, score
        // record and reset pins set up above.
        MoveCameraToPlayerPositionAndPlay();


    }

    /// <summary>
    /// Update on ball thrown, to set states
    /// </summary>
    public override void PlayerDidThrowBall()
    {
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        MenuItemManager mainHUD = mainMenuManager.GetActiveMenuItemManager("HUDQuickStrike");
        if(mainHUD!=null){mainHUD.GetComponent<HUDQuickStrike>().ShowPause(false);}
        // The state moves on once the ball is thrown, so a skip during ball travel changes
        // nothing.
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
        HUDQuickStrike mainHUD = (HUDQuickStrike)mainMenuManager.GetActiveMenuItemManager("HUDQuickStrike");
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
        mainMenuManager.RemoveMenuScreen("HUDQuickStrike");
        mainMenuManager.LoadScreen("GameOverQuickStrike", 10.0f);
    }
    
    /// <summary>
    /// Balls the has been collected.
    /// </summary>
    public override void BallHasBeenCollected()
    {
        Register._CameraFollow.StopFollow();
        // Scoring waits until the pin setter reports that the pins have settled after the hit.
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).CheckAfterBallHit(PinsHaveSettled);
    }
    /// <summary>
    /// Pins the have settled.
    /// </summary>
    public override void PinsHaveSettled()
    {
        // A short frame-rate-dependent delay before reading the settled pins and deciding the next
        // step.
        CDelayTime lDelay = CDelayTime.Delay(0.1f);
        CActionSet lActionSet = CActionSet.CreateWithMainAction(lDelay, CheckWhatToDoNext, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
        CSharedActionsHandler.Instance.RunActionSet(lActionSet);
    }
    
    /// <summary>
    /// This will handle any post pins setting animation data, Updateing, Next frame or next chance, Game Over, etc.
    /// </summary>
    void CheckWhatToDoNext()
    {
        //Cache the player we are animating for
        int playerToAnimate = _CurrentPlayer;
       
        ////Update Counters
        UpdatePinIndicator(false);
        List<Pin> unFallenPins = mPinSetterHandler.GetPinSetter(_CurrentPlayer).GetUnFallenPins();
        PlayerScoreData playerScoreData = ScoreKeeper.Instance.GetScoreDataForPlayer(_CurrentPlayer);
        // The score record classifies the throw from the pins left standing; that classification
        // drives both the flow and the cheer message.
        eScoreState stateForLastAction = playerScoreData.GetStateForRemainingPins(unFallenPins);
        bool bIsLastFrame = playerScoreData.IsLastFrame();
        bool bIsBonusChanceActive = playerScoreData.IsBonusActive();
        
        //Its not the last frame, So just go to next 
        if (!bIsLastFrame)
        {
            
            //First Shot
            if (playerScoreData._CurrentChanceNumber == 0)
            {
                //Its a strike, go straight to next frame
                if ( stateForLastAction == eScoreState.Strike )
                {
                    mbResetPinIndicator = true;
                    // The frame counter is advanced before NewFrame, so score data already points
                    // at the next frame when the turn passes on.
                    playerScoreData.IncrementFrame();
                    NewFrame(MoveCameraToPlayerPositionAndPlay, true);
                }
                //Not a strike, go to next chance
                else
                {
                    NextChance(MoveCameraToPlayerPositionAndPlay);
                    // The chance counter is advanced after the pin animation starts; both happen
                    // in this call, before the callback runs.
                    playerScoreData.IncrementChance();
                }
            }
            //Second shot
            else if(playerScoreData._CurrentChanceNumber == 1)
            {
                //Go to next frame
                mbResetPinIndicator = true;
                playerScoreData.IncrementFrame();
                NewFrame(MoveCameraToPlayerPositionAndPlay, true);
            }

            // The cheer is shown for every throw outside the last frame, after the next step has
            // been set in motion.
            DoMessageAnimationForState(stateForLastAction);
            
        }
        //Its the last frame
        else
        {
            //First chance of the last frame
            if (playerScoreData._CurrentChanceNumber == 0)
            {
                //Its a strike, reset the pins
                if (stateForLastAction == eScoreState.Strike)
                {
                    //Give bonus chance
                    mbResetPinIndicator = true;
                    // A strike on the first ball of the last frame resets the full rack but keeps
                    // the same player for the extra balls.
                    NewFrame(MoveCameraToPlayerPositionAndPlay, false);
                }
                else
                {
                    //Animate and move camera
                    NextChance(MoveCameraToPlayerPositionAndPlay, false);
                }
                // Advanced for both branches so the next throw is handled as the second chance of
                // the last frame.
                playerScoreData.IncrementChance();
                DoMessageAnimationForState(stateForLastAction);

            }
            //Second chance of the las frame
            else if (playerScoreData._CurrentChanceNumber == 1 && bIsBonusChanceActive == true)
            {
                //2nd was a strike or spare, Give bonus chance
                if (stateForLastAction == eScoreState.Spare || stateForLastAction == eScoreState.Strike)
                {
                    // A spare or strike on the second ball gives a fresh rack for the bonus ball.
                    mbResetPinIndicator = true;
                    NewFrame(MoveCameraToPlayerPositionAndPlay, false);
                }
                //2nd was not a spare or strike, Animate and move camera for bonus chance
                else
                {
                    // Otherwise the standing pins stay for the bonus ball.
                    NextChance(MoveCameraToPlayerPositionAndPlay, false);

                }

                
                DoMessageAnimationForState(stateForLastAction);
                playerScoreData.IncrementChance();
            }
            //3rd chance of the last frame, or just Final chance of the last frame
            else
            {
                //No need to animate for the final chance
                playerScoreData.IncrementFrame();

                //Was the last frame of the game

                //Play crowd sound
                CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);

                OnGameOver();
                // Returning here skips the score display below, since the game-over screen has
                // replaced the HUD.
                return;
            }
        }


        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        MenuItemManager mainHUD = mainMenuManager.GetActiveMenuItemManager("HUDQuickStrike");
        if (mainHUD != null)
        {
            HUDQuickStrike quickStrikeHud = mainHUD.GetComponent<HUDQuickStrike>();
            // Shows the score of the player who threw, even when NewFrame has already moved the
            // turn on.
            quickStrikeHud.ShowScore(playerToAnimate);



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
        // The cheering screen is loaded each time a message is shown; nothing is animated when it
        // fails to load.
        HUDCheering hudCheering = (HUDCheering)mainMenuManager.LoadScreen("HUDCheering", 10.0f);

        int randType = 0;
        if (hudCheering != null)
        {
            switch (pState)
            {
                case eScoreState.Strike: hudCheering.AnimateMessage(eAnimatedMessageType.Strike); break;
                case eScoreState.Spare: hudCheering.AnimateMessage(eAnimatedMessageType.Spare); break;
                case eScoreState.Hit:
                    // Integer Range excludes the upper bound, so Great and Nice are chosen with
                    // equal odds.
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
    public override void NewFrame(Action callBack, bool nextPlayer=false)
    {
        //Check is initialized
        if (!mbInitialized) { Initialize(); }
        
        //Animate pinsetters
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).DoNewFrameAnimation(callBack);
        
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDQuickStrike mainHUD = (HUDQuickStrike)mainMenuManager.GetActiveMenuItemManager("HUDQuickStrike");
        if (mainHUD != null)
        {
            mainHUD.ShowSkip(true);
        }


        // Lets a skip request cut the pin setter animation short instead of touching the camera.
        meState = eHandlerState.Animating_PinSetter;
        
        // The player switch comes after the animation starts on the current player's pin setter.
        if (nextPlayer)
        {GotoNextPlayer();}
        
    }

    public override void NextChance(Action callBack, bool nextPlayer = false)
    {
        //Check is initialized
        if (!mbInitialized) { Initialize(); }

        //Animate pinsetters
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).DoNewChanceAnimation(callBack);
                
        const string mainMenu = "Main";
        MenuScreenManager mainMenuManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager(mainMenu);
        HUDQuickStrike mainHUD = (HUDQuickStrike)mainMenuManager.GetActiveMenuItemManager("HUDQuickStrike");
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
        HUDQuickStrike mainHUD = (HUDQuickStrike)mainMenuManager.GetActiveMenuItemManager("HUDQuickStrike");
        
        //Reset the pin
        if(mbResetPinIndicator)
        {
            // Cleared before use so the indicator resets only once per new frame or bonus rack.
            mbResetPinIndicator = false;

            if (mainHUD != null)
            {
                mainHUD._PinIndicator.ResetPinIndicator();
            }
        }

        //Check if should Animate or directly Jump to the point
        if (mbSkip)
        {
            // Jumps straight to the last FocusPlay pose and hands over the turn with no animation
            // callback.
            mGamePlayHandler._CameraAnimator.SetCameraToEndOfSequence(Camera.main, "FocusPlay");
            IsPlayersTurn();
        }
        else
        {
            mGamePlayHandler._CameraAnimator.AnimateCamera(Camera.main, "FocusPlay", IsPlayersTurn, false);
            // Only the animated path waits here; the skip path has already reached
            // WaitingForBallThrow.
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
        HUDQuickStrike mainHUD = (HUDQuickStrike)mainMenuManager.GetActiveMenuItemManager("HUDQuickStrike");
        if (mainHUD != null)
        {
            mainHUD.ShowSkip(false);
            mainHUD.ShowPause(true);
        }
        meState = eHandlerState.WaitingForBallThrow;
        // Cleared so that a skip affects only the transition that was under way.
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
        if(meState==eHandlerState.Animating_PinSetter)
        {
            // Both lane pin setters are told to skip, whichever is animating.
            mPinSetterHandler.GetPinSetter(0).SkipAnimation();
            mPinSetterHandler.GetPinSetter(1).SkipAnimation();
        }
        else if (meState == eHandlerState.Animating_Camera)
        {
            // Re-entering with the skip flag set snaps the camera and starts the turn at once.
            MoveCameraToPlayerPositionAndPlay();
        }
    }
}
