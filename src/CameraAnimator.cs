/*
 * Plays named camera moves built from inspector data: a sequence is a list of steps, and each step
 * takes the camera from a start to an end local position and local euler rotation over _Time
 * seconds. The motion is shaped by curves looked up by index in the shared AnimationCurveHandler.
 * AnimateCamera turns a sequence into framework actions run by CSharedActionsHandler and keeps the
 * running set in mAnimationSet, while the two snap methods jump straight to a sequence's first
 * start pose or last end pose. All three camera-moving methods stop any running set first, so only
 * one animation from this component runs at a time.
 */
using UnityEngine;
using CAnimationFramework.CAction;
using CAction = CAnimationFramework.CAction;
using System;

[System.Serializable]
public class CameraAnimationData
{
    public Vector3 _StartPosition = new Vector3(0, 0, 0);
    public Vector3 _EndPosition = new Vector3(0, 0, 0);

    public Vector3 _StartRotation = new Vector3(0, 0, 0);
    public Vector3 _EndRotation = new Vector3(0, 0, 0);

    /// <summary>
    /// Index into AnimationCurveHandler._Curves; the -1 default or any out-of-range index gives a
    /// linear curve.
    /// </summary>
    public int _PositionCurve = -1;
    public int _RotationCurve = -1;

    /// <summary>
    /// A step lasts _DelayStart + _Time + _DelayEnd seconds, which is 2 s with these defaults; both
    /// delays apply to position and rotation alike.
    /// </summary>
    public float _DelayStart = 0.5f;
    public float _DelayEnd = 0.5f;
    public float _Time = 1f;
}

[System.Serializable]
public class CameraAnimationSequence
{
    /// <summary>
    /// Passed unchanged as the count to the CRepeat wrapped around the whole step list.
    /// </summary>
    public int _Repeat = 0;
    /// <summary>
    /// Lookups compare this name exactly and use the first sequence that has it, so a later
    /// sequence with the same name is never reached.
    /// </summary>
    public string _SequenceName = "Default";
    public CameraAnimationData[] _DataSequence = new CameraAnimationData[0];
}

public class CameraAnimator : MonoBehaviour 
{
    public CameraAnimationSequence[] _CameraAnimationSequence = new CameraAnimationSequence[0];
    /// <summary>
    /// Non-null from a successful AnimateCamera until the completion callback or a stop clears it;
    /// IsAnimatingCamera reads only this.
    /// </summary>
    CAction.CActionSet mAnimationSet;

    public void SetCameraToEndOfSequence(Camera camera, string sequenceName)
    {
        if (IsAnimatingCamera())
            StopAnimating();

        CameraAnimationSequence tSequenceData = null;

        for (int i = 0; i < _CameraAnimationSequence.Length; i++)
        {
            if (_CameraAnimationSequence[i]._SequenceName == sequenceName)
            {
                tSequenceData = _CameraAnimationSequence[i];
                break;
            }
        }

        // An unknown name leaves the camera where it is, although any running animation has
        // already been stopped.
        if (tSequenceData != null)
        {
            // Expects at least one step; the end pose of the last step is applied in the camera's
            // local space.
            CameraAnimationData tData = tSequenceData._DataSequence[tSequenceData._DataSequence.Length - 1];//Last animation
            Transform tCameraTransform = camera.transform;
            tCameraTransform.localPosition = tData._EndPosition;
            tCameraTransform.localEulerAngles = tData._EndRotation;
        }
    }

    /// <summary>
    /// Snaps the camera to the start pose of the first step of the named sequence.
    /// </summary>
    public void SetCameraToStartOfSequence(Camera camera, string sequenceName)
    {
        if (IsAnimatingCamera())
            StopAnimating();

        CameraAnimationSequence tSequenceData = null;

        for (int i = 0; i < _CameraAnimationSequence.Length; i++)
        {
            if (_CameraAnimationSequence[i]._SequenceName == sequenceName)
            {
                tSequenceData = _CameraAnimationSequence[i];
                break;
            }
        }

        if (tSequenceData != null)
        {
            CameraAnimationData tData = tSequenceData._DataSequence[0];//First animation
            Transform tCameraTransform = camera.transform;
            tCameraTransform.localPosition = tData._StartPosition;
            tCameraTransform.localEulerAngles = tData._StartRotation;
        }
    }

