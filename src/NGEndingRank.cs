/*
 * Shows one panel in two modes: a boast list of app friends (type 0) or a score ranking of the
 * player and app friends for one ending (type 1). Show picks the mode; in ranking mode it looks up
 * the ending's name and group, builds the cards once, clears earlier scores and asks the server
 * for the ranking. Replies arrive through ParserEndingRank, possibly over several packets, and the
 * packet flagged last triggers ListSort, which fills scores, sorts, ranks and repositions the
 * grid. The grid's reposition callback then springs the scroll view so the player's card or the
 * list's bottom is in view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NGEndingRank : MonoBehaviour {
    //-- Left() NG Object --
    // Left
    public GameObject ItemBoast;
    public GameObject ItemCard;

    // Right
    public UILabel labelTitle;
    public GameObject gridObj;
    public GameObject gridBoast;

    public GameObject[] CloseBtn = new GameObject[2];

    /// <summary>
    /// Entries 0 and 1 are shown only in boast mode, entries 2 and 3 only in ranking mode.
    /// </summary>
    public GameObject[] obj = new GameObject[4];

    /// <summary>
    /// Ending group taken from the ending table and sent with the rank request; it keeps its
    /// previous value if the table lookup fails.
    /// </summary>
    private byte byEndGroup;
    /// <summary>
    /// Cards keyed by user ID; Dictionary.Add throws on a repeated key, so the player's ID and
    /// every friend ID must be distinct.
    /// </summary>
    private Dictionary<string, ERCardItem> DataItemDic = new Dictionary<string, ERCardItem>();
    /// <summary>
    /// The player's own card, used by OnReposition as the reference point for scrolling.
    /// </summary>
    private ERCardItem myERCardItem;
    /// <summary>
    /// Set once the cards are built, so later ranking opens reuse the same cards and only
    /// re-request scores.
    /// </summary>
    private bool bCardSet;

    string EndingName = string.Empty;
    private bool bBoastSet;
    private List<ERCardItem> list = new List<ERCardItem>();
    /// <summary>
    /// Account to score, filled across reply packets and cleared each time a ranking is requested.
    /// </summary>
    private Dictionary<string, int> dicParserData = new Dictionary<string, int>();
    // Use this for initialization
    void Awake() {
        // Both close buttons share the same handler.
        UIEventListener.Get(CloseBtn[0]).onClick = onClose;
        UIEventListener.Get(CloseBtn[1]).onClick = onClose;
    }

    /// <summary>
    /// An nType other than 0 or 1 hides both sets of objects.
    /// </summary>
    void panelActive(int nType)
    {
        gridBoast.SetActive(nType == 0);
        obj[0].SetActive(nType == 0);
        obj[1].SetActive(nType == 0);

        gridObj.SetActive(nType == 1);
        obj[2].SetActive(nType == 1);
        obj[3].SetActive(nType == 1);
    }

    public void Show(int nType = 0, int nEndIndex = 0)
    {
        panelActive(nType);
        if(nType == 1)
        {
            GameTableStruct.PMO_ENDING_TABLE structEnding;
            // On a missing index, EndingName and byEndGroup keep whatever the previous Show set.
            if (Managers.table.m_tbl_Ending.TryGetValue(nEndIndex, out structEnding))
            {
                EndingName = structEnding.szName;
                byEndGroup = structEnding.EGroup;
            }
            // The cards are filled in later, when ParserEndingRank receives the server's reply.
            SetCardItem();
        }
        else
        {
            SetBoastItem();
            gameObject.SetActive(true);
        }

        gameObject.SetActive(true);
        SetLabelText(nType == 0, byEndGroup);

    }

    #region SetCardItem
    void SetCardItem() {
        // Cleared before the request so scores from a previously shown ending cannot mix into this
        // one.
        dicParserData.Clear();
        if (bCardSet)
        {
            Managers.Packet.SendEndingRank(byEndGroup);
            return;
        }

        GameObject obj = NGUITools.AddChild(gridObj, ItemCard);
        myERCardItem = obj.GetComponent<ERCardItem>();
        myERCardItem.SetData(Managers.FriendsData.myData);
        DataItemDic.Add(Managers.FriendsData.myData.szUserID, myERCardItem);
        obj.SetActive(true);
        foreach (FriendData fd in Managers.FriendsData.dicAppFriendData.Values)
        {
            GameObject go = NGUITools.AddChild(gridObj, ItemCard);
            ERCardItem rf = go.GetComponent<ERCardItem>();
            rf.SetData(fd);
            DataItemDic.Add(fd.szUserID, rf);
            go.SetActive(true);
        }
        list.Clear();
        Transform thisTransform = gridObj.transform;
        // The sort list holds every active ERCardItem under the grid, the player's card included.
        for (int i = 0; i < thisTransform.childCount; ++i)
        {
            Transform child = thisTransform.GetChild(i);
            if (child)
            {
                if (child.gameObject.activeSelf)
                {
                    ERCardItem erc = child.GetComponent<ERCardItem>();
                    if (erc == null)
                        continue;

                    list.Add(erc);
                }
            }
        }

        bCardSet = true;
        Managers.Packet.SendEndingRank(byEndGroup);
    }

    void ListSort()
    {
        //SetData
        foreach (ERCardItem itemdata in list)
        {
            if (dicParserData.ContainsKey(itemdata.friendData.szUserID))
            {
                itemdata.friendData.dwEndingScore = dicParserData[itemdata.friendData.szUserID];
                itemdata.labelXP.text = string.Format("{0:N0}", itemdata.friendData.dwEndingScore);
                
            }
            else
            {
                // Players absent from the reply get a score of 0 and so sort to the end.
                itemdata.friendData.dwEndingScore = 0;
                itemdata.labelXP.text = string.Format("{0:N0}", itemdata.friendData.dwEndingScore);
            }
            
        }
        //Sort and Ranking
        list.Sort(SortByEndingScore);
        // Competition ranking: equal scores share a rank and the next lower score skips past them.
        // Scores 100, 100, 80 give ranks 1, 1, 3, since at the third card nDisCount becomes 1 + 1
        // + nRank(1).
        int nDisCount = 1;
        int nRank = 0;
        for(int i = 0; i < list.Count; ++i)
        {
            if (i > 0)
            {
                if (list[i].friendData.dwEndingScore < list[i - 1].friendData.dwEndingScore)
                {
                    nDisCount += 1 + nRank;
                    list[i].SetRanking(nDisCount);
                    nRank = 0;
                }
                else
                {
                    list[i].SetRanking(nDisCount);
                    nRank++;
                }
            }
            else
            {
                list[i].SetRanking(nDisCount);
            }
        }

        UIGrid grid = gridObj.GetComponent<UIGrid>();
        grid.onReposition = OnReposition;
        // This layout pass places all children, inactive ones too, before hiding of inactive
        // children is switched back on.
        grid.hideInactive = false;
        grid.Reposition();
        grid.hideInactive = true;
    }

    void OnReposition()
    {
            // Finds the lowest card by local y and counts how many cards lie below the player's
            // card.
            int nCount = 0;
            ERCardItem minitem = null;
            foreach(ERCardItem item in list)
            {
                if (minitem == null)
                    minitem = item;
                else
                    if (item.transform.localPosition.y < minitem.transform.localPosition.y)
                        minitem = item;

                if (item.transform.localPosition.y < myERCardItem.transform.localPosition.y)
                    nCount++;
            }

            // With fewer than five cards no scrolling is done.
            if (list.Count < 5)
            {
                return;
            }

            // With 10 cards and the player ranked 8th, two cards lie below, so the view springs to
            // the bottom; with four or more below, the player's card is brought to the top.
            if (nCount < 4)
            {
                BottomOn(minitem.gameObject.transform.position);
            }
            else
            {
                TopOn(myERCardItem.gameObject.transform.position);
            }
    }
    #endregion

    public void ParserEndingRank(revPck_EndingRank data)
    {
        foreach (EndingRank item in data.listEndingRank)
        {
             // A later packet carrying the same account overwrites the earlier score.
             dicParserData[item.szAccount] = item.dwScore;   
        }
        // Only the packet with byLast equal to 1 triggers sorting; earlier packets just accumulate
        // scores.
        if (data.byLast == 1)
        {
            ListSort(); 
        }
        gameObject.SetActive(true);

    }

    #region ListSroting
    public int SortByEndingScore(ERCardItem a, ERCardItem b)
    {
        // Compares b to a, giving descending order; List.Sort is not stable, so tied cards keep no
        // fixed order.
        return b.friendData.dwEndingScore.CompareTo(a.friendData.dwEndingScore);
    }
    #endregion

    #region SetBoastItem

    void SetBoastItem()
    {
        if (bBoastSet)
        {
            return;
        }

        foreach (FriendData fd in Managers.FriendsData.dicAppFriendData.Values)
        {
            // Only friends whose type is APP_FRIEND get a boast item.
            if(fd.friendType == (int)FRIEND_TYPE.APP_FRIEND)
            {

                
                GameObject go = NGUITools.AddChild(gridBoast, ItemBoast);
                BoastItem boast = go.GetComponent<BoastItem>();
                boast.SetData(fd);
                go.SetActive(true);

            }
         
        }
        bBoastSet = true;
        gridBoast.GetComponent<UIGrid>().Reposition();
    }


    #endregion

    public void onClose(GameObject obj)
    {
        if (Managers.Audio != null)
        {
            Managers.Audio.PushButtonSnd();
        }

        this.gameObject.SetActive(false);
        // In boast mode EndingName still holds the name from the last ranking lookup, or is empty
        // if none happened.
        UIManager.Inst.ngAlbum.ShowNewCollectionMessage(EndingName);
    }

    #region ETC

    void SetLabelText(bool boast, byte byEndingGroup)
    {
        if (boast)
        {
            labelTitle.text = StringDefine.Get(153);
        }
        else
        {
            // The bracketed hex codes are NGUI color tags that colour the ending name and the
            // following text.
            labelTitle.text = string.Format("[ffc000]{0} [ffff00]{1}", EndingName, StringDefine.Get(15006));
        }
      
    }

    public void TopOn(Vector3 worldTargetPostion)
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gridObj);
        UIGrid ug = gridObj.GetComponent<UIGrid>();
        if (sv != null)
        {
            
            if (sv.panel != null)
            {
                Transform thisTransTemp = sv.panel.cachedTransform;
                // The target and the panel's top-right world corner are both converted into panel
                // space, so their difference is how far to move the panel.
                Vector3 worldOffset = thisTransTemp.InverseTransformPoint(worldTargetPostion);
                Vector3 currentCenter = thisTransTemp.InverseTransformPoint(sv.panel.worldCorners[2]);
                
                Vector3 worldOffsetWithCorners = worldOffset - currentCenter;

                if (!sv.canMoveHorizontally)
                    worldOffsetWithCorners.x = 0;

                if (!sv.canMoveVertically)
                    worldOffsetWithCorners.y = 0;

                worldOffsetWithCorners.z = 0;
                if (ug != null)
                {
                    // Adding half a cell height aligns the card's top edge, not its centre, with
                    // the panel's top.
                    worldOffsetWithCorners.y += ug.cellHeight * 0.5f;
                }
                // SpringPanel animates the panel toward the shifted local position at strength
                // 100.
                SpringPanel.Begin(sv.panel.cachedGameObject, thisTransTemp.localPosition - worldOffsetWithCorners, 100f).onFinished = OnTopFinish;
            }
            
        }
    }
    public void BottomOn(Vector3 worldTargetPostion)
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gridObj);
        UIGrid ug = gridObj.GetComponent<UIGrid>();
        if (sv != null)
        {

            if (sv.panel != null)
            {
                Transform thisTransTemp = sv.panel.cachedTransform;
                Vector3 worldOffset = thisTransTemp.InverseTransformPoint(worldTargetPostion);
                // Corner 0 is the panel's bottom-left, so the lowest card is aligned with the
                // panel's bottom edge.
                Vector3 currentCenter = thisTransTemp.InverseTransformPoint(sv.panel.worldCorners[0]);

                Vector3 worldOffsetWithCorners = worldOffset - currentCenter;

                if (!sv.canMoveHorizontally)
                    worldOffsetWithCorners.x = 0;

                if (!sv.canMoveVertically)
                    worldOffsetWithCorners.y = 0;

                worldOffsetWithCorners.z = 0;
                if (ug != null)
                {
                    // Subtracting half a cell height aligns the card's bottom edge with the
                    // panel's bottom.
                    worldOffsetWithCorners.y -= ug.cellHeight * 0.5f;
                }
                SpringPanel.Begin(sv.panel.cachedGameObject, thisTransTemp.localPosition - worldOffsetWithCorners, 100f).onFinished = OnTopFinish;

            }

        }
    }
    /// <summary>
    /// Called by both TopOn and BottomOn when the spring ends; it does nothing.
    /// </summary>
    void OnTopFinish()
    {
    }

    #endregion
}
