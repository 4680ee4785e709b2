/*
 * Base state for AGUIEvents whose Enter, Execute, Update and Exit all do nothing, so subclasses
 * inherit empty callbacks.
 */
using UnityEngine;

public class GUIState : TState<AGUIEvents>
{
    public override void Enter(AGUIEvents pObj)
    {
    }

    public override void Execute(AGUIEvents pObj)
    {
    }

    public override void Update(AGUIEvents pObj, float fDeltaTime)
    {
    }

    public override void Exit(AGUIEvents pObj)
    {
    }
}
