/*
 * Shows a ball picker screen. On Start it reads the saved ball index from PlayerPrefs,
 * instantiates the ball prefab under _BallHolder, gives it the matching texture from Resources,
 * and shows its weight and lock state. The next and previous buttons wrap the index, set a new
 * spin target on the ball's BallRotation, and run a shrink, swap and grow animation. Halfway
 * through that animation the new texture is loaded and the index is saved. Play goes on only when
 * the current ball's lock flag is stored as 0, and it then replaces this screen with the gameplay
 * HUD.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class BallSelect : MenuItemManager 
{
	/// <summary>
	/// Overwritten in Awake by Common.BallsAvailable. It is the modulus for the ball index, so
	/// valid indices run from 0 to _BallTextures-1.
	/// </summary>
	public int _BallTextures = 21;
	public GameObject _BallPrefab = null;
	public MenuItemButton _UnlockBtn = null;
	public MenuItemText _BallWeightTxt = null;
	public GameObject _BallHolder = null;
	public Transform _BallShadow = null;
	

	/// <summary>
	/// Non-null while a ball swap animation is running. It is cleared by AnimationComplete, or when
	/// a new next or previous press cuts the animation short.
	/// </summary>
	private CActionSet mActionSet = null;
	private GameObject mCurrentBall = null;
	private int miCurrentBall = 0;		// current ball ID
	/// <summary>
	/// Captured in Awake so the grow phase can restore the shadow after it shrinks to zero.
	/// </summary>
	private Vector3 mOriginalShadowSize = new Vector3(0,0,0);

	void Awake () 
	{
		_BallTextures = Common.BallsAvailable;

		//set all buttons to start animation
		MenuItem [] tMenuItem = gameObject.transform.GetComponentsInChildren<MenuItem>();
		for (int i =0; i < tMenuItem.Length; i++)
		{
			tMenuItem[i].SetToState("Start");
		}
		mOriginalShadowSize = _BallShadow.localScale;
	}
	
	
	void Start () 
	{
		miCurrentBall = PlayerPrefs.GetInt(Common.BallNo_1,miCurrentBall);	// gets saved ball from previous uses
		CreateBall();
		base.DoEntryAnimation();
	}

	private void CreateBall()
	{
		mCurrentBall = Instantiate(_BallPrefab);
		mCurrentBall.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall) as Texture;
		mCurrentBall.transform.position = _BallHolder.transform.position;
		mCurrentBall.transform.parent = _BallHolder.transform;
		
		// A missing lock key reads as 0 here, so such a ball counts as unlocked: its index is
		// saved and the unlock button is disabled.
		if(PlayerPrefs.GetInt(Common.BallLocked+miCurrentBall) == 1)
		{
			_UnlockBtn.SetDisabled(false);
		}
		else
		{
			PlayerPrefs.SetInt(Common.BallNo_1,miCurrentBall);
			_UnlockBtn.SetDisabled(true);
		}
		// The weight shown is the index plus 6. For example, ball 0 reads "6 lbs" and ball 20
		// reads "26 lbs".
		_BallWeightTxt.SetText((miCurrentBall+6) + " lbs");
	}

	public override void ButtonClickedName(string strButtonName)
	{
		if(strButtonName == "PlayBtn")
		{
			// The default here is 1, so Play proceeds only when the lock key has been explicitly
			// stored as 0.
			if(PlayerPrefs.GetInt(Common.BallLocked+miCurrentBall,1) == 0)
			{
				//load the game hud on another screen
				MenuScreenManager tManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
				tManager.LoadScreen("GameplayHUD",10);
				// Destroy in Unity is deferred to the end of the frame, so the lines after this
				// one still run on this component.
				tManager.RemoveMenuScreen(this);
				// Found by name, because LoadScreen renames the new screen to its prefab's name.
				MenuItemManager tMenuManager = tManager.GetActiveMenuItemManager("GameplayHUD");
				if(tMenuManager!=null)
				{
					tMenuManager.DoEntryAnimation();
				}
				Register._GamePlayHandler.LoadGame();
				
			}
		}
		else if(strButtonName == "BackBtn")
		{
			MenuScreenManager tManager = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			tManager.LoadScreen("MainMenu",10);
			tManager.RemoveMenuScreen(this);
		}
		else if(strButtonName == "UnlockBtn")
		{
			OnBuy();
		}
		else if(strButtonName == "NextBall")
		{
			// If an earlier swap is still running, stop it and apply its pending texture right
			// away, so the ball is not left half-scaled with the old texture. A fresh animation
			// then starts.
			if(mActionSet!=null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet);
				ChangeToNewTexture();
				mActionSet = null;
			}
			// The animation starts before the index changes. The texture swap runs from a callback
			// after the 0.1 s shrink, and by then the index below has already been updated.
			DowBallAnimation();
			//switch to next ball details
			miCurrentBall ++;
			// Wraps forward. For example, with 21 balls index 20 becomes 0.
			miCurrentBall %= _BallTextures;
			// Sets the spin target that BallRotation eases toward. The previous button sets the
			// opposite sign.
			mCurrentBall.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(-50,-200,-50);
		}
		else if(strButtonName == "PreviousBall")
		{
			if(mActionSet!=null)
			{
				CSharedActionsHandler.Instance.StopActionSet(mActionSet);
				ChangeToNewTexture();
				mActionSet = null;
			}
			DowBallAnimation();
			miCurrentBall --;
			if (miCurrentBall < 0)
			{
				// Wraps backward. For example, with 21 balls index 0 becomes 20.
				miCurrentBall = _BallTextures-1;
			}
			mCurrentBall.GetComponent<BallRotation>()._TargetBallRotation = new Vector3(50,200,50);
		}
	}

	private void OnBuy()
	{
		//handle buying logic.
		OnBuySucceed();

	}

	private void OnBuySucceed()
	{
		// Storing 0 is the value the Play check accepts.
		PlayerPrefs.SetInt(Common.BallLocked+miCurrentBall, 0);
		_UnlockBtn.SetDisabled(true);
	}

	/// <summary>
	/// Builds the swap sequence. Ball and shadow shrink to zero together in 0.1 s, the texture is
	/// swapped, then both grow back with an elastic ease over 1 s to the prefab scale and the saved
	/// shadow scale, and finally mActionSet is cleared.
	/// </summary>
	private void DowBallAnimation()
	{
		CScaleTo tScaleDownBall = CScaleTo.Scale(mCurrentBall.transform,new Vector3(0,0,0),0.1f);
		CScaleTo tScaleDownShadow = CScaleTo.Scale(_BallShadow,new Vector3(0,0,0),0.1f);	
		CSpawnAction tScaleDownAction = CSpawnAction.SpawnWithActions(tScaleDownBall,tScaleDownShadow);
		CCallFunc tCallback = CCallFunc.CallBackWith(ChangeToNewTexture);
		CScaleTo tScaleUpBallAction = CScaleTo.Scale(mCurrentBall.transform,_BallPrefab.transform.localScale,1f);
		CEaseElastic tEaseNewBallAction = CEaseElastic.EaseWith(tScaleUpBallAction,EaseType.EaseOut);
		CScaleTo tScaleUpShadowAction = CScaleTo.Scale(_BallShadow,mOriginalShadowSize,1f);
		CEaseElastic tEaseNewShadowAction = CEaseElastic.EaseWith(tScaleUpShadowAction,EaseType.EaseOut);
		CSpawnAction tSpawnEaseScaleInActions = CSpawnAction.SpawnWithActions(tEaseNewBallAction,tEaseNewShadowAction);
		CCallFunc tCallback2 = CCallFunc.CallBackWith(AnimationComplete);
		CSequence tScaleDownSequence = CSequence.SequenceWithActions(tScaleDownAction,tCallback,tSpawnEaseScaleInActions,tCallback2);
		
		// No completion callback is passed here; tCallback2 at the end of the sequence does that
		// job instead.
		mActionSet = CActionSet.CreateWithMainAction(tScaleDownSequence,null, eActionUpdateMode.Update , eActionTimeMode.FPSIndependant);
		CSharedActionsHandler.Instance.RunActionSet(mActionSet);
	}

	private void ChangeToNewTexture()
	{
		mCurrentBall.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load(Common.BallTexturePath + miCurrentBall) as Texture;

		// Saves the index whatever its lock state, unlike CreateBall.
		PlayerPrefs.SetInt(Common.BallNo_1,miCurrentBall);
		if(PlayerPrefs.GetInt(Common.BallLocked+miCurrentBall) == 1)
		{
			_UnlockBtn.SetDisabled(false);
		}
		else
		{
			_UnlockBtn.SetDisabled(true);
		}
		_BallWeightTxt.SetText((miCurrentBall+6) + " lbs");
	}

	private void AnimationComplete()
	{
		mActionSet = null;
	}
}
