/*
 * Shows a credits screen that pops a trophy, or a randomly textured ball, into a holder above a
 * shadow, and handles leaving the screen. Awake resets every child MenuItem to "Start", records
 * the shadow's authored scale and forces _ShowTrophy to true, so Start takes the trophy path
 * whatever the inspector says. Each creation path builds one action sequence: it collapses the
 * object and its shadow to zero, waits, grows both back with an elastic ease, then clears
 * mActionSet. OnDestroy stops that sequence if it has not finished. The Back button, and Escape
 * when the inherited mbIsAnimating flag is clear, swap this screen for the main menu.
 */
using UnityEngine;

public class Credits : MenuItemManager
{
	public GameObject _TrophyPrefab;
	public GameObject _BallPrefab;
	public GameObject _BallHolder;
	public Transform _BallShadow;
	public TextMesh _Title;
	/// <summary>
	/// Count of ball textures to pick from; Awake overwrites the inspector value with
	/// Common.BallsAvailable.
	/// </summary>
	public int _BallTextures = 21;
	/// <summary>
	/// The inspector value has no effect, because Awake sets this to true before Start reads it.
	/// </summary>
	public bool _ShowTrophy;

	/// <summary>
	/// Handle to the running shrink-and-grow sequence; set when a sequence starts, cleared by
	/// AnimationComplete, and used by OnDestroy to stop an unfinished run.
	/// </summary>
	private CAnimationFramework.CAction.CActionSet mActionSet;
	private GameObject mCurrentBall;
	/// <summary>
	/// Target scale for the shadow's grow step, so it must hold the authored size rather than the
	/// zero size the shrink step leaves behind.
	/// </summary>
	private Vector3 mOriginalShadowSize = new Vector3(0, 0, 0);
	
	void Awake ()
	{
		_BallTextures = Common.BallsAvailable;
		foreach (MenuItem menuItem in gameObject.transform.GetComponentsInChildren<MenuItem>())
		{
			menuItem.SetToState("Start");
		}
		// Read here because Start then runs a sequence that drives the shadow to zero; read any
		// later, the grow step would restore a zero scale.
		mOriginalShadowSize = _BallShadow.localScale;
		_ShowTrophy = true;
	}

	void Start ()
	{
		if (_ShowTrophy) {
			CreateTrophy ();
		} else {
			CreateBall ();
		}
		DoEntryAnimation ();
		// Reports ACHIEVEMENT_32 with 100 every time this screen starts, so repeat visits report
		// it again.
		CSocialHandler.Instance.ReportAchievement (CSocialHandler.ACHIEVEMENT_32, 100, null);
	}

	void CreateBall ()
	{
		mCurrentBall = Instantiate (_BallPrefab);
		// Random.Range with int arguments excludes the upper bound, so indices run from 0 to
		// _BallTextures - 1; with _BallTextures = 30 that is 0..29, and a value of 0 would always
		// load index 0.
		mCurrentBall.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load (Common.BallTexturePath + Random.Range (0, _BallTextures)) as Texture;
		// Position is set before parenting; Unity keeps world position when a parent is assigned,
		// so the object stays exactly on the holder.
		mCurrentBall.transform.position = _BallHolder.transform.position;
		mCurrentBall.transform.parent = _BallHolder.transform;
		DowBallAnimation ();
	}
	void CreateTrophy ()
	{
		mCurrentBall = Instantiate (_TrophyPrefab);
		mCurrentBall.transform.position = _BallHolder.transform.position;
		mCurrentBall.transform.parent = _BallHolder.transform;
		
		// The 0.1 s shrink to zero hides the new object and the shadow almost at once, so the
		// later grow shows as a pop-in.
		CAnimationFramework.CAction.CScaleTo shrinkBall = CAnimationFramework.CAction.CScaleTo.Scale (mCurrentBall.transform, new Vector3
                                                                                        ( 0, 0, 0), 0.1f);
		CAnimationFramework.CAction.CScaleTo shrinkShadow = CAnimationFramework.CAction.CScaleTo.Scale (_BallShadow, new Vector3
                                                                                         ( 0, 0, 0), 0.1f);
		CAnimationFramework.CAction.CSpawnAction shrink = CAnimationFramework.CAction.CSpawnAction.SpawnWithActions (shrinkBall,
		                                                                                               shrinkShadow);
		
		CAnimationFramework.CAction.CDelayTime delay = CAnimationFramework.CAction.CDelayTime.Delay (1f);
		
		// The grow target is the prefab's authored scale, reached over 3 s with an elastic
		// ease-out.
		CAnimationFramework.CAction.CScaleTo growBall = CAnimationFramework.CAction.CScaleTo.Scale (mCurrentBall.transform, _TrophyPrefab.transform.localScale, 3f);
		CAnimationFramework.CAction.CEaseElastic growBallEase = CAnimationFramework.CAction.CEaseElastic.EaseWith (growBall, CAnimationFramework.CAction.EaseType.EaseOut);
		
		CAnimationFramework.CAction.CScaleTo growShadow = CAnimationFramework.CAction.CScaleTo.Scale (_BallShadow, mOriginalShadowSize, 3f);
		CAnimationFramework.CAction.CEaseElastic growShadowEase = CAnimationFramework.CAction.CEaseElastic.EaseWith (growShadow, CAnimationFramework.CAction.EaseType.EaseOut);
		
		CAnimationFramework.CAction.CSpawnAction grow = CAnimationFramework.CAction.CSpawnAction.SpawnWithActions (growBallEase, growShadowEase);
		CAnimationFramework.CAction.CCallFunc completeCall = CAnimationFramework.CAction.CCallFunc.CallBackWith (AnimationComplete);
		// Steps run one after another: shrink for 0.1 s, wait 1 s, grow for 3 s, then
		// AnimationComplete, about 4.1 s in all.
		CAnimationFramework.CAction.CSequence seq = CAnimationFramework.CAction.CSequence.SequenceWithActions (shrink,
		                                                                                 delay,
		                                                                                 grow,
		                                                                                 completeCall);
		
		// Ticked from Update in FPS-independent time mode; the set is stored so OnDestroy can stop
		// it.
		mActionSet = CAnimationFramework.CAction.CActionSet.CreateWithMainAction (seq, CAnimationFramework.CAction.eActionUpdateMode.Update, CAnimationFramework.CAction.eActionTimeMode.FPSIndependant);
		CAnimationFramework.CAction.CSharedActionsHandler.Instance.RunActionSet (mActionSet);
	}
	
