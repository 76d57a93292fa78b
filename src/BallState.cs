/*
 * Names three ball stages: ready to throw, moving, adjusting position.
 */
using UnityEngine;

public enum BallState
{
	Ready_To_Throw,
	Ball_Moving,
	Ball_AdjustingPosition
}
