/*
 * Animates one menu item between named states stored in _AnimationData. SetToState snaps the
 * transform and color to a state at once. AnimationTo waits for the state's delay, tweens
 * position, scale, rotation and color to it through the shared action handler, then calls the
 * caller's callback. Each state first goes through AdjustAnimationData, which copies it and moves
 * left- or right-aligned items from a 4:3 design width to the real screen width. States can be
 * looked up, added or removed by name, and StopAnimating cancels a running set.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class MenuItemAnimation : MonoBehaviour 
{
	public enum eVerticalAlignment { None,Top,Center,Bottom,}
	public enum eHorizontalAlignment { None, Left, Center, Right, }

	public eHorizontalAlignment _HorizontalAlignment = eHorizontalAlignment.None;
	public eVerticalAlignment _VerticalAlignment = eVerticalAlignment.None;
	public bool _ScaleProportionateToScreen = false;
	public MenuItemStateData[] _AnimationData = new MenuItemStateData[0];
	
	/// <summary>
	/// Used as the camera's half-height in world units. Multiplied by an aspect ratio, it gives the
	/// half-widths used in AdjustAnimationData.
	/// </summary>
	public float _CameraSize = 5f;

	private MenuItemStateData _CurrentAnimation = null;
	private System.Action _AnimationCallBack = null;
	private CActionSet mActionSet = null;

	public void SetToState( string animationState)
	{
		MenuItemStateData tStateData = GetAnimationDataFor(animationState);
		if(tStateData != null)
		{
			_CurrentAnimation = AdjustAnimationData(tStateData);
			if(_CurrentAnimation != null)
			{
				Transform tTransform = transform;
				tTransform.localPosition = _CurrentAnimation._Position;
				tTransform.localScale = _CurrentAnimation._Scale;
				tTransform.localEulerAngles = _CurrentAnimation._Rotation;
				// Sprites take the color on their renderer, and text meshes take it on their
				// material. Objects with neither keep their current color.
				if(gameObject.GetComponent<SpriteRenderer>()!=null)
				{
					gameObject.GetComponent<SpriteRenderer>().color = _CurrentAnimation._Color;
				}
				else if(gameObject.GetComponent<TextMesh>()!=null)
				{
					gameObject.GetComponent<MeshRenderer>().material.color = _CurrentAnimation._Color;
				}
			}
		}
	}

	/// <summary>
	/// Returns false when no state has this name; in that case nothing runs and the callback is not
	/// invoked.
	/// </summary>
	public bool AnimationTo(string animationState, System.Action callBack)
	{
		bool bSucceed = false;
		MenuItemStateData tStateData = GetAnimationDataFor(animationState);
		if(tStateData != null)
		{
			bSucceed = true;
			AnimationTo(tStateData,callBack);
		}
		return bSucceed;
	}
	
	public void AnimationTo(MenuItemStateData pState, System.Action callBack)
	{
		_AnimationCallBack = callBack;
		_CurrentAnimation = AdjustAnimationData(pState);
		// This is null only when pState is null. A tiny delay still runs, so the callback fires
		// later through AnimationComplete rather than inside this call.
		if(_CurrentAnimation == null)
		{
			CDelayTime tDelayAction = CDelayTime.Delay(0.001f);
			CActionSet tActionSet = CActionSet.CreateWithMainAction(tDelayAction,AnimationComplete, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant );
			mActionSet = tActionSet;
			CSharedActionsHandler.Instance.RunActionSet(tActionSet);
		}
		else
		{
			Transform tTransform = transform;
			// The delay comes first. After it, all four tweens share _TotalTime and run in
			// parallel, each eased by its own curve.
			CDelayTime tDelayAction = CDelayTime.Delay(_CurrentAnimation._DelayTime);
			CMoveTo tMoveAction = CMoveTo.Move(tTransform,_CurrentAnimation._Position,_CurrentAnimation._TotalTime,true);
			CEaseWRTCurve tMoveActionEased = CEaseWRTCurve.EaseWith(tMoveAction,_CurrentAnimation._CurvePosition);
			CScaleTo tScaleAction = CScaleTo.Scale(tTransform,_CurrentAnimation._Scale,_CurrentAnimation._TotalTime,true);
			CEaseWRTCurve tScaleActionEased = CEaseWRTCurve.EaseWith(tScaleAction,_CurrentAnimation._CurveScale);
			CRotateTo tRotationAction = CRotateTo.Rotate(tTransform,_CurrentAnimation._Rotation,_CurrentAnimation._TotalTime,true,false);
			CEaseWRTCurve tRotationActionEased = CEaseWRTCurve.EaseWith(tRotationAction,_CurrentAnimation._CurveRotation);
			CAction tColorAction = null;
			// Items without a SpriteRenderer are expected to have a MeshRenderer, whose material
			// color is tweened.
			if(gameObject.GetComponent<SpriteRenderer>()!=null)
			{
				tColorAction = CChangeSpriteColorTo.ChangeColor(gameObject.GetComponent<SpriteRenderer>(),_CurrentAnimation._Color,_CurrentAnimation._TotalTime);
			}
			else 
			{
				tColorAction = CChangeMaterialColorTo.ChangeColor(gameObject.GetComponent<MeshRenderer>().material,_CurrentAnimation._Color,_CurrentAnimation._TotalTime);
			}
			CEaseWRTCurve tColorActionEased = CEaseWRTCurve.EaseWith(tColorAction,_CurrentAnimation._CurveColor);
			CSpawnAction tSpawnActions = CSpawnAction.SpawnWithActions(tMoveActionEased,tScaleActionEased,tRotationActionEased,tColorActionEased);
			CSequence tActionSequene = CSequence.SequenceWithActions(tDelayAction,tSpawnActions);
			CActionSet tActionSet = CActionSet.CreateWithMainAction(tActionSequene,AnimationComplete, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant );
			// Kept so that StopAnimating can cancel this set.
			mActionSet = tActionSet;
			CSharedActionsHandler.Instance.RunActionSet(tActionSet);
		}
	}
	
	private MenuItemStateData AdjustAnimationData(MenuItemStateData data)
	{
		MenuItemStateData tNewData = null;
		if(data != null)
		{
			tNewData = new MenuItemStateData();
			// Works on a copy, so the stored state is never changed by the screen adjustment.
			tNewData.CopyMenuItemStateData(data);

			// For example, with _CameraSize 5 the design half-width is 6.667, and on a 16:9 screen
			// the screen half-width is 8.889. A left-aligned x of -5.667 becomes -6.667+5.667 = -1
			// (its distance in from the edge), then -8.889+1 = -7.889, which keeps it 1 unit from
			// the new left edge.
			float tAspectRatio = 4f/3f;
			float tScreenRatio = (float)Screen.width/(float)Screen.height;
			float tScreenAspectRatio = tScreenRatio / tAspectRatio;
			float tDesignHalfWidth =  _CameraSize * tAspectRatio;
			float tScreenHalfWidth = _CameraSize * tScreenRatio;

			float tXPos = tNewData._Position.x;
			float tNewXPos = tNewData._Position.x;
			switch(_HorizontalAlignment)
			{
			case eHorizontalAlignment.Left:
				//item is left aligned.
				tNewXPos = - tDesignHalfWidth - tXPos;
				tNewXPos = -tScreenHalfWidth - tNewXPos;
				break;
			case eHorizontalAlignment.Right:
				//item is right aligned.
				tNewXPos = tDesignHalfWidth - tXPos;
				tNewXPos = tScreenHalfWidth - tNewXPos;
				break;
			}
			tNewData._Position.x = tNewXPos;

			if(_ScaleProportionateToScreen)
			{
				// Only x is stretched. For example, a 16:9 screen gives 1.778/1.333 = 1.333.
				tNewData._Scale.x *= tScreenAspectRatio;
			}
		}
		return tNewData;
	}

	private void AnimationComplete()
	{
		// Cleared first, so a callback that starts a new animation keeps its set.
		mActionSet = null;
		if(_AnimationCallBack!=null)
		{
			_AnimationCallBack();
		}
	}

	/// <summary>
	/// Returns the first state with a matching name. When createNewIfRequired is set and nothing
	/// matches, it appends a new empty state with that name by copying into an array one element
	/// longer.
	/// </summary>
	public MenuItemStateData GetAnimationDataFor(string animationState,bool createNewIfRequired = false)
	{
		MenuItemStateData tState = null;
		for(int i=0;i<_AnimationData.Length;i++)
		{
			if(_AnimationData[i]._StateName == animationState)
			{
				tState = _AnimationData[i];
				break;
			}
		}
		if(createNewIfRequired && tState == null)
		{
			//create a new states
			MenuItemStateData[] tOldData = _AnimationData;
			_AnimationData = new MenuItemStateData[tOldData.Length + 1];
			for(int i=0;i<tOldData.Length;i++)
			{
				_AnimationData[i] = tOldData[i];
			}
			_AnimationData[tOldData.Length] = new MenuItemStateData();
			_AnimationData[tOldData.Length]._StateName = animationState;
			tState = _AnimationData[tOldData.Length];
		}
		return tState;
	}

	/// <summary>
	/// Removes only the first state with a matching name, compared by reference, so duplicates
	/// stay. It does nothing if no state matches.
	/// </summary>
	public void RemoveAnimationState(string animationState)
	{
		MenuItemStateData tState = null;
		for(int i=0;i<_AnimationData.Length;i++)
		{
			if(_AnimationData[i]._StateName == animationState)
			{
				tState = _AnimationData[i];
				break;
			}
		}
		if(tState != null)
		{
			MenuItemStateData[] tOldData = _AnimationData;
			_AnimationData = new MenuItemStateData[tOldData.Length-1];
			for(int i=0,j=0;i<tOldData.Length;i++)
			{
				if(tOldData[i] != tState)
				{
					_AnimationData[j] = tOldData[i];
					j++;
				}
			}
		}
	}

	public void StopAnimating()
	{
		if(mActionSet!=null)
		{
			CSharedActionsHandler.Instance.StopActionSet(mActionSet);
			mActionSet = null;
		}
	}
}
