/*
 * Trigger volume that reports the first object named "Ball" to the game mode, once until Clear,
 * and marks each distinct Pin entering it as collected; the collected count feeds
 * GetNumberOfPinsCollected.
 */
using UnityEngine;
using System.Collections.Generic;

public class PinSetterCollectionTrigger : MonoBehaviour {
	public PinSetter _PinSetter;

	GameObject mCollectedBallObject;
	List<Pin> mCollectedPins = new List<Pin>();

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Ball" && mCollectedBallObject == null)
		{
			mCollectedBallObject = other.gameObject;
			Register._GamePlayHandler._GameModeHandler.BallHasBeenCollected();
		}
		else if(other.gameObject.name.Contains("Pin"))
		{
			Pin tPin = other.gameObject.GetComponent<Pin>();
			if(!mCollectedPins.Contains(tPin) && tPin != null)
			{
				mCollectedPins.Add(tPin);
				tPin._Collected = true;
			}
		}
	}
	public int GetNumberOfPinsCollected()
	{
		return mCollectedPins.Count;
	}
	public void Clear()
	{
		mCollectedBallObject = null;
		mCollectedPins.Clear();
	}
}
