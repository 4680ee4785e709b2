/*
 * Switches the scene between sunny, snow and heavy-snow looks. It toggles two snow effects, swaps
 * the ground texture and sets Unity fog from per-weather tables. EditorFixComponent wires the
 * scene references and fills the three-slot fog tables. Initial loads the two ground textures and
 * starts sunny, and OnGameStart and OnGameEnd choose the weather around a run. ChangeWeather uses
 * (int)EWeather as an index into these arrays.
 */
using UnityEngine;

public class OWeatherMananger : MonoBehaviour
{
    //auto
    public Renderer m_pGound;
    public ParticleEmitter m_pSnow1;
    public Renderer m_pSnow21;
    public OGameManager m_pGame;
    //auto

    public Color[] m_pFogColors;
    public float[] m_fFogDencity;
    public float[] m_fFogDencityNear;
    public float[] m_fFogDencityFar;

    public EWeather m_eCurrentWeather;
    public Texture2D[] m_pGroudT;

    /// <summary>
    /// Registers itself on the Game object's AInitializer, then fills the fog tables. Snow and
    /// heavy snow share colour, density and a 350 far distance, while sunny reaches 500.
    /// </summary>
    public void EditorFixComponent(int iMode)
    {
        GameObject.Find("Game").GetComponent<AInitializer>().m_pWeather = this;

        m_pFogColors = new Color[3];
        m_fFogDencity = new float[3];
        m_fFogDencityNear = new float[3];
        m_fFogDencityFar = new float[3];

        m_pFogColors[(int)EWeather.EW_Sunny] = new Color(135.0f / 256.0f, 132.0f / 256.0f, 112.0f / 256.0f, 255.0f / 255.0f);
        m_pFogColors[(int)EWeather.EW_Snow] = new Color(175.0f / 256.0f, 203.0f / 256.0f, 203.0f / 256.0f, 255.0f / 255.0f);
        m_pFogColors[(int)EWeather.EW_SnowHeavy] = new Color(175.0f / 256.0f, 203.0f / 256.0f, 203.0f / 256.0f, 255.0f / 255.0f);
        m_fFogDencity[(int)EWeather.EW_Sunny] = 0.5f;
        m_fFogDencity[(int)EWeather.EW_Snow] = 0.5f;
        m_fFogDencity[(int)EWeather.EW_SnowHeavy] = 0.5f;
        m_fFogDencityNear[(int)EWeather.EW_Sunny] = 30.0f;
        m_fFogDencityNear[(int)EWeather.EW_Snow] = 30.0f;
        m_fFogDencityNear[(int)EWeather.EW_SnowHeavy] = 30.0f;
        m_fFogDencityFar[(int)EWeather.EW_Sunny] = 500.0f;
        m_fFogDencityFar[(int)EWeather.EW_Snow] = 350.0f;
        m_fFogDencityFar[(int)EWeather.EW_SnowHeavy] = 350.0f;

        // Lookups go by object name and path, so if Earth, Game or the 3DCamera children are
        // missing, Find returns null and these lines throw.
        m_pGound = GameObject.Find("Earth").renderer;
        m_pSnow1 = GameObject.Find("3DCamera/Snow2").particleEmitter;
        m_pSnow21 = GameObject.Find("3DCamera/SnowPlane1").renderer;
        m_pGame = GameObject.Find("Game").GetComponent<OGameManager>();
    }

    public void Initial(EGameMode eMode)
    {
        // Only two textures are loaded; heavy snow reuses the Snow texture in ChangeWeather.
        m_pGroudT = new Texture2D[2];
        m_pGroudT[(int)EWeather.EW_Sunny] = Resources.Load("Earth_SSD", typeof(Texture2D)) as Texture2D;
        m_pGroudT[(int)EWeather.EW_Snow] = Resources.Load("XmasEarth_SSD", typeof(Texture2D)) as Texture2D;

        ChangeWeather(EWeather.EW_Sunny);    
    }

    public void OnGameStart(bool bTrain)
    {
        if (bTrain)
        {
            ChangeWeather(EWeather.EW_Sunny);
        }
        else 
        {
            // Draws enum value 0 or 1 with equal odds, since the integer Range excludes 2.
            ChangeWeather((EWeather)Random.Range(0, 2));
        }
    }

    public void OnGameEnd()
    {
        ChangeWeather(EWeather.EW_Sunny);
    }

    /// <summary>
    /// The three named weathers set the effects and ground texture. Fog is then applied for any
    /// value, indexing the three-slot tables.
    /// </summary>
    public void ChangeWeather(EWeather eWeather)
    {
        m_eCurrentWeather = eWeather;
        if (eWeather == EWeather.EW_Sunny)
        {
            m_pSnow1.emit = false;
            m_pSnow1.renderer.enabled = false;
            m_pSnow21.enabled = false;
            m_pGound.material.SetTexture("_MainTex", m_pGroudT[(int)EWeather.EW_Sunny]);
        }
        else if(eWeather == EWeather.EW_Snow)
        {
            // Snow uses the particle emitter, while heavy snow shows the SnowPlane1 renderer
            // instead; each case turns the other effect off.
            m_pSnow1.emit = true;
            m_pSnow1.renderer.enabled = true;
            m_pSnow21.enabled = false;
            m_pGound.material.SetTexture("_MainTex", m_pGroudT[(int)EWeather.EW_Snow]);
        }
        else if (eWeather == EWeather.EW_SnowHeavy)
        {
            m_pSnow1.emit = false;
            m_pSnow1.renderer.enabled = false;
            m_pSnow21.enabled = true;
            m_pGound.material.SetTexture("_MainTex", m_pGroudT[(int)EWeather.EW_Snow]);
        }

        // Reads the tables EditorFixComponent fills, so each needs an entry at the weather's index
        // before any weather change.
        RenderSettings.fogColor = m_pFogColors[(int)eWeather];
        RenderSettings.fogDensity = m_fFogDencity[(int)eWeather];
        RenderSettings.fogStartDistance = m_fFogDencityNear[(int)eWeather];
        RenderSettings.fogEndDistance = m_fFogDencityFar[(int)eWeather];
    }
}
