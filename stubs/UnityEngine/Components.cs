// Stand-in for the Unity engine: renderers, materials, textures, particles, animation, audio and camera (state only; nothing is drawn or played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---------------------------------------------------------------- rendering

    public class Texture : Object
    {
        private int m_iWidth;
        private int m_iHeight;

        public virtual int width
        {
            get { return m_iWidth; }
            set { m_iWidth = value; }
        }

        public virtual int height
        {
            get { return m_iHeight; }
            set { m_iHeight = value; }
        }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Only the size is kept and no pixel data is allocated, unlike Unity's Texture2D, which
        /// holds pixels of that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>A material: named colour, texture and texture offset properties (floats are not kept).</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_pColors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> m_pTextures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> m_pOffsets = new Dictionary<string, Vector2>();

        public Material()
        {
            name = "Default-Material";
        }

        public Material(Material source)
        {
            name = source.name;
            m_pColors = new Dictionary<string, Color>(source.m_pColors);
            m_pTextures = new Dictionary<string, Texture>(source.m_pTextures);
            m_pOffsets = new Dictionary<string, Vector2>(source.m_pOffsets);
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public void SetColor(string propertyName, Color color)
        {
            m_pColors[propertyName] = color;
        }

        /// <summary>The colour set, or the usual shader default: grey half-alpha for _TintColor, white otherwise.</summary>
        public Color GetColor(string propertyName)
        {
            Color c;
            if (m_pColors.TryGetValue(propertyName, out c))
            {
                return c;
            }
            return propertyName == "_TintColor" ? new Color(0.5f, 0.5f, 0.5f, 0.5f) : new Color(1f, 1f, 1f, 1f);
        }

        public void SetFloat(string propertyName, float value)
        {
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            m_pTextures[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_pTextures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_pOffsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return m_pOffsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f);
        }
    }

    /// <summary>
    /// A renderer: enabled flag and materials. <c>material</c> makes this renderer's own copy of its shared
    /// material on first use (as Unity does), so changing it does not change other objects.
    /// </summary>
    public class Renderer : Component
    {
        private bool m_bEnabled = true;
        private Material[] m_pSharedMaterials = new Material[0];
        private bool m_bInstanced;

        public bool enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_pSharedMaterials.Length > 0 ? m_pSharedMaterials[0] : null; }
            set
            {
                if (m_pSharedMaterials.Length == 0)
                {
                    m_pSharedMaterials = new Material[1];
                }
                m_pSharedMaterials[0] = value;
                m_bInstanced = false;
            }
        }

        public Material material
        {
            get
            {
                Instance();
                return m_pSharedMaterials[0];
            }
            set
            {
                sharedMaterial = value;
                m_bInstanced = true;
            }
        }

        private void Instance()
        {
            if (m_pSharedMaterials.Length == 0)
            {
                m_pSharedMaterials = new Material[] { new Material() };
            }
            if (m_bInstanced)
            {
                return;
            }
            for (int i = 0; i < m_pSharedMaterials.Length; i++)
            {
                Material pShared = m_pSharedMaterials[i] ?? new Material();
                Material pOwn = new Material(pShared);
                pOwn.name = pShared.name + " (Instance)";
                m_pSharedMaterials[i] = pOwn;
            }
            m_bInstanced = true;
        }

        internal override void OnCloned()
        {
            m_bInstanced = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    /// <summary>A line: positions and colours are not kept.</summary>
    public class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position)
        {
        }

        public void SetColors(Color start, Color end)
        {
        }
    }

    /// <summary>Legacy particle emitter: settings only, no particles.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEmission = 50f;
        public float maxEmission = 50f;
        public Vector3 localVelocity;

        public void Emit()
        {
        }

        public void ClearParticles()
        {
        }
    }

    // ---------------------------------------------------------------- animation

    /// <summary>State of one clip of an Animation. A clip nobody gave a length has a 1 s placeholder length.</summary>
    public sealed class AnimationState
    {
        internal float m_fLength;
        private string m_sName;
        private float m_fSpeed = 1f;

        public bool enabled;
        public float weight;
        public float time;
        public int layer;
        public WrapMode wrapMode;

        internal AnimationState(string name, float length, WrapMode mode)
        {
            m_sName = name;
            m_fLength = length;
            wrapMode = mode;
        }

        internal AnimationState Copy()
        {
            AnimationState pCopy = new AnimationState(m_sName, m_fLength, wrapMode);
            pCopy.enabled = enabled;
            pCopy.weight = weight;
            pCopy.time = time;
            pCopy.layer = layer;
            pCopy.m_fSpeed = m_fSpeed;
            return pCopy;
        }

        public string name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public float length
        {
            get { return m_fLength; }
        }

        public float speed
        {
            get { return m_fSpeed; }
            set { m_fSpeed = value; }
        }

        public float normalizedTime
        {
            get { return m_fLength > 0f ? time / m_fLength : 0f; }
            set { time = value * m_fLength; }
        }

        public float normalizedSpeed
        {
            get { return m_fLength > 0f ? m_fSpeed / m_fLength : 0f; }
            set { m_fSpeed = value * m_fLength; }
        }
    }

    /// <summary>
    /// Legacy animation: clip states with time, speed and wrap mode, advanced each frame by the scaled delta
    /// time. A state asked for by name is created if missing. The host gives a clip its real length with
    /// <c>AddClip(name, length)</c>; <c>DefaultClipLength</c> (1 s) is the placeholder length.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        /// <summary>Length in seconds of a clip that was never given one.</summary>
        public static float DefaultClipLength = 1f;

        private Dictionary<string, AnimationState> m_pStates = new Dictionary<string, AnimationState>();
        private List<AnimationState> m_pOrder = new List<AnimationState>();
        public WrapMode wrapMode = WrapMode.Default;

        /// <summary>Host hook: registers (or re-sizes) the clip of that name with its length in seconds.</summary>
        public void AddClip(string name, float length)
        {
            AnimationState pState;
            if (m_pStates.TryGetValue(name, out pState))
            {
                pState.m_fLength = length;
                return;
            }
            pState = new AnimationState(name, length, wrapMode);
            m_pStates[name] = pState;
            m_pOrder.Add(pState);
        }

        /// <summary>
        /// A name that was never added gives a new state with DefaultClipLength here, where Unity
        /// returns null.
        /// </summary>
        public AnimationState this[string name]
        {
            get { return GetState(name); }
        }

        private AnimationState GetState(string sName)
        {
            AnimationState pState;
            if (!m_pStates.TryGetValue(sName, out pState))
            {
                AddClip(sName, DefaultClipLength);
                pState = m_pStates[sName];
            }
            return pState;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState pState in m_pOrder)
                {
                    if (pState.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// Always returns true, because GetState creates a missing state; Unity returns false when
        /// no clip of that name exists.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState pTarget = GetState(animation);
            foreach (AnimationState pState in m_pOrder)
            {
                if (!ReferenceEquals(pState, pTarget) && (mode == PlayMode.StopAll || pState.layer == pTarget.layer))
                {
                    pState.enabled = false;
                    pState.time = 0f;
                }
            }
            pTarget.enabled = true;
            pTarget.weight = 1f;
            return true;
        }

        /// <summary>
        /// The fade length is ignored: the clip starts at full weight at once and stops others as
        /// Play does, whereas Unity blends the weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Play(animation, mode);
        }

        public void Stop()
        {
            foreach (AnimationState pState in m_pOrder)
            {
                pState.enabled = false;
                pState.time = 0f;
            }
        }

        /// <summary>
        /// Does nothing here; in Unity it applies the current state of the enabled clips to the
        /// object at once.
        /// </summary>
        public void Sample()
        {
        }

        /// <summary>Advances the playing states; a clip that does not loop stops (time back to 0) at its end.</summary>
        internal void Advance(float fDeltaTime)
        {
            foreach (AnimationState pState in m_pOrder)
            {
                if (!pState.enabled)
                {
                    continue;
                }
                pState.time += fDeltaTime * pState.speed;
                WrapMode eMode = pState.wrapMode != WrapMode.Default ? pState.wrapMode : wrapMode;
                switch (eMode)
                {
                    case WrapMode.Loop:
                    case WrapMode.PingPong:
                        break;
                    case WrapMode.ClampForever:
                        pState.time = Math.Max(0f, Math.Min(pState.length, pState.time));
                        break;
                    default:
                        if ((pState.speed >= 0f && pState.time >= pState.length) || (pState.speed < 0f && pState.time <= 0f))
                        {
                            pState.enabled = false;
                            pState.time = 0f;
                        }
                        break;
                }
            }
        }

        internal override void OnCloned()
        {
            Dictionary<string, AnimationState> pStates = new Dictionary<string, AnimationState>();
            List<AnimationState> pOrder = new List<AnimationState>();
            foreach (AnimationState pState in m_pOrder)
            {
                AnimationState pCopy = pState.Copy();
                pStates[pCopy.name] = pCopy;
                pOrder.Add(pCopy);
            }
            m_pStates = pStates;
            m_pOrder = pOrder;
        }
    }

    // ---------------------------------------------------------------- audio

    /// <summary>A sound clip: only its length (placeholder 1 s at 44100 Hz unless made longer).</summary>
    public class AudioClip : Object
    {
        private int m_iSamples;
        private int m_iFrequency;

        public AudioClip() : this("AudioClip", 1f)
        {
        }

        public AudioClip(string name, float lengthSeconds)
        {
            this.name = name;
            m_iFrequency = 44100;
            m_iSamples = Math.Max(1, (int)Math.Round(lengthSeconds * m_iFrequency));
        }

        public float length
        {
            get { return (float)m_iSamples / m_iFrequency; }
        }

        public int samples
        {
            get { return m_iSamples; }
        }

        public int frequency
        {
            get { return m_iFrequency; }
        }
    }

    /// <summary>An audio source: settings and play state. Time runs in real (unscaled) time; a clip that does not loop stops at its end.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public int priority = 128;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
        public bool ignoreListenerVolume;
        public float dopplerLevel = 1f;
        private bool m_bPlaying;
        private float m_fTime;

        public bool isPlaying
        {
            get { return m_bPlaying; }
        }

        public float time
        {
            get { return m_fTime; }
            set { m_fTime = Math.Max(0f, value); }
        }

        public int timeSamples
        {
            get { return clip == null ? 0 : (int)(m_fTime * clip.frequency); }
            set { m_fTime = clip == null ? 0f : (float)value / clip.frequency; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            if (m_bPlaying)
            {
                m_fTime = 0f;
            }
            m_bPlaying = true;
        }

        /// <summary>Delay in samples (44.1 kHz) is not modelled: plays at once.</summary>
        public void Play(ulong delay)
        {
            Play();
        }

        public void Stop()
        {
            m_bPlaying = false;
            m_fTime = 0f;
        }

        internal void Advance(float fRealDeltaTime)
        {
            if (!m_bPlaying)
            {
                return;
            }
            if (clip == null)
            {
                m_bPlaying = false;
                return;
            }
            m_fTime += fRealDeltaTime * Math.Abs(pitch);
            float fLength = clip.length;
            if (m_fTime >= fLength)
            {
                if (loop && fLength > 0f)
                {
                    m_fTime %= fLength;
                }
                else
                {
                    m_bPlaying = false;
                    m_fTime = 0f;
                }
            }
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    // ---------------------------------------------------------------- camera

    /// <summary>A camera: viewport and projection settings, with a simple perspective projection.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        private Rect m_rRect = new Rect(0f, 0f, 1f, 1f);
        private float m_fAspect;
        private bool m_bAspectSet;

        public Rect pixelRect
        {
            get { return new Rect(m_rRect.x * Screen.width, m_rRect.y * Screen.height, m_rRect.width * Screen.width, m_rRect.height * Screen.height); }
            set { m_rRect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float pixelWidth
        {
            get { return m_rRect.width * Screen.width; }
        }

        public float pixelHeight
        {
            get { return m_rRect.height * Screen.height; }
        }

        public float aspect
        {
            get
            {
                if (m_bAspectSet)
                {
                    return m_fAspect;
                }
                return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f;
            }
            set
            {
                m_fAspect = value;
                m_bAspectSet = true;
            }
        }

        // Half the view's height at distance 1.
        private float HalfHeight()
        {
            return (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 vLocal = Quaternion.Inverse(t.rotation) * (position - t.position);
            float fHalfHeight = HalfHeight();
            float fDepth = vLocal.z;
            if (fDepth == 0f)
            {
                fDepth = 1e-6f;
            }
            float fX = vLocal.x / (fDepth * fHalfHeight * aspect) * 0.5f + 0.5f;
            float fY = vLocal.y / (fDepth * fHalfHeight) * 0.5f + 0.5f;
            return new Vector3(fX, fY, vLocal.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float fHalfHeight = HalfHeight();
            float fDepth = position.z;
            Vector3 vLocal = new Vector3((position.x - 0.5f) * 2f * fDepth * fHalfHeight * aspect,
                                         (position.y - 0.5f) * 2f * fDepth * fHalfHeight, position.z);
            Transform t = transform;
            return t.position + t.rotation * vLocal;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            Vector3 v = new Vector3(r.width > 0f ? (position.x - r.x) / r.width : 0f, r.height > 0f ? (position.y - r.y) / r.height : 0f, position.z);
            return ViewportToWorldPoint(v);
        }
    }
}
