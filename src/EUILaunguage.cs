/// <summary>
/// Interface language choice: English at zero or Chinese at one.
/// </summary>
public enum EUILaunguage : int
{
	EUIL_English,
	EUIL_Chinese
}
