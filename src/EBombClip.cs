/*
 * Identifies bomb and plane sound clips, such as effect types, fire, explosions and launch;
 * EBC_None is zero.
 */
using UnityEngine;

public enum EBombClip
{
	EBC_None,
	EBC_Fire,
	EBC_Flash,
	EBC_Confuse,
	EBC_Stun,
	EBC_Poison,
	EBC_Ice,
	EBC_PlaneFire,
	EBC_PlaneExplode,
	EBC_PlaneHit,
	EBC_AirplaneFire,
	EBC_AirplaneCannonExplode,
	EBC_BombLaunch,
	EBC_BombExplode
}
