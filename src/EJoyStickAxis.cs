/// <summary>
/// Int-backed controller axis indices for two sticks, d-pad directions, MX/MY, shoulders and
/// triggers; EJSA_Max is fourteen.
/// </summary>
public enum EJoyStickAxis : int
{
	EJSA_LX,
	EJSA_LY,
	EJSA_RX,
	EJSA_RY,
	EJSA_DPU,
	EJSA_DPD,
	EJSA_DPL,
	EJSA_DPR,
	EJSA_MX,
	EJSA_MY,
	EJSA_L1,
	EJSA_R1,
	EJSA_LT,
	EJSA_RT,
	EJSA_Max
}
