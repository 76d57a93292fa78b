namespace CAnimationFramework.CAction
{
    /// <summary>
    /// How much time an action set gains per tick. FPSDependant: one animation frame of
    /// 1 / frame rate (CSharedActionsHandler.SetAnimationFrameRate, 30 by default) scaled by
    /// Time.timeScale, so gameplay animation stops while the game is paused. FPSIndependant: the
    /// real (unscaled) frame time, so menus still animate while paused.
    /// </summary>
    public enum eActionTimeMode
    {
        FPSDependant,
        FPSIndependant,
    }
}
