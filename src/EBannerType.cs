using UnityEngine;

/// <summary>
/// Kind of ad banner on show; only the reward banner is logged by the Tapjoy callbacks.
/// </summary>
public enum EBannerType : int
{
	EBannerType_Reward = 0,
}
