using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Base of every action. An action runs for _Duration seconds and sets its completion from 0
    /// to 1 through setCompletion, which subclasses override to move, scale, tint, and so on.
    /// runAction starts it (a "To" action reads its start values there); updateAction advances it
    /// by a time step; skipAction brings it to its end at once; cancelAction stops it where it is.
    /// </summary>
    public class CAction
    {
        /// <summary>
        /// Seconds the action takes. Zero or less means it ends as soon as it runs.
        /// </summary>
        public float _Duration = 0.0f;

        /// <summary>
        /// Completion gained per second, 1 / _Duration while running.
        /// </summary>
        protected float mfRate = 0.0f;
        protected float mfCompletion = 0.0f;
        protected ActionState meState = ActionState.ActionIdle;

        // Completion this close to 1 counts as 1, so that steps of 1/30 s end a 1 s action on
        // the 30th step despite float rounding.
        protected const float kfCompletionEpsilon = 0.0001f;

        public CAction()
        {
        }


        public virtual void runAction()
        {
            // A zero or negative duration has no usable rate, so the action ends at once.
            if (_Duration <= 0.0f)
            {
                skipAction();
                return;
            }

            mfRate = 1.0f / _Duration;
            mfCompletion = 0.0f;
            meState = ActionState.ActionRun;
        }


        /// <summary>
        /// Applies the action at a completion, 0 being its start and 1 its end. Eases may pass
        /// values outside 0..1.
        /// </summary>
        public virtual void setCompletion(float pfCompletion)
        {
        }


        /// <summary>
        /// Brings the action to its end at once, as if its time had run out.
        /// </summary>
        public virtual void skipAction()
        {
            if (meState == ActionState.ActionCancelled)
            {
                return;
            }

            mfCompletion = 1.0f;
            setCompletion(1.0f);

            // setCompletion may have cancelled the action (a target that went away).
            if (meState != ActionState.ActionCancelled)
            {
                meState = ActionState.ActionDone;
            }
        }


        /// <summary>
        /// Stops the action where it is; it sets nothing more and counts as over.
        /// </summary>
        public virtual void cancelAction()
        {
            meState = ActionState.ActionCancelled;
        }


        /// <summary>
        /// Advances a running action by pfDelta seconds and answers the part of pfDelta left
        /// over once it ends (0 while it is still running), so a sequence can hand that time to
        /// its next action. An action that is not running answers all of pfDelta.
        /// </summary>
        internal virtual float updateAction(float pfDelta)
        {
            if (meState != ActionState.ActionRun)
            {
                return pfDelta;
            }

            mfCompletion += pfDelta * mfRate;
            if (mfCompletion >= 1.0f - kfCompletionEpsilon)
            {
                float lfLeftOver = 0.0f;
                if (mfRate > 0.0f && mfCompletion > 1.0f)
                {
                    lfLeftOver = (mfCompletion - 1.0f) / mfRate;
                }

                mfCompletion = 1.0f;
                setCompletion(1.0f);
                if (meState == ActionState.ActionRun)
                {
                    meState = ActionState.ActionDone;
                }
                return lfLeftOver;
            }

            setCompletion(mfCompletion);
            return 0.0f;
        }


        internal ActionState getState()
        {
            return meState;
        }

        internal bool isRunning()
        {
            return meState == ActionState.ActionRun;
        }

        /// <summary>
        /// True once the action has ended, by reaching its end or by being cancelled.
        /// </summary>
        internal bool isOver()
        {
            return meState == ActionState.ActionDone || meState == ActionState.ActionCancelled;
        }

        internal float getCompletion()
        {
            return mfCompletion;
        }


        /// <summary>
        /// Linear interpolation that lands exactly on the end at completion 1.
        /// </summary>
        static protected float lerp(float pfFrom, float pfTo, float pfCompletion)
        {
            if (pfCompletion == 1.0f)
            {
                return pfTo;
            }
            return pfFrom + (pfTo - pfFrom) * pfCompletion;
        }

        static protected Vector3 lerp(Vector3 pvFrom, Vector3 pvTo, float pfCompletion)
        {
            return new Vector3(lerp(pvFrom.x, pvTo.x, pfCompletion), lerp(pvFrom.y, pvTo.y, pfCompletion), lerp(pvFrom.z, pvTo.z, pfCompletion));
        }

        static protected Color lerp(Color pFrom, Color pTo, float pfCompletion)
        {
            return new Color(lerp(pFrom.r, pTo.r, pfCompletion), lerp(pFrom.g, pTo.g, pfCompletion), lerp(pFrom.b, pTo.b, pfCompletion), lerp(pFrom.a, pTo.a, pfCompletion));
        }
    }
}
