using UnityEngine;

/// <summary>
/// 상태 하나: what the owner does entering and leaving it.
/// </summary>
public class FSMState<T>
{
	public virtual void Enter(T owner)
	{
	}

	public virtual void Exit(T owner)
	{
	}
}
