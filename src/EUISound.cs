using UnityEngine;

/// <summary>
/// Byte-backed interface sound cues for buttons, windows, shopping, missions, score display,
/// collection and lucky box events, master mode and readiness. EUIS_Max follows the last entry and
/// equals the number of cues, thirty.
/// </summary>
public enum EUISound : byte
{
	EUIS_Button,
	EUIS_StartButton,
	EUIS_AddItem,
	EUIS_RemoveItem,
	EUIS_Resume,
	EUIS_Select,
	EUIS_BuyCoin,
	EUIS_Switch,
	EUIS_PopWindow,
	EUIS_CloseWindow,
	EUIS_SpawnButton,
	EUIS_UnlockResearch,
	EUIS_RefreshMission,
	EUIS_Hint,
	EUIS_Slide,
	EUIS_Error,
	EUIS_CoolDown,
	EUIS_ScorePad,
	EUIS_ScoreJumpNumber,
	EUIS_CollecOpen,
	EUIS_CollecClose,
	EUIS_CollectChange,
	EUIS_LuckBoxOpen,
	EUIS_LuckBoxOpenGood,
	EUIS_JumpScore,
	EUIS_MasterModeIn,
	EUIS_MasterModeExplode,
	EUIS_HitCamera,
	EUIS_HitToCamera,
	EUIS_Ready,
	EUIS_Max
}
