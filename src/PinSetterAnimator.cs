/*
 * Runs the pin-setter sequences with the CAnimationFramework action classes: a sweep board tilts,
 * a cleaner slides out and back, and a pin frame lowers and rises. Each public method builds one
 * CSequence, wraps it in a CActionSet stepped in FixedUpdate and hands it to the shared handler.
 * Callbacks placed inside the sequence hide fallen pins, hang standing pins on the frame and later
 * drop them back under physics. The standing pins pass between those callbacks in the Pins list,
 * and mActionSet is kept so OnSkipAnimation can skip the running set.
 */
using UnityEngine;
using System.Collections.Generic;
using CAnimationFramework.CAction;

public class PinSetterAnimator : MonoBehaviour {
	public Transform _CleaningBoard;
	public Transform _Cleaner;
	public Transform _PinFrame;
	public Collider _CleanerCollider;

	public AnimationCurve _Curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve _Curve1 = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve _Curve2 = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve _Curve3 = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	/// <summary>
	/// Pins currently parented to the frame; filled by ResetAllPinsWithFrame or PickUpPins and
	/// emptied by ReleasePins.
	/// </summary>
	List<Pin> Pins = new List<Pin>();
	Vector3 mOriginalPositionFrame = new Vector3(0,0,0);
	Vector3 mOriginalPositionCleaner = new Vector3(0f,0f,0f);
	Vector3 mOriginalRotationCleaner = new Vector3(0f,0f,0f);
	CActionSet mActionSet;

