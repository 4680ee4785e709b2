/// <summary>
/// Lists the phases a network connection can be in; Disconnected is the value zero, so it is the
/// default of an unset field.
/// </summary>
public enum ConnectionState 
{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting,
	InitializingApplication
}
