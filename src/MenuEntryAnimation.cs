/*
 * Plays a menu entry animation on its own object. Start rescales the inspector start and end
 * values for the current screen aspect. Animate later snaps the transform to the start pose and
 * hands one combined move, scale, rotate and colour action to the shared action handler. Start
 * changes the serialized values in place, so if Animate is called before Start has run, the values
 * are used unscaled.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class MenuEntryAnimation : MonoBehaviour {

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
	
	// Use this for initialization
	void Start () {
        mfDefaultRatio = 4f / 3f;
        mfCurrentScreenRatio = (float)(Screen.width) / (float)(Screen.height);
        // The factor is the current aspect over 4:3. For 1920x1080, 1.778 / 1.333 gives about
        // 1.333; on a 4:3 screen it is 1, which leaves the values unchanged.
        mfResolutionFactor = mfCurrentScreenRatio / mfDefaultRatio;

        if (_bAdjustSizeAccordingToScreen)
        {
            _vStartScale.x = _vStartScale.x * mfResolutionFactor;
            _vStartScale.y = _vStartScale.y * mfResolutionFactor;

            _vEndScale.x = _vEndScale.x * mfResolutionFactor;
            _vEndScale.y = _vEndScale.y * mfResolutionFactor;

        }

        // Only the x of each position is scaled; y and z stay as authored.
        if (_bAdjustPositionAccordingToScreen)
        {
            _vStartPos.x = _vStartPos.x * mfResolutionFactor;
            _vEndPos.x = _vEndPos.x * mfResolutionFactor;
        }
	}
	
	public void Animate( System.Action callBack)
	{
		// Only position and scale are reset to the start pose; rotation and colour start from
		// whatever they currently are.
		gameObject.transform.position = _vStartPos;
		gameObject.transform.localScale = _vStartScale;
		
		//Create sequence actions
		
		Transform tempTransform = transform;
		
		CMoveTo moveAction = CMoveTo.Move(tempTransform, _vEndPos, _fMove);
		CScaleTo scaleAction = CScaleTo.Scale(tempTransform, _vEndScale, _fScale);
		
		CRotateTo rotateAction = CRotateTo.Rotate(tempTransform, _vEndRotation, _fRotate);
		CAction colorChangeAction = null;
		// Colour goes to the sprite when there is a SpriteRenderer, else to the MeshRenderer's
		// material, so the object needs one of the two.
		if(gameObject.GetComponent<SpriteRenderer>() != null)
		{
			colorChangeAction = CChangeSpriteColorTo.ChangeColor(gameObject.GetComponent<SpriteRenderer>(), _colEndColor, _fColorChange);
		}
		else
		{
			colorChangeAction = CChangeMaterialColorTo.ChangeColor(gameObject.GetComponent<MeshRenderer>().material, _colEndColor, _fColorChange);
		}
		
		CSpawnAction spawnAction = CSpawnAction.SpawnWithActions(moveAction, scaleAction, rotateAction, colorChangeAction);
		
		// callBack is passed to the action set together with the grouped action.
		CActionSet actionSet = CActionSet.CreateWithMainAction(spawnAction, callBack, eActionUpdateMode.Update, eActionTimeMode.FPSDependant );
		CSharedActionsHandler.Instance.RunActionSet(actionSet);
	}

}
