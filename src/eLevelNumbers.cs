/// <summary>
/// Trick shot level names for the XmlSaveData editor tool.
/// </summary>
public enum eLevelNumbers
{
	Level_1
}
