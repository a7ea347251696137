/*
 * Extends UIDragScrollView for rows of a UIGridReuse. Each frame a row adds its own, the grid's
 * and the scroll panel's local positions. When that sum leaves the grid's min–max band on the
 * arrangement axis, the row reports its index through onOutsideToGrid. Rows deactivate themselves
 * in Awake, and gridReuse must be set before a row is enabled because Update reads it.
 */
using UnityEngine;

public class UIDragScrollViewReuse : UIDragScrollView {
	[HideInInspector]
	public Transform myTransform = null;
	[HideInInspector]
	public UIGridReuse gridReuse = null;
    Transform panelScrollView = null;
	int itemIndex = -1;

	public delegate void OnOutsideDel(int idx);
	public delegate void OnInsideDel(int idx);
	public delegate bool CheckValidItemDel(int idx);
	public OnOutsideDel onOutsideToGrid = null;
	public OnInsideDel onInsideItem = null;
	public OnOutsideDel onOutsideItem = null;
	public CheckValidItemDel checkValidItem = null;
	public bool alwaysOn = false;
	
	void Awake()
	{
		myTransform = transform;
		panelScrollView = NGUITools.FindInParents<UIPanel>(myTransform).transform;
		gameObject.SetActive(false);
	}

	public void Init()
	{
		// -1 marks a row with no item until Inside assigns one; alwaysOn is cleared so the bounds
		// check runs again.
		itemIndex = -1;
		alwaysOn = false;
    }

	void Update()
	{
		if(alwaysOn) return;
		// The check is skipped while the grid reports that rows cannot be removed.
		if(!gridReuse.CanBeRemove()) return;
		Vector3 cv = myTransform.localPosition + gridReuse.myTransform.localPosition + panelScrollView.localPosition;
		if(gridReuse.arrangement == UIGridReuse.Arrangement.Horizontal)
		{
			if(cv.x < gridReuse.min || cv.x > gridReuse.max )
			{
				if(onOutsideToGrid != null)
					onOutsideToGrid(itemIndex);
			}
		}
		else
		{
			if(cv.y < gridReuse.min || cv.y > gridReuse.max )
			{
				if(onOutsideToGrid != null)
					onOutsideToGrid(itemIndex);
			}
        }
	}
	
	public void Inside(int idx)
	{
        itemIndex = idx;
		if(onInsideItem != null)
			onInsideItem(idx);
	}
	
	public void Outside(int idx)
	{
		if(onOutsideItem != null)
			onOutsideItem(idx);
	}

	public

		bool CheckValidItem(int idx)
	{
		// With no validator set, every index counts as valid.
		if(checkValidItem != null)
			return checkValidItem(idx);
		return true;
	}
}