    /// <summary>
    /// Steps run one after another, and within a step the position and rotation branches run side
    /// by side in a spawn. With useStartConditions true, each branch first snaps to the step's
    /// start pose; with false, it eases from wherever the camera is, and start values are ignored.
    /// If no sequence has the name, nothing runs and callBack is never invoked.
    /// </summary>
    public void AnimateCamera(Camera camera, string sequenceName, System.Action callBack, bool useStartConditions = true)
    {
        if (mAnimationSet != null)
        {
            CSharedActionsHandler.Instance.StopActionSet(mAnimationSet);
            mAnimationSet = null;
        }

        
        // Relies on GamePlayHandler.Awake having filled Register._GamePlayHandler.
        AnimationCurveHandler tAnimationHandler = Register._GamePlayHandler._AnimationCurveHandler;
        Transform tCameraTransform = camera.transform;
        CameraAnimationSequence tSequenceData = null;

        for (int i = 0; i < _CameraAnimationSequence.Length; i++)
        {
            if (_CameraAnimationSequence[i]._SequenceName == sequenceName)
            {
                tSequenceData = _CameraAnimationSequence[i];
                break;
            }
        }

        if (tSequenceData != null)
        {
            //Create action
            CAction.CSequence tSequenceAction = CSequence.SequenceWithActions();
            for (int i = 0; i < tSequenceData._DataSequence.Length; i++)
            {
                CameraAnimationData tData = tSequenceData._DataSequence[i];

               
                // The position and rotation branches each get their own delay instances, so no
                // action object sits in two sequences.
                CAction.CDelayTime tPositionStartDelayAction = CDelayTime.Delay(tData._DelayStart);
                CAction.CDelayTime tRotationStartDelayAction = CDelayTime.Delay(tData._DelayStart);

                CAction.CDelayTime tPositionEndDelayAction = CDelayTime.Delay(tData._DelayEnd);
                CAction.CDelayTime tRotationEndDelayAction = CDelayTime.Delay(tData._DelayEnd);

                

                CAction.CSetPosition tSetPosition = CAction.CSetPosition.SetPositionWith(tCameraTransform, tData._StartPosition, false);
                CAction.CMoveTo tMoveTo = CMoveTo.Move(tCameraTransform, tData._EndPosition, tData._Time);
                CAction.CEaseWRTCurve tEaseAction = CAction.CEaseWRTCurve.EaseWith(tMoveTo, tAnimationHandler.GetAnimationCurve(tData._PositionCurve));
                CAction.CSequence tPositionSequence;
                
                if (!useStartConditions )
                    tPositionSequence = CAction.CSequence.SequenceWithActions(tPositionStartDelayAction, tEaseAction,tPositionEndDelayAction);
                else
                    tPositionSequence = CAction.CSequence.SequenceWithActions(tSetPosition,tPositionStartDelayAction, tEaseAction, tPositionEndDelayAction);

                CAction.CSetEulerAngles tSetEulerAngles = CAction.CSetEulerAngles.SetEulerAnglesWith(tCameraTransform, tData._StartRotation, false);
                CAction.CRotateTo tRotateTo = CRotateTo.Rotate(tCameraTransform, tData._EndRotation, tData._Time,true,true);
                CAction.CEaseWRTCurve tRotateEaseAction = CAction.CEaseWRTCurve.EaseWith(tRotateTo, tAnimationHandler.GetAnimationCurve(tData._RotationCurve));
                CAction.CSequence tRotationSequence;
                
                if (!useStartConditions)
                    tRotationSequence = CAction.CSequence.SequenceWithActions(tRotationStartDelayAction, tRotateEaseAction,tRotationEndDelayAction);
                else
                    tRotationSequence = CAction.CSequence.SequenceWithActions(tSetEulerAngles, tRotationStartDelayAction, tRotateEaseAction, tRotationEndDelayAction);

                CAction.CSpawnAction tFinalAction = CAction.CSpawnAction.SpawnWithActions(tPositionSequence, tRotationSequence);

                tSequenceAction.AddAction(tFinalAction);
            }

            CAction.CRepeat tRepeatAction = CAction.CRepeat.Repeat(tSequenceAction, tSequenceData._Repeat);
            
            
            // callBack is the last action of the main sequence, so it runs once, after every
            // repeat; CameraAnimationComplete is handed to the set separately.
            CAction.CCallFunc tCallBackFunc = CAction.CCallFunc.CallBackWith(callBack);
            CAction.CSequence tMainSequence = CSequence.SequenceWithActions(tRepeatAction, tCallBackFunc);
            mAnimationSet = CActionSet.CreateWithMainAction(tMainSequence, CameraAnimationComplete, CAction.eActionUpdateMode.Update, CAction.eActionTimeMode.FPSDependant);
            CSharedActionsHandler.Instance.RunActionSet(mAnimationSet);
        }
    }

    

    /// <summary>
    /// Completion hook of the action set; clearing the field lets IsAnimatingCamera report false.
    /// </summary>
    private void CameraAnimationComplete()
    {
        mAnimationSet = null;
    }

    public bool IsAnimatingCamera()
    {
        return mAnimationSet != null;
    }

    /// <summary>
    /// Unlike the snap methods, this leaves the camera wherever the stopped animation put it.
    /// </summary>
    public  void StopAnimating()
    {
        if (mAnimationSet != null)
        {
            CSharedActionsHandler.Instance.StopActionSet(mAnimationSet);
            mAnimationSet = null;
        }
    }
}
