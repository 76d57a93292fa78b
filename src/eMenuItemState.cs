/// <summary>
/// Menu item animation states named by the MenuEdit editor tool.
/// </summary>
public enum eMenuItemState
{
	Enter
}
