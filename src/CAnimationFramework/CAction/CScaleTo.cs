using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Scales a transform from its local scale when the action runs to a target local scale.
    /// isLocal is taken for the call form; a world (lossy) scale cannot be set, so the scale is
    /// always local (every caller passes true or nothing).
    /// </summary>
    public class CScaleTo : CAction
    {
        private Transform mTransform;
        private Vector3 mvStartScale = new Vector3(1.0f, 1.0f, 1.0f);
        private Vector3 mvDestinationScale = new Vector3(1.0f, 1.0f, 1.0f);
        private bool mbLocal = true;

        public CScaleTo()
        {
        }


        static public CScaleTo Scale(Transform target, Vector3 scale, float time, bool isLocal = true)
        {
            CScaleTo a = new CScaleTo();
            a.actionWith(target, scale, time, isLocal);
            return a;
        }

        protected void actionWith(Transform target, Vector3 scale, float time, bool isLocal)
        {
            mTransform = target;
            mvDestinationScale = scale;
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

            mvStartScale = mTransform.localScale;
            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            mTransform.localScale = lerp(mvStartScale, mvDestinationScale, pfCompletion);
        }
    }
}
