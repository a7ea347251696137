/*
 * Shows a fading popup announcing that a content feature has opened once family points reach a
 * table threshold. The first UpdateContent call builds one item per OPENSYS row whose UI node
 * exists, and later calls compare each item's dwFamilyResult with the current family points.
 * Crossing a threshold starts a coroutine on the UI manager, so it keeps running while this popup
 * is inactive. That coroutine waits until the player is idle in the game room, then shows the
 * message for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGContentOpen : MonoBehaviour
{
    // 열림 종류 (OPENSYS_TABLE.bOpenType)
    public static class OpenType { public const int ChangeDressUp = 5; }
    public static class CONTENT_TYPE { public const int TIME = 6; }

    public TweenAlpha tweenAlpha;
    public UILabel labelTitle;
    public UILabel labelMessage;
    public ContentOpenItem baseContentOpenItem;
    private List<ContentOpenItem> listContentOpenItem = new List<ContentOpenItem>();

	void Awake()
    {
        labelTitle.text = StringDefine.Get(416);
    }

    public void SetData()
    {
        foreach(GameTableStruct.OPENSYS_TABLE tablOpenSys in Managers.table.m_tbl_OpenSys.Values)
        {
            if (tablOpenSys.szPath != string.Empty)
            {
                // Table paths are absolute, so the prefix is stripped to search under the UI
                // camera, e.g. "/UI Root/Camera/Menu/Btn" becomes "Menu/Btn"; rows whose node is
                // not found get no item.
                string strPath = tablOpenSys.szPath.Replace("/UI Root/Camera/", string.Empty);
                Transform tranItem = UIManager.Inst.uiCamera.transform.FindChild(strPath);
                if (tranItem != null)
                {
                    ContentOpenItem itemContentOpenItem = (ContentOpenItem)Object.Instantiate(baseContentOpenItem);
                    itemContentOpenItem.transform.parent = tranItem;
                    itemContentOpenItem.SetData(tablOpenSys);

                    listContentOpenItem.Add(itemContentOpenItem);
                }
            }
        }
    }

    public void UpdateContent()
    {
        // The first call only builds the items, so their thresholds are first checked on the next
        // call.
        if (listContentOpenItem.Count == 0)
        {
            SetData();
        }
        else
        {
            foreach (ContentOpenItem itemContentOpen in listContentOpenItem)
            {
                // Clearing bActive once points reach the requirement makes each item announce its
                // opening only once.
                if(itemContentOpen.bActive == true)
                {
                    itemContentOpen.gameObject.SetActive(true);

                    if (Managers.FamilyData.familyPoint >= itemContentOpen.GetTabel().dwFamilyResult)
                    {
                        itemContentOpen.bActive = false;
                        UIManager.Inst.StartCoroutine(callbackContentOpen(itemContentOpen.GetTabel().szOpenName));
                    }
                }
                else
                {
                    // An item already announced calls SetShow again if points drop back below its
                    // requirement.
                    if (Managers.FamilyData.familyPoint < itemContentOpen.GetTabel().dwFamilyResult)
                    {
                        itemContentOpen.SetShow();
                    }
                }
            }
        }
    }

    public IEnumerator callbackContentOpen(string strMessage)
    {
        //컨텐츠 개방시 패밀리 포인트 요구량 채우지 못하는 현상때문에 추가
        for(int i=0; i<3; ++i)
        {
            if (Managers.Procedure.CurrentStateType != typeof(GameRoom))
            {
                while (Managers.Procedure.CurrentStateType != typeof(GameRoom))
                {
                    yield return new WaitForSeconds(1);
                }
            }
            if (Managers.FamilyData.dwSchedule1 != 0 || Managers.FamilyData.dwSchedule2 != 0 || Managers.FamilyData.dwSchedule3 != 0
                || UIManager.Inst.ngReward.gameObject.activeSelf || UIManager.Inst.ngRewardBox.gameObject.activeSelf
                || UIManager.Inst.ngMonthlyResult.gameObject.activeSelf || UIManager.Inst.ngDialog.gameObject.activeSelf
                || NGStatus.s_bRestMode
                || UIManager.Inst.bEndingSequences)
            {
                while (Managers.FamilyData.dwSchedule1 != 0 || Managers.FamilyData.dwSchedule2 != 0 || Managers.FamilyData.dwSchedule3 != 0
                || UIManager.Inst.ngReward.gameObject.activeSelf || UIManager.Inst.ngRewardBox.gameObject.activeSelf
                || UIManager.Inst.ngMonthlyResult.gameObject.activeSelf || UIManager.Inst.ngDialog.gameObject.activeSelf
                || NGStatus.s_bRestMode
                || UIManager.Inst.bEndingSequences)
                {
                    yield return new WaitForSeconds(1);
                }
            }
            else
            {
                yield return new WaitForSeconds(1);
            }
        }
        // Waits while the popup is still showing an earlier message, so a new text does not
        // replace it mid-fade.
        while(this.gameObject.activeSelf)
        {
            yield return new WaitForSeconds(1);
        }
        gameObject.SetActive(true);

        labelMessage.text = strMessage;
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();

        if (Managers.Audio != null)
        {
            Managers.Audio.Play("Interface/UI_Quest_end_1");
        }

        // Invoke looks Hide up by name, so renaming that method silently stops the popup from
        // closing.
        Invoke("Hide", 2);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the first row with the given open type is tested, and false is returned when no row
    /// matches.
    /// </summary>
    public static bool IsOpenByType(int openType)
    {
        foreach (GameTableStruct.OPENSYS_TABLE tablOpenSys in Managers.table.m_tbl_OpenSys.Values)
        {
            if(tablOpenSys.bOpenType == openType)
            {
                return Managers.FamilyData.familyPoint >= tablOpenSys.dwFamilyResult;
            }
        }
        return false;
    }
}
