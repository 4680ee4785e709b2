/// <summary>
/// Gamepad hardware kinds; EGJT_Max is eleven, the number of kinds declared before it.
/// </summary>
public enum EGameJoyType
{
	EGJT_Ouya,
	EGJT_USB,
	EGJT_PS2,
	EGJT_PS3,
	EGJT_PSSZ1,
	EGJT_XBOX,
	EGJT_XBOXWireless,
	EGJT_XBOXSZ1,
	EGJT_HID,
	EGJT_Blank,
	EGJT_GameStick,
	EGJT_Max
	
}
