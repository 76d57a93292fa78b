/*
 * Spins the object every frame at _Rotation degrees per second about each local axis, scaled by
 * frame time.
 */
using UnityEngine;

public class ContinuousRoatation : MonoBehaviour {

	public Vector3 _Rotation = new Vector3(0, 0, 0);

	private Transform mTransform;
	private Vector3 mvFrameRotation = new Vector3(0, 0, 0);

	void Start () {
		mTransform = transform;
	}

	void Update()
	{
		float deltaTime = Time.deltaTime;
		mvFrameRotation.Set(_Rotation.x * deltaTime, _Rotation.y * deltaTime, _Rotation.z * deltaTime);
		mTransform.Rotate(mvFrameRotation, Space.Self);
	}
}
