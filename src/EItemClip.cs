/*
 * Sound clips for rocket, bullet and plane items, with values zero to five.
 */
using UnityEngine;

public enum EItemClip
{
	EIC_RocketLoop,
	EIC_RocketExplode,
	EIC_Bullet,
	EIC_PlaneLoop,
	EIC_PlaneFire,
	EIC_PlaneExplode
}
