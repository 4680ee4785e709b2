/// <summary>
/// Pairs an integer action code with a status string as one value.
/// </summary>
public struct SSendingData
{
	public int m_iAction;

	public string m_sStatus;
}
