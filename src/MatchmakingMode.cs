/// <summary>
/// Byte-backed matchmaking strategies: filling a room, serial matching, or random matching.
/// </summary>
public enum MatchmakingMode : byte
{
	FillRoom,
	SerialMatching,
	RandomMatching
}
