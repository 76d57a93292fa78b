using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Turns a transform from given euler angles to others, local unless isLocal is false (then
    /// world angles). The angles are interpolated as numbers, so 720 to 0 is two full turns.
    /// </summary>
    public class CRotateFromTo : CAction
    {
        private Transform mTransform;
        private Vector3 mvStartAngles = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 mvDestinationAngles = new Vector3(0.0f, 0.0f, 0.0f);
        private bool mbLocal = true;

        public CRotateFromTo()
        {
        }


        static public CRotateFromTo Rotate(Transform target, Vector3 fromAngles, Vector3 toAngles, float time, bool isLocal = true)
        {
            CRotateFromTo a = new CRotateFromTo();
            a.actionWith(target, fromAngles, toAngles, time, isLocal);
            return a;
        }

        protected void actionWith(Transform target, Vector3 fromAngles, Vector3 toAngles, float time, bool isLocal)
        {
            mTransform = target;
            mvStartAngles = fromAngles;
            mvDestinationAngles = toAngles;
            _Duration = time;
            mbLocal = isLocal;
        }


        public override void runAction()
        {
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            // The turn starts from its given angles at once.
            setCompletion(0.0f);
            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            Vector3 lvAngles = lerp(mvStartAngles, mvDestinationAngles, pfCompletion);
            if (mbLocal)
            {
                mTransform.localEulerAngles = lvAngles;
            }
            else
            {
                mTransform.eulerAngles = lvAngles;
            }
        }
    }
}
