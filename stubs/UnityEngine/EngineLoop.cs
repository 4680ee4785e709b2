// Stand-in for the Unity engine: the frame loop (messages, coroutines, destruction) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits until it finishes.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum EWait
        {
            NextFrame,
            Child,
            Download,
            EndOfFrame
        }

        internal MonoBehaviour m_pOwner;
        internal IEnumerator m_pRoutine;
        internal bool m_bDone;
        internal EWait m_eWait;
        internal Coroutine m_pChild;
        internal WWW m_pDownload;
        internal int m_iLastStepFrame;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// The frame loop. Step() runs one frame: Start of behaviours that have not started, Update, coroutines,
    /// animation and audio time, LateUpdate, OnGUI, end-of-frame coroutines, then pending Destroys.
    /// Exceptions thrown by a script are printed to stderr and the loop goes on.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_pGameObjects = new List<GameObject>();
        internal static readonly List<Component> s_pComponents = new List<Component>();
        private static readonly List<Coroutine> s_pCoroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_pPendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, Type), MethodInfo> s_pMethodCache = new Dictionary<(Type, string, Type), MethodInfo>();
        private static bool s_bLoadingScene;
        private static readonly object[] s_pNoArgs = new object[0];

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();

            Component[] pSnapshot = s_pComponents.ToArray();
            foreach (Component pComp in pSnapshot)
            {
                MonoBehaviour pBehaviour = pComp as MonoBehaviour;
                if (!(pBehaviour is null) && !pBehaviour.m_bStarted && pBehaviour.m_bAwoken && IsRunnable(pBehaviour))
                {
                    pBehaviour.m_bStarted = true;
                    object pResult = CallMessage(pBehaviour, "Start");
                    IEnumerator pRoutine = pResult as IEnumerator;
                    if (pRoutine != null)
                    {
                        StartCoroutine(pBehaviour, pRoutine);
                    }
                }
            }

            // No FixedUpdate message is sent; Unity's loop also calls FixedUpdate, zero or more
            // times per frame, ahead of Update.
            CallOnStarted(s_pComponents.ToArray(), "Update");
            StepCoroutines(false);

            foreach (Component pComp in s_pComponents.ToArray())
            {
                if (pComp.m_bDestroyed || !pComp.m_pGameObject.IsInScene || !pComp.m_pGameObject.activeInHierarchy)
                {
                    continue;
                }
                Animation pAnimation = pComp as Animation;
                if (!(pAnimation is null) && pAnimation.enabled)
                {
                    pAnimation.Advance(Time.deltaTime);
                }
                AudioSource pSource = pComp as AudioSource;
                if (!(pSource is null) && pSource.enabled)
                {
                    pSource.Advance(Time.frameStep);
                }
            }

            CallOnStarted(s_pComponents.ToArray(), "LateUpdate");
            // OnGUI is sent once per frame here; Unity sends it at least twice (once for layout
            // and once for repaint), plus once for each input event.
            CallOnStarted(s_pComponents.ToArray(), "OnGUI");
            StepCoroutines(true);
            ProcessDestroys();
        }

        /// <summary>Sends OnApplicationPause(paused) to the scripts of active objects.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (Component pComp in s_pComponents.ToArray())
            {
                MonoBehaviour pBehaviour = pComp as MonoBehaviour;
                if (pBehaviour is null || pBehaviour.m_bDestroyed || !pBehaviour.m_pGameObject.IsInScene
                    || !pBehaviour.m_pGameObject.activeInHierarchy)
                {
                    continue;
                }
                MethodInfo pMethod = FindMessage(pBehaviour.GetType(), "OnApplicationPause", typeof(bool));
                if (pMethod != null)
                {
                    Invoke(pBehaviour, pMethod, new object[] { paused });
                }
            }
        }

        /// <summary>
        /// Host hook for building a scene: until EndSceneLoad, Awake is held back (as while a scene file loads),
        /// so the host can add components and fill their fields first.
        /// </summary>
        public static void BeginSceneLoad()
        {
            s_bLoadingScene = true;
        }

        /// <summary>Ends the scene build: Awake for every held-back component of active objects, in creation order.</summary>
        public static void EndSceneLoad()
        {
            s_bLoadingScene = false;
            foreach (Component pComp in s_pComponents.ToArray())
            {
                if (!pComp.m_bAwoken && !pComp.m_bDestroyed && pComp.m_pGameObject.IsInScene && pComp.m_pGameObject.activeInHierarchy)
                {
                    Awaken(pComp);
                }
            }
        }

        /// <summary>Destroys every object and clears the engine's statics (for a test that builds a new scene).</summary>
        public static void Reset()
        {
            foreach (GameObject pGO in s_pGameObjects.ToArray())
            {
                if (!pGO.m_bDestroyed && pGO.transform.m_pParent is null)
                {
                    DestroyNow(pGO);
                }
            }
            s_pGameObjects.Clear();
            s_pComponents.Clear();
            s_pCoroutines.Clear();
            s_pPendingDestroys.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.ResetCache();
            Resources.Clear();
            Application.Reset();
            s_bLoadingScene = false;
        }

        // ---- messages ----

        private static bool IsRunnable(Behaviour pBehaviour)
        {
            return !pBehaviour.m_bDestroyed && pBehaviour.enabled && pBehaviour.m_pGameObject.IsInScene
                && pBehaviour.m_pGameObject.activeInHierarchy;
        }

        private static void CallOnStarted(Component[] pSnapshot, string sMessage)
        {
            foreach (Component pComp in pSnapshot)
            {
                MonoBehaviour pBehaviour = pComp as MonoBehaviour;
                if (!(pBehaviour is null) && pBehaviour.m_bStarted && IsRunnable(pBehaviour))
                {
                    CallMessage(pBehaviour, sMessage);
                }
            }
        }

        private static object CallMessage(MonoBehaviour pBehaviour, string sMessage)
        {
            MethodInfo pMethod = FindMessage(pBehaviour.GetType(), sMessage, null);
            if (pMethod == null)
            {
                return null;
            }
            return Invoke(pBehaviour, pMethod, s_pNoArgs);
        }

        private static object Invoke(object pTarget, MethodInfo pMethod, object[] pArgs)
        {
            try
            {
                return pMethod.Invoke(pTarget, pArgs);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return null;
        }

        /// <summary>Prints an exception thrown by a script (type, message and stack) to stderr, as Unity logs it.</summary>
        internal static void LogException(Exception e)
        {
            string sCondition = e.GetType().FullName + ": " + e.Message;
            Console.Error.WriteLine(sCondition);
            Console.Error.WriteLine(e.StackTrace);
            Application.CallLogCallback(sCondition, e.StackTrace ?? "", LogType.Exception);
        }

        /// <summary>The most-derived declaration (any visibility) of a message with no parameter or one of the given type.</summary>
        private static MethodInfo FindMessage(Type type, string sName, Type pParamType)
        {
            (Type, string, Type) sKey = (type, sName, pParamType);
            MethodInfo pFound;
            if (s_pMethodCache.TryGetValue(sKey, out pFound))
            {
                return pFound;
            }
            pFound = null;
            for (Type t = type; !(t is null) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo pMethod in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (pMethod.Name != sName || pMethod.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] pParams = pMethod.GetParameters();
                    if (pParamType == null ? pParams.Length == 0 : (pParams.Length == 1 && pParams[0].ParameterType == pParamType))
                    {
                        pFound = pMethod;
                        break;
                    }
                }
                if (pFound != null)
                {
                    break;
                }
            }
            s_pMethodCache[sKey] = pFound;
            return pFound;
        }

        /// <summary>The most-derived method of that name with the given number of parameters (any visibility).</summary>
        internal static MethodInfo FindMethod(Type type, string sName, int iParamCount)
        {
            for (Type t = type; !(t is null) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo pMethod in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (pMethod.Name == sName && !pMethod.IsGenericMethodDefinition && pMethod.GetParameters().Length == iParamCount)
                    {
                        return pMethod;
                    }
                }
            }
            return null;
        }

        /// <summary>Awake (once) for a component whose object is in the scene and active.</summary>
        internal static void Awaken(Component pComp)
        {
            if (pComp.m_bAwoken || pComp.m_bDestroyed || s_bLoadingScene)
            {
                return;
            }
            pComp.m_bAwoken = true;
            MonoBehaviour pBehaviour = pComp as MonoBehaviour;
            if (!(pBehaviour is null))
            {
                // Only Awake is sent. Unity also sends OnEnable right after Awake to an enabled
                // script, and again whenever it is re-enabled or its object is re-activated.
                CallMessage(pBehaviour, "Awake");
            }
        }

        /// <summary>After an object became active (or moved in the hierarchy): Awake for its subtree's components not yet awake.</summary>
        internal static void OnActivated(GameObject pGO)
        {
            if (pGO is null || !pGO.IsInScene || !pGO.activeInHierarchy)
            {
                return;
            }
            List<Component> pPending = new List<Component>();
            CollectUnawoken(pGO.transform, pPending);
            foreach (Component pComp in pPending)
            {
                Awaken(pComp);
            }
        }

        private static void CollectUnawoken(Transform t, List<Component> pResult)
        {
            if (!t.m_pGameObject.m_bActiveSelf)
            {
                return;
            }
            foreach (Component pComp in t.m_pGameObject.m_pComponents)
            {
                if (!pComp.m_bAwoken)
                {
                    pResult.Add(pComp);
                }
            }
            foreach (Transform pChild in t.m_pChildren)
            {
                CollectUnawoken(pChild, pResult);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
        {
            if (pRoutine == null)
            {
                return null;
            }
            if (pOwner.m_pGameObject is null || !pOwner.m_pGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + pOwner.name + "' is inactive!");
                return null;
            }
            Coroutine pCoroutine = new Coroutine();
            pCoroutine.m_pOwner = pOwner;
            pCoroutine.m_pRoutine = pRoutine;
            s_pCoroutines.Add(pCoroutine);
            Advance(pCoroutine);
            return pCoroutine;
        }

        /// <summary>Runs the coroutine up to its next yield and records what it waits for.</summary>
        private static void Advance(Coroutine pCoroutine)
        {
            pCoroutine.m_iLastStepFrame = Time.frameCount;
            bool bMore;
            try
            {
                bMore = pCoroutine.m_pRoutine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                bMore = false;
            }
            if (!bMore)
            {
                pCoroutine.m_bDone = true;
                return;
            }
            object pYielded = pCoroutine.m_pRoutine.Current;
            pCoroutine.m_pChild = null;
            pCoroutine.m_pDownload = null;
            pCoroutine.m_eWait = Coroutine.EWait.NextFrame;
            if (pYielded is WaitForEndOfFrame)
            {
                pCoroutine.m_eWait = Coroutine.EWait.EndOfFrame;
            }
            else if (pYielded is Coroutine)
            {
                pCoroutine.m_eWait = Coroutine.EWait.Child;
                pCoroutine.m_pChild = (Coroutine)pYielded;
            }
            else if (pYielded is IEnumerator)
            {
                Coroutine pChild = StartCoroutine(pCoroutine.m_pOwner, (IEnumerator)pYielded);
                if (pChild != null)
                {
                    pCoroutine.m_eWait = Coroutine.EWait.Child;
                    pCoroutine.m_pChild = pChild;
                }
            }
            else if (pYielded is WWW)
            {
                pCoroutine.m_eWait = Coroutine.EWait.Download;
                pCoroutine.m_pDownload = (WWW)pYielded;
            }
        }

        private static void StepCoroutines(bool bEndOfFrame)
        {
            for (int i = 0; i < s_pCoroutines.Count; i++)
            {
                Coroutine pCoroutine = s_pCoroutines[i];
                if (pCoroutine.m_bDone)
                {
                    continue;
                }
                MonoBehaviour pOwner = pCoroutine.m_pOwner;
                if (pOwner.m_bDestroyed || pOwner.m_pGameObject.m_bDestroyed || !pOwner.m_pGameObject.activeInHierarchy)
                {
                    pCoroutine.m_bDone = true;
                    continue;
                }
                bool bReady;
                if (bEndOfFrame)
                {
                    bReady = pCoroutine.m_eWait == Coroutine.EWait.EndOfFrame;
                }
                else
                {
                    switch (pCoroutine.m_eWait)
                    {
                        case Coroutine.EWait.Child:
                            bReady = pCoroutine.m_pChild.m_bDone;
                            break;
                        case Coroutine.EWait.Download:
                            bReady = pCoroutine.m_pDownload.isDone;
                            break;
                        case Coroutine.EWait.EndOfFrame:
                            bReady = false;
                            break;
                        default:
                            bReady = true;
                            break;
                    }
                    bReady = bReady && pCoroutine.m_iLastStepFrame < Time.frameCount;
                }
                if (bReady)
                {
                    Advance(pCoroutine);
                }
            }
            s_pCoroutines.RemoveAll(c => c.m_bDone);
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object pObj, float fDelay)
        {
            s_pPendingDestroys.Add(new KeyValuePair<Object, float>(pObj, Time.time + Math.Max(0f, fDelay)));
        }

        private static void ProcessDestroys()
        {
            while (true)
            {
                List<Object> pDue = new List<Object>();
                for (int i = s_pPendingDestroys.Count - 1; i >= 0; i--)
                {
                    if (s_pPendingDestroys[i].Value <= Time.time)
                    {
                        pDue.Add(s_pPendingDestroys[i].Key);
                        s_pPendingDestroys.RemoveAt(i);
                    }
                }
                if (pDue.Count == 0)
                {
                    return;
                }
                pDue.Reverse();
                foreach (Object pObj in pDue)
                {
                    if (!pObj.m_bDestroyed)
                    {
                        DestroyNow(pObj);
                    }
                }
            }
        }

        internal static void DestroyNow(Object pObj)
        {
            GameObject pGO = pObj as GameObject;
            if (!(pGO is null))
            {
                Transform pParent = pGO.transform.m_pParent;
                if (!(pParent is null))
                {
                    pParent.m_pChildren.Remove(pGO.transform);
                }
                DestroyTree(pGO);
                return;
            }
            Component pComp = pObj as Component;
            if (!(pComp is null))
            {
                if (pComp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
                    return;
                }
                DestroyComponent(pComp);
                pComp.m_pGameObject.m_pComponents.Remove(pComp);
                return;
            }
            pObj.m_bDestroyed = true;
        }

        private static void DestroyTree(GameObject pGO)
        {
            foreach (Transform pChild in pGO.transform.m_pChildren.ToArray())
            {
                DestroyTree(pChild.m_pGameObject);
            }
            foreach (Component pComp in pGO.m_pComponents.ToArray())
            {
                DestroyComponent(pComp);
            }
            pGO.m_bDestroyed = true;
            s_pGameObjects.Remove(pGO);
        }

        private static void DestroyComponent(Component pComp)
        {
            MonoBehaviour pBehaviour = pComp as MonoBehaviour;
            if (!(pBehaviour is null) && pBehaviour.m_bAwoken && pBehaviour.m_pGameObject.IsInScene)
            {
                // Only OnDestroy is sent. Unity sends OnDisable first to an enabled script on an
                // active object before its OnDestroy.
                CallMessage(pBehaviour, "OnDestroy");
            }
            pComp.m_bDestroyed = true;
            s_pComponents.Remove(pComp);
        }
    }
}
