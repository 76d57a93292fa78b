/*
 * Moves the camera in FixedUpdate according to meState: Follow eases toward the target plus an
 * offset, Move interpolates linearly to a point and then invokes a callback, and None leaves it
 * still. Awake registers the instance in Register. The Follow overloads set the state, while
 * FollowWithOffset and StopFollow change only the target and offsets.
 */
using System;
using UnityEngine;

public enum eCameraState
{
	None,
	Follow,
	Move,
}

public class CameraFollow : MonoBehaviour {
	Transform mTarget;
	Transform mTransform;
	eCameraState meState;
	System.Action mActionCallBack;

	Vector3 mvPositionOffset = new Vector3(0,0,-10);
	Vector3 mvAngleOffset = new Vector3(0,0,0);
	Vector3 mvTargetPos = new Vector3(0,0,0);

	float mfTime = 0.1f;
	float mfCount = 0.1f;

	Vector3 mMoveStartPosition = new Vector3(0,0,0);
	Vector3 mMoveToPosition = new Vector3(0,0,0);
	Vector3 mMoveToDiff = new Vector3(0,0,0);

	void Awake()
	{
		Register._CameraFollow = this;
		mTransform = transform;
	}
	void FixedUpdate()
	{
		if(meState == eCameraState.Follow)
		{
			DoFollow();
		}
		else if(meState == eCameraState.Move)
		{
			DoMove();
		}
	}
	public void Follow(Transform tTransform, Vector3 positionOffset)
	{
		if(tTransform != null)
		{
			mTarget = tTransform;
			mvPositionOffset = positionOffset;
			meState = eCameraState.Follow;
		}
		else
		{
			meState = eCameraState.None;
		}
	}
	public void Follow(Transform tTransform)
	{
		if(tTransform != null)
		{
			mTarget = tTransform;
			// Keeps the current camera-to-target offset, so following starts without a jump.
			mvPositionOffset = mTransform.position - mTarget.position;
			meState = eCameraState.Follow;
		}
		else
		{
			meState = eCameraState.None;
		}
	}
	public void FollowWithOffset(Transform tTransform, Vector3 positionOffset, Vector3 angleOffset)
	{
		mTarget = tTransform;
		mvPositionOffset = positionOffset;
		mvAngleOffset = angleOffset;
		transform.localEulerAngles = mvAngleOffset;
	}
	public void StopFollow()
	{
		mTarget = null;
	}
	public void MoveToPosition(Vector3 position, float pSpeed, System.Action callback)
	{
		mMoveStartPosition = transform.localPosition;
		mActionCallBack = callback;
		mMoveToPosition = position;
		mMoveToDiff = mMoveToPosition - mMoveStartPosition;
		// Duration is distance over speed: 10 units at speed 5 gives 2 seconds, which DoMove
		// accumulates in mfCount.
		mfTime = Vector3.Magnitude(mMoveToDiff) / pSpeed;
		mfCount = 0f;
		meState = eCameraState.Move;
	}
	void DoFollow()
	{
		if(mTarget != null)
		{
			mvTargetPos = mTarget.position + mvPositionOffset;
			Vector3 diff = mvTargetPos - mTransform.position;
			// Each step closes diff times deltaTime of the gap, an exponential ease: with
			// deltaTime 0.02, a 5-unit gap shrinks by 0.1.
			mTransform.position = mTransform.position + diff*Time.deltaTime;
		}
	}
	void DoMove()
	{
		mfCount += Time.deltaTime;
		float t = mfCount/mfTime;
		if(t >= 1f)
		{
			t = 1f;
			mfCount = 0f;
			mTransform.position = mMoveToPosition;
			meState = eCameraState.None;
			mActionCallBack();
		}
		else
		{
			mTransform.position = mMoveStartPosition + mMoveToDiff * t;
		}
	}
	public void SetPosition(Vector3 position)
	{
		mTransform.position = position;
	}
	public void SetPositionAndAngle(Vector3 position, Vector3 angle)
	{
		mTransform.position = position;
		mTransform.eulerAngles = angle;
	}
	public eCameraState GetState()
	{
		return meState;
	}
}
