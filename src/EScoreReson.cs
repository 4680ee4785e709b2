/// <summary>
/// Int-backed sources of score, from falling and kills to pickups and flips; ESR_Max is eleven.
/// </summary>
public enum EScoreReson : int
{
	ESR_Down,
	ESR_Plane,
	ESR_Rocket,
	ESR_AI,
	ESR_Turret,
	ESR_Zepplin,
	ESR_StarCloud,
	ESR_XMasBox,
	ESR_BirdFlu,
	ESR_FrontFlip,
	ESR_BackFlip,
	ESR_Max
}
