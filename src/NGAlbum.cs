/*
 * Drives the ending album screen: it requests a saved-ending list for the player or a visited
 * friend, then the collection list, and switches between a single-card album view, a collection
 * grid and a job-rank view. Server replies land in two static packets, while recWaitPacket
 * remembers which flow sent the last album read so ReceiveReadAlbum and ReceiveReadCollection can
 * continue that flow. Card actions (invite, sell, swap, pray, buy slot) open confirmation boxes
 * whose callbacks send packets, and the Parser methods refetch the list afterwards. Illustration
 * textures load asynchronously one at a time into a shared static cache, guarded by a file-name
 * lock that Update releases on timeout.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtocolEnum;
using Protocol;
using DefaultTable;
using EndingTalk;
/// <summary>
/// Its state is split between instance fields (current card index, sort keys, save-flow flags) and
/// the static packets and texture cache, so all instances read and replace the same data.
/// </summary>
public class NGAlbum : MonoBehaviour
{
	/// <summary>
	/// Selects what OnPrevious and OnNext do: Album steps through album cards by index, JobRank
	/// forwards to the collection component, and Collection ignores both.
	/// </summary>
	public enum CardType : int
	{
		Album = 0, 
		JobRank, 
		Collection
	}
	
	/// <summary>
	/// Called with the atlas file name and the table's szEl value once the texture for that file is
	/// in dicIllust.
	/// </summary>
	public delegate void FuncLoadCompleted(string szFileName, string szEl);
	
	/// <summary>
	/// Sent to sendItemAddMaxEndingSlot; OnAddSlot sends the second value only while AlbumSlotCheck
	/// is set, and Notice1 sends it unconditionally.
	/// </summary>
	private const int BUYSLOT_ONLY = 0;
	private const int BUYSLOT_SAVEMYCHARACTER = 1;
	
	public NGAlbumCollection ngAlbumCollection;
	public GameObject goBtnPrevious;
	public GameObject goBtnNext;
	public GameObject goToCollection;
	public GameObject goToAlbum;
	public GameObject goBtnInfo;
	public GameObject goSlot;
	public GameObject goRank;
	public GameObject goInvite;
	public GameObject goSell;
	public GameObject goAddSlot;
	public GameObject goBtnPray;
	public AlbumCardItem albumCardItem;
	public UILabel labelSlotCount;
	public UILabel labelDaughterName;
	
	[HideInInspector]
	public CardType state;
	
	/// <summary>
	/// -1 means no card is drawn; SetCard redraws only when the clamped index differs from this
	/// value, so callers set it to -1 to force a redraw of the same index.
	/// </summary>
	private int nCurIndex = -1;
	
	/// <summary>
	/// Set to true by OpenJobCollection and set back to false there when the ending already appears
	/// in the collection under another name; ShowNewCollectionMessage consumes it once.
	/// </summary>
	private bool newCollection = false;
	public int clickAlbumId = -1;
	/// <summary>
	/// Sort keys copied from the clicked ending's table row by SortCard and read by SortAlbum.
	/// </summary>
	public int clickAlbumEGroup = -1;
	public int clickAlbumJobRank = -1;
	/// <summary>
	/// Set when EndingAlbumSaveCheck_2 finds the current child in the album, and reset by
	/// EndingJobCollectionShow; OnClose uses it to choose between the confirmation box and
	/// funcNoticeClose.
	/// </summary>
	public bool bSaveAlbum = false;
	
	/// <summary>
	/// Both packets start as freshly constructed instances and are replaced wholesale by
	/// SetAlbumData and SetCollectionData.
	/// </summary>
	public static revPck_EndingReadAlbum pckEndingReadAlbum = new revPck_EndingReadAlbum();
	public static revPck_ReadCollection pckReadCollection = new revPck_ReadCollection();
	
	public GameObject objNewSlotMsg;
	public bool bNew = false;
	
	/// <summary>
	/// Tags the last album read so the reply handlers know which flow to continue.
	/// </summary>
	private ReceiveWaitPacket recWaitPacket;
	
	/// <summary>
	/// Acts as a one-at-a-time lock for CoroutineLoadIllust: an empty value means free, otherwise
	/// it holds the file being loaded.
	/// </summary>
	private string strLoadFileName = string.Empty;
	/// <summary>
	/// Keyed by atlas file name; Clear unloads every entry except the one under
	/// endingPicture_AtlasName and then empties the dictionary.
	/// </summary>
	public static Dictionary<string, Texture> dicIllust = new Dictionary<string, Texture>();
	
	public bool bEndingChildRoomVisit = false;
	
	/// <summary>
	/// Seconds the current load has held the lock; Update compares it with
	/// AlbumCardItem.MaxLoadingTime.
	/// </summary>
	private float fLoadingTime = 0f;
	
	/// <summary>
	/// Stores the reply and refreshes the slot label only when the UI manager has an album
	/// instance.
	/// </summary>
	public static void SetAlbumData( revPck_EndingReadAlbum _pckEndingReadAlbum )
	{
		NGAlbum.pckEndingReadAlbum = _pckEndingReadAlbum;
		
		if( UIManager.Inst.ngAlbum )
			UIManager.Inst.ngAlbum.SetLabelSlotCount();
	}
	
	/// <summary>
	/// When the album or its collection component is missing, the data is only stored and the
	/// tables are not rebuilt here.
	/// </summary>
	public static void SetCollectionData( revPck_ReadCollection _pckReadCollection )
	{
		NGAlbum.pckReadCollection = _pckReadCollection;
		
		if( UIManager.Inst.ngAlbum == null )
			return;
		if( UIManager.Inst.ngAlbum.ngAlbumCollection == null )
			return;
		
		UIManager.Inst.ngAlbum.ngAlbumCollection.SetTables();
	}
	
	#region MonoBehaviour methods
	
	// Use this for initialization
	private void Start()
	{
		labelSlotCount.text = string.Empty;
		labelDaughterName.text = string.Empty;

		// Clicking the rank object opens the first filled job-rank entry through funcEndRank.
		UIEventListener.Get( goRank ).onClick = this.funcEndRank;
	}
	
	#endregion

	private void OnEnable()
	{
		// Re-evaluated on every enable so the pray button follows the child's current month and
		// room state.
		this.CheckPray();
	}
	
	private void Clear()
	{
		// A zero-sized uvRect makes the card show nothing until new data is set.
		this.albumCardItem.texture.mainTexture = null;
		this.albumCardItem.texture.uvRect = new UnityEngine.Rect( 0f, 0f, 0f, 0f );
		this.ngAlbumCollection.Clear();
		
		// Only reads the dictionary inside the loop; the Clear call comes after, because modifying
		// a Dictionary while enumerating it throws.
		foreach( string key in NGAlbum.dicIllust.Keys )
		{
			switch( key )
			{
			case EnvHouseCommon.endingPicture_AtlasName :
				break;
			default :
				if( NGAlbum.dicIllust[key] != null )
					Resources.UnloadAsset( NGAlbum.dicIllust[key] );
				break;
			}
		}
		
		NGAlbum.dicIllust.Clear();
	}
	
	/// <summary>
	/// The packet is sent before the tag is stored; both reply handlers read recWaitPacket, so
	/// every album read carries the flow that started it.
	/// </summary>
	private void SendReadAlbum( string account, ReceiveWaitPacket recv )
	{
		Managers.Packet.sendEndingReadAlbum( account );
		this.recWaitPacket = recv;
	}
	
	//서버에서 앨범 정보 받아옴 on/off 포함.
	public void ReceiveReadAlbum()
	{
		// OPEN_ALBUM and OPEN_ENDING continue by requesting the collection, and nothing here
		// resets recWaitPacket, so the tag survives until ReceiveReadCollection reads it; REFRESH
		// and ALBUMCHECK finish here.
		switch( this.recWaitPacket )
		{
		case ReceiveWaitPacket.OPEN_ALBUM :
			if( Managers.FriendRoomData.bIsFrienRoom )
				Managers.Packet.SendReadCollection( Managers.FriendRoomData.szUserSid );
			else
				Managers.Packet.SendReadCollection( Managers.FamilyData.Userid );
			break;
		case ReceiveWaitPacket.OPEN_ENDING :
			if( Managers.FamilyData.bIsEndDirect )
				Managers.Packet.SendReadCollection( Managers.FamilyData.Userid );
			else
			{
			}
			break;
		case ReceiveWaitPacket.REFRESH :
			// SetCard(0) passes SetCard's loading guard because that guard ignores index 0;
			// ParserCloseEndingSlot sets nCurIndex to -1 beforehand so card 0 is redrawn even if
			// it was already shown.
			if( NGAlbum.pckEndingReadAlbum.albumCount == 0 )
				UIManager.Inst.ngAlbum.albumCardItem.gameObject.SetActive( false );
			else
			{
				UIManager.Inst.ngAlbum.albumCardItem.gameObject.SetActive( true );
				UIManager.Inst.ngAlbum.SetCard( 0 );
			}
			break;
		case ReceiveWaitPacket.ALBUMCHECK :
			if( Managers.FamilyData.bIsEndDirect == true )
			{
				// Either flag reopens the save check, which picks the current child's card or
				// offers the full-album prompt.
				if( Managers.FamilyData.AlbumSlotCheck == true || UIManager.Inst.ngAlbum.bSaveAlbum == true )
				{
					UIManager.Inst.ngAlbum.EndingAlbumSaveCheck_2();
				}
				else
				{
				}
			}
			else
			{
			}
			break;
		}
	}
	
	//서버에서 앨범 정보 받아옴 on/off 포함.
	public void ReceiveReadCollection()
	{
		// Resets the tag to NONE afterwards, so a later collection reply that no flow asked for
		// changes nothing.
		switch( this.recWaitPacket )
		{
		case ReceiveWaitPacket.OPEN_ALBUM :
			UIManager.Inst.ngAlbum.OnToCollection();
			break;
		case ReceiveWaitPacket.OPEN_ENDING :
			if( Managers.FamilyData.bIsEndDirect )
				UIManager.Inst.ngAlbum.OpenJobCollection();
			else
			{
			}
			break;
		}
		
		this.recWaitPacket = ReceiveWaitPacket.NONE;
	}
	
	//앨범에서 엔딩 리스트 정보 요청.
	public void SendAlbumPacket()
	{
		//내 친구는 읽기만...
		if( Managers.FriendRoomData.bIsFrienRoom )
		{
			//엔딩 리스트 정보 요청.
			SendReadAlbum( Managers.FriendRoomData.szUserSid, ReceiveWaitPacket.OPEN_ALBUM ); //앨범 리스트 정보/
			// Both branches enable the invite collider; only the friend branch disables the
			// add-slot collider, because a visitor cannot buy slots.
			this.goInvite.GetComponent< BoxCollider >().enabled = true;
			this.goAddSlot.GetComponent< BoxCollider >().enabled = false;
		}
		else
		{
			//엔딩 리스트 정보 요청.
			SendReadAlbum( Managers.FamilyData.Userid, ReceiveWaitPacket.OPEN_ALBUM ); //앨범 리스트 정보/
			this.goInvite.GetComponent< BoxCollider >().enabled = true;
			this.goAddSlot.GetComponent< BoxCollider >().enabled = true;
		}
	}

	public void EscClose()
	{
		this.OnClose();
	}
	
	/// <summary>
	/// Opening resets nCurIndex and hides the card until the album reply arrives; closing in the
	/// player's own room saves the current album item count under "PMMAlbum_lastCount". The sell
	/// button is hidden in both cases, and OnToAlbum shows it again when appropriate.
	/// </summary>
	public void Show( bool bShow )
	{
		UIManager.Inst.ShowUI( UIManager.NGType.Album, bShow );
		UIManager.Inst.SetEscClose( UIManager.NGType.Album, bShow, EscClose );
		
		this.goSell.SetActive( false );
		 
		if( bShow == true )
		{
			this.nCurIndex = -1;
			this.gameObject.SetActive( true );
			this.albumCardItem.gameObject.SetActive( false );
			
			//엔딩 리스트 정보 요청.
			SendAlbumPacket();
			
			if( Managers.FriendRoomData.bIsFrienRoom )
				UIManager.Inst.ngFriendMenu.gameObject.SetActive( false );
		}
		else
		{
			if( Managers.FriendRoomData.bIsFrienRoom == false )
			{
				this.bNew = false;
				PlayerPrefs.SetInt( "PMMAlbum_lastCount", Managers.FamilyData.nAlbumItemCount );
				PlayerPrefs.Save();
			}
			
			this.ngAlbumCollection.Clear();
			this.gameObject.SetActive( false );
			
			if( Managers.FriendRoomData.bIsFrienRoom )
				UIManager.Inst.ngFriendMenu.gameObject.SetActive( true );
		}
	}
	
	//sort priority - clickAlbumEGroup, clickAlbumJobRank
	private int SortAlbum(revPck_EndingReadAlbum.AlbumInfo a, revPck_EndingReadAlbum.AlbumInfo b)
	{
		// Orders cards for the clicked ending: cards matching both the EGroup and the job rank of
		// the clicked ending come first, then cards in the same EGroup, then the rest, with
		// endingId breaking ties inside each tier. Example with clicked group 5 and rank 2:
		// A(group 5, rank 2, id 30), B(group 5, rank 1, id 10) and C(group 7, id 5) sort as A, B,
		// C.
		GameTableStruct.PMO_ENDING_TABLE item1 = null;
		if ( Managers.table.m_tbl_Ending.TryGetValue( a.endingId, out item1 ))
		{
		} else
		{
		}
		
		GameTableStruct.PMO_ENDING_TABLE item2 = null;
		if ( Managers.table.m_tbl_Ending.TryGetValue( b.endingId, out item2 ))
		{
		} else
		{
		}
		
		// A card with no row goes after one with a row; two of a kind go by ending id.
		if (item1 == null || item2 == null)
		{
			return (item1 == null).CompareTo(item2 == null);
		}
		
		// When b matches both keys, a is ahead only if it also matches, and then endingId decides.
		if (item2.EGroup == this.clickAlbumEGroup && item2.bJobRank == this.clickAlbumJobRank)
		{
			return (item1.EGroup == this.clickAlbumEGroup && item1.bJobRank == this.clickAlbumJobRank) ? a.endingId.CompareTo(b.endingId) : 1;
		}
		if (item1.EGroup == this.clickAlbumEGroup && item1.bJobRank == this.clickAlbumJobRank)
		{
			return -1;
		}
		
		// The same pattern as above, applied to EGroup alone after the full matches have been
		// handled.
		if (item2.EGroup == this.clickAlbumEGroup)
		{
			return (item1.EGroup == this.clickAlbumEGroup) ? a.endingId.CompareTo(b.endingId) : 1;
		}
		if (item1.EGroup == this.clickAlbumEGroup)
		{
			return -1;
		}
		
		return (a.endingId.CompareTo(b.endingId));
	}
	
	/// <summary>
	/// When the id has no table row, the previous click keys remain and the list is re-sorted with
	/// them. The sort is applied in place to the shared static list, so any stored nCurIndex points
	/// into the new order afterwards.
	/// </summary>
	public void SortCard(int endingId)
	{
		GameTableStruct.PMO_ENDING_TABLE item = null;
		if ( Managers.table.m_tbl_Ending.TryGetValue( endingId, out item ))
		{
			this.clickAlbumEGroup = item.EGroup;
			this.clickAlbumJobRank = item.bJobRank;
		} else
		{
		}
		
		NGAlbum.pckEndingReadAlbum.albumList.Sort(this.SortAlbum);
	}

	/// <summary>
	/// Non-zero requests are ignored while the card is still loading. The index is clamped, so with
	/// albumCount 4 a request for -1 shows card 0 and a request for 5 shows card 3, which keeps
	/// Previous and Next at the ends. The slot label and invite button are updated even when the
	/// card itself is unchanged.
	/// </summary>
	public void SetCard( int index )
	{
		if (index != 0 && this.albumCardItem.curState == AlbumCardItem.eCardState.Loading)
		{
			return;
		}
		if( NGAlbum.pckEndingReadAlbum != null && NGAlbum.pckEndingReadAlbum.albumCount != 0 )
		{
			int nCardIndex = Mathf.Clamp( index, 0, NGAlbum.pckEndingReadAlbum.albumCount - 1 );
			
			if( this.nCurIndex != nCardIndex )
			{
				this.nCurIndex = nCardIndex;
				
				this.albumCardItem.gameObject.SetActive( true );
				this.albumCardItem.SetData( NGAlbum.pckEndingReadAlbum.albumList[ this.nCurIndex ] );
				
				this.labelDaughterName.text = NGAlbum.pckEndingReadAlbum.albumList[ this.nCurIndex ].daughterName;
			}
			
			this.SetLabelSlotCount();
			
			//초대했을때 초대 버튼 숨김.
			if( Managers.FriendRoomData.bIsFrienRoom )
				this.goInvite.SetActive( !Managers.FamilyData.child.roomInvite.IsInvitedDaughter( Managers.FriendRoomData.szUserSid, this.labelDaughterName.text ) );
			else
				this.goInvite.SetActive( !( Managers.FamilyData.child.roomInvite.IsInvitedDaughter( Managers.FamilyData.Userid, this.labelDaughterName.text ) || Managers.FamilyData.child.name == this.labelDaughterName.text ) );
		}
	}
		
	/// <summary>
	/// With 7 cards and 10 slots, the label reads "7/10" in the player's own room and "7" in a
	/// friend's room. The null check matters because SetAlbumData reaches this method through the
	/// UI manager at any time.
	/// </summary>
	private void SetLabelSlotCount()
	{
		if( this.labelSlotCount )
		{
			if( Managers.FriendRoomData.bIsFrienRoom )
				this.labelSlotCount.text = NGAlbum.pckEndingReadAlbum.albumCount.ToString();
			else
				this.labelSlotCount.text = NGAlbum.pckEndingReadAlbum.albumCount.ToString() + "/" + Managers.FamilyData.sEndingSlotCount.ToString();
		}
	}
	
	#region collection menu
	
	/// <summary>
	/// Same return path as the job-rank branch of OnClose, so closing a tutorial card goes back to
	/// the collection grid.
	/// </summary>
	public void OnTutorialCardClose()
	{
		this.ngAlbumCollection.SetActive_JobRank( false );
		this.ngAlbumCollection.goCollection.SetActive( true );
		
		if( Managers.FamilyData.bIsEndDirect == true )
		{
			//앨범 게이지 체크 요청.
			this.EndingAlbumSaveCheck_2();
		}
	}
	
	/// <summary>
	/// An open job-rank view is closed first, without closing the album. In ending-direct mode the
	/// Clear step below is skipped: bSaveAlbum false asks for confirmation through NoticeClose,
	/// while true goes straight to funcNoticeClose, which hides the album with Show(false).
	/// </summary>
	public void OnClose()
	{
		bool bClose = true;
		
		if( this.ngAlbumCollection.goJobRank.activeSelf == true )
		{
			this.ngAlbumCollection.SetActive_JobRank( false );
			this.ngAlbumCollection.goCollection.SetActive( true );
			
			if( Managers.FamilyData.bIsEndDirect == true )
			{
				//앨범 게이지 체크 요청.
				this.EndingAlbumSaveCheck_2();
			}
			return;
		}
		else
		{
			//서바이벌인 경우 팝업출력.
			if( Managers.FamilyData.bIsEndDirect == true )
			{
				if( this.bSaveAlbum == false )
				{
					NoticeClose();
					return;
				}
				
				//새로운 캐릭터의 경우 교체 팝업 출력.
				if( this.bSaveAlbum == true )
				{
					funcNoticeClose();
					return;
				}
			}
			else
			{
			}
		}
		
		if( bClose == true )
		{
			//서바이벌은 앨범 선택이 아닌 팝업창
			this.albumCardItem.gameObject.SetActive( false );
			this.Clear();
			this.Show( false );
		}
	}
	
	public void OnEndingInfo()
	{
		// Nothing is requested while the card has no daughter name.
		if( this.albumCardItem.daughterName != string.Empty )
		{
			if( Managers.FriendRoomData.bIsFrienRoom == true )
				Managers.Packet.sendEndingReadSingleEnding( Managers.FriendRoomData.szUserSid, this.albumCardItem.daughterName );
			else
				Managers.Packet.sendEndingReadSingleEnding( Managers.FamilyData.Userid, this.albumCardItem.daughterName );
		}
	}
	
	#endregion
	
	/// <summary>
	/// Finds an x to the right of the player's entity where an invited character fits: among
	/// invited characters further right, sorted by x, it takes the first gap wider than 0.8 and
	/// places the new one 0.4 past the left neighbour, otherwise 0.4 past the last. Example: player
	/// at 10 and others at 10.3 and 11.5 give 10.7; with none the result is 10.4. x is capped at
	/// 33.8 and z is moved forward by 0.4.
	/// </summary>
	private Vector3 GetEmptyPosition()
	{
		float distance = 0.4f;
		
		Vector3 pos = EntityMgr.Instance.GetEntityMySelf().entityGO.transform.localPosition; 
		float emptyX = pos.x + distance;
		
		List< EntityMyself > listEntity = new List< EntityMyself >();
		foreach( EntityMyself entity in EntityMgr.Instance.dicInviteChar.Values )
		{
			// Null entries in the invite dictionary are skipped.
			if( entity == null )
				continue;
			
			if( entity.entityGO.transform.localPosition.x > pos.x )
				listEntity.Add( entity );
		}
		
		listEntity.Sort( ( x, y ) => { 
			Vector3 posX = x.entityGO.transform.localPosition;
			Vector3 posY = y.entityGO.transform.localPosition;
			return posX.x.CompareTo( posY.x );
		} );
		
		if( listEntity.Count > 0 )
		{
			float prevX = pos.x;
			
			for( int i = 0; i < listEntity.Count; i++ )
			{
				float curX = listEntity[ i ].entityGO.transform.localPosition.x; 
				
				if( curX - prevX > distance * 2 )
				{
					emptyX = prevX + distance;
					break;
				}
				
				if( i == listEntity.Count - 1 )
					emptyX = curX + distance;
				
				prevX = curX;
			}
		}

		if( emptyX > 33.8f )
			pos.x = 33.8f; 
		else
			pos.x = emptyX;
		
		pos.z += distance;
		
		return pos;
	}
	
	/// <summary>
	/// In a friend's room it updates an invite slot with the friend's daughter and returns home;
	/// otherwise it inserts the daughter at a free floor position. Both paths reject a daughter who
	/// is already invited, and both stop when GetEmptyInviteNum returns -1.
	/// </summary>
	public void OnInvite()
	{
		//내 친구는 초대하지 않는다.
		if( Managers.FriendRoomData.bIsFrienRoom )
		{
			if( Managers.FamilyData.child.roomInvite.IsInvitedDaughter( Managers.FriendRoomData.szUserSid, this.labelDaughterName.text ) )
			{
				NGMessageBox.Inst.Open( StringDefine.Get( 3500 ), StringDefine.Get( 2005003 ), NGMessageBox.eMessageBoxType.okey, null );
				return;
			}
			
			//Invite 노드 있는가 체크.
			int iEmptyInviteNum = Managers.FamilyData.child.roomInvite.GetEmptyInviteNum( false );
			
			if( iEmptyInviteNum == -1 )
			{
				NGMessageBox.Inst.Open( StringDefine.Get( 3500 ), StringDefine.Get( 2005001 ), NGMessageBox.eMessageBoxType.okey, null );
				return;
			}
			
			// The button is hidden before the packet is sent, so a second click cannot reach this
			// method while the album is still open.
			this.goInvite.SetActive( false );
			
			InviteDaughterUpdateInfo info = new InviteDaughterUpdateInfo();
			info.strMyAccount = Managers.FamilyData.Userid;
			info.strMyDaughter = Managers.FamilyData.child.name;
			// The slot number is narrowed to a byte for the packet.
			info.byInviteNum = (byte)iEmptyInviteNum;
			info.byMyDaughter = 0;
			info.strAccount = Managers.FriendRoomData.szUserSid;
			info.strFamilyName = Managers.FriendRoomData.szFamilyName;
			info.strDaughter = this.labelDaughterName.text;
			info.fPoint1 = 0;
			info.fPoint2 = 0;
			info.byPlayAni = 1;//나중에 접속했을때 연출재생....<-이유있음.
			PacketHandler.Instance.SendInviteRoomListUpdate( info );
			//Invite 성공.
			
			Managers.FamilyData.child.roomInvite.bRecvData = false;
			
			OnClose();
			
			UIManager.Inst.ngFriendMenu.OnButtonGoHome();
			
			//업적 관련
			NGAchievement.EventButtonClick( AchievementUIType.Album_Invite );	
			
			return;
		}
		
		if( Managers.FamilyData.child.roomInvite.IsInvitedDaughter( Managers.FamilyData.Userid, this.labelDaughterName.text ) )
		{
			NGMessageBox.Inst.Open( StringDefine.Get( 3500 ), StringDefine.Get( 2005003 ), NGMessageBox.eMessageBoxType.okey, null );
			return;
		}
		
		//Invite 노드 있는가 체크.
		int iEmptyInviteNum2 = Managers.FamilyData.child.roomInvite.GetEmptyInviteNum( true );
		
		if( iEmptyInviteNum2 == -1 )
		{
			NGMessageBox.Inst.Open( StringDefine.Get( 3500 ), StringDefine.Get( 2005002 ), NGMessageBox.eMessageBoxType.okey, null );
			return;
		}
		
		this.goInvite.SetActive( false );
		
		// The position is computed from the current scene entities just before the insert packet;
		// only x and z are sent.
		Vector3 pos = GetEmptyPosition();
		PacketHandler.Instance.SendInviteRoomListInsert(
			iEmptyInviteNum2,
			1,
			Managers.FamilyData.Userid,
			Managers.FamilyData.FamilyName,
			this.labelDaughterName.text,
			pos.x,
			pos.z,
			1
		);
		
		OnClose();
	}
	
	/// <summary>
	/// Refused in a friend's room, for a daughter already invited, and for the child currently
	/// being raised; otherwise the sale is confirmed in Notice_IsSellAlbum.
	/// </summary>
	public void OnSell()
	{
		//내 친구는 판매하지 않는다.
		if( Managers.FriendRoomData.bIsFrienRoom )
			return;
		
		if( Managers.FamilyData.child.roomInvite.IsInvitedDaughter( Managers.FamilyData.Userid, this.labelDaughterName.text ) )
		{
			NGMessageBox.Inst.Open( StringDefine.Get( 159 ), StringDefine.Get( 124 ), NGMessageBox.eMessageBoxType.okey, null );
			return;
		}
		
		if( this.albumCardItem.daughterName == Managers.FamilyData.child.name )
		{
			NGMessageBox.Inst.Open( StringDefine.Get( 159 ), StringDefine.Get( 310 ), NGMessageBox.eMessageBoxType.okey, null );
			return;
		}
		
		Notice_IsSellAlbum();
	}
	
	private void Notice_IsSellAlbum()
	{
		string strRubyCount = "1";
		// Grades 1 to 3 read the C, B and A price rows; any other grade value reads the job row,
		// so the initial "1" is always replaced.
		switch( this.albumCardItem.bEndingGradeType )
		{
		case 1 : // C
			int nRubyCount1 = TableHelper.GetUseRuby( UIWidgetBuyCount.CellRow.ALBUM_SELL_C );
			strRubyCount = nRubyCount1.ToString();
			break;
		case 2 : // B
			int nRubyCount2 = TableHelper.GetUseRuby( UIWidgetBuyCount.CellRow.ALBUM_SELL_B );
			strRubyCount = nRubyCount2.ToString();
			break;
		case 3 : // A
			int nRubyCount3 = TableHelper.GetUseRuby( UIWidgetBuyCount.CellRow.ALBUM_SELL_A );
			strRubyCount = nRubyCount3.ToString();
			break;
		default : // S JobRank
			strRubyCount = TableHelper.GetUseRuby( UIWidgetBuyCount.CellRow.ALBUM_SELL_JOB ).ToString();
			break;
		}
		
		NGMessageBox.Inst.Open(
			string.Empty,
			string.Format( StringDefine.Get( 3508 ), this.albumCardItem.daughterName, strRubyCount ),
			NGMessageBox.eMessageBoxType.okeycancel,
			delegate( NGMessageBox.eMessageBoxType param ) {
				if( param == NGMessageBox.eMessageBoxType.okey )
				{
					// While the slot check is pending the read flag is updated with the current
					// child's name; otherwise the slot is closed directly.
					if( Managers.FamilyData.AlbumSlotCheck == true )
						Managers.Packet.sendEndingUpdateReadFlag( this.albumCardItem.daughterName, Managers.FamilyData.child.name);
					else
						Managers.Packet.sendCloseEndingSlot( this.albumCardItem.daughterName );
				}
			}
		);
	}
	
	/// <summary>
	/// Refetches only during the slot check, tagging the read ALBUMCHECK so ReceiveReadAlbum
	/// reopens the save check.
	/// </summary>
	public void ParserUpdateReadFlag()
	{
		if( Managers.FamilyData.AlbumSlotCheck == true )
		{
			//엔딩 리스트 정보 요청.
			SendReadAlbum( Managers.FamilyData.Userid, ReceiveWaitPacket.ALBUMCHECK );
		}
	}
	
	/// <summary>
	/// After a slot closes, the list shrinks; the reset index and the REFRESH tag make
	/// ReceiveReadAlbum redraw from the first card or hide the card when none remain.
	/// </summary>
	public void ParserCloseEndingSlot()
	{
		this.nCurIndex = -1;
		//엔딩 리스트 정보 요청.
		SendReadAlbum( Managers.FamilyData.Userid, ReceiveWaitPacket.REFRESH );
	}
	
	public void OnPrevious()
	{
		switch( this.state )
		{
		case CardType.Album :
			// Stepping below 0 or past the end is absorbed by SetCard's clamp.
			this.SetCard( this.nCurIndex - 1 );
			break;
		case CardType.JobRank :
			this.ngAlbumCollection.PreviousCard();
			break;
		case CardType.Collection :
			break;
		}
	}
	
	public void OnNext()
	{
		switch( this.state )
		{
		case CardType.Album :
			this.SetCard( this.nCurIndex + 1 );
			break;
		case CardType.JobRank :
			this.ngAlbumCollection.NextCard();
			break;
		case CardType.Collection :
			break;
		}
	}
	
	/// <summary>
	/// In a friend's room, picking the friend's current daughter does nothing, and picking any
	/// other daughter asks before visiting her. In ending-direct mode, picking a card only offers
	/// the sale, and only while the slot check is pending. In the player's own room, the current
	/// child is refused and any other card can be swapped in after confirmation.
	/// </summary>
	public void OnSelectEnding()
	{
		if( Managers.FriendRoomData.bIsFrienRoom == true )
		{
			if( this.albumCardItem.daughterName != Managers.FriendRoomData.szDaughterName )
			{
				NGMessageBox.Inst.Open(
					string.Empty,
					string.Format( StringDefine.Get( 15000 ), this.albumCardItem.daughterName ),
					NGMessageBox.eMessageBoxType.okeycancel,
					delegate( NGMessageBox.eMessageBoxType param ) {
						
						if( param != NGMessageBox.eMessageBoxType.okey )
							return;
						
						// Both visit flags are set before the info requests go out.
						Managers.FriendRoomData.bEndingChildVisitInAlbum = true;
						this.bEndingChildRoomVisit = true;
						
						this.OnEndingInfo();
						
						Managers.Packet.SendFriendDBInfoAll( Managers.FriendRoomData.szUserSid, this.albumCardItem.daughterName );
					}
				);
			}
			
			return;
		}
		//서바이벌 자식 클릭 처리.
		if( Managers.FamilyData.bIsEndDirect == true )
		{
			//단, 체크 하지 않았을 때 통과
			if( Managers.FamilyData.AlbumSlotCheck == true )
			{
				Notice_IsSellAlbum();
			}
			return;
		}
		
		if( this.albumCardItem.daughterName == Managers.FamilyData.child.name )
		{
			NGMessageBox.Inst.Open( string.Empty, StringDefine.Get( 144 ), NGMessageBox.eMessageBoxType.okey, null );
			return;
		}
		
		NGMessageBox.Inst.Open(
			string.Empty,
			UICore.Postposition( string.Format( StringDefine.Get( 143 ), this.albumCardItem.daughterName ) ),
			NGMessageBox.eMessageBoxType.okeycancel,
			delegate( NGMessageBox.eMessageBoxType param ) {
				
				if( param != NGMessageBox.eMessageBoxType.okey )
					return;
				
				this.bEndingChildRoomVisit = true;
				
				this.OnEndingInfo();
				
				//자식 정보 다 받았다면 게임씬으로 넘어가자.
				Managers.Packet.SendSwapAlbumCharacter( this.albumCardItem.daughterName );
				GameAlbum();
			}
		);
	}
	
	/// <summary>
	/// Starts the scene fade, then clears quests, entities, inventory, day counters, the dialog
	/// face clone and the monthly box flag for the swapped-in character, and hides the album last.
	/// </summary>
	public void GameAlbum()
	{
		UIManager.Inst.ngSendButton.ShowButton( false, false );
		
		Managers.FamilyData.bSwapChar = true;
		Managers.FamilyData.child.buffList.Clear();
		
		UIManager.Inst.ngEventFade.SceneChangeStart();
		
		UIManager.Inst.ngQuest.DeleteQuestItemAll();
		EntityMgr.Instance.RemoveEntityAll();
		Managers.evnMgr.SettingRoomObject();
		
		//인벤 클린.
		EntityMgr.Instance.playerInventory.InvenList.Clear();
		UIManager.Inst.ngStatus.InitDays();
		
		if( Managers.uiDialog.faceTexture != null )
			Managers.uiDialog.faceTexture.DestoryEntityClone();
		
		Managers.FamilyData.MonthlyRewardBox = false;
		this.Show( false );
	}
	
	/// <summary>
	/// The ruby balance is checked on the client before the purchase is sent.
	/// </summary>
	public void OnAddSlot()
	{
		if( Managers.FriendRoomData.bIsFrienRoom )
			return;
		
		if( UIManager.Inst.ngShop.CheckShopBuying() )
			return;
		
		int ruby = TableHelper.GetUseRuby( UIWidgetBuyCount.CellRow.ALBUM_MAX );
		NGMessageBox.Inst.Open(
			StringDefine.Get( 3500 ),
			string.Format( StringDefine.Get( 3505 ), ruby ),
			NGMessageBox.eMessageBoxType.okeycancel,
			delegate( NGMessageBox.eMessageBoxType param ) {
				if( param == NGMessageBox.eMessageBoxType.okey )
				{
					if( Managers.FamilyData.ruby >= ruby )
					{
						if( Managers.FamilyData.AlbumSlotCheck == true )
							Managers.Packet.sendItemAddMaxEndingSlot( NGAlbum.BUYSLOT_SAVEMYCHARACTER );
						else
							Managers.Packet.sendItemAddMaxEndingSlot( NGAlbum.BUYSLOT_ONLY );
					}
					else
					{
						// Invoke looks up the method by name, so renaming Notice4 breaks this call
						// without any compile error.
						this.Invoke( "Notice4", 0.2f );
					}
				}
			}
		);
	}
	
	/// <summary>
	/// The label is refreshed first, then the album is refetched only while the slot check is
	/// pending.
	/// </summary>
	public void ParserAddSlot()
	{
		this.SetLabelSlotCount();
		
		if( Managers.FamilyData.AlbumSlotCheck == true )
		{
			//엔딩 리스트 정보 요청.
			SendReadAlbum( Managers.FamilyData.Userid, ReceiveWaitPacket.ALBUMCHECK );
		}
	}
	
	public void OnCollectionCardClick( GameObject obj )
	{
		// The view state switches to JobRank only when the collection component accepts the click.
		if( this.ngAlbumCollection.OnCardClick( obj ) == false)
			return;
		
		state = CardType.JobRank;
	}
	
	public void OnToCollection()
	{
		state = CardType.Collection;

		this.albumCardItem.gameObject.SetActive( false );
		this.ngAlbumCollection.gameObject.SetActive( true );
		this.ngAlbumCollection.goCollection.SetActive( true );
		this.ngAlbumCollection.SetActive_JobRank( false );
		this.ngAlbumCollection.Reposition( false );
		
		this.goToCollection.SetActive( false );
		this.goToAlbum.SetActive( true );
		this.goSlot.SetActive( false );
		this.goRank.SetActive( true );

		this.ngAlbumCollection.UpdateAlbumIcon();
		
		// The collection scroll is returned to its start only when its local x is below -10.
		if (this.ngAlbumCollection.scroll_Collection != null)
		{
			if (this.ngAlbumCollection.scroll_Collection.gameObject.transform.localPosition.x < -10)
			{
				UICommon.SetDragAmount(this.ngAlbumCollection.scroll_Collection, 0f, 0f);
			}
		}
	}
	
	/// <summary>
	/// The card is shown only when the album has entries. SetCard(0) runs only when no card has
	/// been drawn yet, so returning from the collection keeps the current card.
	/// </summary>
	public void OnToAlbum()
	{
		state = CardType.Album;
		
		//show current card
		if( NGAlbum.pckEndingReadAlbum != null && NGAlbum.pckEndingReadAlbum.albumCount != 0 )
		{
			this.albumCardItem.gameObject.SetActive( true );
		}
		
		this.ngAlbumCollection.gameObject.SetActive( false );
		
		this.goToCollection.SetActive( true );
		this.goToAlbum.SetActive( false );
		this.goSlot.SetActive( true );
		this.goRank.SetActive( false );
		this.SetLabelSlotCount();
		
		//내 친구면 숨김.
		if( Managers.FriendRoomData.bIsFrienRoom )
		{
			this.goSell.SetActive( false );
			this.goAddSlot.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			this.goSell.SetActive( true );
			this.goAddSlot.GetComponent<BoxCollider>().enabled = true;
		}
		
		if( this.ngAlbumCollection.goJobRank.activeSelf == true )
			this.ngAlbumCollection.SetActive_JobRank( false );

		if( this.nCurIndex < 0 )
			SetCard( 0 );
		
		this.objNewSlotMsg.SetActive( false );
	}
	
	/// <summary>
	/// Reports whether the album's own GameObject is active, whatever its parent's state.
	/// </summary>
	public bool IsVisible()
	{
		return this.gameObject.activeSelf;
	}
	
	/// <summary>
	/// On OK the slot is bought when enough rubies are held, otherwise the shop prompt follows;
	/// Cancel leads to Notice2.
	/// </summary>
	public void Notice1()
	{
		int ruby = TableHelper.GetUseRuby( UIWidgetBuyCount.CellRow.ALBUM_MAX );
		NGMessageBox.Inst.Open(
			StringDefine.Get( 3500 ),
			string.Format( StringDefine.Get( 3506 ), ruby ),
			NGMessageBox.eMessageBoxType.okeycancel,
			delegate( NGMessageBox.eMessageBoxType param ) {
				if( param == NGMessageBox.eMessageBoxType.okey )
				{
					if( Managers.FamilyData.ruby >= ruby )
					{
						Managers.Packet.sendItemAddMaxEndingSlot( NGAlbum.BUYSLOT_SAVEMYCHARACTER );
					}
					else
					{
						this.Invoke( "Notice4", 0.2f );
					}
				}
				else
				{
					this.Invoke( "Notice2", 0.2f );
				}
			}
		);
	}
	
	public void Notice2()
	{
		NGMessageBox.Inst.Open( StringDefine.Get( 3500 ), StringDefine.Get( 3507 ), NGMessageBox.eMessageBoxType.okey, null );
	}
	
	public void Notice4()
	{
		NGMessageBox.Inst.Open( StringDefine.Get( 3500 ), StringDefine.Get( 1059 ), NGMessageBox.eMessageBoxType.okey,
			delegate( NGMessageBox.eMessageBoxType param ) {
				if( param == NGMessageBox.eMessageBoxType.okey )
				{
					//go to ruby shop diamond.
					UIManager.Inst.ngShop.Show( NGShop.eShopTab.Ruby );
				}
			}
		);
	}
	
	/// <summary>
	/// Cancel leaves the album open; OK continues through funcNoticeClose.
	/// </summary>
	public void NoticeClose()
	{
		NGMessageBox.Inst.Open(
			StringDefine.Get( 3500 ),
			string.Format( StringDefine.Get( 3509 ), Managers.FamilyData.child.name ),
			NGMessageBox.eMessageBoxType.okeycancel,
			delegate( NGMessageBox.eMessageBoxType param ) {
				if( param == NGMessageBox.eMessageBoxType.okey )
				{
					this.funcNoticeClose();
				}
			}
		);
	}
	
	//Save 화면으로 이동됨.

	public void funcNoticeClose()
	{
		// Hides the album, clears AlbumSlotCheck and hands control back to the ending-direct flow,
		// then re-enables the buttons that EndingAlbumSaveCheck_2 disables.
		this.Show( false );
		//초대버튼 Enable on.
		Managers.FamilyData.AlbumSlotCheck = false;
		
		UIManager.Inst.ngEndDirect.Nurture();
		UIManager.Inst.ngTutorial.Step09Pet();
		
		this.goInvite.GetComponent< UIButton >().isEnabled = true;
		this.goToCollection.GetComponent< UIButton >().isEnabled = true;
		this.goBtnInfo.GetComponent< UIButton >().isEnabled = true;
		this.goSell.GetComponent< UIButton >().isEnabled = true;
		this.goAddSlot.GetComponent< UIButton >().isEnabled = true;
	}

	/// <summary>
	/// Opens the album with a packet passed in rather than requested, hides navigation and info,
	/// then offers a slot purchase through Notice1 unless the slot count is at or above 300, in
	/// which case Notice2 is shown instead.
	/// </summary>
	public void AlbumSaveCheckShow( revPck_EndingReadAlbum _pckEndingReadAlbum )
	{
		UIManager.Inst.ShowUI( UIManager.NGType.Album, true );
		UIManager.Inst.SetEscClose( UIManager.NGType.Album, true, EscClose );
		this.state = CardType.Album;

		this.gameObject.SetActive( true );
		this.albumCardItem.gameObject.SetActive( false );
		
		this.ngAlbumCollection.gameObject.SetActive( false );
		
		this.goToCollection.SetActive( false );
		this.goToAlbum.SetActive( false );
		this.goBtnInfo.SetActive( false );
		
		nCurIndex = -1;
		
		NGAlbum.SetAlbumData( _pckEndingReadAlbum );
		
		if( Managers.FamilyData.sEndingSlotCount >= 300 )
			Notice2();
		else
			Notice1();
	}

	/// <summary>
	/// Opens the rank screen for the first of jobRanks[0] to jobRanks[2] whose endingId is
	/// positive; when none is filled, nothing opens. jobRanks must therefore hold at least three
	/// entries.
	/// </summary>
	private void funcEndRank( GameObject obj )
	{
		Managers.Audio.PushButtonSnd();
		
		for( int i = 0; i < 3; i++ )
		{
			if( this.ngAlbumCollection.jobRanks[ i ].endingId > 0 )
			{
				UIManager.Inst.ngEndingRank.Show( 1, this.ngAlbumCollection.jobRanks[ i ].endingId );
				return;
			}
		}
	}
	
	public void ShowNewCollectionMessage(string EndingName)
	{
		//컬렉션에 등록되어 있지 않은 엔딩일 경우 메세지를 띄운다.
		if (Managers.FamilyData.bIsEndDirect == true)
		{
			if( newCollection == true )
			{
				// Cleared before the box opens, so the message appears at most once per
				// OpenJobCollection.
				newCollection = false;
				NGMessageBox.Inst.Open(
					string.Empty,
					string.Format( StringDefine.Get( 3511 ), EndingName ),
					NGMessageBox.eMessageBoxType.okey,
					null
				);
			}
		}
	}
	
	/// <summary>
	/// The reply chain runs ReceiveReadAlbum, which requests the collection only in ending-direct
	/// mode, and then ReceiveReadCollection, which calls OpenJobCollection.
	/// </summary>
	public void EndingJobCollectionShow()
	{
		this.bSaveAlbum = false;
		SendReadAlbum( Managers.FamilyData.Userid, ReceiveWaitPacket.OPEN_ENDING );

		UIManager.Inst.ShowUI( UIManager.NGType.Album, true );
		UIManager.Inst.SetEscClose( UIManager.NGType.Album, true, EscClose );
		
		this.gameObject.SetActive( true );
		this.albumCardItem.gameObject.SetActive( false );
	}
	
	public void OpenJobCollection()
	{
		this.albumCardItem.gameObject.SetActive( false );
		this.ngAlbumCollection.gameObject.SetActive( true );
		this.ngAlbumCollection.Reposition( false );

		this.goToCollection.SetActive( false );
		this.goToAlbum.SetActive( false );
		this.goSlot.SetActive( false );	
		this.goRank.SetActive( true );
		state = CardType.JobRank;

		// Opens the job collection on the current child's ending.
		this.ngAlbumCollection.ShowJobCollection( Managers.FamilyData.child.endingid );
		
		// Stays true unless an entry has the same ending index under a different name. Example:
		// with child ending 42 named "B", entries (42,"A") and (42,"B") clear the flag at the
		// first entry, while (42,"B") alone leaves it set.
		newCollection = true;
		for( int i = 0; i < pckReadCollection.listCollection.Count; i++ )
		{
			if( pckReadCollection.listCollection[ i ].dwEndingIndex == Managers.FamilyData.child.endingid )
			if( pckReadCollection.listCollection[ i ].szName != Managers.FamilyData.child.name )
			{
				newCollection = false;
				break;
			}
		}
	}
	
	/// <summary>
	/// Looks up the current child by name in the album. If bSaveAlbum is already set, it only
	/// redraws the card. On the first match it shows the card, locks the other buttons and stores
	/// the name in PlayerPrefs. When there is no match and the album is full, it offers the slot
	/// check; otherwise it shows a warning.
	/// </summary>
	public void EndingAlbumSaveCheck_2()
	{
		OnToAlbum();
		
		int nAlbumIndex = -1;
		string youngestDaughter = "";
		for( int i = 0; i < NGAlbum.pckEndingReadAlbum.albumList.Count; i++ )
		{
			if( NGAlbum.pckEndingReadAlbum.albumList[ i ].daughterName == Managers.FamilyData.child.name )
			{
				nAlbumIndex = i;
				youngestDaughter = NGAlbum.pckEndingReadAlbum.albumList[ i ].daughterName;
				break;
			}
		}
		
		this.goInvite.GetComponent< UIButton >().isEnabled = false;
		this.goToCollection.GetComponent< UIButton >().isEnabled = false;
		
		//엔딩 시끌 저장 선택이 이루어진 경우( 1번 이상 세이브로 이동한 경우 )
		if( bSaveAlbum == true )
		{
			goBtnInfo.GetComponent< UIButton >().isEnabled = false;
			this.nCurIndex = -1;
			// With no match nAlbumIndex stays -1, and SetCard clamps it to card 0.
			this.SetCard( nAlbumIndex );
		}
		
		else if( nAlbumIndex > -1 )
		{
			this.nCurIndex = -1;
			this.SetCard( nAlbumIndex );
			NGMessageBox.Inst.Open( string.Empty, StringDefine.Get( 3513 ), NGMessageBox.eMessageBoxType.okey, null );
			
			this.bSaveAlbum = true;
			
			this.goBtnInfo.GetComponent< UIButton >().isEnabled = false;
			this.goSell.GetComponent< UIButton >().isEnabled = false;
			this.goAddSlot.GetComponent< UIButton >().isEnabled = false;
			
			Managers.FamilyData.AlbumSlotCheck = false;
			this.objNewSlotMsg.SetActive( false );
			
			// The name is stored under a key containing the user id, and nothing is stored when it
			// equals StringDefine.Get(0).
			if( youngestDaughter != StringDefine.Get( 0 ) )
			{
				PlayerPrefs.SetString( "NEWALBUM" + Managers.FamilyData.Userid, youngestDaughter );
				PlayerPrefs.Save();
			}
		}
		else
		{
			this.nCurIndex = -1;
			this.SetCard( 0 );
			if( NGAlbum.pckEndingReadAlbum.albumCount >= Managers.FamilyData.sEndingSlotCount )
			{
				NGMessageBox.Inst.Open( string.Empty, StringDefine.Get( 3510 ), NGMessageBox.eMessageBoxType.okey, delegate( NGMessageBox.eMessageBoxType param ) {
					if( param == NGMessageBox.eMessageBoxType.okey )
					{
						// Sell and slot controls are shown only after OK, but the add-slot button
						// is re-enabled for either answer.
						Managers.FamilyData.AlbumSlotCheck = true;
					
						this.objNewSlotMsg.SetActive( true );
						this.goSell.SetActive( true );
						this.goSlot.SetActive( true );
					}
					
					this.goAddSlot.GetComponent< UIButton >().isEnabled = true;
				} ); 
			}
			else
			{
				NGMessageBox.Inst.Open( "Warning!!", "Not Find Album.", NGMessageBox.eMessageBoxType.okey, null );
			}
		}
	}
	
	public void OnClickJobCollection()
	{
		// Reads the id from the clicked button's AlbumCardItem, so this handler only works as a
		// UIButton click callback.
		this.clickAlbumId = UIButton.current.gameObject.GetComponent< AlbumCardItem >().endingId;
		
		if (Managers.FamilyData.bIsEndDirect == true)
		{
			this.EndingAlbumSaveCheck_2();
		}
        else
        {
			this.ngAlbumCollection.SetActive_JobRank( false );
			this.ngAlbumCollection.goCollection.SetActive( true );
			
			// Sorting comes first so the clicked ending's group leads the list. OnToAlbum would
			// keep an existing card, so the index is reset and card 0 is redrawn from the new
			// order.
			this.SortCard( this.clickAlbumId );
			this.OnToAlbum();
			
			this.nCurIndex = -1;
			this.SetCard( 0 );
		}
	}
	
	public void OnClickPray()
	{
		GameTableStruct.PMO_ENDING_TABLE item = null;
		if ( Managers.table.m_tbl_Ending.TryGetValue( albumCardItem.endingId, out item ) )
		{
		}
		else
		{
			// When the ending has no table row, no dialog is shown.
			return;
		}

		string szText = string.Empty;
		string szTextRank = string.Empty;
		
		switch( item.bJobType )
		{
		// Job types that are not listed fall back to the same text as PAMAKER.
		default : szText = StringDefine.Get( 20021 ); break;
		case JobType.PAMAKER : szText = StringDefine.Get( 20021 ); break;
		case JobType.POLICE : szText = StringDefine.Get( 20022 ); break;
		case JobType.DOCTOR : szText = StringDefine.Get( 20023 ); break;
		case JobType.CRIMINAL : szText = StringDefine.Get( 20024 ); break;
		case JobType.HACKER : szText = StringDefine.Get( 20025 ); break;
		case JobType.MILITARY : szText = StringDefine.Get( 20026 ); break;
		}
		
		szTextRank = NGEndingEstimateDetail.GetGradeType( item.bEndingGradeType ) + StringDefine.Get( 4511 ); 		//랭크.
		
		// NGUI colour tags colour the name and rank lines and switch back to white before the body
		// text.
		string prefix = string.Format( "[ffff00]{0}\n{1} {2}[ffffff]\n\n", this.albumCardItem.daughterName, szText, szTextRank );
		
		NGMessageBox.Inst.Open(
			string.Empty,
			prefix + StringDefine.Get( 3613 ),
			NGMessageBox.eMessageBoxType.okeycancel,
			delegate( NGMessageBox.eMessageBoxType param ) {
				
				if( param == NGMessageBox.eMessageBoxType.okey )
				{
					this.OnClose();
					
					// The ending id is narrowed to short for the pray component before the retry
					// starts.
					UIManager.Inst.ngPray.wEndingIndex = (short)albumCardItem.endingId;
					UIManager.Inst.ngPray.OnClickTryAgain();
				}
			}
		);
	}
	
	public void CheckPray()
	{
		bool bShow = false;
		
		// The button is shown only when a pray is available, the child's current month is January,
		// TIME content is open, and the game is neither in ending direct nor in a friend's room;
		// that case also clears the calendar button flag.
		if( NGPray.bPray == true )
		{
			//1월 엔딩 완료(1월 1~31)
			if( Managers.FamilyData.child.curDate.Month == 1 )
			{
				//엔딩 이후 2달까지 보여주기 때문에 신 년이 넘어가도 보여줬다.
				if( NGContentOpen.IsOpenByType( (int)NGContentOpen.CONTENT_TYPE.TIME ) && Managers.FamilyData.bIsEndDirect == false && Managers.FriendRoomData.bIsFrienRoom == false )
				{
					NGPray.bCalendarButton = false;
					bShow = true;
				}
			}
		}
		
		// Each tweener is restarted, then left running only when the button is shown.
		UIManager.GetComponentsInChildren( this.goBtnPray, typeof( UITweener ), component => {
			UITweener tweener = (UITweener)component;
			tweener.ResetToBeginning();
			tweener.PlayForward();
			tweener.enabled = bShow;
		} );
		
		UIManager.GetComponent( this.goBtnPray, typeof( UIButton ), component => {
			if( this.goBtnPray.collider )
				this.goBtnPray.collider.enabled = bShow;
			
			UIButton uiButton = (UIButton)component;
			// Disabling and re-enabling the UIButton runs its OnDisable and OnEnable, so it
			// refreshes its state after the collider change.
			uiButton.enabled = false;
			uiButton.enabled = true;
		} );
	}

	/// <summary>
	/// True when the album holds this ending id, or an ending in the same EGroup with the same job
	/// rank; when the id has no table row, only an exact id match counts.
	/// </summary>
	public static bool IsAlbumInfo( int endingId )
	{
		GameTableStruct.PMO_ENDING_TABLE item = null;
		if ( Managers.table.m_tbl_Ending.TryGetValue( endingId, out item ) )
		{
		}
		else
		{
		}
		
		for( int i = 0; i < NGAlbum.pckEndingReadAlbum.albumList.Count; i++ )
		{
			if( NGAlbum.pckEndingReadAlbum.albumList[i].endingId == endingId )
				return true;
			
			GameTableStruct.PMO_ENDING_TABLE item2 = null;
			if ( Managers.table.m_tbl_Ending.TryGetValue( NGAlbum.pckEndingReadAlbum.albumList[i].endingId, out item2 ) )
			if( item != null && item.EGroup == item2.EGroup )
			if( item.bJobRank == item2.bJobRank )
				return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// When the ending or its atlas name is missing, returns without calling func. A cached file
	/// calls func immediately on the caller's stack; otherwise func runs later from the coroutine.
	/// </summary>
	public void StartCoroutineLoadIllust( int nEndIndex, FuncLoadCompleted func )
	{
		GameTableStruct.PMO_ENDING_TABLE item = null;
		if ( Managers.table.m_tbl_Ending.TryGetValue( nEndIndex, out item ) )
		{
		}
		else
		{
			return;
		}
		
		string szFileName = TableHelper.GetAtlasName( item.szEl );
		
		if( szFileName == string.Empty )
			return;
		
		if( NGAlbum.dicIllust.ContainsKey( szFileName ) == true )
			func( szFileName, item.szEl );
		else
			StartCoroutine( CoroutineLoadIllust( szFileName, item.szEl, func) );
	}
	
	//local function~
	public IEnumerator CoroutineLoadIllust( string szFileName, string szEl, FuncLoadCompleted func)
    {
		#region reduce heap
        // Waiting coroutines resume one after another within a frame, and the first one sets the
        // lock before yielding on the request, so only one load runs at a time.
        while( this.strLoadFileName != string.Empty )
        {
            yield return null;
        }

        this.fLoadingTime = 0f;
        this.strLoadFileName = szFileName;
        
        ResourceRequest request = Resources.LoadAsync< Texture2D >( "Data/Event/" + szFileName );
        // Yielding a ResourceRequest resumes the coroutine once the asynchronous load finishes.
        yield return request; 

        this.strLoadFileName = string.Empty;
        
        // Another coroutine may have cached the same file while this one waited, and a second Add
        // for the same key would throw; a failed load stores null and still calls func.
        if( NGAlbum.dicIllust.ContainsKey( szFileName ) == false )
            NGAlbum.dicIllust.Add( szFileName, request.asset as Texture2D );
		#endregion reduce heap
		
		func( szFileName, szEl );
    }
	
	//로딩 락의 타임 처리 부분임
	private void Update()
	{
		#region reduce heap
		// Once the lock has been held longer than MaxLoadingTime, it is released so queued loads
		// can proceed; the timed-out load still caches its texture when it finishes.
		if( this.strLoadFileName == string.Empty )
			return;
		if( this.strLoadFileName != string.Empty )
			this.fLoadingTime += Time.deltaTime;
		if( this.fLoadingTime <= AlbumCardItem.MaxLoadingTime )
			return;
		
		this.strLoadFileName = string.Empty;
		this.fLoadingTime = 0f;
		#endregion reduce heap
	}
	
	
	/// <summary>
	/// Opens the album without a server request and without registering the Esc close, drawing card
	/// 0 from the current static data because the index is reset first.
	/// </summary>
	public void TutoAlbumShow()
	{
		UIManager.Inst.ShowUI( UIManager.NGType.Album, true );
		this.goSell.SetActive( false );
		this.nCurIndex = -1;
		this.gameObject.SetActive( true );
		OnToAlbum();
	}
}
