using UnityEngine;

/// <summary>
/// 펫: the pet following the daughter.
/// </summary>
public class EntityPet : Entity
{
	public short wSlot;
	public ePetType petType;
}
