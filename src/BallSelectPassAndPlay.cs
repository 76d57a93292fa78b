/*
 * Runs a two-player ball picker in which each side shows its own ball, browses unlocked ball
 * textures with next and previous buttons, and can mark itself ready. Start restores both saved
 * choices and builds the two balls. Each browse press picks the new index at once, but the texture
 * only changes partway through a shrink-and-grow animation, and that is also when the index is
 * saved. A browse search skips the other player's current ball. When one side is ready and the
 * other presses its action button, the screen removes itself and the game loads.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class BallSelectPassAndPlay : MenuItemManager  {

	public GameObject _BallPrefab;
	/// <summary>
	/// Overwritten in Awake by Common.BallsAvailable, so this value does not set the count at
	/// runtime.
	/// </summary>
	public int _BallTextures = 21;
	
	public GameObject _BallHolder1;
	public GameObject _BallHolder2;
	public Transform _BallShadow1;
	public Transform _BallShadow2;
	
	public MenuItemButton _Next1;
	public MenuItemButton _Next2;
	public MenuItemButton _Prev1;
	public MenuItemButton _Prev2;
	
	public SpriteRenderer _Action1;
	public SpriteRenderer _Action2;
	public TextMesh _ActionText1;
	public TextMesh _ActionText2;
	
	/// <summary>
	/// Handle to ball 1's running browse animation, or null when none is running.
	/// </summary>
	CActionSet mActionSet = null;
	CActionSet mActionSet2 = null;
	/// <summary>
	/// Target scale that both shadows grow back to after each browse animation.
	/// </summary>
	Vector3 mOriginalShadowSize = new Vector3(0.0f, 0.0f, 0.0f);
	
	GameObject mCurrentBall1 = null;
	GameObject mCurrentBall2 = null;
	
	/// <summary>
	/// Texture indices for each player. When no choice is saved, the defaults 0 and 1 give the two
	/// players different balls.
	/// </summary>
	int miCurrentBall1 = 0;
	int miCurrentBall2 = 1;
	
	/// <summary>
	/// Ready flags. A flag only changes through that player's action button.
	/// </summary>
	bool mPlayer1Ready = false;
	bool mPlayer2Ready = false;
	
	void Awake()
	{
		_BallTextures = Common.BallsAvailable;
		
		// Puts every child menu item into its "Start" state before Start plays the entry
		// animation.
		foreach(MenuItem item in this.gameObject.transform.GetComponentsInChildren<MenuItem>())
		{
			item.SetToState("Start");
		}
		
		// Read here, before any animation has shrunk it. Shadow 2 is also restored to this scale,
		// so it ends at shadow 1's size.
		mOriginalShadowSize = _BallShadow1.localScale;
	}

	// Use this for initialization
	void Start ()
	{
		// Falls back to the field defaults when a key has never been saved.
		miCurrentBall1 = PlayerPrefs.GetInt(Common.BallNo_1, miCurrentBall1);
		miCurrentBall2 = PlayerPrefs.GetInt(Common.BallNo_2, miCurrentBall2);
		
		CreateBall();
		
		DoEntryAnimation();
	}
	
	void CreateBall()
	{
		mCurrentBall1 = Instantiate(_BallPrefab);
		// The resource name is the path plus the index, so index 3 loads BallTexturePath + "3".
		mCurrentBall1.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall1) as Texture;
		mCurrentBall1.transform.position = _BallHolder1.transform.position;
		// Parenting makes the ball follow the holder's transform.
		mCurrentBall1.transform.parent = _BallHolder1.transform;
		
		mCurrentBall2 = Instantiate(_BallPrefab);
		mCurrentBall2.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall2) as Texture;
		mCurrentBall2.transform.position = _BallHolder2.transform.position;
		mCurrentBall2.transform.parent = _BallHolder2.transform;
		// Only ball 2 gets a starting target rotation, the same value a Next press sets.
		mCurrentBall2.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(-50.0f, -200.0f, -50.0f);
		
		_ActionText1.text = "PLAY";
		_ActionText2.text = "PLAY";
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		if (strButtonName == "Button_Back")
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			
			mainMenu.LoadScreen("MainMenu", 10.0f);
			mainMenu.RemoveMenuScreen(this);
		}
		else if (strButtonName == "Button_Action_1" )
		{
			// The match starts when this player presses while the other is already ready. This
			// player's own flag does not need to be set.
			if (mPlayer2Ready == true)
			{
				// start match
				PlayGame();
				return;
			}
			
			if (mPlayer1Ready == false)
			{
				// Readying turns the button green and disables this side's browse buttons, so the
				// ball cannot change while ready.
				mPlayer1Ready = true;
				_Action1.color = new Color(0.0f, 1.0f, 0.0f);
				_ActionText1.text = "READY";
				
				_Next1.SetDisabled(true);
				_Prev1.SetDisabled(true);
			}
			else
			{
				// A second press undoes the ready state and re-enables browsing.
				mPlayer1Ready = false;
				_Action1.color = new Color(1.0f, 1.0f, 1.0f);
				_ActionText1.text = "PLAY";
				
				_Next1.SetDisabled(false);
				_Prev1.SetDisabled(false);
			}
		}
		else if (strButtonName == "Button_Action_2")
		{
			if (mPlayer1Ready == true)
			{
				// start match
				PlayGame();
				return;
			}
			
			if (mPlayer2Ready == false)
			{
				mPlayer2Ready = true;
				_Action2.color = new Color(0.0f, 1.0f, 0.0f);
				_ActionText2.text = "READY";
				
				_Next2.SetDisabled(true);
				_Prev2.SetDisabled(true);
			}
			else
			{
				mPlayer2Ready = false;
				_Action2.color = new Color(1.0f, 1.0f, 1.0f);
				_ActionText2.text = "PLAY";
				
				_Next2.SetDisabled(false);
				_Prev2.SetDisabled(false);
			}
		}
		else if (strButtonName == "Button_Next_1")
		{
			// Stopping a running animation skips its texture callback. This call applies the
			// pending index, including its save, before a new index is chosen.
			if (mActionSet != null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet);
				ChangeToNewTextureBall1();
				mActionSet = null;
			}
			
			// Starting at 1 makes the loop run at least once. The locked key defaults to 1, so a
			// ball counts as locked unless 0 or another value has been stored. The loop stops at
			// the first index that is not locked and does not equal player 2's. Example with 21
			// balls: from 20, with player 2 on 0, it wraps to 0, skips it and then tests 1.
			int buyable = 1;
			
			while (buyable == 1 || miCurrentBall1 == miCurrentBall2 )
			{
				miCurrentBall1++;
				miCurrentBall1 %= _BallTextures;
				
				buyable = PlayerPrefs.GetInt(Common.BallLocked + miCurrentBall1, 1);
			}
			
			// The animation's texture callback reads miCurrentBall1 when it fires, so it uses the
			// index just chosen.
			DowBallAnimation1();
			// Next sets a negative target rotation and Previous sets a positive one.
			mCurrentBall1.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(-50.0f, -200.0f, -50.0f);
		}
		else if (strButtonName == "Button_Previous_1")
		{
			if (mActionSet != null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet);
				ChangeToNewTextureBall1();
				mActionSet = null;
			}
			

			int buyable = 1;
			
			while (buyable == 1 || miCurrentBall1 == miCurrentBall2 )
			{
				miCurrentBall1--;
				
				// Wraps below zero to the last index, for example -1 becomes 20 with 21 balls.
				if(miCurrentBall1 < 0 )
				{
					miCurrentBall1 = _BallTextures - 1;
				}
				
				buyable = PlayerPrefs.GetInt(Common.BallLocked + miCurrentBall1, 1);
			}
			
			DowBallAnimation1();
			mCurrentBall1.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(50.0f, 200.0f, 50.0f);
		}
		else if (strButtonName == "Button_Next_2")
		{
			if (mActionSet2 != null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet2);
				ChangeToNewTextureBall2();
				mActionSet2 = null;
			}
			
			int buyable = 1;
			
			// Same search for player 2, skipping player 1's index.
			while (buyable == 1 || miCurrentBall2 == miCurrentBall1 )
			{
				miCurrentBall2++;
				miCurrentBall2 %= _BallTextures;
				
				buyable = PlayerPrefs.GetInt(Common.BallLocked + miCurrentBall2, 1);
			}
			
			DowBallAnimation2();
			mCurrentBall2.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(-50.0f, -200.0f, -50.0f);
		}
		else if (strButtonName == "Button_Previous_2")
		{
			if (mActionSet2 != null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet2);
				ChangeToNewTextureBall2();
				mActionSet2 = null;
			}
			
			  int buyable = 1;
			
			while (buyable == 1 || miCurrentBall2 == miCurrentBall1 )
			{
				miCurrentBall2--;
				
				if(miCurrentBall2 < 0 )
				{
					miCurrentBall2 = _BallTextures - 1;
				}
				
				buyable = PlayerPrefs.GetInt(Common.BallLocked + miCurrentBall2, 1);
			}
			
			DowBallAnimation2();
			mCurrentBall2.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(50.0f, 200.0f, 50.0f);
		}
	}
	
	/// <summary>
	/// Checks no ready flags itself. It removes this screen from the "Main" manager and then loads
	/// the game.
	/// </summary>
	void PlayGame()
	{
		MenuScreenManager gameScreenMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
		
		gameScreenMenu.RemoveMenuScreen(this);
		Register._GamePlayHandler.LoadGame();
		
	}
	
	/// <summary>
	/// The animation runs in four steps. The ball and shadow shrink to zero over 0.1s. The texture
	/// is swapped while they are hidden. Both grow back over 1s with an elastic ease. Finally the
	/// handle is cleared. mActionSet (mActionSet2 for ball 2) holds the running set so a new press
	/// for the same ball can stop it.
	/// </summary>
	void DowBallAnimation1()
	{
		// First step: ball and shadow shrink together to zero over 0.1s.
		CScaleTo scaleBallTo = CScaleTo.Scale(mCurrentBall1.transform, new Vector3(0.0f, 0.0f, 0.0f), 0.1f);
		CScaleTo scaleShadowTo = CScaleTo.Scale(_BallShadow1, new Vector3(0.0f, 0.0f, 0.0f), 0.1f);
		
		CSpawnAction firstAction = CSpawnAction.SpawnWithActions(scaleBallTo, scaleShadowTo );
			
		CCallFunc callFunc = CCallFunc.CallBackWith(ChangeToNewTextureBall1);
		
		// The ball grows back to the prefab's own scale, which is the size it was created at.
		CScaleTo scaleBallTo2 = CScaleTo.Scale(mCurrentBall1.transform, _BallPrefab.transform.localScale, 1.0f);
		CEaseElastic easeBallElastic = CEaseElastic.EaseWith(scaleBallTo2, EaseType.EaseOut);
		CScaleTo scaleShadowTo2 = CScaleTo.Scale(_BallShadow1, mOriginalShadowSize, 1.0f);
		CEaseElastic easeShadowElastic = CEaseElastic.EaseWith(scaleShadowTo2, EaseType.EaseOut);
		
		CSpawnAction secondAction = CSpawnAction.SpawnWithActions(easeBallElastic, easeShadowElastic);
		
		CCallFunc callFunc2 = CCallFunc.CallBackWith(AnimationComplete);
		
		CSequence sequenceAction = CSequence.SequenceWithActions(firstAction,
			callFunc,
			secondAction,
			callFunc2);
			
		// Stored before running so a later browse press can stop it.
		mActionSet = CActionSet.CreateWithMainAction(sequenceAction, null, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant);
		CSharedActionsHandler.Instance.RunActionSet(mActionSet);
	}
	
	void DowBallAnimation2()
	{
		CScaleTo scaleBallTo = CScaleTo.Scale(mCurrentBall2.transform, new Vector3(0.0f, 0.0f, 0.0f), 0.1f);
		CScaleTo scaleShadowTo = CScaleTo.Scale(_BallShadow2, new Vector3(0.0f, 0.0f, 0.0f), 0.1f);
		
		CSpawnAction firstAction = CSpawnAction.SpawnWithActions(scaleBallTo, scaleShadowTo);
			
		CCallFunc callFunc = CCallFunc.CallBackWith(ChangeToNewTextureBall2);
		
		CScaleTo scaleBallTo2 = CScaleTo.Scale(mCurrentBall2.transform, _BallPrefab.transform.localScale, 1.0f);
		CEaseElastic easeBallElastic = CEaseElastic.EaseWith(scaleBallTo2, EaseType.EaseOut);
		CScaleTo scaleShadowTo2 = CScaleTo.Scale(_BallShadow2, mOriginalShadowSize, 1.0f);
		CEaseElastic easeShadowElastic = CEaseElastic.EaseWith(scaleShadowTo2, EaseType.EaseOut);
		
		CSpawnAction secondAction = CSpawnAction.SpawnWithActions(easeBallElastic, easeShadowElastic);
		
		CCallFunc callFunc2 = CCallFunc.CallBackWith(AnimationComplete2);
		
		CSequence sequenceAction = CSequence.SequenceWithActions(firstAction,
			callFunc,
			secondAction,
			callFunc2);
			
		mActionSet2 = CActionSet.CreateWithMainAction(sequenceAction, null, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant);
		CSharedActionsHandler.Instance.RunActionSet(mActionSet2);
	}
	
	/// <summary>
	/// Called by the animation midpoint or when a press interrupts the animation. It saves the
	/// index, so Start restores this ball next time.
	/// </summary>
	void ChangeToNewTextureBall1()
	{
		mCurrentBall1.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall1) as Texture;
		PlayerPrefs.SetInt(Common.BallNo_1, miCurrentBall1);
	}
	
	void ChangeToNewTextureBall2()
	{
		mCurrentBall2.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall2) as Texture;
		PlayerPrefs.SetInt(Common.BallNo_2, miCurrentBall2);
	}
	
	/// <summary>
	/// The sequence's last step. Clearing the handle keeps a later press from stopping an animation
	/// that has already finished.
	/// </summary>
	void AnimationComplete()
	{
		mActionSet = null;
	}
	
	void AnimationComplete2()
	{
		mActionSet2 = null;
	}
	
	public override void CheckBackButtonPressed()
	{
		// Escape works like Button_Back, but only while the inherited mbIsAnimating flag is false.
		if (Input.GetKeyDown(KeyCode.Escape) == true && mbIsAnimating == false)
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			
			mainMenu.LoadScreen("MainMenu", 10.0f);
			mainMenu.RemoveMenuScreen(this);
		}
	}
}
