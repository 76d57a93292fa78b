/*
 * Plays a logo intro. Each child MenuItem is set to "Start" in Awake. On Start the logo's scale is
 * zeroed and grown back elastically to its authored scale over one second, and a callback then
 * clears the stored action set.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class DisplayLogo : MenuItemManager
{
	
	public GameObject _Logo;
	
	private CActionSet mActionSet = null;
	
	void Awake()
	{
		MenuItem[] items = gameObject.transform.GetComponentsInChildren<MenuItem>();
		foreach(MenuItem item in items)
		{
			item.SetToState("Start");
		}
	}
	
	void Start()
	{
		DowLogoAnimation();
	}
	
	void DowLogoAnimation()
	{
		// Read before zeroing so the authored scale can be the target.
		Vector3 tempScale = _Logo.transform.localScale;
		_Logo.transform.localScale = new Vector3(0,0,0);
		CScaleTo bounceIn = CScaleTo.Scale(_Logo.transform, tempScale, 1.0f);
		CEaseElastic bounceEase = CEaseElastic.EaseWith(bounceIn, EaseType.EaseOut);
		CCallFunc completeCall = CCallFunc.CallBackWith(AnimationComplete);
		CSequence bounceInLogo = CSequence.SequenceWithActions(bounceEase, completeCall);
		mActionSet = CActionSet.CreateWithMainAction(bounceInLogo, null, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant);
		CSharedActionsHandler.Instance.RunActionSet(mActionSet);
	}
	
	void AnimationComplete()
	{
		mActionSet = null;
	}
}
