/// <summary>
/// Holds one score entry: presence flag, ID, name, long score and player flag.
/// </summary>
public struct SShowScoreData
{
	public bool m_bHasScore;

	public string m_sID;

	public string m_sName;

	public long m_iScore;

	public bool m_bIsPlayer;
}
