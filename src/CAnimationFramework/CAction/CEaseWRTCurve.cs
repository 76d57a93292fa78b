using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Eases an action with respect to a curve: the inner action gets curve.Evaluate(completion).
    /// A null curve leaves the completion as it is.
    /// </summary>
    public class CEaseWRTCurve : CEaseAction
    {
        private AnimationCurve mCurve = null;

        public CEaseWRTCurve()
        {
        }


        static public CEaseWRTCurve EaseWith(CAction action, AnimationCurve curve)
        {
            CEaseWRTCurve a = new CEaseWRTCurve();
            a.actionWith(action, curve);
            return a;
        }

        protected void actionWith(CAction action, AnimationCurve curve)
        {
            actionWith(action);
            mCurve = curve;
        }


        protected override float easeCompletion(float pfCompletion)
        {
            if (mCurve == null)
            {
                return pfCompletion;
            }
            return mCurve.Evaluate(pfCompletion);
        }
    }
}
