/*
 * Holds the inspector-assigned pin setters and rebuilds the pins of one setter by index, or of all
 * setters.
 */
using UnityEngine;

public class PinSetterHandler : MonoBehaviour 
{
	public PinSetter[] _Setters;

	public PinSetter GetPinSetter(int index)
	{
		return _Setters[index];
	}
	public void ResetAllPinSetters()
	{
		for(int i = 0; i < _Setters.Length; ++i)
		{
			_Setters[i].RemoveAllPins();
			_Setters[i].CreateNewPinSet();
		}
	}
	public void ResetPinSettler(int index)
	{
		_Setters[index].RemoveAllPins();
		_Setters[index].CreateNewPinSet();
	}
}
