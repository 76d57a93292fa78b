using CAnimationFramework.CAction;
using UnityEngine;

/// <summary>
/// Runs move, scale and rotate on this object at the same time, each over 5 units of time.
/// </summary>
public class TrialAnimation : MonoBehaviour
{
    //*******************
    // Default Unity Functions
    //*******************
    private void Start()
    {
    	// Get current transform
    	Transform selfTransform = transform;
    	
		// Make pin move sequence
    	CMoveTo moveAction =  CMoveTo.Move(selfTransform, new Vector3(10, 0.0f, 0.0f), 5, true);
    	
    	// Make pin scale sequence
		CScaleTo scaleAction =  CScaleTo.Scale(selfTransform, new Vector3(2.0f, 2.0f, 2.0f), 5, true);
		
		// Make pin rotation sequence
		CRotateTo rotateAction =  CRotateTo.Rotate(selfTransform, new Vector3(180.0f, 0, 180.0f), 5, true, false);
    	
		// Spawn actions
		CSpawnAction allActions = CSpawnAction.SpawnWithActions(moveAction, scaleAction, rotateAction);
		// Null means no callback when the set finishes.
		CActionSet actionSet = CActionSet.CreateWithMainAction(allActions, null, eActionUpdateMode.Update, eActionTimeMode.FPSIndependant);
	   	
		// Finally run the action set
		CSharedActionsHandler.Instance.RunActionSet(actionSet);
    }
}
