/*
 * Runs several actions side by side as one action. actionWith keeps the non-null children and
 * takes the longest child duration as its own. runAction starts every child, and updateAction
 * hands each still-running child the same tick, finishing once none is left running. After each
 * child call it checks its own state, because a child's callback can stop, skip or cancel this
 * spawn.
 */
using System.Collections.Generic;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Runs its actions together; it ends when the longest one ends. A cancelled action (its
    /// target went away) counts as ended.
    /// </summary>
    public class CSpawnAction : CAction
    {
        private List<CAction> mActionList = new List<CAction>();
        private float mfElapsed = 0.0f;

        public CSpawnAction()
        {
        }


        static public CSpawnAction SpawnWithActions(params CAction[] actions)
        {
            CSpawnAction a = new CSpawnAction();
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
                    if (actions[i] != null)
                    {
                        mActionList.Add(actions[i]);
                        // The longest child sets the length: children of 0.5 and 2 seconds give 2.
                        _Duration = System.Math.Max(_Duration, actions[i]._Duration);
                    }
                }
            }
        }


        public override void runAction()
        {
            mfElapsed = 0.0f;
            mfCompletion = 0.0f;
            meState = ActionState.ActionRun;

            for (int i = 0; i < mActionList.Count; i++)
            {
                mActionList[i].runAction();
                // A child's runAction may set off a callback that changes this spawn's state;
                // starting further children would then be wrong.
                if (meState != ActionState.ActionRun)
                {
                    return;
                }
            }

            // With no children, or children that all end or cancel as they start, the spawn is
            // done at once.
            if (!anyRunning())
            {
                mfCompletion = 1.0f;
                meState = ActionState.ActionDone;
            }
        }


        internal override float updateAction(float pfDelta)
        {
            if (meState != ActionState.ActionRun)
            {
                return pfDelta;
            }

            // The time left over is what the longest of the actions ending now did not use.
            float lfLeftOver = pfDelta;
            bool lbRunning = false;
            for (int i = 0; i < mActionList.Count; i++)
            {
                CAction lAction = mActionList[i];
                if (!lAction.isRunning())
                {
                    continue;
                }

                // Every running child gets the whole pfDelta, since they share the same span of
                // time.
                float lfLeft = lAction.updateAction(pfDelta);
                if (meState != ActionState.ActionRun)
                {
                    return 0.0f;
                }

                if (lAction.isRunning())
                {
                    lbRunning = true;
                }
                else
                {
                    // Only children ending in this tick count: if one ends with 0.06 of a 0.1 tick
                    // left and another with 0.02, the spawn returns 0.02, the share the last one
                    // to end did not use.
                    lfLeftOver = System.Math.Min(lfLeftOver, lfLeft);
                }
            }

            if (lbRunning)
            {
                mfElapsed += pfDelta;
                // A zero or infinite duration gives no usable ratio, so completion is then left as
                // it was.
                if (_Duration > 0.0f && !float.IsInfinity(_Duration))
                {
                    mfCompletion = System.Math.Min(mfElapsed / _Duration, 1.0f);
                }
                return 0.0f;
            }

            mfCompletion = 1.0f;
            meState = ActionState.ActionDone;
            return lfLeftOver;
        }


        /// <summary>
        /// Brings every action to its end, in the order they were given.
        /// </summary>
        public override void skipAction()
        {
            if (meState == ActionState.ActionDone || meState == ActionState.ActionCancelled)
            {
                return;
            }

            // An idle spawn is started first so its children exist as running actions that can be
            // skipped.
            if (meState == ActionState.ActionIdle)
            {
                runAction();
                if (meState != ActionState.ActionRun)
                {
                    return;
                }
            }

            for (int i = 0; i < mActionList.Count; i++)
            {
                if (mActionList[i].isRunning())
                {
                    mActionList[i].skipAction();
                }
                if (meState != ActionState.ActionRun)
                {
                    return;
                }
            }

            mfCompletion = 1.0f;
            meState = ActionState.ActionDone;
        }


        public override void cancelAction()
        {
            base.cancelAction();
            for (int i = 0; i < mActionList.Count; i++)
            {
                // Only running children are cancelled; ended ones keep their state.
                if (mActionList[i].isRunning())
                {
                    mActionList[i].cancelAction();
                }
            }
        }


        private bool anyRunning()
        {
            for (int i = 0; i < mActionList.Count; i++)
            {
                if (mActionList[i].isRunning())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
