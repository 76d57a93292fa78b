namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Base of the eases: runs an inner action over the inner action's duration and passes it
    /// the completion mapped through easeCompletion. Skipping brings the inner action to its end.
    /// </summary>
    public class CEaseAction : CAction
    {
        protected CAction mAction = null;

        public CEaseAction()
        {
        }


        protected void actionWith(CAction action)
        {
            mAction = action;
            _Duration = (mAction != null) ? mAction._Duration : 0.0f;
        }


        /// <summary>
        /// Maps a completion 0..1 to the completion given to the inner action.
        /// </summary>
        protected virtual float easeCompletion(float pfCompletion)
        {
            return pfCompletion;
        }


        public override void runAction()
        {
            if (mAction == null)
            {
                base.runAction();
                return;
            }

            // The inner action reads its start values now; its duration is the ease's.
            _Duration = mAction._Duration;
            mAction.runAction();
            if (mAction.isOver())
            {
                // The inner action ended as it ran (no duration, or its target is gone).
                mfCompletion = 1.0f;
                meState = (mAction.getState() == ActionState.ActionCancelled) ? ActionState.ActionCancelled : ActionState.ActionDone;
                return;
            }

            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            if (mAction == null)
            {
                return;
            }

            mAction.setCompletion(easeCompletion(pfCompletion));
            if (mAction.getState() == ActionState.ActionCancelled)
            {
                cancelAction();
            }
        }


        public override void skipAction()
        {
            if (meState == ActionState.ActionCancelled || meState == ActionState.ActionDone)
            {
                return;
            }

            if (mAction != null)
            {
                if (mAction.getState() == ActionState.ActionIdle)
                {
                    mAction.runAction();
                }
                if (mAction.isRunning())
                {
                    mAction.skipAction();
                }
                if (mAction.getState() == ActionState.ActionCancelled)
                {
                    meState = ActionState.ActionCancelled;
                    return;
                }
            }

            // A callback inside the inner action may have cancelled this ease meanwhile.
            if (meState != ActionState.ActionCancelled)
            {
                mfCompletion = 1.0f;
                meState = ActionState.ActionDone;
            }
        }


        public override void cancelAction()
        {
            base.cancelAction();
            if (mAction != null && mAction.isRunning())
            {
                mAction.cancelAction();
            }
        }
    }
}
