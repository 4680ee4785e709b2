/// <summary>
/// Int sound constants with explicit values rather than a sequence; ESC_Limit is 8 even though it
/// follows ESC_AutoOcclude at 256.
/// </summary>
public enum ESoundConst : int
{
	ESC_VeryHigh = 5, 
	ESC_High = 10,
	ESC_Mid = 127,
	ESC_Low = 240,
	ESC_AutoOcclude = 256,
	ESC_Limit = 8,
	ESC_BombSource = 3,
	ESC_LimitSD = 4,
	ESC_BombSourceSD = 2,
}
