/// <summary>
/// Byte-backed ambience states for the main menu, its slow-music variant, and being in or out of
/// the plane.
/// </summary>
public enum EAmbiState : byte
{
	EAS_None,
	EAS_MainMenu,
	EAS_MainMenuSlowMusic,
	EAS_InPlane,
	EAS_OutPlane,
	
}
