/*
 * Moves the icon sideways in proportion to the device's tilt, reading the accelerometer's x axis
 * each frame.
 */
using UnityEngine;

public class AccelerationIndicator : MonoBehaviour {

	public GameObject _Icon;
	public float _Range; 
	
	private Vector3 mPosition = new Vector3(0,0,0);
	void Update () {
		Vector3 vAcceleration = Input.acceleration;
		mPosition.x = vAcceleration.x * _Range;
		_Icon.transform.localPosition = mPosition;
	}
}
