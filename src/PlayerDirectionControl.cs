using UnityEngine;

/// <summary>
/// Holds the aim arrow; the arrow's local Euler angles set the throw direction.
/// </summary>
public class PlayerDirectionControl : MonoBehaviour 
{
	public GameObject _ArrowHolder;
	public ParticleSystem _ParticleSystem;

	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetPlayerThrowDirection(Vector3 direction)
	{
		_ArrowHolder.transform.localEulerAngles = direction;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
