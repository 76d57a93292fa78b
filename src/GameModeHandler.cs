/*
 * Base class for game modes, with virtual hooks that gameplay code calls during a match.
 * Initialize copies the pin setter, ball, objects and player handlers from
 * Register._GamePlayHandler into protected fields that subclasses share. NewFrame and NextChance
 * initialize lazily on first use, then play pin setter 0's animation and pass the callback through
 * to it. OnGameOver replaces the gameplay HUD with the game-over screen. The remaining hooks are
 * empty or minimal so that each mode overrides only what it needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//*******************
// Description
// This is a script that can be used to handle the different game modes that can be played in Mosh Mosh Bowling.
//*******************
public class GameModeHandler : MonoBehaviour
{
    //*******************
    // Objects
    //*******************
    public int _CurrentPlayer;
    
    protected GamePlayHandler mGamePlayHandler = null;
    protected PinSetterHandler mPinSetterHandler = null;
    protected BallHandler mBallHandler = null;
    protected ObjectsHandler mObjectsManager = null;
    protected PlayerManager mPlayerManager = null;
    
    /// <summary>
    /// Set by Initialize, or directly by a subclass that fills the handler fields itself, so that
    /// the lazy Initialize call is skipped.
    /// </summary>
    protected bool mbInitialized = false;

    //*******************
    // Methods
    //*******************	
    public virtual void Initialize()
    {
        mPinSetterHandler = Register._GamePlayHandler._PinSetterHandler;
        mBallHandler = Register._GamePlayHandler._BallHandler;
        mObjectsManager = Register._GamePlayHandler._ObjectsHandler;
        mPlayerManager = Register._GamePlayHandler._PlayerManager;
        
        mbInitialized = true;
    }


    public virtual void PlayerDidThrowBall()
    {
    }
    
    
    /// <summary>
    /// The base version always uses lane 0 and ignores nextPlayer; the callback runs when the pin
    /// setter's animation calls it.
    /// </summary>
    public virtual void NewFrame(Action callBack, bool nextPlayer = false)
    {
        if(mbInitialized == false)
            Initialize();

        mPinSetterHandler.GetPinSetter(0).DoNewFrameAnimation(callBack);
        
    }
    
    
    public virtual void NextChance(Action callBack, bool nextPlayer = false)
    {
        if(mbInitialized == false)
            Initialize();
        
        mPinSetterHandler.GetPinSetter(0).DoNewChanceAnimation(callBack);
    }
    

    /// <summary>
    /// The gameplay HUD is removed before the game-over screen loads, so the two screens are never
    /// shown together.
    /// </summary>
    public virtual void OnGameOver()
    {
        MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
        menuScreenManager.RemoveMenuScreen("GameplayHUD");
        menuScreenManager.LoadScreen("GameOverQuickStrike", 10.0f);
    }
    
    
    public virtual void SetRemainingPins(List<GameObject> remainingPinsList)
    {
        
    }
    
    
    public virtual void UpdatePinIndicator(bool animate)
    {
        
    }
    
    
	public virtual void BallHasBeenCollected()
    {
        Register._CameraFollow.StopFollow();
    }
    
    
    public virtual void PinsHaveSettled()
    {
    }
    
    
    public virtual void SkipAllAnimations()
    {
    }
    
    
    public virtual void GotoNextPlayer()
	{
        
    }
}
