/*
 * Spawns and tracks the ten pins of one setter in mPinList, whose order sets each pin's _PinNo.
 * Start wires this object into the collection trigger and a new PinsObserver, which Update drives
 * every frame. CheckAfterBallHit stores a callback that runs once after the observer finds every
 * pin settled or collected. Pins are split into standing and fallen by _Straight and _Collected,
 * and the sweep animations are delegated to PinSetterAnimator on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class PinSetter : MonoBehaviour {
	public PinSetterCollectionTrigger _CollectionTrigger;
	public GameObject _PinPrefab;
	public GameObject _RedPinPrefab;
	public GameObject _PinSpawnPoint;
	public Vector2 _DistanceBetweenPins = new Vector2(0.3048f, 0.2640584f);
	public float _PinHeight = 0.1905f;
	public float _Timer = 1f;

	PinSetterAnimator mPinAnimator;
	PinsObserver mPinsObserver;
	List<Pin> mPinList = new List<Pin>();

	System.Action mPinSettledCallBack;

	void Start()
	{
		_CollectionTrigger._PinSetter = this;
		mPinsObserver = new PinsObserver();
		mPinsObserver._PinSetter = this;
		mPinAnimator = GetComponent<PinSetterAnimator>();
	}
	public List<Pin> GetPins()
	{
		return mPinList;
	}
	void Update()
	{
		mPinsObserver.CustomUpdate();
	}
	void AllPinsHaveSettled()
	{
		if(mPinSettledCallBack != null)
		{
			mPinSettledCallBack();
			// Cleared after the call, so each stored callback runs at most once.
			mPinSettledCallBack = null;
		}
	}
	public void RemoveAllPins()
	{
		foreach(Pin tPin in mPinList)
		{
			Object.Destroy(tPin.gameObject);
		}
		mPinList.Clear();
	}
	public void CreateNewPinSet()
	{
		RemoveAllPins();
		for(int index = 0; index < 10; ++index)
		{
			CreatePin(index);
		}
	}
	public void CreatePin(ePinType pType, Vector3 vPos, Vector3 vRot, int pinNumber = 0)
	{
		GameObject tObject;
		if(pType == ePinType.Normal)
		{
			tObject = Instantiate(_PinPrefab);
		}
		else
		{
			tObject = Instantiate(_RedPinPrefab);
		}
		// vPos is an offset added to the spawn point's world position.
		tObject.transform.localPosition = vPos + _PinSpawnPoint.transform.position;
		tObject.transform.rotation = Quaternion.identity;
		tObject.transform.parent = gameObject.transform;
		tObject.name = "Pin_" + pinNumber;

		Pin tPin = tObject.GetComponent<Pin>();
		// _PinNo is the list position rather than pinNumber, so it always indexes mPinList.
		tPin._PinNo = mPinList.Count;
		tPin._PinSetter = this;
		tPin.SaveInitialTransform();
		mPinList.Add(tPin);
	}
	public void CreatePin(int pinNumber)
	{
		Vector3 vPos = new Vector3(0,0,0);
		int row = 0;
		int indexInRow = 0;
		// Rows hold 1, 2, 3 and then the rest; with the default spacing, pin 4 is row 2, index 1,
		// giving z = 2 * 0.2640584 and x = -0.3048 * 2 / 2 + 0.3048 = 0, directly behind the head
		// pin.
		if(pinNumber == 0)
		{
			row = 0;
			indexInRow = 0;
		}
		else if(pinNumber >= 1 && pinNumber <= 2)
		{
			row = 1;
			indexInRow = pinNumber - 1;
		}
		else if(pinNumber >= 3 && pinNumber <= 5)
		{
			row = 2;
			indexInRow = pinNumber - 3;
		}
		else if(pinNumber >= 6 && pinNumber <= 10)
		{
			row = 3;
			indexInRow = pinNumber - 6;
		}
		vPos.z = vPos.z + row * _DistanceBetweenPins.y;
		vPos.x = vPos.x - _DistanceBetweenPins.x * row / 2f;
		vPos.x = vPos.x + _DistanceBetweenPins.x * indexInRow;
		vPos.y = vPos.y + _PinHeight;
		CreatePin(ePinType.Normal, vPos, new Vector3(0,0,0), pinNumber);
	}

	public void CheckAfterBallHit(System.Action pinSettledCallback)
	{
		mPinSettledCallBack = pinSettledCallback;
		mPinsObserver.CheckIfPinsHaveSettled(mPinList, AllPinsHaveSettled, 1f);
	}

	public List<Pin> GetUnFallenPins()
	{
		List<Pin> returnValues = new List<Pin>();
		for(int i = 0; i < mPinList.Count; ++i)
		{
			// Standing means upright and not collected; GetFallenPins tests the exact negation, so
			// every pin lands in exactly one of the two lists.
			if(mPinList[i]._Straight &&  !mPinList[i]._Collected)
			{
				returnValues.Add(mPinList[i]);
			}
		}
		return returnValues;
	}
	public List<Pin> GetFallenPins()
	{
		List<Pin> returnValues = new List<Pin>();
		for(int i = 0; i < mPinList.Count; ++i)
		{
			if(mPinList[i]._Straight == false || mPinList[i]._Collected == true)
			{
				returnValues.Add(mPinList[i]);
			}
		}
		return returnValues;
	}
	public void ResetAllPinsWithOffset(Vector3 offset)
	{
		for(int i = 0; i < mPinList.Count; ++i)
		{
			Pin tPin = mPinList[i];
			// Each pin goes back to its saved pose, is shifted, shown and has its forces reset;
			// the collector is then cleared so the next roll counts from zero.
			tPin.LoadInitialState();
			tPin.SetPositionWitOffset(offset);
			tPin.gameObject.SetActive(true);
			tPin.ResetForces();
		}
		_CollectionTrigger.Clear();
	}
	public void DoNewFrameAnimation(System.Action callBack)
	{
		mPinAnimator.DoNewFrameAnimation(callBack);
	}
	public void DoNewChanceAnimation(System.Action callBack)
	{
		mPinAnimator.DoNewChanceAnimation(callBack);
	}

	public void SkipAnimation(){
		mPinAnimator.OnSkipAnimation();
	}
}
