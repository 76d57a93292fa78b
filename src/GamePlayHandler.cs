/*
 * Central scene hub that holds references to the shared gameplay components. It creates the mode
 * handler for the chosen eGameMode and hands itself over, so the handler can reach those
 * components. It publishes itself through Register in Awake, so other code can reach it once Awake
 * has run. UnloadGame clears pins, ball and players and destroys the mode handler's object.
 */
using UnityEngine;

public class GamePlayHandler : MonoBehaviour 
{
    /// <summary>
    /// Static, so it persists beyond this instance; it changes only when LoadGame matches a mode.
    /// </summary>
    public static eGameMode _CurrentGameMode = eGameMode.QuickStrike;

    public PinSetterHandler _PinSetterHandler;
    public BallHandler _BallHandler;
    public ObjectsHandler _ObjectsHandler;
    public PlayerManager _PlayerManager;
    public CameraHandler _CameraHandler;
    public AnimationCurveHandler _AnimationCurveHandler;
    public CameraAnimator _CameraAnimator;
    public SpawnPoint _SpawnPoint;
    public GameObject _PlayerDirectionControlPrefab;

    [HideInInspector]
    public GameModeHandler _GameModeHandler;

    //*****************************
    private void Awake()
    {
        Register._GamePlayHandler = this;
    }

    //*****************
    public void LoadGame()
    {
        // The mode is stored as an int under "ModeNo"; an absent key reads as 0.
        LoadGame((eGameMode)PlayerPrefs.GetInt("ModeNo"));
    }

    //*****************
    public void LoadGame(eGameMode mode )
    {
        // A mode with no matching branch leaves _GameModeHandler and _CurrentGameMode as they
        // were.
        if (mode == eGameMode.Practice)
        {
            PracticeHandler tModeHandler = PracticeHandler.Create();
            _GameModeHandler = tModeHandler;
            tModeHandler.SetGameplayHandler(this);
            _CurrentGameMode = eGameMode.Practice;
        }

        if (mode == eGameMode.TrickShot)
        {
            TrickShotHandler tModeHandler = TrickShotHandler.Create();
            _GameModeHandler = tModeHandler;
            tModeHandler.SetGameplayHandler(this);
            _CurrentGameMode = eGameMode.TrickShot;
        }

        else if (mode == eGameMode.QuickStrike)
        {
            QuickStrikeHandler tModeHandler = QuickStrikeHandler.Create();
            _GameModeHandler = tModeHandler;
            tModeHandler.SetGameplayHandler(this);
            _CurrentGameMode = eGameMode.QuickStrike;
        }
        else if (mode == eGameMode.PassAndPlay)
        {
            PassAndPlayHandler tModeHandler = PassAndPlayHandler.Create();
            _GameModeHandler = tModeHandler;
            tModeHandler.SetGameplayHandler(this);
            _CurrentGameMode = eGameMode.PassAndPlay;

        }
    }

    //************
    public void UnloadGame()
    {
        _PinSetterHandler.ResetAllPinSetters();
        _BallHandler.RemoveCurrentBall();
        _PlayerManager.RemoveAllPlayers();
        if(_GameModeHandler!=null)
        {
            // Destroying the GameObject also removes any component beside the handler, such as the
            // XMLReadData that TrickShotHandler.Create adds.
            Destroy(_GameModeHandler.gameObject);
            _GameModeHandler = null;
        }
        
    }

    //*****************
    public void SetPause(bool tPause)
    {
        // timeScale is global, so 0 stops scaled time for everything, not only gameplay objects.
        if(tPause)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;

    }


}
