/*
 * Plays a one-shot throw hint as soon as the object wakes, then destroys itself. BeginAnimation
 * resets the hand and arrow, builds a single sequence and runs it on the shared action handler.
 * The sequence's last step, ResetPosition, puts everything back and destroys the object. OnDestroy
 * then stops the set if it is still held.
 */
using UnityEngine;
using CAnimationFramework.CAction;

public class ThrowAnimation : MonoBehaviour
{
    public SpriteRenderer _Hand;
    public SpriteRenderer _Arrow;

    private CActionSet mActionSet;

    void Awake()
    {
        BeginAnimation();
    }

    public void BeginAnimation()
    {
        Transform thisTransform = transform;

        // Both sprites start fully transparent, so nothing shows during the opening delay.
        _Hand.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        _Arrow.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        _Hand.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _Arrow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _Arrow.transform.localScale = new Vector3(1.0f, 0.5f, 1.0f);

        CAction delayAction = CDelayTime.Delay(3.0f);

        CAction handMoveAction = CMoveTo.Move(_Hand.transform, new Vector3(0.0f, 3.0f, 0.0f), 1.0f);
        CAction arrowMoveAction = CMoveTo.Move(_Arrow.transform, new Vector3(0.0f, 3.0f, 0.0f), 1.0f);
        CAction arrowScaleAction = CScaleTo.Scale(_Arrow.transform, new Vector3(1.0f, 0.75f, 1.0f), 1.0f);
        CAction handFadeInAction = CChangeSpriteColorTo.ChangeColor(_Hand, new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);
        CAction arrowFadeInAction = CChangeSpriteColorTo.ChangeColor(_Arrow, new Color(1.0f, 1.0f, 1.0f, 1.0f), 1.0f);

        CAction throwSpawnAction = CSpawnAction.SpawnWithActions(handMoveAction, arrowMoveAction, arrowScaleAction, 
                                                                                            handFadeInAction, arrowFadeInAction);

        CAction restoreAction = CRotateTo.Rotate(thisTransform, new Vector3(0.0f, 0.0f, 30.0f), 1.0f);
        CAction throwAction = CRotateTo.Rotate(thisTransform, new Vector3(0.0f, 0.0f, -30.0f), 2.0f);

        CAction handFadeOutAction = CChangeSpriteColorTo.ChangeColor(_Hand, new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
        CAction arrowFadeOutAction = CChangeSpriteColorTo.ChangeColor(_Arrow, new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);

        CAction fadeOutSpawn = CSpawnAction.SpawnWithActions(handFadeOutAction, arrowFadeOutAction);

        CAction resetPosition = CCallFunc.CallBackWith(ResetPosition);

        // Timeline: a 3 s wait; a 1 s fade-in while both sprites move to (0, 3, 0) and the arrow
        // stretches from 0.5 to 0.75 on y; a 1 s turn to 30 degrees; a 2 s swing to -30 degrees; a
        // 1 s fade-out; then ResetPosition. That is about 8 seconds in all.
        CAction mainSequence = CSequence.SequenceWithActions(delayAction, throwSpawnAction, restoreAction, throwAction, 
                                                                                            fadeOutSpawn, resetPosition);

        // No completion callback is passed, because ResetPosition, as the last action, already
        // ends the object.
        mActionSet = CActionSet.CreateWithMainAction(mainSequence, null, eActionUpdateMode.Update,
                                                                     eActionTimeMode.FPSDependant);

        CSharedActionsHandler.Instance.RunActionSet(mActionSet);
    }

    private void ResetPosition()
    {
        _Hand.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _Arrow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _Arrow.transform.localScale = new Vector3(1.0f, 0.5f, 1.0f);

        transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Whether destruction comes from ResetPosition or from an owner such as the QuickStrike
        // HUD, the set is taken out of the shared handler before its target transforms go away.
        if (mActionSet != null)
        {
            CSharedActionsHandler.Instance.StopActionSet(mActionSet);
            mActionSet = null;
        }
    }
}
