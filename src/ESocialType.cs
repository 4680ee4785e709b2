/*
 * Byte-backed social service kinds: Facebook is zero, Twitter one and Sina two.
 */
using UnityEngine;

public enum ESocialType : byte
{
	EST_Facebook,
	EST_Twitter,
	EST_Sina
}
