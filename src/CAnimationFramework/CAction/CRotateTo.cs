using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Turns a transform from its euler angles when the action runs to target euler angles,
    /// local unless isLocal is false (then world angles). Each angle is interpolated as a number,
    /// so 0 to 360 is a full turn, unless shortestPath is true: then each angle takes the shorter
    /// way round (350 to 10 turns 20 degrees), as the camera wants between authored poses.
    /// The angles land exactly on the target at the end.
    /// </summary>
    public class CRotateTo : CAction
    {
        private Transform mTransform;
        private Vector3 mvStartAngles = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 mvDestinationAngles = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 mvEndAngles = new Vector3(0.0f, 0.0f, 0.0f);
        private bool mbLocal = true;
        private bool mbShortestPath = false;

        public CRotateTo()
        {
        }


        static public CRotateTo Rotate(Transform target, Vector3 angles, float time, bool isLocal = true, bool shortestPath = false)
        {
            CRotateTo a = new CRotateTo();
            a.actionWith(target, angles, time, isLocal, shortestPath);
            return a;
        }

        protected void actionWith(Transform target, Vector3 angles, float time, bool isLocal, bool shortestPath)
        {
            mTransform = target;
            mvDestinationAngles = angles;
            _Duration = time;
            mbLocal = isLocal;
            mbShortestPath = shortestPath;
        }


        public override void runAction()
        {
            if (mTransform == null)
            {
                cancelAction();
                return;
            }

            // Start is read when the action runs.
            mvStartAngles = mbLocal ? mTransform.localEulerAngles : mTransform.eulerAngles;
            mvEndAngles = mvDestinationAngles;
            if (mbShortestPath)
            {
                mvEndAngles = new Vector3(mvStartAngles.x + shortestDelta(mvStartAngles.x, mvDestinationAngles.x),
                                          mvStartAngles.y + shortestDelta(mvStartAngles.y, mvDestinationAngles.y),
                                          mvStartAngles.z + shortestDelta(mvStartAngles.z, mvDestinationAngles.z));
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

            Vector3 lvAngles = (pfCompletion == 1.0f) ? mvDestinationAngles : lerp(mvStartAngles, mvEndAngles, pfCompletion);
            if (mbLocal)
            {
                mTransform.localEulerAngles = lvAngles;
            }
            else
            {
                mTransform.eulerAngles = lvAngles;
            }
        }


        /// <summary>
        /// The turn from one angle to another the shorter way round, in -180..180.
        /// </summary>
        static private float shortestDelta(float pfFrom, float pfTo)
        {
            float lfDelta = (pfTo - pfFrom) % 360.0f;
            if (lfDelta > 180.0f)
            {
                lfDelta -= 360.0f;
            }
            else if (lfDelta < -180.0f)
            {
                lfDelta += 360.0f;
            }
            return lfDelta;
        }
    }
}
