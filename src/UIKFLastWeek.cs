/*
 * Shows last week's festival rankings and reward. Opening the panel requests a window of total
 * ranks around the player's last rank and shows a progress dialog. The first reply fills the list,
 * resolves the weekly reward and selects Tab2. Scrolling past either end of the list asks for five
 * more ranks through recv_AddLastTotalRank, and the tab handlers switch between the total list and
 * the three KFRankManager views. strTextureName records the loaded reward face so that closing or
 * destroying the panel can release it.
 */
using UnityEngine;

public class UIKFLastWeek : NUIBase
{
	/// <summary>
	/// Number of ranks fetched on each side of the player's rank, and the size of each extra page
	/// loaded on drag.
	/// </summary>
	private const int ADDLASTRANKCOUNT = 5;
	
	public UIToggle Tab2;
	
	public UIScrollControler	totalRanking = null;
	public UIScrollView			totalScrollView = null;
	public UIPanel				totalPanal = null;
	public UIKFRankingSorter	totalSorter = null;
	public UITexture			texture_RewardChar;
	public UILabel				txt_RewardMessage;
	
	/// <summary>
	/// Non-empty while a reward face texture is assigned; ClearTexture uses it to decide whether to
	/// release anything.
	/// </summary>
	string						strTextureName = string.Empty;
	
	/// <summary>
	/// Lowest and highest rank numbers loaded so far; the drag handler extends the list outward
	/// from these bounds.
	/// </summary>
	private int nTotalRankingMin;
	private int nTotalRankingMax;
	
	public KFRankManager kfRankSum;
	public KFRankManager kfRankPangPang;
	public KFRankManager kfRankSesese;
	
	public override void Start ()
	{
		base.Start();
		totalScrollView.onDragFinished = OnDragLastTotal;
		// The panel starts hidden until it is opened.
		Show(false);
	}
	
	public override void Update ()
	{
		base.Update();	
	}
	
	public override void OnOpenEvent ()
	{
		biPanel.transform.localPosition = new Vector3(0, 0, -100);
		
		// Ranks 1 to 5 would give a start below 1, so the window is pinned to 1..10. Rank 20 gives
		// 15..25.
		if(Managers.FriendsData.myData.dwKF_LastTotalRank < (ADDLASTRANKCOUNT + 1))
		{
			nTotalRankingMin = 1;
			nTotalRankingMax = (ADDLASTRANKCOUNT * 2);
		}
		else
		{
			nTotalRankingMin = Managers.FriendsData.myData.dwKF_LastTotalRank - ADDLASTRANKCOUNT;
			nTotalRankingMax = Managers.FriendsData.myData.dwKF_LastTotalRank + ADDLASTRANKCOUNT;
		}

		// The callback has to be set before the request so the first reply goes to the full-load
		// handler and not the append handler.
		Managers.kingdomFestival.OnRecv_GameLastTotalRank = this.recv_LastTotalRank;
		Managers.kingdomFestival.Send_KFGameLastTotalRank(nTotalRankingMin, nTotalRankingMax);
		
		EtceteraAndroid.showProgressDialog("", "");
	}
	
	private void OnDragLastTotal()
	{
		// 이 처리는 UIRanking.cs 에서 동일 함수에서 처리함.
		Bounds bounds = totalScrollView.bounds;
		Vector3 v = totalPanal.CalculateConstrainOffset(bounds.min, bounds.max);
		
		// The constrain offset goes beyond 100 when the list is dragged past its top (positive y)
		// or its bottom (negative y).
		if (v.y > 100.0f)
		{
			// 위
			int min = nTotalRankingMin - ADDLASTRANKCOUNT;
			// Clamped at rank 1. With nTotalRankingMin 3 the request is 1..2, and with
			// nTotalRankingMin 1 nothing is requested.
			if(min < 1)
				min = 1;
			
			if(min < nTotalRankingMin)
			{
				Managers.kingdomFestival.OnRecv_GameLastTotalRank = this.recv_AddLastTotalRank;
				Managers.kingdomFestival.Send_KFGameLastTotalRank(min, nTotalRankingMin - 1);
			}
		}
		else if (v.y < -100.0f)
		{
			// 아래
			int max = nTotalRankingMax + ADDLASTRANKCOUNT;
			// The next five ranks below the current maximum are requested, for example 26..30 when
			// the maximum is 25.
			if(max > nTotalRankingMax)
			{
				Managers.kingdomFestival.OnRecv_GameLastTotalRank = this.recv_AddLastTotalRank;
				Managers.kingdomFestival.Send_KFGameLastTotalRank(nTotalRankingMax + 1, max);
			}
		}
	}
	
