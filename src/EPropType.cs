using UnityEngine;

/// <summary>
/// Byte-backed shop item kinds: EIPT_None, four upgrades, six grenades, further items, a mission
/// skip, boxes and star bundles. EIPT_Max is twenty-four, the count of all entries before it,
/// EIPT_None included.
/// </summary>
public enum EPropType : byte
{
	EIPT_None,
	EIPT_UpgradeHP,
	EIPT_UpgradePiggyBank,
	EIPT_UpgradeCloth,
	EIPT_UpgradeHelmet,
	EIPT_Grenede_Fire,
	EIPT_Grenede_Ice,
	EIPT_Grenede_Flash,
	EIPT_Grenede_Confuse,
	EIPT_Grenede_Poison,
	EIPT_Grenede_Stum,
	EIPT_Magnet,
	EIPT_SupperNature,
	EIPT_Invisible,
	EIPT_ParidiseBird,
	EIPT_SkipMission,
	EIPT_LuckBox,
	EIPT_BigCase,
	EIPT_SmallCase,
	EIPT_Star5,
	EIPT_Star10,
	EIPT_Star20,
	EIPT_Star50,
	EIPT_Star100,
	EIPT_Max
}
