/// <summary>
/// What a throw left standing: everything down, a spare, some pins down, a split, or no pin down.
/// </summary>
public enum eScoreState
{
	Strike,
	Spare,
	Hit,
	Split,
	Miss
}