	/// <summary>
	/// Appends a drag-loaded page. It widens the bounds only outward, using the first and last
	/// entries, so it relies on the list being ordered by rank.
	/// </summary>
	public void recv_AddLastTotalRank(revPck_KFGameTotalRank recv)
	{
		int size = recv.KFTotalRankingList.Count;
		if(size > 0)
		{
			if(nTotalRankingMin > recv.KFTotalRankingList[0].dwRealRank)
				nTotalRankingMin = recv.KFTotalRankingList[0].dwRealRank;
			if(nTotalRankingMax < recv.KFTotalRankingList[size - 1].dwRealRank)
				nTotalRankingMax = recv.KFTotalRankingList[size - 1].dwRealRank;
			
			totalRanking.MakeLastTotalRanking (recv);
			totalSorter.MakeSortList_Total();
			// The completion callback is cleared first so that re-sorting after an append does not
			// run CompleteSortTotal and move the top/bottom marker.
			totalSorter.OnCompleteSortEvent = null;
			totalSorter.SortLastTotalScore ();
		}
	}

	/// <summary>
	/// Handles the reply to the request made in OnOpenEvent. It closes that request's progress
	/// dialog and resets the bounds to the ranks actually returned.
	/// </summary>
	public void recv_LastTotalRank(revPck_KFGameTotalRank recv)
	{
		EtceteraAndroid.hideProgressDialog();
		int size = recv.KFTotalRankingList.Count;
		if(size > 0)
		{
			nTotalRankingMin = recv.KFTotalRankingList[0].dwRealRank;
			nTotalRankingMax = recv.KFTotalRankingList[size - 1].dwRealRank;
			
			totalRanking.MakeLastTotalRanking (recv);
			totalSorter.MakeSortList_Total();
		}

		// The reward is resolved even when the reply is empty.
		SendLastRewardInfo();
		
		Tab2.value = true;
	}
		
	public void OnTotal()
	{
		if(UIToggle.current.value)
		{
			kfRankSum.gameObject.SetActive(false);
			kfRankPangPang.gameObject.SetActive(false);
			kfRankSesese.gameObject.SetActive(false);
			
			totalRanking.gameObject.transform.parent.gameObject.SetActive(true);
			ClaySoundManager.Inst.Play("click");
			
			// Each time the total tab is selected, it re-sorts and then places the marker for the
			// player's own row.
			totalSorter.OnCompleteSortEvent = CompleteSortTotal;
			totalSorter.SortLastTotalScore ();
		}
	}
	
	private void CompleteSortTotal(int rank)
	{
		if(totalSorter.myItem != null)
		{
			SetTopMyItem(totalSorter);
		}
	}
	
	public void OnGameAll()
	{
		if(UIToggle.current.value)
		{
			kfRankSum.gameObject.SetActive(true);
			kfRankPangPang.gameObject.SetActive(false);
			kfRankSesese.gameObject.SetActive(false);
			
			totalRanking.gameObject.transform.parent.gameObject.SetActive(false);
			ClaySoundManager.Inst.Play("click");
		}
	}
	
	public void OnGame1()
	{
		if(UIToggle.current.value)
		{		
			totalRanking.gameObject.transform.parent.gameObject.SetActive(false);
			
			kfRankSum.gameObject.SetActive(false);
			kfRankPangPang.gameObject.SetActive(true);
			kfRankSesese.gameObject.SetActive(false);
			ClaySoundManager.Inst.Play("click");
		}
	}
	
	public void OnGame2()
	{
		if(UIToggle.current.value)
		{
			kfRankSum.gameObject.SetActive(false);
			kfRankPangPang.gameObject.SetActive(false);
			kfRankSesese.gameObject.SetActive(true);
			
			totalRanking.gameObject.transform.parent.gameObject.SetActive(false);
			ClaySoundManager.Inst.Play("click");
		}
	}
	