	void Awake()
	{
		if(_Cleaner == null) Debug.Log(gameObject.name);
		// Rest poses are captured once here, so every offset used by the sequences is relative to
		// the pose at Awake.
		mOriginalPositionFrame = _PinFrame.localPosition;
		mOriginalPositionCleaner = _Cleaner.localPosition;
		mOriginalRotationCleaner = _CleaningBoard.localEulerAngles;
		// The cleaner collider stays enabled from the start of a sequence until ReleasePins.
		_CleanerCollider.enabled = false;
	}
	/// <summary>
	/// New frame: tilt the board, sweep the cleaner 3 units out and back, hide fallen pins, wait,
	/// restore pins 0.65 up and hang the standing ones on the frame, lower the frame 0.65 so they
	/// come down to start height, wait, release, raise the frame, untilt.
	/// </summary>
	public void DoNewFrameAnimation(System.Action callBack)
	{
		_CleanerCollider.enabled = true;
		CRotateFromTo mAction1 = CRotateFromTo.Rotate(_CleaningBoard, mOriginalRotationCleaner, new Vector3(-10,0,0), 1f);
		CEaseWRTCurve mAction1_Ease = CEaseWRTCurve.EaseWith(mAction1, _Curve);
		CMoveTo mAction2 = CMoveTo.Move(_Cleaner, mOriginalPositionCleaner + new Vector3(0f,0f,3f), 1f);
		CMoveTo mAction3 = CMoveTo.Move(_Cleaner, mOriginalPositionCleaner, 1f);
		CCallFunc mAction3_CleanPins = CCallFunc.CallBackWith(CleanFallenPins);
		CDelayTime mAction4 = CDelayTime.Delay(1f);
		CCallFunc mAction4_ResetPins = CCallFunc.CallBackWith(ResetAllPinsWithFrame);
		CMoveTo mAction5 = CMoveTo.Move(_PinFrame, mOriginalPositionFrame + new Vector3(0f,-0.65f,0f), 1f);
		CDelayTime mAction6 = CDelayTime.Delay(0.5f);
		CCallFunc mAction7 = CCallFunc.CallBackWith(ReleasePins);
		CMoveTo mAction8 = CMoveTo.Move(_PinFrame, mOriginalPositionFrame, 1f);
		CEaseWRTCurve mAction8_Ease = CEaseWRTCurve.EaseWith(mAction8, _Curve3);
		CSequence sequence = CSequence.SequenceWithActions(mAction5, mAction6, mAction7, mAction8_Ease);
		CRotateFromTo mAction9 = CRotateFromTo.Rotate(_CleaningBoard, new Vector3(-10,0,0), mOriginalRotationCleaner, 1f);
		CEaseWRTCurve mAction9_Ease = CEaseWRTCurve.EaseWith(mAction9, _Curve1);
		CCallFunc mAction10 = CCallFunc.CallBackWith(AnimationsComplete);
		CSequence ALLSequence = CSequence.SequenceWithActions(mAction1_Ease, mAction2, mAction3 , mAction3_CleanPins, mAction4, mAction4_ResetPins, sequence, mAction9_Ease, mAction10);
		// callBack is handed to the action set itself; AnimationsComplete, last in the sequence,
		// only drops the stored set.
		mActionSet = CActionSet.CreateWithMainAction(ALLSequence, callBack, eActionUpdateMode.FixedUpdate, eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(mActionSet);
	}
	/// <summary>
	/// New chance: lower the empty frame, lift the standing pins onto it, raise them clear, sweep
	/// and hide fallen pins, then lower, release and raise; pins are not reset, so standing pins
	/// return to where they stood.
	/// </summary>
	public void DoNewChanceAnimation(System.Action callBack)
	{
		_CleanerCollider.enabled = true;
		CRotateFromTo mAction1 = CRotateFromTo.Rotate(_CleaningBoard, mOriginalRotationCleaner, new Vector3(-10,0,0), 1f);
		CEaseWRTCurve mAction1_Ease = CEaseWRTCurve.EaseWith(mAction1, _Curve);
		CMoveTo mAction2 = CMoveTo.Move(_PinFrame, mOriginalPositionFrame + new Vector3(0f,-0.65f,0f), 1f);
		CEaseWRTCurve mAction2_Ease = CEaseWRTCurve.EaseWith(mAction2, _Curve2);

		CDelayTime mAction3 = CDelayTime.Delay(0.5f);
		CCallFunc mAction3_PickUpPins = CCallFunc.CallBackWith(PickUpPins);
		CMoveTo mAction4 = CMoveTo.Move(_PinFrame, mOriginalPositionFrame, 1f);
		CMoveTo mAction5 = CMoveTo.Move(_Cleaner, mOriginalPositionCleaner + new Vector3(0f,0f,3f), 1f);
		CMoveTo mAction6 = CMoveTo.Move(_Cleaner, mOriginalPositionCleaner, 1f);
		CCallFunc mAction7 = CCallFunc.CallBackWith(CleanFallenPins);
		CMoveTo mAction8 = CMoveTo.Move(_PinFrame, mOriginalPositionFrame + new Vector3(0f,-0.65f,0f), 1f);
		CDelayTime mAction9 = CDelayTime.Delay(0.5f);
		CCallFunc mAction10 = CCallFunc.CallBackWith(ReleasePins);
		CMoveTo mAction11 = CMoveTo.Move(_PinFrame, mOriginalPositionFrame, 1f);
		CEaseWRTCurve mAction11_Ease = CEaseWRTCurve.EaseWith(mAction11, _Curve3);
		CRotateFromTo mAction12 = CRotateFromTo.Rotate(_CleaningBoard, new Vector3(-10,0,0), mOriginalRotationCleaner, 1f);
		CEaseWRTCurve mAction12_Ease = CEaseWRTCurve.EaseWith(mAction12, _Curve1);
		CCallFunc mAction14 = CCallFunc.CallBackWith(AnimationsComplete);
		CSequence ALLSequence = CSequence.SequenceWithActions(mAction1_Ease, mAction2_Ease, mAction3 , mAction3_PickUpPins, mAction4, mAction5, mAction6, mAction7, 
			mAction8, mAction9, mAction10, mAction11_Ease, mAction12_Ease, mAction14);
		mActionSet = CActionSet.CreateWithMainAction(ALLSequence, callBack, eActionUpdateMode.FixedUpdate, eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet(mActionSet);
	}
	void CleanFallenPins()
	{
		// Expects a PinSetter on this same GameObject.
		PinSetter tPinSetter = GetComponent<PinSetter>();
		List<Pin> tFallenPins = tPinSetter.GetFallenPins();
		for(int i = 0; i < tFallenPins.Count; ++i)
		{
			// Fallen pins are hidden, not destroyed, so they stay in the PinSetter list for the
			// next reset.
			tFallenPins[i].gameObject.SetActive(false);
		}
	}
	void ResetAllPinsWithFrame()
	{
		PinSetter tPinSetter = GetComponent<PinSetter>();
		Pins = new List<Pin>();
		tPinSetter.ResetAllPinsWithOffset(new Vector3(0,0.65f,0));
		List<Pin> tUnFallenPins = tPinSetter.GetUnFallenPins();
		for(int i= 0; i < tUnFallenPins.Count;++i)
		{
			tUnFallenPins[i].gameObject.SetActive(true);
			Pins.Add(tUnFallenPins[i]);
		}
		for(int i = 0; i < Pins.Count; ++i)
		{
			Pins[i].transform.parent = _PinFrame.transform;
			Rigidbody mRigidBody = Pins[i].GetComponent<Rigidbody>();
			mRigidBody.velocity = new Vector3(0,0,0);
			mRigidBody.angularVelocity = new Vector3(0,0,0);
			// Kinematic with no gravity, the pins ride the frame as children instead of being
			// simulated; velocities are zeroed first so none carry over.
			mRigidBody.Sleep();
			mRigidBody.isKinematic = true;
			mRigidBody.useGravity = false;
		}
	}
	void PickUpPins()
	{
		PinSetter tPinSetter = GetComponent<PinSetter>();
		Pins = new List<Pin>();
		List<Pin> tUnFallenPins = tPinSetter.GetUnFallenPins();
		for(int i = 0; i < tUnFallenPins.Count; ++i)
		{
			Pins.Add(tUnFallenPins[i]);
		}
		for(int i = 0; i < Pins.Count; ++i)
		{
			Pins[i].transform.parent = _PinFrame.transform;
			Rigidbody mRigidBody = Pins[i].GetComponent<Rigidbody>();
			mRigidBody.velocity = new Vector3(0,0,0);
			mRigidBody.angularVelocity = new Vector3(0,0,0);
			mRigidBody.Sleep();
			mRigidBody.isKinematic = true;
			mRigidBody.useGravity = false;
		}
	}
	void ReleasePins()
	{
		for(int i = 0; i < Pins.Count; ++i)
		{
			// Unparenting keeps world position, so pins drop from where the lowered frame left
			// them.
			Pins[i].transform.parent = null;
			Rigidbody mRigidBody = Pins[i].GetComponent<Rigidbody>();
			mRigidBody.isKinematic = false;
			mRigidBody.useGravity = true;
			Pins[i].ResetForces();
		}
		Pins.Clear();
		_CleanerCollider.enabled = false;
	}

	public void OnSkipAnimation(){
		// Null once AnimationsComplete has run, so a skip after the end does nothing.
		if(mActionSet != null)
		{
			mActionSet.Skip();
		}
	}
	void AnimationsComplete()
	{
		mActionSet = null;
	}
}
