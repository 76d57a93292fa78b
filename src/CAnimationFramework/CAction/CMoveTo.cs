using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Moves a transform from where it is when the action runs to a destination, in local
    /// coordinates unless isLocal is false (then world position).
    /// </summary>
    public class CMoveTo : CAction
    {
        private Transform mTransform;
        private Vector3 mvStartPos = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 mvDestinationPos = new Vector3(0.0f, 0.0f, 0.0f);
        private bool mbLocal = true;

        public CMoveTo()
        {
        }


        static public CMoveTo Move(Transform target, Vector3 destination, float time, bool isLocal = true)
        {
            CMoveTo a = new CMoveTo();
            a.actionWith(target, destination, time, isLocal);
            return a;
        }

        protected void actionWith(Transform target, Vector3 destination, float time, bool isLocal)
        {
            mTransform = target;
            mvDestinationPos = destination;
            _Duration = time;
            mbLocal = isLocal;
        }


        public override void runAction()
        {
            // A destroyed target compares equal to null, so the action cancels instead of throwing.
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            // Start is read when the action runs, not when it is built.
            mvStartPos = mbLocal ? mTransform.localPosition : mTransform.position;
            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            Vector3 lvPos = lerp(mvStartPos, mvDestinationPos, pfCompletion);
            if (mbLocal)
            {
                mTransform.localPosition = lvPos;
            }
            else
            {
                mTransform.position = lvPos;
            }
        }
    }
}
