using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Sets a transform's local scale at once when it runs. isLocal is taken for the call form; a
    /// world (lossy) scale cannot be set, so the scale is always local.
    /// </summary>
    public class CSetScale : CAction
    {
        private Transform mTransform;
        private Vector3 mvScale = new Vector3(0.0f, 0.0f, 0.0f);
        private bool mbLocal = true;

        public CSetScale()
        {
        }


        static public CSetScale SetScaleWith(Transform target, Vector3 scale, bool isLocal = true)
        {
            CSetScale a = new CSetScale();
            a.actionWith(target, scale, isLocal);
            return a;
        }

        protected void actionWith(Transform target, Vector3 scale, bool isLocal)
        {
            mTransform = target;
            mvScale = scale;
            mbLocal = isLocal;
            _Duration = 0.0f;
        }


        public override void runAction()
        {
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

            mTransform.localScale = mvScale;
        }
    }
}
