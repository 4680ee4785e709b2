/*
 * Adds nothing to GUIState, so every state callback stays the inherited empty one.
 */
using UnityEngine;

public class GUIState_Shop : GUIState
{
}
