/// <summary>
/// Byte-backed prefix categories for bullets, rockets, AI, planes and the zeppelin; EPF_Max is
/// five.
/// </summary>
public enum EPreFix : byte
{
	EPF_Bullet,
	EPF_Rocket,
	EPF_AI,
	EPF_Plane,
	EPF_Zepplin,
	EPF_Max
}
