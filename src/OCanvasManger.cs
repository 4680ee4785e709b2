/*
 * Letterboxes the 3D camera to the fixed 960x640 aspect and gives the optional UI camera the same
 * viewport. The work is redone only when a camera is missing or the screen size moves by more than
 * a pixel. The resulting draw rates and last screen size are read when world points are mapped
 * into canvas coordinates.
 */
using UnityEngine;

public class OCanvasManger
{
    public static float m_fWidth = 960.0f;
    public static float m_fHeight = 640.0f;
    public float m_fLeft = 0.0f;
    public float m_fTop = 0.0f;
    public Camera m_pCamera = null;
    public Camera m_p2DCamera = null;
    public float m_fDrawRateX = 1.0f;
    public float m_fDrawRateY = 1.0f;

    /// <summary>
    /// -1 forces the first ScaleCamera call to recompute.
    /// </summary>
    public float m_fLastScreenWidth = -1.0f;
    public float m_fLastScreenHeight = -1.0f;

	public void Initial( EGameMode eMode )
	{
        ScaleCamera();
	}
	
	public void OnTick( float fDeltaTime )
	{
        ScaleCamera();
	}
    
    protected void ScaleCamera()
    {
        // Without "2DUI/Camera", m_p2DCamera stays null, so this check redoes the lookups on every
        // tick.
        if(null == m_pCamera || null == m_p2DCamera
            || Mathf.Abs(Mathf.RoundToInt(Screen.width - m_fLastScreenWidth)) > 1
            || Mathf.Abs(Mathf.RoundToInt(Screen.height - m_fLastScreenHeight)) > 1)
        {
            m_pCamera = GameObject.Find("3DCamera").camera;
            m_pCamera.aspect = m_fWidth/m_fHeight;

            if(null != GameObject.Find("2DUI/Camera") as GameObject)
            {
                m_p2DCamera = GameObject.Find("2DUI/Camera").camera;
            }
            else
            {
                m_p2DCamera = null;
            }
            
            m_fLastScreenWidth = Screen.width;
            m_fLastScreenHeight = Screen.height;
            //直式螢幕寬度為基準，橫式螢幕高度為基準
            if(m_fLastScreenWidth/m_fLastScreenHeight < m_pCamera.aspect)
            {
                m_fLeft = 0.0f;
                m_fTop = (m_fLastScreenHeight - m_fLastScreenWidth/m_pCamera.aspect)*0.5f;
                m_pCamera.pixelRect = new Rect( 0, m_fTop, m_fLastScreenWidth, m_fLastScreenWidth/m_pCamera.aspect );
                if(null != m_p2DCamera)
                {
                    m_p2DCamera.pixelRect = m_pCamera.pixelRect;
                }
                m_fDrawRateX = m_fLastScreenWidth/OCanvasManger.m_fWidth;
                m_fDrawRateY = m_fLastScreenWidth/OCanvasManger.m_fWidth;
            }
            else
            {
                // On a wider screen, for example 1136x640, height fills: width 960, left bar 88,
                // rate 1.
                m_fLeft = (m_fLastScreenWidth - m_fLastScreenHeight*m_pCamera.aspect)*0.5f;
                m_fTop = 0.0f;
                m_pCamera.pixelRect = new Rect( m_fLeft, 0, m_fLastScreenHeight*m_pCamera.aspect, m_fLastScreenHeight );
                if(null != m_p2DCamera)
                {
                    m_p2DCamera.pixelRect = m_pCamera.pixelRect;
                }
                m_fDrawRateX = m_fLastScreenHeight/OCanvasManger.m_fHeight;
                m_fDrawRateY = m_fLastScreenHeight/OCanvasManger.m_fHeight;
            }
        }
    }
}
