/*
 * Spins the ball every frame. The spin speed is in degrees per second per axis, and it eases
 * toward _TargetBallRotation by a fraction dt of the remaining gap on each frame.
 */
using UnityEngine;

public class BallRotation : MonoBehaviour 
{
	public Vector3 _TargetBallRotation = new Vector3(0,0,0);
	private Vector3 mCurrentBallRotation = new Vector3(0,0,0);
	private Vector3 mRotationVector = new Vector3(0,0,0);
	private Transform mTransform = null;

	void Awake()
	{
		mTransform = transform;
	}

	void Update () 
	{
		//interpolate towards new Rotation
		float dt = Time.deltaTime;
		if(mCurrentBallRotation != _TargetBallRotation)
		{
			//Lerp towards new Rotation.
			mCurrentBallRotation += (_TargetBallRotation - mCurrentBallRotation) * (dt);
		}
		// The eased speed times dt gives this frame's turn. For example, a current speed of
		// (0,-200,0) at dt 0.02 rotates the ball by (0,-4,0).
		mRotationVector.Set(mCurrentBallRotation.x*dt,mCurrentBallRotation.y*dt,mCurrentBallRotation.z*dt);
		mTransform.Rotate(mRotationVector);
	}
}
