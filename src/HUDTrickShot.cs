/*
 * Runs the trick-shot overlay, which has only a pause button and an indicator. The pause button or
 * Escape pauses play, loads the PauseTrickShot screen and sends the pause button to Start.
 * mbIsAnimating and mbPaused keep Escape from firing mid-animation or while already paused.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class HUDTrickShot : MenuItemManager
{
    public MenuItemButton _PauseButton;
    public MenuItem _Indicator;

    /// <summary>
    /// True until ShowPause(true) runs, so Escape is ignored before that.
    /// </summary>
    private bool mbPaused = true;

    private void Start()
    {
        DoEntryAnimation();
    }

    private void Awake()
    {
        MenuItem[] saChildren = gameObject.transform.GetComponentsInChildren<MenuItem>();

        foreach (MenuItem child in saChildren)
        {
            child.SetToState("Start");
        }
        // After the loop has put every child in Start, _Indicator alone is sent toward Show right
        // away.
        _Indicator.AnimationTo("Show");
    }

    public override void ButtonClickedName(string strButtonName)
    {
        if (strButtonName == "Button_Pause")
        {
            Register._GamePlayHandler.SetPause(true);
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("PauseTrickShot");
            ShowPause(false);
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

    public override void CheckBackButtonPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !mbIsAnimating && !mbPaused)
        {
            Register._GamePlayHandler.SetPause(true);
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("PauseTrickShot");
            ShowPause(false);
        }
    }
}
