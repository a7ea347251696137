using UnityEngine;

/// <summary>
/// 엔티티 상태 기계: the entity's current state.
/// </summary>
public class EntityFSM
{
	public Entity owner;
	public FSMState<EntityFSM> curState;

	public void ChangeState(FSMState<EntityFSM> state)
	{
		if (curState != null) curState.Exit(this);
		curState = state;
		if (curState != null) curState.Enter(this);
	}
}
