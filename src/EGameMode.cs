/// <summary>
/// Byte-backed game modes, several single-player variants and one dual-player mode, with values
/// zero to four.
/// </summary>
public enum EGameMode : byte
{
	EGM_SinglePlayerTest,
	EGM_SinglePlayer,
	EGM_SinglePlayerFirst,
	EGM_SinglePlayerTestDual,
	EGM_DualPlayer
}
