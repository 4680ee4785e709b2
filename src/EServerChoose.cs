/// <summary>
/// Byte-backed server choice: EU, AS, US or Game Center; ESC_Max is four.
/// </summary>
public enum EServerChoose : byte
{
	ESC_EU,
	ESC_AS,
	ESC_US,
	ESC_Gamecenter,
	ESC_Max
}
