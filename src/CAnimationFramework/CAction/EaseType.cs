namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Which end of an elastic ease wobbles: EaseIn wobbles around the start and then shoots to
    /// the end; EaseOut shoots past the end and wobbles into it.
    /// </summary>
    public enum EaseType
    {
        EaseIn,
        EaseOut,
    }
}
