/*
 * Currency a price is paid in: coins at value zero, or stars at value one.
 */
using UnityEngine;

public enum EPriceUnit : byte
{
	EPU_Coin,
	EPU_Star
}
