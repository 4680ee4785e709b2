/*
 * Holds one news entry with separate EN and CN title and content strings, a URL, a show time and
 * boolean flags.
 */
using System;

public struct SNewsContent
{
	public int m_iNewsID;

	public string m_sTitleEN;

	public string m_sContentEN;

	public string m_sTitleCN;

	public string m_sContentCN;

	public string m_sURL;

	public DateTime m_dtShowTime;

	public bool m_bNativePush;

	public bool m_bWithURL;

	public bool m_bHasENNews;

	public bool m_bHasCNNews;
}
