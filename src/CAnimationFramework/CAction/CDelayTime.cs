namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Waits for its duration and changes nothing.
    /// </summary>
    public class CDelayTime : CAction
    {
        public CDelayTime()
        {
        }


        static public CDelayTime Delay(float time)
        {
            CDelayTime a = new CDelayTime();
            a.actionWith(time);
            return a;
        }

        protected void actionWith(float time)
        {
            _Duration = time;
        }
    }
}
