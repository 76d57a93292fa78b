/*
 * Base for camera actions. Subclasses must override setCompletion, which otherwise logs a warning
 * and pauses the editor.
 */
using UnityEngine;

namespace CAnimationFramework.CAction
{
    public class CCameraAction : CAction
    {
        protected Camera mCamera;
        protected Transform mCameraTransform;
        protected Transform mTargetTransform;

        public CCameraAction()
        {
        }

        public override void setCompletion(float pfCompletion)
        {
            Debug.LogWarning("Need to override");
            Debug.Break();
        }
    }
}
