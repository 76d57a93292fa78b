/*
 * Tints a SpriteRenderer's colour over time, all four channels included. The start colour is read
 * when the action runs, so it continues from whatever colour earlier actions in a sequence left.
 */
using UnityEngine;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Tints a sprite from its colour when the action runs to a target colour (alpha included).
    /// </summary>
    public class CChangeSpriteColorTo : CAction
    {
        private SpriteRenderer mSpriteRenderer;
        private Color mStartColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        private Color mDestinationColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        public CChangeSpriteColorTo()
        {
        }


        static public CChangeSpriteColorTo ChangeColor(SpriteRenderer target, Color color, float time)
        {
            CChangeSpriteColorTo a = new CChangeSpriteColorTo();
            a.actionWith(target, color, time);
            return a;
        }

        protected void actionWith(SpriteRenderer target, Color color, float time)
        {
            mSpriteRenderer = target;
            mDestinationColor = color;
            _Duration = time;
        }


        public override void runAction()
        {
            if (mSpriteRenderer == null)
            {
                cancelAction();
                return;
            }

            // A duration of zero or less makes base.runAction skip to the end, so the destination
            // colour is set at once.
            mStartColor = mSpriteRenderer.color;
            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            // If the sprite is destroyed mid-run, the action cancels here, and updateAction then
            // leaves the state cancelled rather than done.
            if (mSpriteRenderer == null)
            {
                cancelAction();
                return;
            }

            mSpriteRenderer.color = lerp(mStartColor, mDestinationColor, pfCompletion);
        }
    }
}
