/*
 * Holds a label with its 2D position, maximum size and display time.
 */
using UnityEngine;

public struct SShowScore
{
	public UILabel m_pLabel;
	public Vector3 m_vPos2D;
	public float m_fMaxSize;
	public float m_fShowTime;
}
