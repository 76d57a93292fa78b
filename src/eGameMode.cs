/// <summary>
/// The four game modes, numbered as PlayerPrefs "ModeNo" stores them; a missing key reads as 0,
/// which no mode has.
/// </summary>
public enum eGameMode
{
	Practice = 1,
	QuickStrike = 2,
	PassAndPlay = 3,
	TrickShot = 4
}
