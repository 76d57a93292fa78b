/*
 * Writes stored euler angles onto a transform in a single step. The static factory fills the
 * fields through actionWith with a zero duration; runAction cancels instead of starting when the
 * target is gone, and setCompletion writes the angles, local or world by mbLocal.
 */
using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Sets a transform's angles at once when it runs: local unless isLocal is false (then world).
    /// </summary>
    public class CSetEulerAngles : CAction
    {
        private Transform mTransform;
        private Vector3 mvEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        private bool mbLocal = true;

        public CSetEulerAngles()
        {
        }


        static public CSetEulerAngles SetEulerAnglesWith(Transform target, Vector3 angles, bool isLocal = true)
        {
            CSetEulerAngles a = new CSetEulerAngles();
            a.actionWith(target, angles, isLocal);
            return a;
        }

        protected void actionWith(Transform target, Vector3 angles, bool isLocal)
        {
            mTransform = target;
            mvEulerAngles = angles;
            mbLocal = isLocal;
            _Duration = 0.0f;
        }


        public override void runAction()
        {
            // Unity's == also reports a destroyed transform as null, so a target destroyed after
            // the action was built cancels the action here instead of running it.
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            // The completion value is never read, so any call lands the final angles.
            if (mbLocal)
            {
                mTransform.localEulerAngles = mvEulerAngles;
            }
            else
            {
                mTransform.eulerAngles = mvEulerAngles;
            }
        }
    }
}
