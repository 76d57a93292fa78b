/*
 * Runs the QuickStrike overlay: score card, pin indicator, pause button, tap-to-skip prompt and an
 * optional throw hint. ShowScore refreshes the card for a player, shows the score items for 2
 * seconds until HideScore sends them to Enter, and clears the Tutorial preference. Pausing through
 * the button or Escape pauses play, loads PauseQuickStrike and hides the score items.
 * ShowPause(false) also destroys the throw hint if it still exists. While the prompt is shown, a
 * tap that hits no button skips all animations.
 */
using UnityEngine;

public class HUDQuickStrike : MenuItemManager
{
    public ScoreCard _ScoreCard;
    public PinIndicator _PinIndicator;
    public MenuItemButton _PauseButton;
    public MenuItem _PinIndicatorItem;
    public MenuItem _ScoreIndicatorItem;
    public MenuItem _ScoreCardBG;
    public MenuItem _TapToSkip;
    public MenuItem _Indicator;
    /// <summary>
    /// Throw hint on screen; it destroys itself when its sequence ends, so it may already be gone.
    /// </summary>
    public ThrowAnimation _ThrowAnimation;

    private bool mbSkipDisplayed = false;
    /// <summary>
    /// True until ShowPause(true) runs, so Escape is ignored before that.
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
            menuScreenManager.LoadScreen("PauseQuickStrike");

            _ScoreIndicatorItem.AnimationTo("Start");
            _ScoreCardBG.AnimationTo("Start");
            _PinIndicatorItem.AnimationTo("Start");
            _PauseButton.AnimationTo("Start");
            _Indicator.AnimationTo("Show");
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

        // Invoked by method name after 2 seconds, so the string must match HideScore.
        Invoke("HideScore", 2.0f);
        // The flag defaults to 1 when unset, so the first score display writes 0 and saves; later
        // calls find 0 and skip the write.
        if(PlayerPrefs.GetInt("Tutorial",1)==1)
        {
            PlayerPrefs.SetInt("Tutorial",0);
            PlayerPrefs.Save();
        }
    }

    public void ShowSkip(bool show = true)
    {
        if (show)
        {
            _TapToSkip.StopAnimating();
            _TapToSkip.AnimationTo("Show");
            // _Indicator moves opposite to the prompt, and its completion clears mbIsAnimating.
            _Indicator.AnimationTo("Start",AnimationComplete);
            mbIsAnimating = true;
            mbSkipDisplayed = true;
        }
        else
        {
            _TapToSkip.StopAnimating();
            _TapToSkip.AnimationTo("Start");
            _Indicator.AnimationTo("Show",AnimationComplete);
            mbIsAnimating = true;
            mbSkipDisplayed = false;
        }
    }

    private void AnimationComplete()
    {
        mbIsAnimating = false;
    }
    public void ShowPause(bool show = true)
    {
        if (show)
        {
            _PauseButton.StopAnimating();
            _PauseButton.AnimationTo("Show", AnimationComplete);
            mbPaused = false;
            mbIsAnimating = true;
        }
        else
        {
            _PauseButton.StopAnimating();
            _PauseButton.AnimationTo("Start", AnimationComplete);
            mbPaused = true;
            mbIsAnimating = true;

            // Unity reports a destroyed object as null, so this test also covers a hint that
            // already destroyed itself or was removed by an earlier pause.
            if (_ThrowAnimation != null)
            {
                Destroy(_ThrowAnimation.gameObject);
            }
        }
    }
    private void HideScore()
    {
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

        // CheckButtonClicked runs first, so a tap on a button is not also taken as a skip tap.
        if (Input.GetMouseButtonDown(0) && !buttonClicked && mbSkipDisplayed)
        {
            Register._GamePlayHandler._GameModeHandler.SkipAllAnimations();
            ShowSkip(false);
        }


    }
    public override void CheckBackButtonPressed()
    {
        // Blocked while an animation is in flight or the game is already paused.
        if (Input.GetKeyDown(KeyCode.Escape) && !mbIsAnimating && !mbPaused)
        {
            Register._GamePlayHandler.SetPause(true);
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("PauseQuickStrike");

            _ScoreIndicatorItem.AnimationTo("Start");
            _ScoreCardBG.AnimationTo("Start");
            _PinIndicatorItem.AnimationTo("Start");
            _PauseButton.AnimationTo("Start");
            _Indicator.AnimationTo("Show");

            ShowPause(false);
        }
    }
}
