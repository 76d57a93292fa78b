/*
 * Places a transform at a stored position in a single step. The static factory fills the fields
 * through actionWith with a zero duration; runAction cancels instead of starting when the target
 * is gone, and setCompletion writes the position.
 */
using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Sets a transform's position at once when it runs: local unless isLocal is false (then world).
    /// </summary>
    public class CSetPosition : CAction
    {
        private Transform mTransform;
        private Vector3 mvPosition = new Vector3(0.0f, 0.0f, 0.0f);
        private bool mbLocal = true;

        public CSetPosition()
        {
        }


        static public CSetPosition SetPositionWith(Transform target, Vector3 position, bool isLocal = true)
        {
            CSetPosition a = new CSetPosition();
            a.actionWith(target, position, isLocal);
            return a;
        }

        protected void actionWith(Transform target, Vector3 position, bool isLocal)
        {
            mTransform = target;
            mvPosition = position;
            mbLocal = isLocal;
            _Duration = 0.0f;
        }


        public override void runAction()
        {
            // Unity's == also treats a destroyed transform as null, so an action whose target was
            // destroyed after it was built is cancelled rather than run.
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

            // pfCompletion is ignored, so the same position is written at every completion.
            if (mbLocal)
            {
                mTransform.localPosition = mvPosition;
            }
            else
            {
                mTransform.position = mvPosition;
            }
        }
    }
}
