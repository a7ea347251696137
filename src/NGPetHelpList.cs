/*
 * Popup listing app friends who can be asked for egg-hatching help. The caller hands over the
 * already-helped accounts through SetHelpList, and HelpRequestResult appends to that list.
 * ActiveHelpList shows the popup, registers Esc closing and reconciles the grid rows against it,
 * removing rows for helped friends and building missing ones from the ItemHelp prefab. funcClose
 * hides the popup and unregisters Esc.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGPetHelpList : MonoBehaviour {

	[SerializeField] public UIGrid uiGrid;
    [SerializeField] public GameObject ItemHelp;
    [SerializeField] public UIEventListener listenerClose;

    List<PetHelpRequest> listPetHelpRequest = null;

    void Awake () {
        if (listenerClose)
        {
            listenerClose.onClick = funcClose;
        }
    }
	
    public void SetHelpList(List<PetHelpRequest> listPetHelp)
    {
        listPetHelpRequest = listPetHelp;
    }

	public void EscClose()
	{
		// funcClose ignores its argument, so null is fine here.
		funcClose (null);
	}

    List<GameObject> listHelpGO;

    public void ActiveHelpList()
    {
        if (uiGrid == null)
        {
            return;
        }

        gameObject.SetActive(true);
		UIManager.Inst.SetEscClose(UIManager.NGType.PetHelpList, true, EscClose);
		
		foreach( FriendData listPair in Managers.FriendsData.dicAppFriendData.Values) {
			if( listPair != null ) {
				// Rows are keyed by familyName: a friend whose name already has a row gets no new
				// one, and an existing row is only ever removed, never refreshed.
				Transform trChild = uiGrid.gameObject.transform.FindChild(listPair.familyName);
				if( trChild != null ) {
					if( IsHelped( listPair.szUserID ) ) {
						// 이미 있는 Item인데, 도움받은 List에 있다. - 삭제
						NGUITools.Destroy(trChild.gameObject);
					}
						
				}
				else {
					if( IsHelped( listPair.szUserID ) == false ) {
						// CHILD가 없는데, 도움받은 List에 없다. - 추가
						GameObject goItemHelp = NGUITools.AddChild( uiGrid.gameObject, ItemHelp );
						if( goItemHelp ) {
							goItemHelp.name = listPair.familyName;
							
							NGPetHelpItem _petHelpItem = goItemHelp.GetComponent<NGPetHelpItem>();
                            if (_petHelpItem != null)
                            {
                                _petHelpItem.SetData(listPair);
                            }
							
							goItemHelp.SetActive(true);
						}
					}
				}
			}
		}

		// 위치 갱신.
		uiGrid.Reposition();
	}

	bool IsHelped( string szAccount ) {
		
		if (listPetHelpRequest == null)
		{
            // With no list set, nobody counts as helped, so every app friend gets a row.
            return false;
		}
        
		// Lower
		szAccount = szAccount.ToLower();

		// 1. 오늘 도움받은 가족인지 체크.
        for (int i=0;i<listPetHelpRequest.Count;i++) {
            // Both sides are lowercased, so "Abc" matches "abc".
            if (listPetHelpRequest[i].szAccountID.ToLower() == szAccount) {
				return true;
			}
		}

		return false;
	}

	public void HelpRequestResult( string szAccount ) {

        PetHelpRequest _petHelpRequest = new PetHelpRequest();
        _petHelpRequest.byLen = (byte)Managers.StrLength(szAccount);
        _petHelpRequest.szAccountID = szAccount;
        // Needs SetHelpList to have stored a non-null list first. The added account makes the next
        // ActiveHelpList remove that friend's row.
        listPetHelpRequest.Add(_petHelpRequest);
	}

    public void funcClose(GameObject go)
    {
        gameObject.SetActive(false);
		UIManager.Inst.SetEscClose(UIManager.NGType.PetHelpList, false);
    }
}