	private void SetTopMyItem(UIKFRankingSorter sorter)
	{
		int size = sorter.GetSortList ().Count;
		
		// With 10 rows, a SortIndex up to 6 puts the marker at the player's row, and 7 or higher
		// puts it at the last row.
		if (size > 4)
		{
			//	모두 표시하는 곳에서 MyItem이 표시되지 않을 때 상위 랭킹 버튼을 띄우는 부분.
			//	랭킹은 위에서 동순위가 많기 때문에 ViewPort영역만큼은 하단에 자신위치 버튼을 만들어줘야 한다.
			if ((size - 4) >= sorter.myItem.SortIndex)
			{
				sorter.transform.parent.GetComponentInChildren<UITopOnChild> ().TopOn(sorter.myItem.transform.position);
			}
			else
			{
				KFScoreItem lastItem = sorter.GetSortList()[(size - 1)];
				sorter.transform.parent.GetComponentInChildren<UITopOnChild> ().BottomOn(lastItem.transform.position);
			}
		}
		else
		{
			//	갯수가 적을 때는 처리하지 않는다.
		}
	}
	
	/// <summary>
	/// OnOk and OnClose perform the same steps: return to UIKFRanking, release the reward face,
	/// clear the last-week data and hide.
	/// </summary>
	public void OnOk()
	{
		GetComponent<UIKFRanking> ().Show (true);
		
		ClearTexture();
		Managers.kingdomFestival.LastRankingClear(); 
		Show(false);
		ClaySoundManager.Inst.Play("click");
	}
	
	public void OnClose()
	{
		GetComponent<UIKFRanking> ().Show (true);
		
		ClearTexture();
		Managers.kingdomFestival.LastRankingClear(); 
		Show(false);
		ClaySoundManager.Inst.Play("click");
	}
	
	void SendLastRewardInfo()
	{
		int dwTotalRank;
		int dwGameRank;
		string strDate;
		int nRewardCount;
		
		// When the last-rank data is not available, the message and face are left as they are.
		if(Managers.kingdomFestival.GetLastRank(out dwGameRank, out dwTotalRank, out strDate, out nRewardCount) == false)
			return;
		
		_LastRewardInfo rewardInfo = GetComponent<KfLastRewardTable>().GetReward(dwGameRank, dwTotalRank);
		
		// A reward is claimed only when a table entry matches and the reward count is positive.
		// Otherwise the fallback message and face are used.
		if( rewardInfo != null && nRewardCount > 0 )
		{
			Managers.kingdomFestival.Send_GameRewardGive(rewardInfo.wID, strDate);
			
			txt_RewardMessage.text = string.Format(StringDefine.Get(182), Managers.FamilyData.child.name); // 메시지 
			// Only total ranks 1 to 10 pick a face. Any other rank keeps whatever strTextureName
			// already holds.
			switch(dwTotalRank)
			{
			case 1:
				strTextureName = "N_2003_00_00";
				break;
			case 2:
				strTextureName = "N_2039_00_00";
				break;
			case 3:
				strTextureName = "N_2002_00_00";
				break;
			case 4:
				strTextureName = "N_1018_00_00";
				break;
			case 5:
				strTextureName = "N_1017_00_00";
				break;
			case 6:
				strTextureName = "N_1016_00_00";
				break;
			case 7:
				strTextureName = "N_1015_00_00";
				break;
			case 8:
				strTextureName = "N_1020_00_00";
				break;
			case 9:
				strTextureName = "N_1014_00_00";
				break;
			case 10:
				strTextureName = "N_1013_00_00";
				break;
			default:
				break;
			}
		}
		else
		{
			txt_RewardMessage.text = StringDefine.Get(183); // 메시지	
			strTextureName = "N_1019_00_00";
		}
		
		if( !string.IsNullOrEmpty( strTextureName ) )
		{
			// The face comes from Resources under Data/Face/, and nothing is loaded when no name
			// was chosen.
			texture_RewardChar.mainTexture = Resources.Load("Data/Face/"+strTextureName) as Texture;
		}
	}
	void LoadTexture(string name)
	{
		AssetBundleManager.ObjectLoader.LoadObject(name, LoadComplete, null);
	}
	
	void OnDestroy()
	{
		ClearTexture();
	}
	
	void ClearTexture()
	{
		// Runs only when a face was recorded. Emptying the name afterwards makes a second call do
		// nothing.
		if( !string.IsNullOrEmpty( strTextureName ) )
		{
			texture_RewardChar.mainTexture = null;
			AssetBundleManager.ObjectLoader.RemoveObject(strTextureName);
			strTextureName = string.Empty;
		}
	}
	
	void LoadComplete( object param1, object param2 )
	{
		Texture texture = param1 as Texture;
		
		if( texture != null )
		{
			texture_RewardChar.mainTexture = texture;
		}
	}
}
