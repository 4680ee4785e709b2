// The start's scene: builds the objects, prefabs and references that the editor would have saved
// (scene.txt), runs the project's own edit-time fixers on them, then loads the menu movie.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Scaleform.GFx;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Resets the engine loop and command state before the scene load opens and points the host
    /// services at the configured platform, prefs file and servers. It then builds objects from
    /// scene.txt, fills empty art, runs the editor fixer in two passes and steps frames until the
    /// menu movie exists.
    /// </summary>
    public static void Build(HostSettings pSettings)
    {
        EngineLoop.Reset();
        Commands.Reset();
        EngineLoop.BeginSceneLoad();
        SFCamera.SFMgr = null;
        Application.platform = pSettings.m_ePlatform;
        PlayerPrefs.FilePath = pSettings.m_sPrefsFile;
        WWW.ServerAddress = pSettings.m_sServers;
        PhotonNetwork.RelayAddress = pSettings.m_sRelay;

        GameObject pAllPrefabs = new GameObject("AllItemPrefabs");
        Dictionary<string, GameObject> pPrefabs = new Dictionary<string, GameObject>();
        GameObject pPrefab = null;
        // Each line is "prefab PATH", "texture PATH" or "PATH: Component ... [inactive]". An
        // indented object line works inside the last prefab and an unindented one at the scene
        // root. After "prefab Items/Coin", "  .: AEatObj" adds AEatObj to Coin itself, while
        // "Canvas/Cam: Camera" finds or creates the root Canvas and its child Cam.
        foreach (string sRaw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scene.txt")))
        {
            string sLine = sRaw.Trim();
            if (sLine.Length == 0 || sLine.StartsWith("#"))
            {
                continue;
            }
            if (sLine.StartsWith("prefab "))
            {
                string sPath = sLine.Substring(7).Trim();
                pPrefab = new GameObject(sPath.Substring(sPath.LastIndexOf('/') + 1));
                pPrefab.transform.parent = pAllPrefabs.transform;
                // Dictionary.Add throws on a second prefab with the same path.
                pPrefabs.Add(sPath, pPrefab);
            }
            else if (sLine.StartsWith("texture "))
            {
                string sPath = sLine.Substring(8).Trim();
                Resources.Register(sPath, new Texture2D(2, 2) { name = sPath });
            }
            else
            {
                // Only the raw line's indentation decides whether the last prefab stays open. sRaw
                // has a first character here because the trimmed line is not empty.
                if (!char.IsWhiteSpace(sRaw[0]))
                {
                    pPrefab = null;
                }
                int iColon = sLine.IndexOf(':');
                GameObject pObj = Place(pPrefab, sLine.Substring(0, iColon).Trim());
                foreach (string sWord in sLine.Substring(iColon + 1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (sWord == "inactive")
                    {
                        pObj.SetActive(false);
                    }
                    else
                    {
                        pObj.AddComponent(ComponentType(sWord));
                    }
                }
            }
        }
        // Prefab children are searched with inactive objects included. A behaviour reached in both
        // passes changes only once, since filled fields are skipped.
        foreach (MonoBehaviour pBehaviour in pAllPrefabs.GetComponentsInChildren<MonoBehaviour>(true))
        {
            GiveBlankArt(pBehaviour);
        }
        foreach (MonoBehaviour pBehaviour in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            GiveBlankArt(pBehaviour);
        }

        // The project's own edit-time code fills the serialized references, items first, since the
        // game manager's fixer loads the fixed item prefabs.
        AEditorFixer pFixer = GameObject.Find("EditorFixer").GetComponent<AEditorFixer>();
        pFixer.FixItems = true;
        RunEditorUpdate(pFixer);
        // The item prefabs leave their holder and are registered under their scene.txt paths only
        // after the item pass, so the second pass can load them. The empty holder is then
        // destroyed.
        foreach (KeyValuePair<string, GameObject> pPair in pPrefabs)
        {
            pPair.Value.transform.parent = null;
            Resources.Register(pPair.Key, pPair.Value);
        }
        UnityEngine.Object.Destroy(pAllPrefabs);
        pFixer.FixGameManager = true;
        pFixer.FixGUI = true;
        pFixer.FixCamera = true;
        pFixer.FixWeather = true;
        RunEditorUpdate(pFixer);
        EngineLoop.EndSceneLoad();

        // Play: the first frame starts everything and creates the menu movie, which registers
        // its callback handle as menu.swf does on load.
        ScaleFormCamera pCamera = GameObject.Find("ScaleFormCamera").GetComponent<ScaleFormCamera>();
        // There is no frame limit; this steps until the camera's movie is created.
        while (pCamera.m_pMovie == null)
        {
            EngineLoop.Step();
        }
        // One more step after registering the callback handle puts it in place before the first
        // typed command.
        pCamera.m_pMovie.OnRegisterSWFCallback(new Value());
        EngineLoop.Step();
    }

    /// <summary>
    /// Walks the slash path from the prefab, or from the scene root when there is no prefab,
    /// reusing a child of each name or creating one. A path of "." means the prefab itself.
    /// </summary>
    private static GameObject Place(GameObject pPrefab, string sPath)
    {
        Transform pParent = pPrefab != null ? pPrefab.transform : null;
        if (sPath == ".")
        {
            return pPrefab;
        }
        foreach (string sName in sPath.Split('/'))
        {
            Transform pChild = null;
            if (pParent != null)
            {
                pChild = pParent.Find(sName);
            }
            else
            {
                GameObject pRoot = GameObject.Find("/" + sName);
                pChild = pRoot != null ? pRoot.transform : null;
            }
            if (pChild == null)
            {
                pChild = new GameObject(sName).transform;
                pChild.parent = pParent;
            }
            pParent = pChild;
        }
        return pParent.gameObject;
    }

    /// <summary>
    /// Looks in the game assembly by full name first, then in the engine's UnityEngine namespace,
    /// then in the engine by the bare name. An unknown name throws and stops the build.
    /// </summary>
    private static Type ComponentType(string sName)
    {
        Type pType = typeof(ScaleFormMainMenu).Assembly.GetType(sName)
            ?? typeof(GameObject).Assembly.GetType("UnityEngine." + sName)
            ?? typeof(GameObject).Assembly.GetType(sName);
        if (pType == null)
        {
            throw new InvalidDataException("scene.txt: unknown component " + sName);
        }
        return pType;
    }

    // Missing art is a blank placeholder: every empty sound or texture slot gets one.
    private static void GiveBlankArt(MonoBehaviour pBehaviour)
    {
        // Only null public instance fields typed exactly AudioClip or Texture2D are filled, each
        // with a placeholder named after its field.
        foreach (FieldInfo pField in pBehaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (pField.GetValue(pBehaviour) != null)
            {
                continue;
            }
            if (pField.FieldType == typeof(AudioClip))
            {
                pField.SetValue(pBehaviour, new AudioClip { name = pField.Name });
            }
            else if (pField.FieldType == typeof(Texture2D))
            {
                pField.SetValue(pBehaviour, new Texture2D(2, 2) { name = pField.Name });
            }
        }
    }

    private static void RunEditorUpdate(AEditorFixer pFixer)
    {
        // Update is non-public, so it is called through reflection, once, outside the frame loop.
        typeof(AEditorFixer).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pFixer, null);
    }
}
