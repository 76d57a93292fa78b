using UnityEngine;

/// <summary>
/// Keeps this object at the target plus an offset every frame with a fixed 90-degree X rotation, so
/// it does not turn with the target.
/// </summary>
public class StayWithObject : MonoBehaviour 
{
	public Transform _Target;
	public Vector3 _Offset = new Vector3(0,0,0);
	
	Transform mTransform;
	Vector3 mRotation = new Vector3(90,0,0);

	// Use this for initialization
	void Start () 
	{
		mTransform = this.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// _Target must be assigned; a null target throws here each frame.
		mTransform.position = _Target.position + _Offset;
		mTransform.eulerAngles = mRotation;
	}
}
