using UnityEngine;

/// <summary>
/// A picked-up coin or gift flying to its HUD counter. Launch takes the world point of the pickup
/// and the counter's screen point; over m_fShowTimeFull the icon slides across the screen at the
/// pickup's depth in front of the 3D camera, then hides. m_fShowTime below 0 marks a free pool entry.
/// </summary>
public class AEatObj : MonoBehaviour
{
	public EEatObj m_eType = EEatObj.EEO_Coin;
	public float m_fShowTime = -1f;
	public float m_fShowTimeFull = 0.6f;

	protected Vector3 m_vFromScreen;
	protected Vector3 m_vToScreen;

	public void Launch(Vector3 vFrom, Vector3 vTo)
	{
		Camera pCamera = StaticInfo.m_pCanvas.m_pCamera;
		m_vFromScreen = pCamera.WorldToScreenPoint(vFrom);
		// The screen target keeps the pickup's distance from the camera.
		m_vToScreen = new Vector3(vTo.x, vTo.y, m_vFromScreen.z);

		transform.position = vFrom;
		renderer.enabled = true;
		m_fShowTime = m_fShowTimeFull;
	}

	void Update()
	{
		if (m_fShowTime < 0f)
		{
			return;
		}

		m_fShowTime -= Time.deltaTime;
		if (m_fShowTime <= 0f)
		{
			renderer.enabled = false;
			m_fShowTime = -1f;
			return;
		}

		// Eases in: slow off the pickup, fast into the counter.
		float fRate = 1f - m_fShowTime / m_fShowTimeFull;
		fRate = fRate * fRate;
		Vector3 vScreen = m_vFromScreen + (m_vToScreen - m_vFromScreen) * fRate;
		// Converted through the camera every frame, so the icon keeps its screen path while the
		// camera falls with the level.
		transform.position = StaticInfo.m_pCanvas.m_pCamera.ScreenToWorldPoint(vScreen);
	}
}
