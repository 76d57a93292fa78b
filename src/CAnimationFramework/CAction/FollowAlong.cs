/*
 * Moves a target transform in a straight line toward a fixed destination as completion goes from 0
 * to 1, in local or world space. Follow builds the action and stores the camera, target and end
 * point. runAction then takes the start from the target's current position rather than the
 * startPos argument, and sets the rate from the duration. setCompletion places the target at the
 * start plus completion times the offset.
 */
using UnityEngine;

namespace CAnimationFramework.CAction
{
    public class FollowAlong : CCameraAction
    {
        private Vector3 mvStartPos = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 mvDestinationPos = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 mvCurPos = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 mvDiffPos = new Vector3(0.0f, 0.0f, 0.0f);
        private bool mbLocal = true;

        public FollowAlong()
        {
        }


        static public FollowAlong Follow(Camera camera, Transform targetObject, Vector3 startPos, Vector3 endPos, bool isLocal = true)
        {
            FollowAlong a = new FollowAlong();
            a.actionWith(camera, targetObject, startPos, endPos, isLocal);
            return a;
        }

        protected void actionWith(Camera camera, Transform targetObject, Vector3 startPos, Vector3 endPos, bool isLocal)
        {
            mvDestinationPos.Set(endPos.x, endPos.y, endPos.z);
            mvStartPos.Set(startPos.x, startPos.y, startPos.z);
            mCamera = camera;
            mCameraTransform = mCamera.transform;
            mTargetTransform = targetObject;
            mbLocal = isLocal;
        }


        public override void runAction()
        {
            mvStartPos = mTargetTransform.position;
            if (mbLocal)
            {
                mvStartPos = mTargetTransform.localPosition;
            }

            mvDiffPos.Set(mvDestinationPos.x - mvStartPos.x, mvDestinationPos.y - mvStartPos.y, mvDestinationPos.z - mvStartPos.z);

            // A duration of zero or less skips the action. Otherwise the rate is the reciprocal of
            // the duration, so a duration of 2 gives a rate of 0.5.
            if (_Duration <= 0.0f)
            {
                skipAction();
                return;
            }
            else
            {
                mfRate = 1.0f / _Duration;
                mfCompletion = 0.0f;
            }

            meState = ActionState.ActionRun;
        }


        public override void setCompletion(float pfCompletion)
        {
            // A destroyed target compares equal to null in Unity, so the action cancels instead of
            // throwing.
            if (mTargetTransform == null)
            {
                cancelAction();
                return;
            }

            // With a start of (0,0,0), a destination of (10,0,0) and a completion of 0.3, the
            // target is placed at (3,0,0).
            mvCurPos.Set(mvDiffPos.x * pfCompletion, mvDiffPos.y * pfCompletion, mvDiffPos.z * pfCompletion);
            mvCurPos.Set(mvStartPos.x + mvCurPos.x, mvStartPos.y + mvCurPos.y, mvStartPos.z + mvCurPos.z);
            if (mbLocal)
            {
                mTargetTransform.localPosition = mvCurPos;
            }
            else
            {
                mTargetTransform.position = mvCurPos;
            }
        }
    }
}
