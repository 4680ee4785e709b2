/*
 * Console controller keys; ECK_Max is eight, the number of keys declared before it.
 */
using UnityEngine;

public enum EConsoleKey
{
	ECK_1,
	ECK_2,
	ECK_3,
	ECK_4,
	ECK_Start,
	ECK_Select,
	ECK_Back,
	ECK_System,
	ECK_Max
}
