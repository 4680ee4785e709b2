// Stand-in for the Unity engine: Object.Instantiate (deep copy of an object tree and its components' fields).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies an object tree as Unity does. Scripts of the game get the fields Unity serializes (public, or
    /// [SerializeField], not [NonSerialized] or readonly, of a serializable type); other fields keep what the
    /// constructor gave them. Engine-side components copy all their fields. References to objects inside the
    /// copied tree are remapped to the copies; arrays and lists are new; [Serializable] classes are copied.
    /// </summary>
    internal static class Cloner
    {
        private const int MaxDepth = 10;
        private static readonly MethodInfo s_pMemberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Instantiate(Object original, bool bPlace, Vector3 vPosition, Quaternion qRotation)
        {
            if (original is null || original.m_bDestroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject pRootGO = original as GameObject;
            if (pRootGO is null && original is Component)
            {
                pRootGO = ((Component)original).m_pGameObject;
            }
            if (pRootGO is null)
            {
                Object pCopy = original is Material ? new Material((Material)original) : CloneAsset(original);
                pCopy.name = original.name + "(Clone)";
                return pCopy;
            }

            Dictionary<object, object> pMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pPairs = new List<KeyValuePair<Component, Component>>();
            GameObject pClone = CloneTree(pRootGO, pMap, pPairs);
            foreach (KeyValuePair<Component, Component> pPair in pPairs)
            {
                CopyFields(pPair.Key, pPair.Value, pMap);
                MonoBehaviour pBehaviour = pPair.Value as MonoBehaviour;
                if (!(pBehaviour is null))
                {
                    pBehaviour.m_bStarted = false;
                }
                pPair.Value.OnCloned();
            }
            Transform pSourceTransform = pRootGO.transform;
            Transform pTransform = pClone.transform;
            pTransform.m_vLocalPosition = bPlace ? vPosition : pSourceTransform.position;
            pTransform.m_qLocalRotation = bPlace ? qRotation : pSourceTransform.rotation;
            pTransform.m_vLocalScale = pSourceTransform.m_vLocalScale;
            pClone.name = pRootGO.name + "(Clone)";
            EngineLoop.OnActivated(pClone);
            return original is GameObject ? pClone : (Object)pMap[original];
        }

        private static Object CloneAsset(Object original)
        {
            // MemberwiseClone copies every field shallowly, so a cloned asset shares its arrays,
            // lists and other referenced objects with the original. Non-serialized fields are
            // copied too. Unity copies only the serialized data into a fresh instance.
            Object pCopy = (Object)s_pMemberwiseClone.Invoke(original, null);
            pCopy.m_iInstanceId = new Object().m_iInstanceId;
            return pCopy;
        }

        private static GameObject CloneTree(GameObject pSource, Dictionary<object, object> pMap, List<KeyValuePair<Component, Component>> pPairs)
        {
            GameObject pClone = new GameObject(pSource.name);
            pClone.m_bActiveSelf = pSource.m_bActiveSelf;
            pMap[pSource] = pClone;
            pMap[pSource.transform] = pClone.transform;
            pClone.transform.m_vLocalPosition = pSource.transform.m_vLocalPosition;
            pClone.transform.m_qLocalRotation = pSource.transform.m_qLocalRotation;
            pClone.transform.m_vLocalScale = pSource.transform.m_vLocalScale;
            foreach (Component pComp in pSource.m_pComponents)
            {
                if (pComp is Transform)
                {
                    continue;
                }
                Component pCopy = (Component)Activator.CreateInstance(pComp.GetType(), true);
                pCopy.m_pGameObject = pClone;
                pClone.m_pComponents.Add(pCopy);
                EngineLoop.s_pComponents.Add(pCopy);
                pMap[pComp] = pCopy;
                pPairs.Add(new KeyValuePair<Component, Component>(pComp, pCopy));
            }
            foreach (Transform pChild in pSource.transform.m_pChildren)
            {
                GameObject pChildClone = CloneTree(pChild.m_pGameObject, pMap, pPairs);
                pChildClone.transform.m_pParent = pClone.transform;
                pClone.transform.m_pChildren.Add(pChildClone.transform);
            }
            return pClone;
        }

        private static bool IsEngineSide(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        private static void CopyFields(object pSource, object pTarget, Dictionary<object, object> pMap)
        {
            for (Type t = pSource.GetType(); !(t is null) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool bEngineSide = IsEngineSide(t);
                foreach (FieldInfo pField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!bEngineSide && !IsSerializedField(pField))
                    {
                        continue;
                    }
                    object pValue = pField.GetValue(pSource);
                    pField.SetValue(pTarget, ConvertValue(pValue, pMap, 0));
                }
            }
        }

        private static bool IsSerializedField(FieldInfo pField)
        {
            if (pField.IsInitOnly || pField.IsLiteral || (pField.Attributes & FieldAttributes.NotSerialized) != 0)
            {
                return false;
            }
            if (!pField.IsPublic && !pField.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(pField.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            // Any value type counts as serializable here, so a public field of a struct without
            // [Serializable] is copied. Unity serializes only primitives, enums, its own structs
            // and [Serializable] structs, and leaves such a field as the constructor set it.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // Jagged arrays such as int[][] and nested lists such as List<List<int>> pass this
                // check and are copied, though Unity does not serialize them.
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            return IsSerializableClass(t);
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && !IsEngineSide(t)
                && !t.Assembly.GetName().Name.StartsWith("System", StringComparison.Ordinal);
        }

        private static object ConvertValue(object pValue, Dictionary<object, object> pMap, int iDepth)
        {
            if (pValue == null)
            {
                return null;
            }
            Object pObj = pValue as Object;
            if (!(pObj is null))
            {
                object pMapped;
                return pMap.TryGetValue(pObj, out pMapped) ? pMapped : pObj;
            }
            Type t = pValue.GetType();
            if (t.IsValueType || t == typeof(string) || iDepth >= MaxDepth)
            {
                return pValue;
            }
            Array pArray = pValue as Array;
            if (pArray != null)
            {
                if (pArray.Rank != 1)
                {
                    return pArray.Clone();
                }
                Array pNew = Array.CreateInstance(t.GetElementType(), pArray.Length);
                for (int i = 0; i < pArray.Length; i++)
                {
                    pNew.SetValue(ConvertValue(pArray.GetValue(i), pMap, iDepth + 1), i);
                }
                return pNew;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList pList = (IList)pValue;
                IList pNew = (IList)Activator.CreateInstance(t);
                foreach (object pItem in pList)
                {
                    pNew.Add(ConvertValue(pItem, pMap, iDepth + 1));
                }
                return pNew;
            }
            if (IsSerializableClass(t))
            {
                object pCopy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true)
                    : RuntimeHelpers.GetUninitializedObject(t);
                for (Type tt = t; !(tt is null) && tt != typeof(object); tt = tt.BaseType)
                {
                    foreach (FieldInfo pField in tt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsSerializedField(pField))
                        {
                            pField.SetValue(pCopy, ConvertValue(pField.GetValue(pValue), pMap, iDepth + 1));
                        }
                    }
                }
                return pCopy;
            }
            return pValue;
        }
    }
}
