/*
 * Runs a two-player pass-and-play bowling match, with one lane and one pin setter per player, both
 * indexed by _CurrentPlayer. SetGameplayHandler sets up the scores, players, HUD, camera and pins,
 * then starts the first turn. After a throw, BallHasBeenCollected asks the current pin setter to
 * check the pins, PinsHaveSettled waits briefly, and CheckWhatToDoNext applies the frame rules. It
 * starts a new-frame or next-chance pin animation whose callback moves the camera to whoever plays
 * next and gives them the turn. meState records which animation is running so that
 * SkipAllAnimations can cut it short.
 */
using System;
using System.Collections.Generic;
using CAnimationFramework.CAction;
using UnityEngine;
using Random = UnityEngine.Random;

//*******************
// Description
// This is a script that handles all Pass and Play related logic, such as moving the person who needs to play,
// aswell as the logic behind dealing with each types of balls thrown that each player throws.
//*******************
public class PassAndPlayHandler : GameModeHandler
{
    /// <summary>
    /// SkipAllAnimations reads only the two Animating states; the waiting states only record
    /// progress through a turn.
    /// </summary>
    public enum eHandlerState
    {
        WaitingForBallThrow, // 0
        WaitingForBallCollection, // 1
        Animating_PinSetter, // 2
        Animating_Camera // 3
    }

    //*******************
    // Objects
    //*******************
    private eHandlerState meState;
    /// <summary>
    /// Set when a frame ends or the rack is reset, so the next camera move clears the HUD pin
    /// indicator once and then lowers the flag.
    /// </summary>
    private bool mbResetPinIndicator;
    /// <summary>
    /// Raised by SkipAllAnimations and kept until IsPlayersTurn clears it, so a skip covers every
    /// remaining transition up to the next throw.
    /// </summary>
    private bool mbSkip;
    
    //*******************
    // Creates the gamehandler object and attaches the script
    //*******************	
    public static PassAndPlayHandler Create()
    {
        // The handler lives on its own new GameObject, and the added component is returned to the
        // caller.
        GameObject gameHandlerObject = new GameObject();
        gameHandlerObject.name = "PassAndPlay";
        
        return gameHandlerObject.AddComponent<PassAndPlayHandler>();
    }

    //*******************
    // Methods
    //*******************
   public void SetGameplayHandler(GamePlayHandler gameplayHandler)
   {
       // Marking the handler initialized first stops NewFrame and NextChance from calling the base
       // Initialize, which would refill the handler fields from Register instead of from
       // gameplayHandler.
       mbInitialized = true;
       
       mGamePlayHandler = gameplayHandler;
       mPinSetterHandler = mGamePlayHandler._PinSetterHandler;
       mBallHandler = mGamePlayHandler._BallHandler;
       mObjectsManager = mGamePlayHandler._ObjectsHandler;
       mPlayerManager = mGamePlayHandler._PlayerManager;

       // Scores are cleared before two player slots are created, so slot indices 0 and 1 match
       // _CurrentPlayer and the pin setter indices.
       ScoreKeeper.Instance.ClearAllScores ();
       ScoreKeeper.Instance.CreateWithNumberOfPlayers(2);
       
       MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        menuScreenManager.LoadScreen("HUDPassAndPlay", 10.0f);
        CSoundManager.Instance.MusicPlayer.Play(Common.Music_Crowd, 1.0f);
        
       // The saved ball choice is read from PlayerPrefs, defaulting to ball 0 for the first player
       // and ball 1 for the second.
       Player player1 = mPlayerManager.CreatePlayer("Player1", 
                                                    mGamePlayHandler._SpawnPoint._PlayerPosition1.position, 
                                                    1,
                                                    PlayerPrefs.GetInt(Common.BallNo_1, 0),
                                                    false);
       
        Player player2 = mPlayerManager.CreatePlayer("Player2",
                                                    mGamePlayHandler._SpawnPoint._PlayerPosition2.position, 
                                                    1,
                                                    PlayerPrefs.GetInt(Common.BallNo_2, 1),
                                                    false);
        
        ScoreKeeper.Instance.SetPlayerDetailsForPlayer(player1, 0);
        ScoreKeeper.Instance.SetPlayerDetailsForPlayer(player2, 1);

        // The camera starts at the beginning of player 0's FocusPlay sequence, and both racks are
        // reset with no offset before the first camera move.
        mGamePlayHandler._CameraAnimator.SetCameraToStartOfSequence(Camera.main, "FocusPlay");
        mPinSetterHandler.GetPinSetter(0).ResetAllPinsWithOffset(new Vector3(0.0f, 0.0f, 0.0f));
        mPinSetterHandler.GetPinSetter(1).ResetAllPinsWithOffset(new Vector3(0.0f, 0.0f, 0.0f));
        
        _CurrentPlayer = 0;
        
        MoveCameraToPlayerPositionAndPlay();
    }

