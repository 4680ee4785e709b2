/*
 * Displays a bar that is parented to another object. AttachToObj places and scales it, looks up
 * its empty and red child parts, and resets it to full. SetNow scales and tints the red part by
 * the ratio of current to full, and hides both parts when the bar is empty or full.
 */
using ExitGames.Client.Photon;
using UnityEngine;

public class ABloodLine : MonoBehaviour
{
	public int			m_iFull = 1;
	public int			m_iNow;
	
	public GameObject	m_pOutside;
	public GameObject	m_pInner;
	
	public void AttachToObj( GameObject pObj, Vector3 vOffset, Vector3 vSize )
	{
		transform.parent = pObj.transform;
		transform.localPosition = vOffset;
		transform.localScale = vSize;
		
		m_pOutside = GameObject.Find( name + "/BloodLineEmpty" );
		m_pInner = GameObject.Find( name + "/BloodLineRed" );
		
		// Starting full means the new bar stays hidden until a caller sets real values.
		Reset( 1 );
	}
	
	public void Reset( int iFull )
	{
		m_iFull = iFull;
		this.SetNow(m_iFull);
	}
	
	public void SetNow( int iNow )
	{
		m_iNow = iNow;
		// Subtracting 0.001 pushes a full ratio just over 1, which the clamp then caps. For
		// example, full 10 and now 5 gives 5/9.999 ≈ 0.5, so the red part is half width with tint
		// (0.5, 0.5, 0).
		float f = Mathf.Clamp01( (float)m_iNow/( (float)m_iFull - 0.001f ) );
		m_pInner.transform.localScale = new Vector3(f, 1, 1);
		m_pInner.renderer.material.SetColor( "_TintColor", new Color( 1-f, f, 0 ) );
		
		if( m_iNow == 0 || m_iFull == m_iNow )
		{
			m_pOutside.renderer.enabled = false;
			m_pInner.renderer.enabled = false;
		}
		else
		{
			m_pOutside.renderer.enabled = true;
			m_pInner.renderer.enabled = true;
		}
	}
}
