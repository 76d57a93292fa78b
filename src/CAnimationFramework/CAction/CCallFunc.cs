using System;

namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Calls its callback once when it runs and ends at once. A null callback does nothing.
    /// </summary>
    public class CCallFunc : CAction
    {
        private Action mCallBack = null;
        private bool mbCalled = false;

        public CCallFunc()
        {
        }


        static public CCallFunc CallBackWith(Action callBack)
        {
            CCallFunc a = new CCallFunc();
            a.actionWith(callBack);
            return a;
        }

        protected void actionWith(Action callBack)
        {
            mCallBack = callBack;
            _Duration = 0.0f;
        }


        public override void runAction()
        {
            // Each run calls once more, so a CCallFunc inside a CRepeat calls on every pass.
            mbCalled = false;
            base.runAction();
        }


        public override void setCompletion(float pfCompletion)
        {
            // The flag is set before the call, so a callback that skips its own action set does
            // not call again.
            if (pfCompletion >= 1.0f && !mbCalled)
            {
                mbCalled = true;
                if (mCallBack != null)
                {
                    mCallBack();
                }
            }
        }
    }
}
