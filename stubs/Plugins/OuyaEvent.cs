// Stand-in for the Ouya console plug-in's event component: m_bPause is set when the console's pause button is pressed (the host sets it).
using UnityEngine;

public class OuyaEvent : MonoBehaviour
{
	public bool m_bPause;
}
