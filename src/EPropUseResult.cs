/// <summary>
/// Byte-backed outcome codes for using an item: EPUR_Done at zero, followed by EPUR_ColdDown,
/// EPUR_Number and EPUR_Invalid.
/// </summary>
public enum EPropUseResult : byte
{
	EPUR_Done,
	EPUR_ColdDown,
	EPUR_Number,
	EPUR_Invalid
}
