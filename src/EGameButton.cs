/// <summary>
/// On-screen game buttons: pause at zero, then three bomb slots at values one to three.
/// </summary>
public enum EGameButton
{
	EGB_Pause,
	EGB_Bomb0,
	EGB_Bomb1,
	EGB_Bomb2
}
