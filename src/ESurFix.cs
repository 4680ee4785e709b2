/// <summary>
/// Byte-backed entries named for amounts from 0 to 1000000; their values are positions zero to six,
/// not the amounts themselves.
/// </summary>
public enum ESurFix : byte
{
	EPF_0,
	EPF_1000,
	EPF_5000,
	EPF_10000,
	EPF_100000,
	EPF_500000,
	EPF_1000000,
	EPF_Max
}
