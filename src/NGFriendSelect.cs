/*
 * Builds the friend-selection list under this GameObject from
 * Managers.FriendsData.dicAppFriendData, sorted by grade from high to low. Friends not yet in
 * listScheduleHelped come first, then those already helped. Rows named "Friend<n>" are reused when
 * present, and otherwise the NGFriend template is cloned. funcSelect, called from a row's click,
 * keeps at most one row checked and copies that choice into each FriendData's bAssistor by family
 * name. When this object is destroyed, the cached profile images are released.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class NGFriendSelect : MonoBehaviour
{
	public GameObject noFriendObj;
	[HideInInspector]
	public List<GameObject> listFriendObject = new List<GameObject>();
	
	private void OnDisable()
	{
		if(noFriendObj)
			noFriendObj.SetActive(false);
	}
	
	int CompareGradeSort( FriendData a, FriendData b )
	{		
		// Sorts by byGrade from high to low. The bytes are promoted to int, so the subtraction
		// cannot wrap.
		return b.byGrade - a.byGrade;
	}
	
	public void InitFriend()
	{
		int index = 0;
		List<FriendData> sortList = Managers.FriendsData.dicAppFriendData.Values.ToList();
		// List.Sort is not stable, so friends with equal grades may come out in any order.
		sortList.Sort( CompareGradeSort );

		bool bServered = false;
		foreach(FriendData f in sortList)
		{
			if(f == null)
				continue;

			bServered = false;
			for(int j = 0; j < Managers.FriendsData.listScheduleHelped.Count; j++)
			{
				if(Managers.FriendsData.listScheduleHelped[j].fname.ToLower() == f.szUserID.ToLower())
				{
					bServered = true;
					break;
				}
			}
			// 방문했던 있는 사람은 방문정보 다음에 표시하도록 넘어감.
			if(bServered)
				continue;
			
			if( f.image == null )
				f.image = KakaoManager.Instance.GetProfileImg( f.szUserID );

			CreateFriendObject(index, f);
			index++;
		}

		// The second pass adds the already-helped friends in the same grade order, and the break
		// keeps each friend from being added more than once.
		foreach(FriendData friendData in sortList)
		{
			if(friendData == null)
				continue;

			for(int i = 0; i < Managers.FriendsData.listScheduleHelped.Count; i++)
			{
				if(Managers.FriendsData.listScheduleHelped[i].fname.ToLower() == friendData.szUserID.ToLower())
				{
					if( friendData.image == null )
						friendData.image = KakaoManager.Instance.GetProfileImg( friendData.szUserID );
					
					CreateFriendObject(index, friendData);
					index++;
					break;
				}
			}
		}

		// The "no friends" notice depends on the dictionary count, not on how many rows were
		// created.
		if(Managers.FriendsData.dicAppFriendData.Count == 0)
		{
			if(noFriendObj)
				noFriendObj.SetActive(true);
		}
		else
		{
			if(noFriendObj)
				noFriendObj.SetActive(false);
		}
	}
	
	void CreateFriendObject(int index, FriendData data)
	{
		bool bInitied = false;
		GameObject friendObject;
		// Rows are reused by name, so index n always maps to the child "Friend<n>".
		Transform oldObj = gameObject.transform.FindChild( "Friend" + index.ToString() );
		if(oldObj != null)
		{
			friendObject = oldObj.gameObject;
			bInitied = true;
		}
		else
		{
			friendObject = (GameObject)GameObject.Instantiate(UIManager.Inst.ngFriend.gameObject);
		}
		
		if(friendObject)
		{
			friendObject.name = "Friend" + index.ToString();

			if(!bInitied)
			{
				friendObject.transform.parent = gameObject.transform;			
				// A new row is placed relative to the template's position and 115 units lower per
				// index: index 0 at +160, index 2 at −70.
				friendObject.transform.position += new Vector3(280, 160 + -115*index, 0);
				listFriendObject.Add(friendObject);
			}
			friendObject.SetActive(true);

			NGFriend ngFriend = friendObject.GetComponent<NGFriend>();
			if(ngFriend != null && data != null)
			{
				ngFriend.InitFriendData(data);
				ngFriend.SetParentPanel(gameObject);
			}
		}
	}

	void OnDestroy() {
		ProfileCheckUnload();
	}

	public void ProfileCheckUnload() {
		foreach(FriendData friendData in Managers.FriendsData.dicAppFriendData.Values)
		{
			if(friendData == null)
				continue;

			// Clears both the friend's image reference and the cached profile image, then calls
			// WWWUnload with 10.
			friendData.image = null;
			KakaoManager.Instance.DelProfileImg( friendData.szUserID );
		}
		KakaoManager.Instance.WWWUnload( 10 );
	}
	
	public void funcSelect( GameObject go) // OnClick
	{
		string strFamilyName = string.Empty;
		for(int j = 0; j < listFriendObject.Count; j++)
		{
			if(listFriendObject[j] != null)
			{
				NGFriend ngFriend = listFriendObject[j].GetComponent<NGFriend>();
				if(ngFriend != null)
				{
					// Clicking a checked row unchecks it, and every other row is unchecked, so at
					// most one row stays checked.
					if(listFriendObject[j] == go)
					{
						ngFriend.ActiveCheckBox(!ngFriend.bChecked);
						if(ngFriend.bChecked)
							strFamilyName = ngFriend.szFamilyName;
					}
					else
						ngFriend.ActiveCheckBox(false);
				}
			}
		}
		
		strFamilyName = strFamilyName.ToLower();
		foreach(FriendData friendData in Managers.FriendsData.dicAppFriendData.Values)
		{
			if(friendData == null)
				continue;
			
			// Every friend whose family name matches, ignoring case, is marked as assistor, and
			// all others are cleared.
			if(friendData.familyName.ToLower() == strFamilyName)
				friendData.bAssistor = true;
			else
				friendData.bAssistor = false;
		}
	}
	
	// tutorial
	public void TutorialSelect()
	{
		// The tutorial checks the first row and marks friends with its family name as assistor.
		// Unlike funcSelect, it does not toggle the row or uncheck the others.
		if(listFriendObject.Count < 1)
			return;

		string strFamilyName = string.Empty;
		NGFriend ngFriend = listFriendObject[0].GetComponent<NGFriend>();
		ngFriend.ActiveCheckBox(true);
		strFamilyName = ngFriend.szFamilyName.ToLower();

		foreach(FriendData friendData in Managers.FriendsData.dicAppFriendData.Values)
		{
			if(friendData == null)
				continue;
			
			if(friendData.familyName.ToLower() == strFamilyName)
				friendData.bAssistor = true;
			else
				friendData.bAssistor = false;
		}
	}
}
