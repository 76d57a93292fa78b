/*
 * Runs a single-ball picker that cycles through every ball texture, locked or not, and shows an
 * unlock prompt or a play button to match the current ball. A browse press starts the shrink
 * animation and then moves the index. The animation's midpoint callback later shows that index's
 * texture, saves it as the player-1 ball and refreshes the lock state, so the buttons and caption
 * follow the visible ball. Play loads the game only when the current ball is unlocked.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class BallSelectPractice : MenuItemManager 
{
	public GameObject _BallPrefab;
	public int _BallTextures = 21;
	public MenuItemButton _UnlockBtn;
	public MenuItemText _BallWeightTxt;
	
	public GameObject _BallHolder;
	public Transform _BallShadow;
	public MenuItemButton _PlayBtn;
	
	/// <summary>
	/// Caption for each unlocked ball, indexed by ball number. Balls past the end of the array use
	/// a default caption.
	/// </summary>
	public string[] _SpecialText;
	
	CActionSet mActionSet = null;
	Vector3 mOriginalShadowSize = new Vector3(0.0f, 0.0f, 0.0f);
	
	GameObject mCurrentBall = null;
	
	int miCurrentBall = 0;
	
	void Awake()
	{
		// The value set in the inspector is replaced by the shared ball count.
		_BallTextures = Common.BallsAvailable;
		
		foreach(MenuItem item in this.gameObject.transform.GetComponentsInChildren<MenuItem>())
		{
			item.SetToState("Start");
		}
		
		// Read before any animation shrinks the shadow. It is the size the shadow grows back to.
		mOriginalShadowSize = _BallShadow.localScale;
	}

	// Use this for initialization
	void Start ()
	{
		// Reads the same BallNo_1 key that the pass-and-play screen writes for player 1.
		miCurrentBall = PlayerPrefs.GetInt(Common.BallNo_1, miCurrentBall);
		
		CreateBall();
		
		DoEntryAnimation();
	}
	
	void CreateBall()
	{
		mCurrentBall = Instantiate(_BallPrefab);
		mCurrentBall.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall) as Texture;
		mCurrentBall.transform.position = _BallHolder.transform.position;
		mCurrentBall.transform.parent = _BallHolder.transform;
		
		CheckIfPlayable();
	}
	
	void CheckIfPlayable()
	{
		// A missing key reads as 1, which means locked.
		int buyable = PlayerPrefs.GetInt(Common.BallLocked + miCurrentBall, 1);
		
		if (buyable == 1)
		{
			_UnlockBtn.gameObject.SetActive(true);
			_PlayBtn.gameObject.SetActive(false);
			
			 _BallWeightTxt.SetText("CLEAR TRICK SHOT " + miCurrentBall + " TO UNLOCK");
		}	
		else
		{
			_UnlockBtn.gameObject.SetActive(false);
			_PlayBtn.gameObject.SetActive(true);
			
			// Example: with 3 captions, ball 2 shows _SpecialText[2] and ball 5 shows "LETS DO
			// THIS".
			if(miCurrentBall < _SpecialText.Length && _SpecialText.Length > 0)
				_BallWeightTxt.SetText(_SpecialText[miCurrentBall]);
			else
				_BallWeightTxt.SetText("LETS DO THIS");
			
		}
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		if (strButtonName == "Button_Play")
		{
			int buyable = PlayerPrefs.GetInt(Common.BallLocked + miCurrentBall, 1);

			// The lock is checked again when Play is pressed, so a locked ball never starts the
			// game.
			if (buyable == 0)
			{
				MenuScreenManager gameScreenMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
		
				gameScreenMenu.RemoveMenuScreen(this);
				Register._GamePlayHandler.LoadGame();
			}
		}
		else if (strButtonName == "Button_Back")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			
			mainMenu.LoadScreen("MainMenu", 10.0f);
			mainMenu.RemoveMenuScreen(this);
		}
		else if(strButtonName == "Button_Unlock")
		{
		}
		else if (strButtonName == "Button_Next")
		{
			if (mActionSet != null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet);
				ChangeToNewTexture();
				mActionSet = null;
			}
		    // The animation starts before the index moves. Its texture callback runs after the
		    // 0.1s shrink, so it sees the updated index.
		    DowBallAnimation();
		
			miCurrentBall++;
			// Wraps past the end, for example 20 + 1 becomes 0 with 21 balls.
			miCurrentBall %= _BallTextures;
			
			
			mCurrentBall.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(-50.0f, -200.0f, -50.0f);
		}
		else if (strButtonName == "Button_Previous")
		{
			if (mActionSet != null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet);
				ChangeToNewTexture();
				mActionSet = null;
			}
			DowBallAnimation();
			
			miCurrentBall--;
			
			if(miCurrentBall < 0 )
			{
				// Wraps below zero to the last ball.
				miCurrentBall = _BallTextures - 1;
			}
			
			mCurrentBall.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(50.0f, 200.0f, 50.0f);
		}
	}
	
	void OnBuy()
	{
		OnBuySucceed();		
	}
	
	void OnBuySucceed()
	{
		// Marks the current ball as unlocked, saves it as the selection and refreshes the buttons
		// and caption.
		PlayerPrefs.SetInt(Common.BallLocked + miCurrentBall, 0);
		PlayerPrefs.SetInt(Common.BallNo_1, miCurrentBall);
		
		CheckIfPlayable();
	}
	
	void DowBallAnimation()
	{
		// Shrinks ball and shadow over 0.1s so the texture can change while they are hidden, then
		// grows them back with an elastic ease over 1s.
		CScaleTo scaleBallTo = CScaleTo.Scale(mCurrentBall.transform, new Vector3(0.0f, 0.0f, 0.0f), 0.1f);
		CScaleTo scaleShadowTo = CScaleTo.Scale(_BallShadow, new Vector3(0.0f, 0.0f, 0.0f), 0.1f);
		
		CSpawnAction firstAction = CSpawnAction.SpawnWithActions(scaleBallTo, scaleShadowTo );
			
		CCallFunc callFunc = CCallFunc.CallBackWith(ChangeToNewTexture);
		
		CScaleTo scaleBallTo2 = CScaleTo.Scale(mCurrentBall.transform, _BallPrefab.transform.localScale, 1.0f);
		CEaseElastic easeBallElastic = CEaseElastic.EaseWith(scaleBallTo2, EaseType.EaseOut);
		CScaleTo scaleShadowTo2 = CScaleTo.Scale(_BallShadow, mOriginalShadowSize, 1.0f);
		CEaseElastic easeShadowElastic = CEaseElastic.EaseWith(scaleShadowTo2, EaseType.EaseOut);
		
		CSpawnAction secondAction = CSpawnAction.SpawnWithActions(easeBallElastic, easeShadowElastic);
		
		CCallFunc callFunc2 = CCallFunc.CallBackWith(AnimationComplete);
		
		CSequence sequenceAction = CSequence.SequenceWithActions(firstAction,
			callFunc,
			secondAction,
			callFunc2);
			
		// Kept so a later press can stop the animation and apply its pending texture.
		mActionSet = CActionSet.CreateWithMainAction(sequenceAction, null, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant);
		CSharedActionsHandler.Instance.RunActionSet(mActionSet);
	}
	
	void ChangeToNewTexture()
	{
		mCurrentBall.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall) as Texture;
		// Saving here means the shown ball becomes the selection even if the player never presses
		// Play.
		PlayerPrefs.SetInt(Common.BallNo_1, miCurrentBall);
		CheckIfPlayable();
	}
	
	/// <summary>
	/// Clears the handle once the sequence ends.
	/// </summary>
	void AnimationComplete()
	{
		mActionSet = null;
	}
	
	public override void CheckBackButtonPressed()
	{
		// Escape works like Button_Back, but only while not animating.
		if (Input.GetKeyDown(KeyCode.Escape) == true && mbIsAnimating == false)
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			
			mainMenu.LoadScreen("MainMenu", 10.0f);
			mainMenu.RemoveMenuScreen(this);
		}
	}
}
