/// <summary>
/// The cheer messages. The value indexes HUDCheering._MessageList and DisplayCheering._MessageList,
/// so those arrays hold one sprite per value in this order (the order both switch statements use).
/// </summary>
public enum eAnimatedMessageType
{
	Strike,
	Spare,
	Split,
	Miss,
	Nice,
	Great,
	Ready,
	Retry
}
