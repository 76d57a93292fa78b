/*
 * Plain class polled by PinSetter.Update: after CheckIfPinsHaveSettled it waits observeDuration
 * seconds, then checks every frame until each pin is collected, sleeping or disabled, and runs the
 * callback once.
 */
using UnityEngine;
using System.Collections.Generic;

public class PinsObserver
{
	public PinSetter _PinSetter;
	public PinSetterCollectionTrigger _Collector;
	
	System.Action mPinsSettledCallback;

	bool mbChecking = false;
	List<Pin> mPinList;
	float mfCount = 0f;
	float mfObserveDuration = 1f;
	int checkCount = 0;
	public void CheckIfPinsHaveSettled(List<Pin> pins, System.Action callback, float observeDuration)
	{
		mPinList = pins;
		mPinsSettledCallback = callback;
		mfObserveDuration = observeDuration;
		mbChecking = true;
		// A new call restarts the wait and replaces the earlier list and callback.
		mfCount = 0f;
	}
	public void CustomUpdate()
	{
		if(mbChecking == true)
		{
			if(mfCount < mfObserveDuration)
			{
				mfCount += Time.deltaTime;
			}
			else
			{
				// With an empty list nothing is unsettled, so the callback runs as soon as the
				// wait ends.
				bool tbAllSettled = true;
				for(int i = 0; i < mPinList.Count; ++i)
				{
					if(!CheckIfPinIsSettledOrCollected(mPinList[i]))
					{
						tbAllSettled = false;
					}
				}
				if(tbAllSettled == true)
				{
					mbChecking = false;
					mPinsSettledCallback();
				}
			}
		}
	}
	public bool CheckIfPinIsSettledOrCollected(Pin tPin)
	{
		bool tbSettled = false;
		if(tPin._Collected == true)
		{
			tbSettled = true;
		}
		else if(tPin._IsSleeping == true)
		{
			tbSettled = true;
		}
		else if(tPin.enabled == false)
		{
			tbSettled = true;
		}
		return tbSettled;
	}
}
