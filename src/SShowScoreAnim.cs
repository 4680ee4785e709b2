/*
 * Holds a panel with position, size and time, plus start and end score and coin values.
 */
using UnityEngine;

public struct SShowScoreAnim
{
	public GameObject m_pPanel;
	public Vector3 m_vPoa;
	public Vector3 m_vSize;
	public float m_fTime;
	public int m_iScroeStart;
	public int m_iScroeEnd;
	public int m_iCoinStart;
	public int m_iCoinEnd;
	public bool m_bSoundSpawned;
}
