/// <summary>
/// EPR_Dual is player controlled, while EPR_DualNative moves on its own.
/// </summary>
public enum EPlayerRole
{
	EPR_Jumper,
	EPR_Stand,
	EPR_Player,
	EPR_AI,
	/// <summary>
	/// Unity starhawk, player controlled
	/// </summary>
	EPR_Dual,
	/// <summary>
	/// Native starhawk, automatic move
	/// </summary>
	EPR_DualNative,
	EPR_Max
}
