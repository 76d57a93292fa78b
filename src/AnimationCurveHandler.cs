/*
 * Serves curves by index; an out-of-range index, including the -1 default used by camera steps,
 * yields a linear 0-to-1 curve.
 */
using UnityEngine;

public class AnimationCurveHandler : MonoBehaviour 
{
    public AnimationCurve[] _Curves = new AnimationCurve[0];

    public AnimationCurve GetAnimationCurve(int pId)
    {
        if (pId >= _Curves.Length || pId <0)
            return AnimationCurve.Linear(0,0,1,1);

        return _Curves[pId];
    }
}
