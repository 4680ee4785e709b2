/*
 * Byte-backed collectible kinds; ECT_Max follows the last one, so its value is the count of kinds.
 */
using UnityEngine;

public enum ECollectionType : byte
{
	ECT_PiggyBank,
	ECT_WormholeHelmet,
	ECT_BigMagnet,
	ECT_Firstaid,
	ECT_Bird,
	ECT_German,
	ECT_Rocket,
	ECT_Plane,
	ECT_Bomb,
	ECT_Airship,
	ECT_BombFire,
	ECT_Max
}
