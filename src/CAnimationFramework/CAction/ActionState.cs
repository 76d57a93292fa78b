namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Life of an action: built but not run yet, running, brought to its end, or cancelled (its
    /// target went away or its set was stopped). Done and cancelled actions are both over.
    /// </summary>
    public enum ActionState
    {
        ActionIdle,
        ActionRun,
        ActionDone,
        ActionCancelled,
    }
}
