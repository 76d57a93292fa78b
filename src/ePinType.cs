/// <summary>
/// A normal pin, or a red pin that a trick shot must not knock down.
/// </summary>
public enum ePinType
{
	Normal,
	Red
}
