/// <summary>
/// Phases of the player's turn, in the order they come.
/// </summary>
public enum ePlayerState
{
	None,
	AdjustingPosition,
	Ready_To_Throw,
	Threw_Ball
}
