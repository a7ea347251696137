using UnityEngine;

/// <summary>
/// 재사용 그리드: rows outside [min, max] (along the arrangement) can be taken off and reused.
/// </summary>
public class UIGridReuse : UIGrid
{
	public Transform myTransform;
	public float min = -400f;
	public float max = 400f;
	public int nMinRowCount = 10;

	void Awake()
	{
		myTransform = transform;
	}

	/// <summary>줄이 충분히 많을 때만 뺀다.</summary>
	public bool CanBeRemove()
	{
		return myTransform.childCount > nMinRowCount;
	}
}
