 using System.Collections; using System.Collections.Generic; using UnityEngine; public struct SHTTPQueue{ public string m_sRequest; public int m_iState; public EventHttpReceive m_pCallBack; }
