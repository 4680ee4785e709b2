/// <summary>
/// Callback signature for an HTTP response: a completion flag plus the message text.
/// </summary>
public delegate void EventHttpReceive(bool bDone, string sMessage);
