/*
 * Runs the pass-and-play overlay: a score card for the current player, a pin indicator, a pause
 * button and a tap-to-skip prompt. Pausing, through the pause button or Escape, pauses gameplay,
 * loads the PausePassAndPlay screen and sends the HUD items back to Start. While the skip prompt
 * is up, a tap that hits no button skips all running animations. The inherited mbIsAnimating flag,
 * cleared by AnimationComplete, and mbPaused keep Escape from acting mid-animation or while
 * already paused.
 */
using UnityEngine;

public class HUDPassAndPlay : MenuItemManager
{
    public ScoreCard _ScoreCard;
    public PinIndicator _PinIndicator;
    public MenuItemButton _PauseButton;
    public MenuItem _PinIndicatorItem;
    public MenuItem _ScoreIndicatorItem;
    public MenuItem _ScoreCardBG;
    public MenuItem _TapToSkip;
    public MenuItem _Indicator;

    private bool mbSkipDisplayed = false;
    /// <summary>
    /// Starts true, so Escape does nothing until ShowPause(true) has been called.
    /// </summary>
    private bool mbPaused = true;
    /////////////////////////////////////////////////////
    // Instance Methods
    private void Awake()
    {
        MenuItem[] saChildren = gameObject.transform.GetComponentsInChildren<MenuItem>();

        foreach (MenuItem child in saChildren)
        {
            child.SetToState("Start");
        }

    }

    private void Start()
    {
        DoEntryAnimation();
    }

    public override void ButtonClickedName(string strButtonName)
    {
        if (strButtonName == "Button_Pause")
        {

            Register._GamePlayHandler.SetPause(true);
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("PausePassAndPlay");

            _ScoreIndicatorItem.AnimationTo("Start");
            _ScoreCardBG.AnimationTo("Start");
            _PinIndicatorItem.AnimationTo("Start");
            _PauseButton.AnimationTo("Start");

            ShowPause(false);
        }

        else if (strButtonName == "TapToSkip")
        {
            Register._GamePlayHandler._GameModeHandler.SkipAllAnimations();
            ShowSkip(false);
        }

    }
    public void ShowScore(int playerNumber)
    {
        UpdateScoreForPlayer(playerNumber);

        _PinIndicatorItem.AnimationTo("Show");
        _ScoreIndicatorItem.AnimationTo("Show");
        _ScoreCardBG.AnimationTo("Show");


        // HideScore is looked up by name, so renaming that method stops the score from hiding
        // after 2 seconds.
        Invoke("HideScore", 2.0f);
    }
    /// <summary>
    /// The skip prompt and _Indicator swap places: showing the prompt sends _Indicator to Start,
    /// and hiding it brings _Indicator back to Show.
    /// </summary>
    public void ShowSkip(bool show = true)
    {
        if (show)
        {
            _TapToSkip.StopAnimating();
            _TapToSkip.AnimationTo("Show");
            _Indicator.AnimationTo("Start", AnimationComplete);
            mbIsAnimating = true;
            mbSkipDisplayed = true;

        }
        else
        {
            _TapToSkip.StopAnimating();
            _TapToSkip.AnimationTo("Start");
            _Indicator.AnimationTo("Show", AnimationComplete);
            mbIsAnimating = true;
            mbSkipDisplayed = false;
        }
    }

    public void ShowPause(bool show = true)
    {
        if (show)
        {
            _PauseButton.StopAnimating();
            _PauseButton.AnimationTo("Show", AnimationComplete);
            mbIsAnimating = true;
            mbPaused = false;
        }
        else
        {
            _PauseButton.StopAnimating();
            _PauseButton.AnimationTo("Start", AnimationComplete);
            mbIsAnimating = true;
            mbPaused = true;
        }
    }

    private void AnimationComplete()
    {
        mbIsAnimating = false;
    }

    private void HideScore()
    {
        // Enter is the state the score items go to after their two-second display.
        _ScoreIndicatorItem.AnimationTo("Enter");
        _ScoreCardBG.AnimationTo("Enter");
        _PinIndicatorItem.AnimationTo("Enter");
    }

    public void UpdateScoreForPlayer(int playerNumber)
    {
        PlayerScoreData currentPlayerScoreData = ScoreKeeper.Instance.GetScoreDataForPlayer(playerNumber);

        _ScoreCard.UpdateScoresWith(currentPlayerScoreData, playerNumber);
    }
    private void Update()
    {
        CheckBackButtonPressed();

        bool buttonClicked = CheckButtonClicked();

        // The button check runs first, so a tap on the skip button or another button is not also
        // counted as a skip tap.
        if (Input.GetMouseButtonDown(0) && !buttonClicked && mbSkipDisplayed)
        {
            Register._GamePlayHandler._GameModeHandler.SkipAllAnimations();
            ShowSkip(false);
        }


    }
    public override void CheckBackButtonPressed()
    {
        // Escape is ignored while mbIsAnimating is set or mbPaused is true, so a second press
        // during the pause-button animation does not load the pause screen again.
        if (Input.GetKeyDown(KeyCode.Escape) && !mbIsAnimating && !mbPaused)
        {
            

            Register._GamePlayHandler.SetPause(true);
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("PausePassAndPlay");

            _ScoreIndicatorItem.AnimationTo("Start");
            _ScoreCardBG.AnimationTo("Start");
            _PinIndicatorItem.AnimationTo("Start");

            ShowPause(false);
        }
    }
}
