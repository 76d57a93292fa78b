/*
 * Lets the player pick a trick-shot level from pages of level buttons. The tab, left and right
 * buttons change the page and each call SetUpPage. SetUpPage refreshes the arrows, blanks and
 * disables locked levels, replays the buttons' Enter animation and disables the current page's
 * tab. A level button stores page * 10 + its number as the current level and starts the game,
 * while Back or Escape returns to MainMenu.
 */
using UnityEngine;

public class TrickShotLevelSelection : MenuItemManager
{
    public MenuItemButton _LeftArrow;
    public MenuItemButton _RightArrow;
    public MenuItemButton[] _LevelButtons;
    public MenuItemButton[] _Tabs;

    /// <summary>
    /// Zero-based page; level numbers on page p run from p * 10 + 1 upward.
    /// </summary>
    private int miPageNo;
    /// <summary>
    /// Counts finished button Enter animations since the last SetUpPage.
    /// </summary>
    private int miAnimationCount;

    public int _MaxPages = 3;

    /////////////////////////////////////////////////////
    // Instance Methods

    private void Awake()
    {
        MenuItem[] saChildren = gameObject.transform.GetComponentsInChildren<MenuItem>();

        foreach (MenuItem child in saChildren)
        {
            child.SetToState("Start");
        }

        miPageNo = 0;
    }

    private void Start()
    {
        SetUpPage();
        DoEntryAnimation();
    }

    public override void ButtonClickedName(string strButtonName)
    {
        if (strButtonName == "Button_Tab1")
        {
            miPageNo = 0;
            SetUpPage();
        }

        else if (strButtonName == "Button_Tab2")
        {
            miPageNo = 1;
            SetUpPage();
        }

        else if (strButtonName == "Button_Tab3")
        {
            miPageNo = 2;
            SetUpPage();
        }


        else if (strButtonName == "Button_Left")
        {
            // Left and Right stay within range, and SetUpPage still runs to replay the page even
            // when the page number does not change.
            if (miPageNo > 0)
            {
                miPageNo--;
            }

            SetUpPage();
        }

        else if (strButtonName == "Button_Right")
        {
            if (miPageNo < 2)
            {
                miPageNo++;
            }

            SetUpPage();
        }
        else if (strButtonName == "Button_Back")
        {
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("MainMenu");
            menuScreenManager.RemoveMenuScreen(this);
        }
        else if (strButtonName.Contains("Button_Level"))
        {
            string strLevelNumber = strButtonName.Replace("Button_Level", string.Empty);
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.RemoveMenuScreen(this);

            int iLevelNumber = 0;
            int.TryParse(strLevelNumber, out iLevelNumber);

            PlayerPrefs.SetInt(Common.CurrentLevelNumber, (miPageNo * 10) + iLevelNumber);

            Register._GamePlayHandler.LoadGame();

        }
    }

    private void SetUpPage()
    {
        if (miPageNo == 0)
        {
            _LeftArrow.SetDisabled(true);
        }
        else
        {
            _LeftArrow.SetDisabled(false);
        }

        if (miPageNo == _MaxPages - 1)
        {
            _RightArrow.SetDisabled(true);
        }
        else
        {
            _RightArrow.SetDisabled(false);
        }

        // Levels up to the saved unlocked number are playable; if none is saved,
        // Common.InitialUnlockedLevelNumber is used.
        int iUnlockedLevelNumber = PlayerPrefs.GetInt(Common.UnlockedLevelNumber, Common.InitialUnlockedLevelNumber);

        for (int i = 0; i < _LevelButtons.Length; i++)
        {
            // For example, page 1 and index 2 give level 13, which is labelled and enabled only if
            // 13 is at most the unlocked number.
            int iLevelNumber = miPageNo * 10 + (i + 1);
            if (iLevelNumber <= iUnlockedLevelNumber)
            {
                _LevelButtons[i]._OverlayText.text = string.Empty + iLevelNumber;
                _LevelButtons[i].SetDisabled(false);
            }
            else
            {
                _LevelButtons[i]._OverlayText.text = string.Empty;
                _LevelButtons[i].SetDisabled(true);
            }

            // Reset to Start so the Enter animation below replays from the beginning on each page
            // change.
            _LevelButtons[i].SetToState("Start");
        }

        miAnimationCount = 0;
        // Set before the animations start, so Escape stays blocked until ButtonAnimationCallBack
        // has counted them.
        mbIsAnimating = true;

        for (int i = 0; i < _LevelButtons.Length; i++)
        {
            _LevelButtons[i].AnimationTo("Enter", ButtonAnimationCallBack);
        }

        for (int i = 0; i < _Tabs.Length; i++)
        {
            if (i == miPageNo)
            {
                _Tabs[i].SetDisabled(true);
            }
            else
            {
                _Tabs[i].SetDisabled(false);
            }
        }
    }

    private void ButtonAnimationCallBack()
    {
        miAnimationCount++;

        // Each button's callback adds one, and ten finished animations end the busy state.
        if (miAnimationCount >= 10)
        {
            mbIsAnimating = false;
        }
    }

    /// <summary>
    /// Both completion hooks are overridden with empty bodies, so nothing runs here when this
    /// screen's entry or exit animation ends.
    /// </summary>
    public override void OnEntryAnimCompleted()
    {

    }
    public override void OnExitAnimCompleted()
    {

    }

    public override void CheckBackButtonPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !mbIsAnimating)
        {
            MenuScreenManager menuScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
            menuScreenManager.LoadScreen("MainMenu");
            menuScreenManager.RemoveMenuScreen(this);
        }
    }

}
