/// <summary>
/// Five throw slots; ECT_0 is declared last, so its value is 4, while ECT_1 is 0.
/// </summary>
public enum EConsoleThrow
{
	ECT_1,
	ECT_2,
	ECT_3,
	ECT_4,
	ECT_0
}
