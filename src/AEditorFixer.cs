/*
 * Runs in edit mode as a set of one-shot inspector buttons. Ticking a bool makes the next Update
 * clear it and call the matching fix routine on a scene object found by path, passing Mode
 * wherever that routine takes it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AEditorFixer : MonoBehaviour
{
	public int  Mode;

	public bool FixGUI;
	public bool FixGameManager;
	public bool FixItems;
	public bool FixCamera;
	public bool FixWeather;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(FixItems)
		{
			// The flag is cleared before the call, so a throwing fix is not retried every frame.
			FixItems = false;
			FixItemsFunc();
		}
		if(FixGameManager)
		{
			FixGameManager = false;
			GameObject.Find("Game").GetComponent<OGameManager>().EditorFixComponent(Mode);
		}
		if(FixGUI)
		{
			FixGUI = false;
			GameObject.Find("2DUI/GUIEvent").GetComponent<AGUIEvents>().EditorFixComponent(Mode);
		}
		if(FixCamera)
		{
			FixCamera = false;
			GameObject.Find("Game").GetComponent<OCameraManager>().EditorFixComponent();
		}
		if(FixWeather)
		{
			FixWeather = false;
			GameObject.Find("Game").GetComponent<OWeatherMananger>().EditorFixComponent(Mode);
		}
	}
	
	public void FixItemsFunc()
	{
		GameObject pGO = GameObject.Find("AllItemPrefabs");
		ItemBase[] pArray = pGO.GetComponentsInChildren<ItemBase>();
		foreach(ItemBase item in pArray)
		{
			string sName = item.gameObject.name;
			// Subclasses find their children with GameObject.Find(gameObject.name + "/..."), so
			// while EditorFixComponents runs those paths are built from the suffixed name. The
			// original name is restored afterwards.
			item.gameObject.name += "_FixingPrefab";
			item.EditorFixComponents();
			item.gameObject.name = sName;
		}
	}
}
