/*
 * In-game HUD. Every child item starts in its "Start" state. ShowScore refreshes the score card
 * for one player, shows the pin indicator, score indicator and card background, and two seconds
 * later HideScore animates them to "Enter". The pause button pauses gameplay, opens the pause
 * screen and returns the HUD items to "Start". TapToSkip skips the game mode's animations and
 * hides itself.
 */
using UnityEngine;

public class GameplayHUD : MenuItemManager {

	public GameObject[] _goThrowScoreTextArray;
	public GameObject[] _goTurnScoreTextArray;
	public ScoreCard _ScoreCard;
	public PinIndicator _PinIndicator;
	public MenuItemButton _PauseButton;
	public MenuItem _PinIndicatorItem;
	public MenuItem _ScoreIndicatorItem;
	public MenuItem _ScoreCardBG;
	public MenuItem _TapToSkip;
	void Awake()
	{
		var items = gameObject.transform.GetComponentsInChildren<MenuItem>();
		foreach(MenuItem item in items)
		{
			item.SetToState("Start");
		}
	}

	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName == "Button_Pause"){
			Register._GamePlayHandler.SetPause(true);
			MenuScreenManager oScreenManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			// The HUD items go back to "Start" while the pause screen is open.
			oScreenManager.LoadScreen("PauseScreen");
			_ScoreIndicatorItem.AnimationTo("Start");
			_ScoreCardBG.AnimationTo("Start");
			_PinIndicatorItem.AnimationTo("Start");
			_PauseButton.AnimationTo("Start");
		}
		else if(strButtonName == "TapToSkip")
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
		// Invoke is not cancelled by a later call, so two ShowScore calls within two seconds each
		// schedule their own HideScore.
		Invoke ("HideScore",2f);
	}

	public void ShowSkip(bool show = true)
	{
		if (show) {
			// The running animation is stopped before a new target is set, in both branches.
			_TapToSkip.StopAnimating();
			_TapToSkip.AnimationTo("Show");
		} else {
			_TapToSkip.StopAnimating();
			_TapToSkip.AnimationTo("Start");
		}
	}
	
	public void ShowPause(bool show = true){
		if (show) {
			_PauseButton.StopAnimating();
			_PauseButton.AnimationTo("Show");
		} else {
			_PauseButton.StopAnimating();
			_PauseButton.AnimationTo("Start");
		}
	}

	void HideScore()
	{
		_ScoreIndicatorItem.AnimationTo("Enter");
		_ScoreCardBG.AnimationTo("Enter");
		_PinIndicatorItem.AnimationTo("Enter");
	}

	public void UpdateScoreForPlayer(int playerNumber)
	{
		// Reads the selected player's score data, not only the current player's.
		PlayerScoreData score = ScoreKeeper.Instance.GetScoreDataForPlayer(playerNumber);

		_ScoreCard.UpdateScoresWith(score, playerNumber);

	}
}