    /// <summary>
    /// Hides the pause button while the ball is rolling; IsPlayersTurn shows it again on the next
    /// turn.
    /// </summary>
    public override void PlayerDidThrowBall()
    {
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        MenuItemManager menuItemManager = menuScreenManager.GetActiveMenuItemManager("HUDPassAndPlay");
        if(menuItemManager != null)
        {
            menuItemManager.GetComponent<HUDPassAndPlay>().ShowPause(false);
        }
        
        meState = eHandlerState.WaitingForBallCollection;
    }
    
    
    public override void UpdatePinIndicator(bool animate)
    {
        // The pin setter index equals the player index, so the indicator shows the lane of the
        // player whose turn it is.
        List<Pin>   unFallenPinsList = mPinSetterHandler.GetPinSetter(_CurrentPlayer).GetUnFallenPins();
        
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        HUDPassAndPlay hudPassAndPlay = (HUDPassAndPlay)menuScreenManager.GetActiveMenuItemManager("HUDPassAndPlay");
        if(hudPassAndPlay != null)
        {
            hudPassAndPlay._PinIndicator.UpdatePinIndicator(unFallenPinsList);
        }
    }
    
    
	public override void OnGameOver()
    {
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        menuScreenManager.RemoveMenuScreen("HUDPassAndPlay");
        menuScreenManager.LoadScreen("GameOverPassAndPlay", 10.0f);
    }  
    
    
	public override void BallHasBeenCollected()
    {
        Register._CameraFollow.StopFollow();
        // PinsHaveSettled is passed as the callback, so the frame rules run only after this pin
        // setter has finished checking the pins.
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).CheckAfterBallHit(PinsHaveSettled);
    }
    
    
    public override void PinsHaveSettled()
    {
        // A delay of 0.1 seconds runs through the shared action handler, after which
        // CheckWhatToDoNext is called.
        CDelayTime delayAction = CDelayTime.Delay(0.1f);
        CActionSet actionSet = CActionSet.CreateWithMainAction(delayAction, CheckWhatToDoNext, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
        CSharedActionsHandler.Instance.RunActionSet(actionSet);
    }
    
    
    private void CheckWhatToDoNext()
    {
        // NewFrame with nextPlayer true advances _CurrentPlayer, so the thrower's index is kept
        // here for the ShowScore call at the end.
        int oldCurrentPlayer = _CurrentPlayer;
        
        UpdatePinIndicator(false);
        
        List<Pin>   unFallenPinsList = mPinSetterHandler.GetPinSetter(_CurrentPlayer).GetUnFallenPins();
        
        PlayerScoreData playerScoreData = ScoreKeeper.Instance.GetScoreDataForPlayer(_CurrentPlayer);
        eScoreState state = playerScoreData.GetStateForRemainingPins(unFallenPinsList);
        
        
        bool isLastFrame = playerScoreData.IsLastFrame();
        bool isBonusActive = playerScoreData.IsBonusActive();


        // In a regular frame, a strike on chance 0 ends the frame and passes play to the other
        // player; otherwise chance 0 moves to chance 1 for the same player, and chance 1 always
        // ends the frame and passes play on.
        if(!isLastFrame)
        {
            // Regular frame
            if(playerScoreData._CurrentChanceNumber == 0)
            {
                if(state == eScoreState.Strike)
                {
                    mbResetPinIndicator = true;
                    playerScoreData.IncrementFrame();
                    NewFrame(MoveCameraToPlayerPositionAndPlay, true);
                }
                else
                {
                    // The pin animation starts before the chance count is raised; the count is
                    // read again only after the animation's callback has run.
                    NextChance(MoveCameraToPlayerPositionAndPlay, false);
                    playerScoreData.IncrementChance();
                }
            }
            else if(playerScoreData._CurrentChanceNumber == 1)
            {
                mbResetPinIndicator = true;
                playerScoreData.IncrementFrame();
                NewFrame(MoveCameraToPlayerPositionAndPlay, true);
            }
            
            // Do message animation
            DoMessageAnimationForState(state);
        }
        else
        {
            // Last frame
            if(playerScoreData._CurrentChanceNumber == 0)
            {
                // On the last frame, a first-ball strike resets the rack for the same player
                // (nextPlayer false) and moves on to chance 1.
                if(state == eScoreState.Strike)
                {
                    mbResetPinIndicator = true;
                    NewFrame(MoveCameraToPlayerPositionAndPlay, false);
                }
                else
                {
                    NextChance(MoveCameraToPlayerPositionAndPlay, false);
                }
                
                playerScoreData.IncrementChance();
                
                // Do message animation
                DoMessageAnimationForState(state);
            }
            else if(playerScoreData._CurrentChanceNumber == 1 && isBonusActive == true)
            {
                // The bonus ball is thrown at a fresh rack after a spare or strike on chance 1;
                // after an open chance it is thrown at the remaining pins.
                if(state == eScoreState.Spare || state == eScoreState.Strike)
                {
                    mbResetPinIndicator = true;
                    NewFrame(MoveCameraToPlayerPositionAndPlay, false);
                }
                else
                {
                    NextChance(MoveCameraToPlayerPositionAndPlay, false);
                }
                
                playerScoreData.IncrementChance();
                
                // Do message animation
                DoMessageAnimationForState(state);
            }
            else
            {
                // This branch is reached on chance 1 without a bonus, or after chance 2. Example:
                // player 0 bowls strike, strike, then a third ball, so chances go 0→1→2, this
                // branch runs, and NewFrame passes play to player 1.
                playerScoreData.IncrementFrame();

                // The match ends when the second player (index 1) completes the last frame; the
                // return also skips the ShowScore call below.
                if(isLastFrame == true && _CurrentPlayer == 1)
                {
					CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
                    OnGameOver();
                    return;
                }
                else
                {
                    NewFrame(MoveCameraToPlayerPositionAndPlay, true);
                
                    // Do message animation
                    DoMessageAnimationForState(state);
                }                
            }
        }   
        
        // The score panel is shown for the player who threw, not for the one who plays next.
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        MenuItemManager hudPassAndPlay = menuScreenManager.GetActiveMenuItemManager("HUDPassAndPlay");
        if(hudPassAndPlay != null)
        {
            HUDPassAndPlay hudScript = hudPassAndPlay.GetComponent<HUDPassAndPlay>();
            hudScript.ShowScore(oldCurrentPlayer);
        }            
    }
    
    
    private void DoMessageAnimationForState(eScoreState pState)
    {
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        // A HUDCheering screen is loaded for every message. States that are not handled below, or
        // a failed load, show no text.
        HUDCheering hudCheeringObject = (HUDCheering)menuScreenManager.LoadScreen("HUDCheering", 10.0f);
        
        int randomValue = 0;
        
        if(hudCheeringObject != null)
        {
            switch (pState) 
            {
                case eScoreState.Strike: 
                    hudCheeringObject.AnimateMessage(eAnimatedMessageType.Strike);
                    break;
                
                case eScoreState.Spare: 
                    hudCheeringObject.AnimateMessage(eAnimatedMessageType.Spare);
                    break;
                
                case eScoreState.Hit: 
                    // Random.Range with integer bounds excludes the maximum, so it returns 0 or 1,
                    // giving Great and Nice equal odds.
                    randomValue = Random.Range(0, 2);
                    if(randomValue == 0)
                    {
                        hudCheeringObject.AnimateMessage(eAnimatedMessageType.Great);
                    }
                    else
                    {
                        hudCheeringObject.AnimateMessage(eAnimatedMessageType.Nice);
                    }                
                    break;
                
                case eScoreState.Split: 
                    hudCheeringObject.AnimateMessage(eAnimatedMessageType.Split);
                    break;
                
                case eScoreState.Miss: 
                    hudCheeringObject.AnimateMessage(eAnimatedMessageType.Miss);
                    break;
            }
        }
    }
    
    
	public override void NewFrame(Action callBack, bool nextPlayer = false)
    {
        if(mbInitialized == false)
            Initialize();

        // The animation uses the lane of the player who just threw, because GotoNextPlayer runs
        // only afterwards. When its callback later moves the camera, it reads the updated
        // _CurrentPlayer and goes to the next player.
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).DoNewFrameAnimation(callBack);
        
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        HUDPassAndPlay hudPassAndPlay = (HUDPassAndPlay)menuScreenManager.GetActiveMenuItemManager("HUDPassAndPlay");
        if(hudPassAndPlay != null)
        {
            hudPassAndPlay.ShowSkip(true);
        }
        
        // While this state is set, SkipAllAnimations skips the pin setters instead of the camera.
        meState = eHandlerState.Animating_PinSetter;
        
        if(nextPlayer == true)
        {
            GotoNextPlayer();    
        }
    }
    
    
	public override void NextChance(Action callBack, bool nextPlayer = false)
    {
        if(mbInitialized == false)
            Initialize();
        
        // This works like NewFrame but plays the lighter next-chance animation on the same lane.
        mPinSetterHandler.GetPinSetter(_CurrentPlayer).DoNewChanceAnimation(callBack);
        
       
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        HUDPassAndPlay hudPassAndPlay = (HUDPassAndPlay)menuScreenManager.GetActiveMenuItemManager("HUDPassAndPlay");
        if(hudPassAndPlay != null)
        {
            hudPassAndPlay.ShowSkip(true);
        }
        
        meState = eHandlerState.Animating_PinSetter;
        
        if(nextPlayer == true)
        {
            GotoNextPlayer();    
        }
    }
    
    
    private void MoveCameraToPlayerPositionAndPlay()
    {
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        HUDPassAndPlay hudPassAndPlay = (HUDPassAndPlay)menuScreenManager.GetActiveMenuItemManager("HUDPassAndPlay");
        // The indicator is reset here rather than in CheckWhatToDoNext, so it clears once the pin
        // animation has finished.
        if(mbResetPinIndicator == true)
        {
            mbResetPinIndicator = false;
            
            if(hudPassAndPlay != null)
            {
                hudPassAndPlay._PinIndicator.ResetPinIndicator();
            }              
        }

        // When skipping, the camera jumps to the end of the player's sequence and the turn starts
        // at once, with no callback. Player 0 uses FocusPlay and player 1 uses FocusPlay2.
        if(mbSkip == true)
        {
            if(_CurrentPlayer == 0)
            {
                mGamePlayHandler._CameraAnimator.SetCameraToEndOfSequence(Camera.main, "FocusPlay");
            }
            else if(_CurrentPlayer == 1)
            {
                mGamePlayHandler._CameraAnimator.SetCameraToEndOfSequence(Camera.main, "FocusPlay2");
            }
            
            IsPlayersTurn();            
        }
        else
        {
            if(_CurrentPlayer == 0)
            {
                mGamePlayHandler._CameraAnimator.AnimateCamera(Camera.main, "FocusPlay", IsPlayersTurn, false);
            }
            else if(_CurrentPlayer == 1)
            {
                mGamePlayHandler._CameraAnimator.AnimateCamera(Camera.main, "FocusPlay2", IsPlayersTurn, false);
            }
        
            // The state is set after the animation starts, so a skip during the camera move comes
            // back here and takes the jump path.
            meState = eHandlerState.Animating_Camera;            
        }
    }
    
    
    private void IsPlayersTurn()
    {
        // Gives the turn to the player at the current index and switches the HUD from Skip to
        // Pause.
        Player player = mPlayerManager.GetPlayerNumber(_CurrentPlayer);
        player.IsYourTurn();
        
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        HUDPassAndPlay hudPassAndPlay = (HUDPassAndPlay)menuScreenManager.GetActiveMenuItemManager("HUDPassAndPlay");
        if(hudPassAndPlay != null)
        {
            hudPassAndPlay.ShowSkip(false);
            hudPassAndPlay.ShowPause(true);
        }
        
        meState = eHandlerState.WaitingForBallThrow;
        // Clearing the skip request here stops it from carrying over into the next turn's
        // animations.
        mbSkip = false;
    }
    
    
    public override void SkipAllAnimations()
    {
        mbSkip = true;
        
        // Both pin setters are skipped because the one that is animating has already been switched
        // away from _CurrentPlayer. In the waiting states only mbSkip is set, and it applies at
        // the next camera move.
        if(meState == eHandlerState.Animating_PinSetter)
        {
            mPinSetterHandler.GetPinSetter(0).SkipAnimation();
            mPinSetterHandler.GetPinSetter(1).SkipAnimation();
        }
        else if(meState == eHandlerState.Animating_Camera)
        {
            // Calling the camera step again while the camera is animating takes the mbSkip path,
            // snapping the camera and starting the turn at once.
            MoveCameraToPlayerPositionAndPlay();            
        }
    }
    
    
	public override void GotoNextPlayer()
	{
        // Alternates between the two players: 0 becomes 1, and 1 becomes 2 % 2 = 0.
        _CurrentPlayer++;
        _CurrentPlayer %= 2;
    }
}
