/*
 * Supplies a throw position and velocity for a difficulty; both are constant: the origin, and 20
 * along z.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAI
{
	public PlayerAI()
	{
		
	}
	
	public Vector3 GetThrowPosition(int difficulty)
	{
		Vector3 throwPosition = new Vector3(0,0,0);
		return throwPosition;
	}
	
	public Vector3 GetThrowVelocity(int difficulty)
	{
		Vector3 velocity = new Vector3(0,0,20);
		return velocity;
	}
}
