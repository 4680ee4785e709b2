using UnityEngine;

/// <summary>
/// A Bezier path through m_vPoints (any number of control points; four make a cubic), read with
/// GetLocation(0..1). Points are relative: the airship adds (0, level - m_fAirShipPosHeight, 0) and
/// flies LeftCannonLine as it is for its right-cannon pass and mirrored in x for the left one; the
/// bird takes x and z at the level's height.
/// UseAsGame keeps points set on the component, or else takes the defaults for the path's object
/// name, so a scene only has to add the component.
/// </summary>
public class BezierLine : MonoBehaviour
{
	public Vector3[] m_vPoints;

	public void UseAsGame()
	{
		if (null != m_vPoints && m_vPoints.Length > 0)
		{
			return;
		}

		m_vPoints = GetDefaultPoints(gameObject.name);
	}

	/// <summary>
	/// The point at fPercent along the path, clamped to 0..1 (De Casteljau).
	/// </summary>
	public Vector3 GetLocation(float fPercent)
	{
		float t = Mathf.Clamp01(fPercent);
		Vector3[] vWork = (Vector3[])m_vPoints.Clone();
		for (int iLevel = vWork.Length - 1; iLevel > 0; --iLevel)
		{
			for (int i = 0; i < iLevel; ++i)
			{
				vWork[i] = vWork[i] * (1.0f - t) + vWork[i + 1] * t;
			}
		}
		return vWork[0];
	}

	protected static Vector3[] GetDefaultPoints(string sName)
	{
		switch (sName)
		{
		case "LeftCannonLine":
			// Comes in from behind (z -60) on the left, holds at about (-17.5, -2.5, 0) at 0.5,
			// the middle of a cannon pass, and leaves ahead (z 60). At 20 below the level that
			// is in view, with the turrets within 30 of a quick bomb's blast.
			return new Vector3[] { new Vector3(-25f, -10f, -60f), new Vector3(-15f, 0f, -15f), new Vector3(-15f, 0f, 15f), new Vector3(-25f, -10f, 60f) };
		case "UpLaunch":
			// Rises from far below and ahead to just under the player around the middle, where
			// the gate opens and the bombs drop, then sinks away behind.
			return new Vector3[] { new Vector3(0f, -80f, 60f), new Vector3(0f, 25f, 20f), new Vector3(0f, 25f, -20f), new Vector3(0f, -80f, -60f) };
		case "BirdFly1":
			// From ItemBird's m_vBird1Pos (-15, 0, -10) across the play area to its mirror
			// (15, 0, 10), where a reversed flight starts.
			return new Vector3[] { new Vector3(-15f, 0f, -10f), new Vector3(-5f, 0f, 8f), new Vector3(5f, 0f, -8f), new Vector3(15f, 0f, 10f) };
		case "BirdFly2":
			// From m_vBird2Pos (15, 0, -10) to its mirror (-15, 0, 10) in a wider S; ItemBird
			// flies it at half the rate of BirdFly1.
			return new Vector3[] { new Vector3(15f, 0f, -10f), new Vector3(-40f, 0f, -12f), new Vector3(40f, 0f, 12f), new Vector3(-15f, 0f, 10f) };
		default:
			return new Vector3[] { Vector3.zero };
		}
	}
}
