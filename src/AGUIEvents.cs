/*
 * Runs a lens-flare overlay and a fade-in from black on NGUI widgets, advanced once per frame
 * through OnTick. EditorFixComponent runs beforehand: it finds ten flare sprites and records each
 * one's size, grey level and position along the line from the top-right screen corner to the flare
 * centre. During sunny gameplay, OnTick turns the camera's facing into a target intensity and
 * eases towards it. It then lays the sprites out along a direction bent by the camera, scaling
 * their size and brightness.
 */
using UnityEngine;

public class AGUIEvents : MonoBehaviour {
    public UITexture m_pScoreReplayTexture;
    public UITexture m_pBlackScreen;
    public Texture2D m_pNoReplayPic;
    /// <summary>
    /// Seconds left in the opening fade; the overlay alpha is this value clamped to 0..1, so from 2
    /// the screen stays fully black for one second and then fades over the next.
    /// </summary>
    protected float m_fStartBlack = 2f;
    public UISprite[] m_pFlare;
    /// <summary>
    /// Each sprite's fraction along the corner-to-centre line: 0 at the corner, 1 at the flare
    /// centre.
    /// </summary>
    public float[] m_fFlarePos;
    public float[] m_fFlareSize;
    public float[] m_fFlareColor;
    public float m_fFlareIntensity;
    public float m_fFlareIntensityShouldBe;
    public bool m_bCalculateFlare;
    public static float m_fWidth = 2048;
    public void OnTick(float fDeltaTime)
    {
        if (StaticInfo.m_pGame.GetState() == EGameState.EGS_Gaming && StaticInfo.m_pWeather.m_eCurrentWeather == EWeather.EW_Sunny)
        {
            // Top-right corner in canvas units; with the 2048 width and a 0.75 height-to-width
            // ratio this is (1024, 768, 0).
            Vector3 vScreenRightTop = new Vector3(0.5f * m_fWidth, 0.5f * m_fWidth * (OCanvasManger.m_fHeight / OCanvasManger.m_fWidth), 0.0f);
            Vector3 vFlareCenterScreen = ConstantValues.m_vFlareNormal;
            Vector3 vCameraForwardScreen = -StaticInfo.m_pCamera.m_pCameraObj.transform.forward;
            // Swaps y and z so world z maps to screen y and world up to screen depth, matching the
            // frame of the flare centre.
            vCameraForwardScreen = new Vector3(vCameraForwardScreen.x, vCameraForwardScreen.z, vCameraForwardScreen.y);
            // The dot of unit vectors lies in -1..1; times 6 minus 0.2 and clamped, the flare
            // appears above about 0.033 and is full from 0.2, e.g. 0.1 gives 0.4.
            m_fFlareIntensityShouldBe = Vector3.Dot(vCameraForwardScreen.normalized, (vFlareCenterScreen - vScreenRightTop).normalized) * 6.0f - 0.2f;
            m_fFlareIntensityShouldBe = Mathf.Clamp01(m_fFlareIntensityShouldBe);
            // Multiplies the facing's offset from the screen normal by five before adding the
            // normal back, so small camera turns swing the flare line strongly.
            Vector3 vCameraForwardOnScreenNormal = vCameraForwardScreen.normalized - new Vector3(0.0f, 0.0f, 1.0f);
            vCameraForwardOnScreenNormal = vCameraForwardOnScreenNormal * 5f + new Vector3(0.0f, 0.0f, 1.0f);
            Vector3 vFlareMoveDir = Vector3.Scale(Vector3.Cross(Vector3.Cross(new Vector3(0.0f, 0.0f, 1.0f), (vFlareCenterScreen - vScreenRightTop)), vCameraForwardOnScreenNormal.normalized), new Vector3(1, 1, 0));
            float fFlareScreenNormalDistance = 1.0f;
            float fZoomRate = 1.0f;

            if(vFlareMoveDir.magnitude > 0.0f)
            {
                // Sprites spread by this length ratio and shrink by its inverse; a zero-length
                // direction leaves both at 1 and avoids dividing by zero.
                fFlareScreenNormalDistance = vFlareMoveDir.magnitude / (vFlareCenterScreen - vScreenRightTop).magnitude;
                fZoomRate = 1.0f / fFlareScreenNormalDistance;
            }

            if(StaticInfo.m_pGame.GetState() == EGameState.EGS_BeforeQuit)
            {
                m_fFlareIntensityShouldBe = 0;
            }
            // Eases at 0.5 per second and snaps on overshoot, so going from 0 to 1 takes two
            // seconds.
            if (m_fFlareIntensityShouldBe > m_fFlareIntensity)
            {
                m_fFlareIntensity += 0.5f * fDeltaTime;
                if (m_fFlareIntensity > m_fFlareIntensityShouldBe)
                {
                    m_fFlareIntensity = m_fFlareIntensityShouldBe;
                }
            }
            else
            {
                m_fFlareIntensity -= 0.5f * fDeltaTime;
                if (m_fFlareIntensity < m_fFlareIntensityShouldBe)
                {
                    m_fFlareIntensity = m_fFlareIntensityShouldBe;
                }
            }

            if(StaticInfo.m_pWeather.m_eCurrentWeather != EWeather.EW_Sunny)
            {
                m_fFlareIntensity = 0;
            }

            if (m_fFlareIntensity > 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    m_pFlare[i].enabled = true;
                    Vector3 vPos = (fFlareScreenNormalDistance) * vFlareMoveDir * m_fFlarePos[i];
                    m_pFlare[i].transform.localPosition = vPos + vScreenRightTop + new Vector3(0, 0, -500);
                    m_pFlare[i].transform.localScale = new Vector3(fZoomRate * m_fFlareSize[i], fZoomRate * m_fFlareSize[i], 1);
                    // Each colour channel is the sprite's grey level times the intensity; alpha
                    // stays 1, so the flare fades by darkening.
                    m_pFlare[i].color = new Color(m_fFlareColor[i] * m_fFlareIntensity, m_fFlareColor[i] * m_fFlareIntensity, m_fFlareColor[i] * m_fFlareIntensity, 1);
                }

                if(m_fFlareIntensity > 0.5f)
                {
                    StaticInfo.m_pGame.SunShine(fDeltaTime);
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    m_pFlare[i].enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                m_pFlare[i].enabled = false;
            }
        }

        if(m_fStartBlack > 0)
        {
            m_fStartBlack -= fDeltaTime;
            m_pBlackScreen.color = new Color(1, 1, 1, Mathf.Clamp01(m_fStartBlack));
        }
    }

