/// <summary>
/// Kind of a MenuItem; MenuItemToggle marks itself as Toggle.
/// </summary>
public enum eMenuItemType
{
	Toggle
}
