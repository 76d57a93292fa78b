namespace CAnimationFramework.CAction
{
    /// <summary>
    /// Whether CSharedActionsHandler ticks an action set in its Update or in its FixedUpdate.
    /// </summary>
    public enum eActionUpdateMode
    {
        Update,
        FixedUpdate,
    }
}
