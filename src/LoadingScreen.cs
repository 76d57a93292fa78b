/*
 * Runs the launch screen. After a 1 s wait the logo spins from two full turns on Y back to zero
 * over 3 s, paced by _Curve. When that sequence ends, LogoAnimationComplete starts the exit
 * animation, and the end of the exit animation loads "GameScene". Start also plays the first
 * loading sound, runs the entry animation and initializes the social, ad and analytics services.
 * When the entry animation completes, the second loading sound plays after another 1 s delay.
 */
using UnityEngine;

public class LoadingScreen : MenuItemManager
{
	public Transform _Logo;
	/// <summary>
	/// Maps normalized time to rotation progress; the default linear curve from (0,0) to (1,1)
	/// gives a constant spin speed.
	/// </summary>
	public AnimationCurve _Curve = AnimationCurve.Linear (0f, 0f, 1f, 1f);
	
	void Awake()
	{
		foreach (MenuItem menuItem in gameObject.transform.GetComponentsInChildren<MenuItem>())
		{
			menuItem.SetToState("Start");
		}
		
	}

	void Start()
	{
		CAnimationFramework.CAction.CDelayTime delay = CAnimationFramework.CAction.CDelayTime.Delay (1);
		// Rotates from 720° to 0° on Y over 3 s; the trailing true is passed through to
		// CRotateFromTo as given.
		CAnimationFramework.CAction.CRotateFromTo rotate = CAnimationFramework.CAction.CRotateFromTo.Rotate (_Logo, 
                                                                                               new Vector3 (0, 2 * 360, 0),
                                                                                               new Vector3 (0, 0, 0), 
                                                                                               3,
		                                                                                       true);
		
		CAnimationFramework.CAction.CAction easeAction = CAnimationFramework.CAction.CEaseWRTCurve.EaseWith(rotate,
		                                                                                                       _Curve);
		
		
		CAnimationFramework.CAction.CSequence seq = CAnimationFramework.CAction.CSequence.SequenceWithActions (delay,
		                                                                                 easeAction);
		
		// LogoAnimationComplete fires when the sequence ends, about 4 s after Start, and starts
		// the exit that leads to the scene load.
		CAnimationFramework.CAction.CActionSet actionSet = CAnimationFramework.CAction.CActionSet.CreateWithMainAction (seq, LogoAnimationComplete, CAnimationFramework.CAction.eActionUpdateMode.Update, CAnimationFramework.CAction.eActionTimeMode.FPSDependant);
		CAnimationFramework.CAction.CSharedActionsHandler.Instance.RunActionSet (actionSet);
		
		CSoundManager.Instance.SFXPlayer.Play (Common.SFX_Loading1, 1);
		DoEntryAnimation();
		CSocialHandler.Instance.Initialize ();
		CAdmobHelper.Instance.Initialize ();
		// Collection is switched on before the first event is logged.
		Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled (true);
		Firebase.Analytics.FirebaseAnalytics.LogEvent ("LoadedGame");

	}
	public override void OnEntryAnimCompleted ()
	{
		CAnimationFramework.CAction.CDelayTime delay = CAnimationFramework.CAction.CDelayTime.Delay (1);
		// A bare 1 s delay whose completion callback plays the second loading sound.
		CAnimationFramework.CAction.CActionSet actionSet = CAnimationFramework.CAction.CActionSet.CreateWithMainAction (delay, PlaySoundEffect, CAnimationFramework.CAction.eActionUpdateMode.Update, CAnimationFramework.CAction.eActionTimeMode.FPSDependant);
		CAnimationFramework.CAction.CSharedActionsHandler.Instance.RunActionSet (actionSet);

	}
	public override void OnExitAnimCompleted ()
	{
		// Called when the exit animation completes; LogoAnimationComplete starts that exit.
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
	}
	
	void PlaySoundEffect()
	{
        CSoundManager.Instance.SFXPlayer.Play (Common.SFX_Loading2, 1);
	}
	
	void LogoAnimationComplete()
	{
		DoExitAnimation();
	}
	
}
