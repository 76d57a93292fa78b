/*
 * Shows an animated message for a throw result. AnimateMessage resets each child MenuItem to
 * "Start", cancels any message animation still running, picks the message sprite, shows the
 * effects panel and runs an elastic scale up followed by a scale down. When that sequence ends the
 * panel animates to "Exit", and after that the label and trick shot number animate in. Each
 * message type also plays its own sounds and picks a lazer sprite.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class DisplayCheering : MenuItemManager {

	public MenuItem _SFXPanel;
	public SpriteRenderer _Message;
	public SpriteRenderer _Lazer;
	public Sprite[] _MessageList;
	public Sprite[] _LazerSprites;
	public MenuItemText _Label;
	public MenuItemText _TrickShotNumber;

	private CActionSet mMessageAnimationSet;
	/// <summary>
	/// The message's authored scale, captured in Awake and used as the scale-up target.
	/// </summary>
	private Vector3 mMessageScale = new Vector3(0, 0, 0);

	void Awake()
	{
		MenuItem[] items = gameObject.transform.GetComponentsInChildren<MenuItem>();
		foreach(MenuItem item in items)
		{
			item.SetToState("Start");
		}
		// Captured before the scale is zeroed, otherwise the scale-up target would be zero.
		mMessageScale = _Message.transform.localScale;
		_Message.transform.localScale = new Vector3(0, 0, 0);
	}

	public void AnimateMessage(eAnimatedMessageType ptype)
	{
		Debug.Log ( ptype);

		MenuItem[] items = gameObject.transform.GetComponentsInChildren<MenuItem>();
		foreach(MenuItem item in items){
			item.SetToState("Start");
		}
		
		// Stops an earlier sequence so it no longer drives the same message transform.
		StopMessageAnimation();
		
		// The enum value indexes _MessageList, so the sprite order must follow the enum order.
		_Message.sprite = _MessageList[(int)ptype];
		Debug.Log ( (int)ptype);

		_SFXPanel.AnimationTo("Show");
		
		// Each step lasts 1 second, so the message is up for about 2 seconds before
		// MessageAnimationComplete.
		CScaleTo scaleTo1 = CScaleTo.Scale(_Message.transform, mMessageScale, 1.0f);
		CEaseElastic easeTo1 = CEaseElastic.EaseWith(scaleTo1, EaseType.EaseOut);
		
		CScaleTo scaleTo2 = CScaleTo.Scale(_Message.transform, new Vector3(0, 0, 0), 1.0f);
		CEaseElastic easeTo2 = CEaseElastic.EaseWith(scaleTo2, EaseType.EaseIn);
		
		CSequence seq = CSequence.SequenceWithActions(easeTo1, easeTo2);
		// Kept so StopMessageAnimation can cancel it.
		mMessageAnimationSet = CActionSet.CreateWithMainAction(seq, MessageAnimationComplete, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(mMessageAnimationSet);

		// Spare and Nice share lazer sprite 2, and Ready, Retry and the default share 5, so
		// _LazerSprites needs at least six entries.
		switch(ptype)
		{
		case eAnimatedMessageType.Strike:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Strike, 1.0f);
			_Lazer.sprite = _LazerSprites[0];
			break;
		case eAnimatedMessageType.Spare:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Spare, 1.0f);
			_Lazer.sprite = _LazerSprites[2];
			break;
		case eAnimatedMessageType.Split:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Split, 1.0f);
			_Lazer.sprite = _LazerSprites[3];
			break;
		case eAnimatedMessageType.Miss:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdBoo, 1.0f);
			_Lazer.sprite = _LazerSprites[4];
			break;
		case eAnimatedMessageType.Nice:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
			_Lazer.sprite = _LazerSprites[2];
			break;
		case eAnimatedMessageType.Great:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_Great, 1.0f);
			_Lazer.sprite = _LazerSprites[1];
			break;
		case eAnimatedMessageType.Ready:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
			_Lazer.sprite = _LazerSprites[5];
			break;
		case eAnimatedMessageType.Retry:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdBoo, 1.0f);
			_Lazer.sprite = _LazerSprites[5];
			break;
		default:
			CSoundManager.Instance.SFXPlayer.Play(Common.SFX_CrowdCheer, 1.0f);
			_Lazer.sprite = _LazerSprites[5];
			break;
		}
	}
	
	void MessageAnimationComplete()
	{
		// Cleared because the set has finished, so a later stop does not target it.
		mMessageAnimationSet = null;
		_SFXPanel.AnimationTo("Exit", ExitComplete);
	}
	
	void StopMessageAnimation()
	{
		if(mMessageAnimationSet != null)
		{
			CSharedActionsHandler.Instance.StopActionSet(mMessageAnimationSet);
			mMessageAnimationSet = null;
		}
	}
	
	void ExitComplete()
	{
		_Label.AnimationTo("Show");
		_TrickShotNumber.AnimationTo("Show");
	}
	
	/// <summary>
	/// Only sets the text; it appears when ExitComplete animates these items to "Show".
	/// </summary>
	public void SetText(string label, string trickShotNumber)
	{
		_Label.SetText(label);
		_TrickShotNumber.SetText(trickShotNumber);
	}
	
	void OnDestroy()
	{
		// Stops the shared handler from animating this message after the object is gone.
		StopMessageAnimation();
	}
}
