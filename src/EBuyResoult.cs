/// <summary>
/// Outcome of a purchase attempt: EBR_Done at zero, then no money, locked, or already at maximum
/// grade.
/// </summary>
public enum EBuyResoult
{
	EBR_Done,
	EBR_NoMoney,
	EBR_Locked,
	EBR_MaxGrade,

}
