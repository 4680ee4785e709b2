/*
 * A cloud bullet drifts along the straight line from m_vStartPos to m_vEndPos while fading its
 * tint alpha in. It is removed once it rises more than 30 units above the level Y. It never reacts
 * to the player: the near, hit and explode overrides are empty and FixComponents turns its checks
 * off. Launch gives every child a random uniform scale and enables one random child renderer.
 */
using UnityEngine;

public class ItemScoreCloud : ItemBullet
{
    public Renderer[] m_pMesh = null;

    public GameObject[] m_pObjects = null;
    public Vector3[] m_vLocalScale = null;

    /// <summary>
    /// A single tint alpha shared by every child material, starting at 0 on Launch and capped at
    /// 150/255.
    /// </summary>
    protected float m_fAlhpa = 0f;
    protected int m_iScore = 0;
    protected Vector3 m_vDisappearSpeed = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Launch resets this to -1; a value of -2 makes OnTick remove the cloud.
    /// </summary>
    protected int m_iScoreIndex = -1;
    protected string m_sName = string.Empty;

    override public void EditorFixComponents()
	{
		base.EditorFixComponents();

		m_eItemType = EItemType.EIT_ScoreCloud;

        // Every renderer under this object, its own included, becomes an entry; m_pObjects and
        // m_vLocalScale are parallel arrays of the same length.
        m_pMesh = this.gameObject.GetComponentsInChildren<Renderer>();
        m_pObjects = new GameObject[m_pMesh.Length];
        m_vLocalScale = new Vector3[m_pMesh.Length];
        for (int i = 0; i < m_pMesh.Length; i++)
        {
            m_pObjects[i] = m_pMesh[i].gameObject;
        }
	}
	
	override public void FixComponents(OGameManager pOwner)
	{		
		base.FixComponents(pOwner);
		
        for (int i = 0; i < m_pMesh.Length; i++)
        {
			m_pMesh[i].enabled = false;           
        }
		
		m_bCheckPlayer = false;			
		m_bAttackable = false;
		m_fCheckHeightLow = 1f;
		m_fRadius = 8f;
	}
	
	override public void Launch(APlayer pLauncher)
	{
		base.Launch(pLauncher);

        m_fAlhpa = 0f;
        // Integer Random.Range excludes the upper bound, so the index is valid, but this needs at
        // least one child renderer.
        m_pObjects[Random.Range(0, m_pObjects.Length)].renderer.enabled = true;
        for (int i = 0; i < m_pObjects.Length; i++)
        {
            m_vLocalScale[i] = Random.Range(1f, 3f) * new Vector3(1f, 1f, 1f);
            m_pObjects[i].transform.localScale = m_vLocalScale[i];
            m_pObjects[i].renderer.material.SetColor("_TintColor", new Color(0.9254902f, 0.9254902f, 0.9254902f, m_fAlhpa));
        }

        m_iScoreIndex = -1;
	}

    public void SetPlayerScore(int iScore, string sName)
    {
        m_iScore = iScore;
        m_sName = sName;
    }
	
	override public void OnTick(float fDeltaTime)
	{
        m_bDerivedOnTick = true;

		base.OnTick(fDeltaTime);
		
		if (m_eItemState == EItemState.EIS_Flying)
		{
            // Each tick moves by the whole path times fDeltaTime/m_fFlyingTime. For example, a
            // path of (0,60,0) over 3 seconds moves 20 units a second.
            transform.position += (m_vEndPos - m_vStartPos) * fDeltaTime / m_fFlyingTime;
			if ((transform.position.y - StaticInfo.m_pGame.GetLevelY()) > 30f)
			{
				Gone();
			}
            if (m_fAlhpa < 150f / 255f)
            {
                // Alpha rises 0.05 per second, so reaching 150/255 (about 0.59) takes about 11.8
                // seconds; the clamp stops the last step from overshooting.
                m_fAlhpa += fDeltaTime * 0.05f;
                m_fAlhpa = Mathf.Clamp(m_fAlhpa, 0f, 150f / 255f);
                foreach (Renderer pMesh in m_pMesh)
                {
                    if (null != pMesh)
                    {
                        pMesh.material.SetColor("_TintColor", new Color(0.9254902f, 0.9254902f, 0.9254902f, m_fAlhpa));
                    }
                }
            }
		}
        if (m_iScoreIndex == -1)
        {
        }
        else if (m_iScoreIndex == -2)
        {
            Gone();
        }
	}
	
    override public void NearPlayer(APlayer pPlayer)
	{
	}

    override public void HitPlayer(APlayer pPlayer)
	{		
	}
	
	override public void Explode()
	{
	}
	
	override public void Gone()
	{
		base.Gone();

        foreach (Renderer pMesh in m_pMesh)
        {
            pMesh.enabled = false;
        }
	}
	
	override public string GetNamePrefix()
	{
		return "ScoreCloud";
	}
}
