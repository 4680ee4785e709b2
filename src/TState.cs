using UnityEngine;

/// <summary>
/// Base of every state a TStateMachine drives; the hooks do nothing until a subclass overrides them.
/// </summary>
public abstract class TState<T>
{
	//进入状态
	public virtual void Enter(T pObj)
	{
	}

	//执行状态
	public virtual void Execute(T pObj)
	{
	}

	//每帧更新
	public virtual void Update(T pObj, float fDeltaTime)
	{
	}

	//退出状态
	public virtual void Exit(T pObj)
	{
	}
}
