// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour and MonoBehaviour (scene objects and scripts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null, as in Unity.</summary>
    public class Object
    {
        private static int s_iNextInstanceId = 1;

        internal int m_iInstanceId;
        internal bool m_bDestroyed;
        private string m_sName = "";

        public Object()
        {
            m_iInstanceId = s_iNextInstanceId++;
        }

        public virtual string name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object o)
        {
            Object other = o as Object;
            if (other is null && o != null)
            {
                return false;
            }
            return CompareBaseObjects(this, other);
        }

        public override int GetHashCode()
        {
            return m_iInstanceId;
        }

        private static bool CompareBaseObjects(Object a, Object b)
        {
            bool bANull = a is null;
            bool bBNull = b is null;
            if (bANull && bBNull)
            {
                return true;
            }
            if (bBNull)
            {
                return a.m_bDestroyed;
            }
            if (bANull)
            {
                return b.m_bDestroyed;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !(exists is null) && !exists.m_bDestroyed;
        }

        /// <summary>Deep copy of the original's object tree (or a copy of an asset such as a material).</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, true, position, rotation);
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object after t seconds of game time (at the end of that frame).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.m_bDestroyed)
            {
                return;
            }
            EngineLoop.QueueDestroy(obj, t);
        }

        /// <summary>The first live object of the type in the scene (components on active objects only).</summary>
        public static Object FindObjectOfType(Type type)
        {
            Object[] pFound = FindObjectsOfType(type);
            return pFound.Length > 0 ? pFound[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> pResult = new List<Object>();
            if (typeof(GameObject).IsAssignableFrom(type))
            {
                foreach (GameObject pGO in EngineLoop.s_pGameObjects)
                {
                    if (pGO.IsInScene && pGO.activeInHierarchy)
                    {
                        pResult.Add(pGO);
                    }
                }
            }
            else
            {
                foreach (Component pComp in EngineLoop.s_pComponents)
                {
                    if (type.IsInstanceOfType(pComp) && !pComp.m_bDestroyed && pComp.m_pGameObject.IsInScene
                        && pComp.m_pGameObject.activeInHierarchy)
                    {
                        pResult.Add(pComp);
                    }
                }
            }
            return pResult.ToArray();
        }
    }

    /// <summary>A scene object: a name, an active flag, a Transform and a list of components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_pComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        internal bool m_bAsset;
        private Transform m_pTransform;

        public GameObject(string name)
        {
            this.name = name;
            m_pTransform = new Transform();
            m_pTransform.m_pGameObject = this;
            m_pTransform.m_bAwoken = true;
            m_pComponents.Add(m_pTransform);
            EngineLoop.s_pGameObjects.Add(this);
            EngineLoop.s_pComponents.Add(m_pTransform);
        }

        public Transform transform
        {
            get { return m_pTransform; }
        }

        /// <summary>Not destroyed and not part of an asset (a prefab registered with Resources).</summary>
        internal bool IsInScene
        {
            get
            {
                if (m_bDestroyed)
                {
                    return false;
                }
                for (Transform t = m_pTransform; !(t is null); t = t.m_pParent)
                {
                    if (t.m_pGameObject.m_bAsset)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_pTransform; !(t is null); t = t.m_pParent)
                {
                    if (!t.m_pGameObject.m_bActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value)
            {
                return;
            }
            m_bActiveSelf = value;
            // Turning an object off only clears the flag in this stub and sends no message, unlike
            // Unity, which calls OnDisable on the scripts of an object that is deactivated.
            if (value)
            {
                EngineLoop.OnActivated(this);
            }
        }

        // ---- components ----

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component pComp in m_pComponents)
            {
                if (type.IsInstanceOfType(pComp))
                {
                    return pComp;
                }
            }
            return null;
        }

        /// <summary>First component of the type on this object or a descendant that is active (depth first).</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return (T)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            List<Component> pResult = new List<Component>();
            CollectInChildren(m_pTransform, type, false, pResult, true);
            return pResult.Count > 0 ? pResult[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<Component> pFound = new List<Component>();
            CollectInChildren(m_pTransform, typeof(T), includeInactive, pFound, false);
            T[] pResult = new T[pFound.Count];
            for (int i = 0; i < pFound.Count; i++)
            {
                pResult[i] = (T)pFound[i];
            }
            return pResult;
        }

        private static bool CollectInChildren(Transform t, Type type, bool bIncludeInactive, List<Component> pResult, bool bFirstOnly)
        {
            GameObject pGO = t.m_pGameObject;
            if (bIncludeInactive || pGO.activeInHierarchy)
            {
                foreach (Component pComp in pGO.m_pComponents)
                {
                    if (type.IsInstanceOfType(pComp))
                    {
                        pResult.Add(pComp);
                        if (bFirstOnly)
                        {
                            return true;
                        }
                    }
                }
            }
            foreach (Transform pChild in t.m_pChildren)
            {
                if (CollectInChildren(pChild, type, bIncludeInactive, pResult, bFirstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component; Awake runs at once if the object is in the scene and active.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                Debug.LogError("A GameObject already has a Transform");
                return null;
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: " + componentType + " is not a component type");
                return null;
            }
            Component pComp = (Component)Activator.CreateInstance(componentType, true);
            pComp.m_pGameObject = this;
            m_pComponents.Add(pComp);
            EngineLoop.s_pComponents.Add(pComp);
            if (IsInScene && activeInHierarchy)
            {
                EngineLoop.Awaken(pComp);
            }
            return pComp;
        }

        // ---- Unity 4 shortcuts ----

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        /// <summary>
        /// An active object of the scene with that name. With '/' in the name, the last segments must match
        /// the object's own name and its ancestors' names; a leading '/' means the first segment is a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject pGO in EngineLoop.s_pGameObjects)
                {
                    if (pGO.name == name && pGO.IsInScene && pGO.activeInHierarchy)
                    {
                        return pGO;
                    }
                }
                return null;
            }
            bool bFromRoot = name.StartsWith("/", StringComparison.Ordinal);
            string[] pSegments = (bFromRoot ? name.Substring(1) : name).Split('/');
            string sLast = pSegments[pSegments.Length - 1];
            foreach (GameObject pGO in EngineLoop.s_pGameObjects)
            {
                if (pGO.name != sLast || !pGO.IsInScene || !pGO.activeInHierarchy)
                {
                    continue;
                }
                Transform t = pGO.m_pTransform.m_pParent;
                bool bMatch = true;
                for (int i = pSegments.Length - 2; i >= 0; i--)
                {
                    if (t is null || t.m_pGameObject.name != pSegments[i])
                    {
                        bMatch = false;
                        break;
                    }
                    t = t.m_pParent;
                }
                if (bMatch && bFromRoot && !(t is null))
                {
                    bMatch = false;
                }
                if (bMatch)
                {
                    return pGO;
                }
            }
            return null;
        }
    }

    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject m_pGameObject;
        internal bool m_bAwoken;

        public GameObject gameObject
        {
            get { return m_pGameObject; }
        }

        public Transform transform
        {
            get { return m_pGameObject is null ? null : m_pGameObject.transform; }
        }

        public override string name
        {
            get { return m_pGameObject is null ? base.name : m_pGameObject.name; }
            set
            {
                if (m_pGameObject is null)
                {
                    base.name = value;
                }
                else
                {
                    m_pGameObject.name = value;
                }
            }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            return m_pGameObject.GetComponent<T>();
        }

        /// <summary>Called on the copy after Instantiate copied the fields (engine components fix their own state).</summary>
        internal virtual void OnCloned()
        {
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        private bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            // Here the setter only stores the flag, unlike Unity, where enabling or disabling a
            // MonoBehaviour also calls its OnEnable or OnDisable.
            set { m_bEnabled = value; }
        }
    }

    /// <summary>Base of scripts: messages (Awake, Start, Update, ...) found by reflection, and coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bStarted;
        private bool m_bUseGUILayout = true;

        public bool useGUILayout
        {
            get { return m_bUseGUILayout; }
            set { m_bUseGUILayout = value; }
        }

        /// <summary>Starts the coroutine method of that name (any visibility, found on this type or a base type).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo pMethod = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (pMethod == null && value == null)
            {
                pMethod = EngineLoop.FindMethod(GetType(), methodName, 1);
            }
            if (pMethod == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] pArgs = pMethod.GetParameters().Length == 0 ? null : new object[] { value };
            IEnumerator pRoutine = pMethod.Invoke(this, pArgs) as IEnumerator;
            if (pRoutine == null)
            {
                return null;
            }
            return EngineLoop.StartCoroutine(this, pRoutine);
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
