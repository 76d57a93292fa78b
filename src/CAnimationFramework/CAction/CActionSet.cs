using System;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// One main action with an optional callback, ticked by CSharedActionsHandler in its Update
    /// or FixedUpdate (update mode) with the time of the time mode. The callback runs once, when
    /// the main action ends or when the set is skipped. A set that is stopped, or whose main
    /// action is cancelled because its target went away, ends without calling back.
    /// </summary>
    public class CActionSet
    {
        private CAction mMainAction = null;
        private Action mCallBack = null;
        private eActionUpdateMode meUpdateMode = eActionUpdateMode.Update;
        private eActionTimeMode meTimeMode = eActionTimeMode.FPSDependant;

        private bool mbStarted = false;
        private bool mbEnded = false;
        private bool mbStopped = false;

        public CActionSet()
        {
        }


        static public CActionSet CreateWithMainAction(CAction action, Action callBack, eActionUpdateMode updateMode, eActionTimeMode timeMode)
        {
            CActionSet a = new CActionSet();
            a.actionWith(action, callBack, updateMode, timeMode);
            return a;
        }

        static public CActionSet CreateWithMainAction(CAction action, eActionUpdateMode updateMode, eActionTimeMode timeMode)
        {
            return CreateWithMainAction(action, null, updateMode, timeMode);
        }

        protected void actionWith(CAction action, Action callBack, eActionUpdateMode updateMode, eActionTimeMode timeMode)
        {
            mMainAction = action;
            mCallBack = callBack;
            meUpdateMode = updateMode;
            meTimeMode = timeMode;
        }


        public eActionUpdateMode UpdateMode
        {
            get { return meUpdateMode; }
        }

        public eActionTimeMode TimeMode
        {
            get { return meTimeMode; }
        }

        /// <summary>
        /// True once the set has ended: finished, skipped or stopped.
        /// </summary>
        public bool IsEnded
        {
            get { return mbEnded; }
        }


        /// <summary>
        /// Brings every action of the set to its end, in order (CCallFuncs call, moves land on
        /// their ends, an endless CRepeat ends after its current pass), removes the set from
        /// the handler and runs the callback. Does nothing on a set that has already ended.
        /// </summary>
        public void Skip()
        {
            if (mbEnded)
            {
                return;
            }

            mbEnded = true;
            CSharedActionsHandler.Instance.removeActionSet(this);

            if (mMainAction != null)
            {
                if (!mbStarted)
                {
                    mbStarted = true;
                    mMainAction.runAction();
                }
                if (!mbStopped && !mMainAction.isOver())
                {
                    mMainAction.skipAction();
                }
            }

            // A callback inside the set may have stopped it meanwhile.
            if (!mbStopped && mCallBack != null)
            {
                mCallBack();
            }
        }


        /// <summary>
        /// Runs the main action: "To" actions read their start values now, and actions that take
        /// no time at the start of the set (CSet..., CCallFunc) act now.
        /// </summary>
        internal void start()
        {
            if (mbStarted || mbEnded)
            {
                return;
            }

            mbStarted = true;
            if (mMainAction != null)
            {
                mMainAction.runAction();
            }
        }


        /// <summary>
        /// Advances the main action by pfDelta seconds and ends the set once it is over.
        /// </summary>
        internal void tick(float pfDelta)
        {
            if (mbEnded)
            {
                return;
            }

            if (!mbStarted)
            {
                start();
            }

            if (mMainAction != null && mMainAction.isRunning())
            {
                mMainAction.updateAction(pfDelta);

                // A callback inside the set may have stopped or skipped it.
                if (mbEnded)
                {
                    return;
                }
            }

            if (mMainAction == null || mMainAction.isOver())
            {
                mbEnded = true;
                CSharedActionsHandler.Instance.removeActionSet(this);
                bool lbCancelled = (mMainAction != null && mMainAction.getState() == ActionState.ActionCancelled);
                if (!lbCancelled && mCallBack != null)
                {
                    mCallBack();
                }
            }
        }


        /// <summary>
        /// Ends the set where it is, without calling anything. Works also from a callback of the
        /// set itself, while it is being skipped.
        /// </summary>
        internal void stop()
        {
            if (mbStopped)
            {
                return;
            }

            mbStopped = true;
            mbEnded = true;
            if (mMainAction != null && mMainAction.isRunning())
            {
                mMainAction.cancelAction();
            }
        }
    }
}
