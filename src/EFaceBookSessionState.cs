/// <summary>
/// Byte-backed session states EFBSS_NotLogin, EFBSS_Read and EFBSS_Write, with values zero to two.
/// </summary>
public enum EFaceBookSessionState : byte
{
	EFBSS_NotLogin,
	EFBSS_Read,
	EFBSS_Write
}
