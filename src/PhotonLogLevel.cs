/// <summary>
/// Logging verbosity levels, from errors only through informational to full.
/// </summary>
public enum PhotonLogLevel
{
	ErrorsOnly,
	Informational,
	Full
}
