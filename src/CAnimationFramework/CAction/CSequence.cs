using System.Collections.Generic;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Runs its actions one after another. An action that takes no time (a CCallFunc, a CSet...)
    /// ends as it runs and the next one starts in the same tick; time left over when an action
    /// ends goes on to the next. A cancelled action (its target went away) counts as ended.
    /// </summary>
    public class CSequence : CAction
    {
        private List<CAction> mActionList = new List<CAction>();
        private int miCurrentIndex = 0;
        private bool mbCurrentStarted = false;
        private float mfElapsed = 0.0f;

        public CSequence()
        {
        }


        static public CSequence SequenceWithActions(params CAction[] actions)
        {
            CSequence a = new CSequence();
            a.actionWith(actions);
            return a;
        }

        protected void actionWith(CAction[] actions)
        {
            _Duration = 0.0f;
            if (actions != null)
            {
                for (int i = 0; i < actions.Length; i++)
                {
                    AddAction(actions[i]);
                }
            }
        }


        /// <summary>
        /// Appends an action to run after the others. A null action is left out.
        /// </summary>
        public void AddAction(CAction action)
        {
            if (action == null)
            {
                return;
            }
            mActionList.Add(action);
            _Duration += System.Math.Max(0.0f, action._Duration);
        }


        public override void runAction()
        {
            miCurrentIndex = 0;
            mbCurrentStarted = false;
            mfElapsed = 0.0f;
            mfCompletion = 0.0f;
            meState = ActionState.ActionRun;

            // Runs the first action, and the following ones as long as they end at once.
            advance(0.0f);
        }


        internal override float updateAction(float pfDelta)
        {
            if (meState != ActionState.ActionRun)
            {
                return pfDelta;
            }

            float lfLeftOver = advance(pfDelta);
            mfElapsed += pfDelta - lfLeftOver;
            if (meState == ActionState.ActionRun && _Duration > 0.0f && !float.IsInfinity(_Duration))
            {
                mfCompletion = System.Math.Min(mfElapsed / _Duration, 1.0f);
            }
            return lfLeftOver;
        }


        /// <summary>
        /// Gives pfDelta seconds to the current action, moving on to the next whenever one ends.
        /// Answers the time left once the last action has ended.
        /// </summary>
        private float advance(float pfDelta)
        {
            float lfLeft = pfDelta;
            while (meState == ActionState.ActionRun)
            {
                if (miCurrentIndex >= mActionList.Count)
                {
                    mfCompletion = 1.0f;
                    meState = ActionState.ActionDone;
                    return lfLeft;
                }

                CAction lCurrent = mActionList[miCurrentIndex];
                if (!mbCurrentStarted)
                {
                    mbCurrentStarted = true;
                    lCurrent.runAction();

                    // A callback may have stopped or skipped the set this sequence is in.
                    if (meState != ActionState.ActionRun)
                    {
                        return 0.0f;
                    }
                }

                if (lCurrent.isRunning())
                {
                    if (lfLeft <= 0.0f)
                    {
                        return 0.0f;
                    }

                    lfLeft = lCurrent.updateAction(lfLeft);
                    if (meState != ActionState.ActionRun || lCurrent.isRunning())
                    {
                        return 0.0f;
                    }
                }

                miCurrentIndex++;
                mbCurrentStarted = false;
            }
            return 0.0f;
        }


        /// <summary>
        /// Brings the current action and every later one to its end, in order, running each one
        /// that had not started (so CCallFuncs call and moves land on their ends).
        /// </summary>
        public override void skipAction()
        {
            if (meState == ActionState.ActionDone || meState == ActionState.ActionCancelled)
            {
                return;
            }

            meState = ActionState.ActionRun;
            while (miCurrentIndex < mActionList.Count)
            {
                CAction lCurrent = mActionList[miCurrentIndex];
                if (!mbCurrentStarted)
                {
                    mbCurrentStarted = true;
                    lCurrent.runAction();
                }
                if (lCurrent.isRunning())
                {
                    lCurrent.skipAction();
                }

                // A callback may have stopped the set, or skipped this sequence already.
                if (meState != ActionState.ActionRun)
                {
                    return;
                }

                miCurrentIndex++;
                mbCurrentStarted = false;
            }

            mfCompletion = 1.0f;
            meState = ActionState.ActionDone;
        }


        public override void cancelAction()
        {
            base.cancelAction();
            if (miCurrentIndex < mActionList.Count && mActionList[miCurrentIndex].isRunning())
            {
                mActionList[miCurrentIndex].cancelAction();
            }
        }
    }
}
