/// <summary>
/// Holds three integers, m_iType, m_iItem and m_iOneGame, as one value-type record.
/// </summary>
public struct SMissionCache
{
	public int m_iType;
	public int m_iItem;
	public int m_iOneGame;
}
