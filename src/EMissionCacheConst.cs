/*
 * Holds the int constant __kMissionCacheNumber, ten, as an enum member, so using it as a number
 * needs a cast.
 */
using UnityEngine;

public enum EMissionCacheConst : int
{
	__kMissionCacheNumber = 10,

}
