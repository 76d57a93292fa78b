/*
 * Runs the practice-mode overlay: a pin indicator, a pause button and a tap-to-skip prompt, with
 * no score card. The pause button or Escape pauses gameplay, loads the PausePractice screen, hides
 * the pin indicator and brings _Indicator to Show. While the skip prompt is up, a tap that hits no
 * button skips all running animations. mbIsAnimating, cleared by AnimationComplete, and mbPaused
 * gate the Escape key.
 */
using UnityEngine;

public class HUDPractice : MenuItemManager
{
    public PinIndicator _PinIndicator;
    public MenuItemButton _PauseButton;
    public MenuItem _PinIndicatorItem;
    public MenuItem _TapToSkip;
    public MenuItem _Indicator;

    private bool mbSkipDisplayed = false;
    /// <summary>
    /// True until ShowPause(true) runs, which keeps Escape inactive before play begins.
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
            menuScreenManager.LoadScreen("PausePractice");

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
    /// <summary>
    /// Showing the prompt hides _Indicator, and hiding it shows _Indicator again; both paths mark
    /// the HUD as animating until _Indicator finishes.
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
    private void Update()
    {
        CheckBackButtonPressed();

        // Checked before the tap test, so a tap on a button is not also treated as a skip tap.
        bool buttonClicked = CheckButtonClicked();

        if (Input.GetMouseButtonDown(0) && !buttonClicked && mbSkipDisplayed)
        {
            Register._GamePlayHandler._GameModeHandler.SkipAllAnimations();
            ShowSkip(false);
        }


    }
    public override void CheckBackButtonPressed()
    {
        // Escape acts only when no pause-button or indicator animation is in flight and play is
        // not already paused.
        if (Input.GetKeyDown(KeyCode.Escape) && !mbIsAnimating && !mbPaused)
        {
            Register._GamePlayHandler.SetPause(true);
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("PausePractice");

            _PinIndicatorItem.AnimationTo("Start");
            _Indicator.AnimationTo("Show");
            ShowPause(false);
        }
    }
}
