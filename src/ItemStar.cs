/*
 * A star pickup built on the eatable item. FixComponents sets its spin axis, burst offset and the
 * manager's shared star burst. Launch passes no launcher to the base and turns the mesh 90 degrees
 * about y.
 */
using UnityEngine;

public class ItemStar : ItemEatable
{
    override public void EditorFixComponents()
    {
        base.EditorFixComponents();

        m_eItemType = EItemType.EIT_Star;
    }

    override public void FixComponents(OGameManager pOwner)
    {
        base.FixComponents(pOwner);

        m_vRotAxe = new Vector3(360f, 0f, 0f);
        m_vExplodePos = new Vector3(0f, -0.5784645f, 0f);

        m_pExplode = pOwner.m_pStarExplode;
    }

    override public void Launch(APlayer pLauncher)
    {
        base.Launch(null);
        if (null != m_pMeshObj)
        {
            m_pMeshObj.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        }

    }

    override public string GetNamePrefix()
    {
        return "star";
    }
}
