/*
 * Ranks AI difficulty from EAD_None at zero up to EAD_VeryHard at four, in the order the members
 * are declared.
 */
using UnityEngine;

public enum EAIDiffcult
{
	EAD_None,
	EAD_Ease,
	EAD_Mid,
	EAD_Hard,
	EAD_VeryHard
	
}
