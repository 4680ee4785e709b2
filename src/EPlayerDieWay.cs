/// <summary>
/// Byte-backed ways a player can die, as named by the members; EPD_Max is seventeen, the count
/// before it.
/// </summary>
public enum EPlayerDieWay : byte
{
	EPD_Poison,
	EPD_Chicken,
	EPD_Mag,
	EPD_Stun,
	EPD_Confuse,
	EPD_Slow,
	EPD_Bomb,
	EPD_V2,
	EPD_Bullet,
	EPD_Wooden,
	EPD_Rocket,
	EPD_Typhoon,
	EPD_BlackHole,
	EPD_Flyaway,
	EPD_FrontCrash,
	EPD_Frozen,
	EPD_AirShip,
	EPD_Max
}
