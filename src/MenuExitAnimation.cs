/*
 * Plays a menu exit animation on its own object and uses the same screen-aspect adjustment as the
 * entry animation. Start scales the authored start and end values once. ExitAnim snaps position
 * and scale to the start values, then runs a combined move, scale, rotate and sprite colour action
 * through the shared action handler, with an empty method as the completion callback.
 */
using UnityEngine;

using CAnimationFramework.CAction;

public class MenuExitAnimation : MonoBehaviour {

    public bool _bAdjustSizeAccordingToScreen;
    public bool _bAdjustPositionAccordingToScreen;

    private Vector3 mvScale;
    private Vector3 mvPosition;

    private float mfDefaultRatio;
    private float mfCurrentScreenRatio;
    private Vector3 mvObjPos;
    private Vector3 mvObjScale;
    public float mfResolutionFactor;

	public float _fMove;
	public float _fScale;
	public float _fRotate;
	public float _fColorChange;
	
	public Vector3 _vStartPos;
	public Vector3 _vEndPos;
	
	public Vector3 _vStartScale;
	public Vector3 _vEndScale;
	
	public Vector3 _vStartRotation;
	public Vector3 _vEndRotation;
	
	public Color _colStartColor;
	public Color _colEndColor;

    # region UnityCallbacks

    //Use for Initialization
    void Start()
    {
        mfDefaultRatio = 4f / 3f;
        mfCurrentScreenRatio = (float)(Screen.width) / (float)(Screen.height);
        // With the 4:3 reference, a 16:10 screen (1.6) gives a factor of 1.2, so a start scale x
        // of 2 becomes 2.4.
        mfResolutionFactor = mfCurrentScreenRatio / mfDefaultRatio;

        if (_bAdjustSizeAccordingToScreen)
        {
            _vStartScale.x = _vStartScale.x * mfResolutionFactor;
            _vStartScale.y = _vStartScale.y * mfResolutionFactor;

            _vEndScale.x = _vEndScale.x * mfResolutionFactor;
            _vEndScale.y = _vEndScale.y * mfResolutionFactor;

        }

        if (_bAdjustPositionAccordingToScreen)
        {
            _vStartPos.x = _vStartPos.x * mfResolutionFactor;
            _vEndPos.x = _vEndPos.x * mfResolutionFactor;
        }

    }
    # endregion

	public void ExitAnim () {
		gameObject.transform.position = _vStartPos;
		gameObject.transform.localScale = _vStartScale;
		
		//Create sequence actions
		
		Transform tempTransform = transform;
		
		CMoveTo moveAction = CMoveTo.Move(tempTransform, _vEndPos, _fMove);
		CScaleTo scaleAction = CScaleTo.Scale(tempTransform, _vEndScale, _fScale);
		
		CRotateTo rotateAction = CRotateTo.Rotate(tempTransform, _vEndRotation, _fRotate);
		// Unlike the entry animation, only a SpriteRenderer is used here, so ExitAnim needs one on
		// this object.
		CChangeSpriteColorTo colorChangeAction = CChangeSpriteColorTo.ChangeColor(gameObject.GetComponent<SpriteRenderer>(), _colEndColor, _fColorChange);
		
		CSpawnAction spawnAction = CSpawnAction.SpawnWithActions(moveAction, scaleAction, rotateAction, colorChangeAction);
		
		CActionSet actionSet = CActionSet.CreateWithMainAction(spawnAction, AnimationComplete, eActionUpdateMode.Update, eActionTimeMode.FPSDependant );
		CSharedActionsHandler.Instance.RunActionSet(actionSet);
	}
    /// <summary>
    /// Empty method given to the action set as the completion callback.
    /// </summary>
    private void AnimationComplete()
    {
    }

}
