namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Plays a sequence several times: a count of n plays it n times, 0 and 1 play it once, and
    /// -1 (any negative count) repeats it without end until its set is stopped or skipped.
    /// Skipping finishes the current pass and any passes still due; an endless repeat ends after
    /// its current pass. A pass that takes no time is played at most once per tick when endless.
    /// </summary>
    public class CRepeat : CAction
    {
        private CSequence mSequence = null;
        private int miRepeatCount = 0;
        private int miPassesDone = 0;

        public CRepeat()
        {
        }


        static public CRepeat Repeat(CSequence sequence, int count)
        {
            CRepeat a = new CRepeat();
            a.actionWith(sequence, count);
            return a;
        }

        protected void actionWith(CSequence sequence, int count)
        {
            mSequence = sequence;
            miRepeatCount = count;
            if (mSequence == null)
            {
                _Duration = 0.0f;
            }
            else if (isEndless())
            {
                _Duration = float.PositiveInfinity;
            }
            else
            {
                _Duration = mSequence._Duration * totalPasses();
            }
        }


        private bool isEndless()
        {
            return miRepeatCount < 0;
        }

        private int totalPasses()
        {
            return System.Math.Max(1, miRepeatCount);
        }


        public override void runAction()
        {
            if (mSequence == null)
            {
                skipAction();
                return;
            }

            miPassesDone = 0;
            mfCompletion = 0.0f;
            meState = ActionState.ActionRun;
            mSequence.runAction();
            if (meState != ActionState.ActionRun)
            {
                return;
            }

            // The pass may have ended as it ran (no time in it).
            advance(0.0f);
        }


        internal override float updateAction(float pfDelta)
        {
            if (meState != ActionState.ActionRun)
            {
                return pfDelta;
            }
            return advance(pfDelta);
        }


        private float advance(float pfDelta)
        {
            float lfLeft = pfDelta;
            while (meState == ActionState.ActionRun)
            {
                if (mSequence.isRunning())
                {
                    if (lfLeft <= 0.0f)
                    {
                        return 0.0f;
                    }

                    lfLeft = mSequence.updateAction(lfLeft);
                    if (meState != ActionState.ActionRun || mSequence.isRunning())
                    {
                        return 0.0f;
                    }
                }

                // The pass has ended.
                miPassesDone++;
                if (!isEndless())
                {
                    mfCompletion = (float)miPassesDone / totalPasses();
                }
                if (!isEndless() && miPassesDone >= totalPasses())
                {
                    mfCompletion = 1.0f;
                    meState = ActionState.ActionDone;
                    return lfLeft;
                }

                mSequence.runAction();
                if (meState != ActionState.ActionRun)
                {
                    return 0.0f;
                }

                // An endless repeat of a pass that takes no time would never leave this loop.
                if (isEndless() && !mSequence.isRunning())
                {
                    return 0.0f;
                }
            }
            return 0.0f;
        }


        public override void skipAction()
        {
            if (meState == ActionState.ActionDone || meState == ActionState.ActionCancelled)
            {
                return;
            }

            if (mSequence == null)
            {
                base.skipAction();
                return;
            }

            if (meState == ActionState.ActionIdle)
            {
                runAction();
                if (meState != ActionState.ActionRun)
                {
                    return;
                }
            }

            // Finish the current pass.
            if (mSequence.isRunning())
            {
                mSequence.skipAction();
            }
            if (meState != ActionState.ActionRun)
            {
                return;
            }
            miPassesDone++;

            // Play out the passes still due; an endless repeat stops here.
            if (!isEndless())
            {
                while (miPassesDone < totalPasses())
                {
                    mSequence.runAction();
                    if (mSequence.isRunning())
                    {
                        mSequence.skipAction();
                    }
                    if (meState != ActionState.ActionRun)
                    {
                        return;
                    }
                    miPassesDone++;
                }
            }

            mfCompletion = 1.0f;
            meState = ActionState.ActionDone;
        }


        public override void cancelAction()
        {
            base.cancelAction();
            if (mSequence != null && mSequence.isRunning())
            {
                mSequence.cancelAction();
            }
        }
    }
}
