/*
 * On Start, queues one three-second rotation of this transform from 720 to 0 degrees on X, eased
 * by _Curve, on the shared action handler.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class Constantrotation : MonoBehaviour {

	public AnimationCurve _Curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	void Start () {
		CRotateFromTo rotateAction =  CRotateFromTo.Rotate(transform, new Vector3(720, 0, 0), new Vector3(0, 0, 0), 3, true);
		CEaseWRTCurve easeWithCurveAnim = CEaseWRTCurve.EaseWith(rotateAction, _Curve);
		CActionSet actionSet = CActionSet.CreateWithMainAction (easeWithCurveAnim, null, eActionUpdateMode.Update, eActionTimeMode.FPSDependant);
		CSharedActionsHandler.Instance.RunActionSet (actionSet);
	}
}
