/// <summary>
/// Byte-backed player sound cues for damage, status effects, actions, Christmas gift events and
/// prompts, with values zero to twenty-seven. There is no Max entry, so the enum does not hold its
/// own count.
/// </summary>
public enum EPlayerSound : byte
{
	EPS_Hurt,
	EPS_Flashed,
	EPS_Gas,
	EPS_Exciting,
	EPS_Tired,
	EPS_Throw,
	EPS_Dash,
	EPS_EatChiken,
	EPS_BackLife,
	EPS_Die,
	EPS_HeartBeatOn,
	EPS_HeartBeatOff,
	EPS_Magnet,
	EPS_Stun,
	EPS_Confuse,
	EPS_Super,
	EPS_Fire,
	EPS_Ice,
	EPS_Panic,
	EPS_Evade,
	EPS_RejectBullet,
	EPS_FinishTrainingMission,
	EPS_XmasGift,
	EPS_XmasFull,
	EPS_GoShop,
	EPS_Ring,
	EPS_StartRun,
	EPS_AirHit
}
