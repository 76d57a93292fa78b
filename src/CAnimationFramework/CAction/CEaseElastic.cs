using System;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Elastic ease: EaseOut overshoots the end and wobbles into it, EaseIn wobbles around the
    /// start and then shoots to the end. Completion 0 maps exactly to 0 and 1 exactly to 1.
    /// </summary>
    public class CEaseElastic : CEaseAction
    {
        // Period of the wobble, as a fraction of the action.
        private const float kfPeriod = 0.3f;

        private EaseType meEaseType = EaseType.EaseOut;

        public CEaseElastic()
        {
        }


        static public CEaseElastic EaseWith(CAction action, EaseType easeType)
        {
            CEaseElastic a = new CEaseElastic();
            a.actionWith(action, easeType);
            return a;
        }

        protected void actionWith(CAction action, EaseType easeType)
        {
            actionWith(action);
            meEaseType = easeType;
        }


        protected override float easeCompletion(float pfCompletion)
        {
            if (pfCompletion <= 0.0f)
            {
                return 0.0f;
            }
            if (pfCompletion >= 1.0f)
            {
                return 1.0f;
            }

            double ldShift = kfPeriod / 4.0;
            double ldTwoPi = 2.0 * Math.PI;
            double t = pfCompletion;
            if (meEaseType == EaseType.EaseIn)
            {
                // Mirror of EaseOut: small wobbles near the start that grow into the end.
                t = t - 1.0;
                return (float)(-Math.Pow(2.0, 10.0 * t) * Math.Sin((t - ldShift) * ldTwoPi / kfPeriod));
            }

            // For example completion 0.1 gives 1.25 (overshoot) and 0.5 about 1.016.
            return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t - ldShift) * ldTwoPi / kfPeriod) + 1.0);
        }
    }
}
