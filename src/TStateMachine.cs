using UnityEngine;

/// <summary>
/// Holds one current state for its owner. ChangeState leaves the old state (Exit) before entering
/// the new one (Enter); Update runs the current state's Execute and then its Update each tick.
/// </summary>
public class TStateMachine<T>
{
	private T m_pOwner;					// 状态机的拥有者
	private TState<T> m_pCurrentState;	// 当前状态

	public TStateMachine(T pOwner)
	{
		m_pOwner = pOwner;
		m_pCurrentState = null;
	}

	//切换状态
	public void ChangeState(TState<T> pNewState)
	{
		if( null != m_pCurrentState )
			m_pCurrentState.Exit(m_pOwner);

		m_pCurrentState = pNewState;

		if( null != m_pCurrentState )
			m_pCurrentState.Enter(m_pOwner);
	}

	//获得当前状态
	public TState<T> CurrentState()
	{
		return m_pCurrentState;
	}

	//驱动当前状态
	public void Update(float fDeltaTime)
	{
		if( null == m_pCurrentState )
			return;

		m_pCurrentState.Execute(m_pOwner);
		m_pCurrentState.Update(m_pOwner, fDeltaTime);
	}
}