    /// <summary>
    /// Editor-time setup: registers this component with the initializer on the object named Game,
    /// then rebuilds the ten-entry flare arrays from Flare1..Flare10.
    /// </summary>
    public void EditorFixComponent(int iMode)
    {
        GameObject.Find("Game").GetComponent<AInitializer>().m_pNGUIManager = this;

        m_pFlare = new UISprite[10];
        m_fFlarePos = new float[10];
        m_fFlareSize = new float[10];
        m_fFlareColor = new float[10];

        Vector3 vScreenRightTop = new Vector3(0.5f * m_fWidth, 0.5f * m_fWidth * (OCanvasManger.m_fHeight / OCanvasManger.m_fWidth), 0.0f);
        Vector3 vFlareCenterScreen = ConstantValues.m_vFlareNormal;
        for (int i = 0; i < 10; i++)
        {
            m_pFlare[i] = GameObject.Find("2DUI/Camera/Anchor/GamePanel/Flare/Flare" + (i + 1).ToString()).GetComponent<UISprite>();
            m_fFlareSize[i] = m_pFlare[i].transform.localScale.x;
            m_fFlareColor[i] = m_pFlare[i].color.r;
            // Scalar projection onto the corner-to-centre vector, divided by its squared length; a
            // sprite halfway along that line gives 0.5.
            m_fFlarePos[i] = Vector3.Dot((m_pFlare[i].transform.localPosition - vScreenRightTop), (vFlareCenterScreen - vScreenRightTop));
            m_fFlarePos[i] = m_fFlarePos[i] / (vFlareCenterScreen - vScreenRightTop).sqrMagnitude;
            m_pFlare[i].enabled = false;
        }

        m_pScoreReplayTexture = GameObject.Find("2DUI/Camera/Anchor/ScorePanel/AllScoreThing/ReplayPic").GetComponent<UITexture>();
        m_pNoReplayPic = Resources.Load("EveryplayPic", typeof(Texture2D)) as Texture2D;

        m_pBlackScreen = GameObject.Find("2DUI/Camera/Anchor/Panel/Texture").GetComponent<UITexture>();
    }
    public void Initial(EGameMode eMode)
    {
        m_pBlackScreen.color = new Color(1, 1, 1, 1);
        m_pScoreReplayTexture.enabled = false;
    }
    public void ShowReplay(bool bShow)
    {
    }
}
