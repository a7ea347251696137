/*
 * Fills one achievement list entry from the achievement table and the NGAchievement progress data.
 * SetTable picks the table rows for an ID, SetLevel shows the text and reward icon for the current
 * level, and SetData shows the progress bar, score, stars and reward button. OnEnable repeats
 * SetLevel and SetData after the ID is set, so the entry refreshes each time it is shown again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementItem : MonoBehaviour {
	public int nLevel;

	public UISprite sprComplete;
	public UISprite[] sprRewardImage = new UISprite[9];
	public UISprite[] sprStar = new UISprite[3];
	public UILabel labelReward;
	public UILabel labelMainTitle;
	public UILabel labelSubinfo;
	public UILabel labelScore;
	
	public List<GameTableStruct.ACHIEVEMENT_TABLE> listAchievements = new List<GameTableStruct.ACHIEVEMENT_TABLE>();
	/// <summary>
	/// Stays -1 until SetTable runs, and OnEnable skips refreshing while it is still -1.
	/// </summary>
	public int nID = -1;
	public UIProgressBar progBar;
	public GameObject goButton;

	// 단일 업적 판단
	public bool IsType(int type){
		// Only the first row's type is checked, so the list must not be empty here.
		return listAchievements[0].byAchievementType == type;
	}
	public bool IsType(int type, int subtype){
		return listAchievements[0].byAchievementType == type &&
			listAchievements[0].dwAchievementSubType == subtype;
	}

	public void SetTable( int nAchievementID ){
		nID = nAchievementID;
		if (Managers.table.m_tbl_Achievement.ContainsKey(nAchievementID))
			listAchievements = Managers.table.m_tbl_Achievement[nAchievementID];
		if (listAchievements.Count != 0) {
			SetLevel ();
			SetData ();
		}

		string strName;
		// A full bar on an unclaimed achievement gives the prefix "1_" and everything else gives
		// "2_". For example, ID 7 ready to claim is named 1_007, so ordinal name order puts
		// claimable entries first.
		if (progBar.value == 1.0f && !NGAchievement.IsComplete (nID))
			strName = "1_" + nAchievementID.ToString ("000");
		else
			strName = "2_" + nAchievementID.ToString ("000");

		this.name = strName;
	}
	void OnEnable()
	{
		if (nID == -1) return;
		SetLevel ();
		SetData ();
	}
	public void SetLevel()
	{
		nLevel  = NGAchievement.achieveLevel[nID];
		// The stored level can run past the last row once every level is done, and clamping keeps
		// the index valid: level 5 with 5 rows shows row 4.
		if (nLevel >= listAchievements.Count)
			nLevel = listAchievements.Count - 1;

		labelMainTitle.text = listAchievements[nLevel].szAchievementName;
		labelSubinfo.text = listAchievements[nLevel].szAchievementInfo;
		labelReward.text = listAchievements[nLevel].Reward.ToString();

		sprComplete.gameObject.SetActive(false);
		foreach (UISprite obj in sprRewardImage)
			obj.gameObject.SetActive(false);
		// Every reward icon is hidden first, so at most one stays lit, and types outside 1–8 show
		// none.
		switch(listAchievements[nLevel].byRewardType){
		case 1: sprRewardImage[0].gameObject.SetActive(true);
			break;
		case 2: sprRewardImage[1].gameObject.SetActive(true);
			break;
		case 3: sprRewardImage[2].gameObject.SetActive(true);
			break;
		case 4: sprRewardImage[3].gameObject.SetActive(true);
			break;
		case 5: sprRewardImage[4].gameObject.SetActive(true);
			break;
		case 6: sprRewardImage[5].gameObject.SetActive(true);
			break;
		case 7: sprRewardImage[7].gameObject.SetActive(true);
			break;
		case 8: sprRewardImage[8].gameObject.SetActive(true);
			break;
		}
	}
	public void SetData()
	{
		progBar.value = NGAchievement.achieveRate[nID];
		if (progBar.value == 1.0f && !NGAchievement.IsComplete (nID))
			goButton.SetActive(true);
		else
			goButton.SetActive(false);

		labelScore.text = NGAchievement.achieveData[nID] + "/" + listAchievements[nLevel].nGoal;
		
		foreach(UISprite obj in sprStar){
			obj.gameObject.SetActive(true);
			obj.color = Color.black;
		}
	
		// Daughter achievements show a single star that turns white once completed.
		if (IsType((int)eAchievementType.Daughter)){
			sprStar[0].gameObject.SetActive(true);
			sprStar[1].gameObject.SetActive(false);
			sprStar[2].gameObject.SetActive(false);
			if (NGAchievement.IsComplete (nID)){
					sprStar[0].color = Color.white;
					sprComplete.gameObject.SetActive(true);
					labelScore.text = string.Empty;

				}
		}else{
			// Lit stars cycle every three levels, so level 4 gives 4 % 3 = 1 white star.
			for(int i=0; i<nLevel%3; i++)
				sprStar[i].color = Color.white;
			// The raw level, not the clamped nLevel, tells whether every row is done.
			if (NGAchievement.achieveLevel[nID] >= listAchievements.Count){
					sprStar[2].color = Color.white;
					sprComplete.gameObject.SetActive(true);
					labelScore.text = string.Empty;
				}
		}
	}

	public void OnReward()
	{
		Managers.Packet.SendAchievementLevelUpReward( (short)nID );
	}
}
