/*
 * Tints a Material's colour over time: runAction records the current colour as the start, and each
 * setCompletion call writes the blend between that start and the destination colour.
 */
using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Tints a material from its colour when the action runs to a target colour (alpha included).
    /// </summary>
    public class CChangeMaterialColorTo : CAction
    {
        private Material mMaterial;
        private Color mStartColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        private Color mDestinationColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        public CChangeMaterialColorTo()
        {
        }


        static public CChangeMaterialColorTo ChangeColor(Material target, Color color, float time)
        {
            CChangeMaterialColorTo a = new CChangeMaterialColorTo();
            a.actionWith(target, color, time);
            return a;
        }

        protected void actionWith(Material target, Color color, float time)
        {
            mMaterial = target;
            mDestinationColor = color;
            _Duration = time;
        }


        public override void runAction()
        {
            // A destroyed material compares equal to null, so the action cancels and its set ends
            // without calling back.
            if (mMaterial == null)
            {
                cancelAction();
                return;
            }

            mStartColor = mMaterial.color;
            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            if (mMaterial == null)
            {
                cancelAction();
                return;
            }

            // For example, completion 0.25 from alpha 1 to alpha 0 gives alpha 0.75. Eased values
            // outside 0..1 overshoot past either colour.
            mMaterial.color = lerp(mStartColor, mDestinationColor, pfCompletion);
        }
    }
}
