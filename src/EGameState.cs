/// <summary>
/// Match phases from waiting to start through movies, play, pause and quitting to game over;
/// EGS_Max is seven.
/// </summary>
public enum EGameState
{
	EGS_WaitForStart,
	EGS_StartMovie,
	EGS_StartMovieMasterMode,
	EGS_Gaming,
	EGS_Pause,
	EGS_BeforeQuit,
	EGS_GameOver,
	EGS_Max
}
