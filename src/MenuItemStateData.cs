/*
 * Serializable set of target values for one named menu item state, with per-channel timing curves
 * that default to a linear 0 to 1 ramp.
 */
using UnityEngine;
using System;

[Serializable()]
public class MenuItemStateData 
{
	public String _StateName = "Default";
	
	//Animation Objects
	public Vector3 _Position;
	public Vector3 _Rotation;
	public Vector3 _Scale;
	public float _DelayTime;
	public Color _Color;
	
	public float _TotalTime = 1.0f;
	
	public AnimationCurve _CurvePosition = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve _CurveRotation = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve _CurveScale = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public AnimationCurve _CurveColor = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	
	/// <summary>
	/// Copies every field except _StateName. Vectors and colour are copied by value, while curves
	/// are assigned by reference, so both objects share the same AnimationCurve instances.
	/// </summary>
	public void CopyMenuItemStateData( MenuItemStateData tOther )
	{
		_Position = tOther._Position;
		_Rotation = tOther._Rotation;
		_Scale = tOther._Scale;
		_Color = tOther._Color;
		_DelayTime = tOther._DelayTime;
		
		_TotalTime = tOther._TotalTime;
		_CurvePosition = tOther._CurvePosition;
		_CurveRotation = tOther._CurveRotation;
		_CurveScale = tOther._CurveScale;
		_CurveColor = tOther._CurveColor;
	}
}