	public override void ButtonClickedName(string strButtonName)
	{
		// Names are matched exactly; any other name does nothing.
		if(strButtonName == "Button_Visit")
		{
			Application.OpenURL("https://play.google.com/store/search?q=sample%20games%20studio&c=apps");
		}
		else if (strButtonName == "Button_Back")
		{
			// The main menu is loaded into the "Main" manager before this screen is removed from
			// it.
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.LoadScreen("MainMenu");
			mainMenu.RemoveMenuScreen(this);
		}
	}
	/// <summary>
	/// Same shape as CreateTrophy, with an extra callback between the delay and the grow step.
	/// </summary>
	private void DowBallAnimation()
	{
		CAnimationFramework.CAction.CScaleTo shrinkBall = CAnimationFramework.CAction.CScaleTo.Scale (mCurrentBall.transform, new Vector3
		                                                                                        ( 0, 0, 0), 0.1f);
		CAnimationFramework.CAction.CScaleTo shrinkShadow = CAnimationFramework.CAction.CScaleTo.Scale (_BallShadow, new Vector3
		                                                                                         ( 0, 0, 0), 0.1f);
		CAnimationFramework.CAction.CSpawnAction shrink = CAnimationFramework.CAction.CSpawnAction.SpawnWithActions (shrinkBall,
		                                                                                               shrinkShadow);
		
		CAnimationFramework.CAction.CDelayTime delay = CAnimationFramework.CAction.CDelayTime.Delay (1f);
		// This callback runs while the ball is still at zero scale, so the texture that CreateBall
		// set is replaced before the ball is ever seen at full size.
		CAnimationFramework.CAction.CCallFunc call = CAnimationFramework.CAction.CCallFunc.CallBackWith (ChangeToNewTexture);
		
		CAnimationFramework.CAction.CScaleTo growBall = CAnimationFramework.CAction.CScaleTo.Scale (mCurrentBall.transform, _BallPrefab.transform.localScale, 3f);
		CAnimationFramework.CAction.CEaseElastic growBallEase = CAnimationFramework.CAction.CEaseElastic.EaseWith (growBall, CAnimationFramework.CAction.EaseType.EaseOut);
		
		CAnimationFramework.CAction.CScaleTo growShadow = CAnimationFramework.CAction.CScaleTo.Scale (_BallShadow, mOriginalShadowSize, 3f);
		CAnimationFramework.CAction.CEaseElastic growShadowEase = CAnimationFramework.CAction.CEaseElastic.EaseWith (growShadow, CAnimationFramework.CAction.EaseType.EaseOut);
		
		CAnimationFramework.CAction.CSpawnAction grow = CAnimationFramework.CAction.CSpawnAction.SpawnWithActions (growBallEase, growShadowEase);
		CAnimationFramework.CAction.CCallFunc completeCall = CAnimationFramework.CAction.CCallFunc.CallBackWith (AnimationComplete);
		CAnimationFramework.CAction.CSequence seq = CAnimationFramework.CAction.CSequence.SequenceWithActions (shrink,
		                                                                                 delay,
		                                                                                 call,
		                                                                                 grow,
		                                                                                 completeCall);

		mActionSet = CAnimationFramework.CAction.CActionSet.CreateWithMainAction (seq, CAnimationFramework.CAction.eActionUpdateMode.Update, CAnimationFramework.CAction.eActionTimeMode.FPSIndependant);
		CAnimationFramework.CAction.CSharedActionsHandler.Instance.RunActionSet (mActionSet);
	}
	void ChangeToNewTexture()
	{
		// Draws from 0 to _BallTextures - 1 again, so it can pick the same texture as before.
		mCurrentBall.GetComponent<MeshRenderer>().material.mainTexture = Resources.Load (Common.BallTexturePath + Random.Range (0, _BallTextures)) as Texture;
	}
	void AnimationComplete()
	{
		// Clearing the handle keeps OnDestroy from stopping a set that has already ended.
		mActionSet = null;
	}
	/// <summary>
	/// Stops the trophy or ball animation, so leaving early does not keep it scaling removed objects.
	/// </summary>
	void OnDestroy()
	{
		if (mActionSet != null)
			CAnimationFramework.CAction.CSharedActionsHandler.Instance.StopActionSet (mActionSet);
	}
	public override void CheckBackButtonPressed()
	{
		// Escape is ignored while the inherited mbIsAnimating flag is set; otherwise it acts like
		// Button_Back.
		if (Input.GetKeyDown(KeyCode.Escape) && mbIsAnimating == false)
		{
			MenuScreenManager mainMenu = MenuScreenManagerHandler.Instance.GetMenuScreenManager("Main");
			mainMenu.LoadScreen("MainMenu");
			mainMenu.RemoveMenuScreen(this);
		}
	}
}
