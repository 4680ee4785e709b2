/// <summary>
/// Tells apart the first and second console player; ECP_P1 is zero and ECP_P2 is one.
/// </summary>
public enum EConsolePlayer
{
	ECP_P1,
	ECP_P2
}
