/*
 * Int bounds for network IDs, 100 and 1000, kept as enum members, so using them as numbers needs a
 * cast.
 */
using UnityEngine;

public enum ENetConstant : int
{
	__kMinNetworkID								= 100,
	__kMaxNetworkID								= 1000,
	
}
