/// <summary>
/// Byte-backed rewards a box can yield: money, stars, bomb kinds, items and upgrades; EOBR_Max is
/// sixteen, the count of rewards.
/// </summary>
public enum EOpenBoxReward : byte
{
	EOBR_SmallMoney,
	EOBR_Star,
	EOBR_BombFire,
	EOBR_BombIce,
	EOBR_BombFlash,
	EOBR_BombPoison,
	EOBR_BombStum,
	EOBR_BombConfuse,
	EOBR_Magnet,
	EOBR_SuperNature,
	EOBR_Egg,
	EOBR_UpgradeHP,
	EOBR_UpgradePiggy,
	EOBR_UpgradeCloth,
	EOBR_UpgradeHelmet,
	EOBR_BigMoney,
	EOBR_Max,
}
