/*
 * Runs a pray result popup. The first try-again click sends a pray request with argument 0; later
 * clicks check the ruby cost and send argument 1, asking for confirmation first while the popup is
 * visible. When the server reply arrives, ParserPray shows the popup, plays a pray animation on
 * the player's entity and rebuilds one reward row per nonzero stat change. The result panel
 * appears only when that animation finishes. OnClickOk sends the result packet and clears both the
 * static pray flag and the retry flag.
 */
using cc;
using NGP;
using NGT;
using System.Collections.Generic;
using UnityEngine;

public class NGPray : MonoBehaviour
{
    private List<RewardAbility> listAbility = new List<RewardAbility>();
    public RewardAbility baseRewardAbility;

    public GameObject goResult;

    public UIGrid grid;

    private static bool _bPray;

    public UILabel labelTotalPoint;

    public static bool bCalendarButton = true;

    public UILabel labelRuby;

    public short wEndingIndex;

    private bool bTryAgain;

    /// <summary>
    /// Setting this to true also sets bCalendarButton to true, while setting it to false leaves
    /// bCalendarButton unchanged.
    /// </summary>
    public static bool bPray
    {
        get
        {
            return _bPray;
        }
        set
        {
            _bPray = value;
            if (_bPray)
            {
                bCalendarButton = true;
            }
        }
    }

    private void Start()
    {
        this.labelRuby.text = "x" + TableHelper.GetUseRuby(17);
    }

    public void Show(bool bActive)
    {
        base.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Zero deltas add no row and leave the total unchanged. Otherwise the method clones the
    /// template under the grid and adds the delta to nTotal, so abilityType 3 becomes a row named
    /// "AbilityType03".
    /// </summary>
    private void AddRewardAbility(int abilityType, int nDelta, ref int nTotal)
    {
        if (nDelta == 0)
        {
            return;
        }
        int ability = (short)Managers.FamilyData.child.ability.GetAbility(abilityType);
        RewardAbility rewardAbility = UnityEngine.Object.Instantiate(this.baseRewardAbility) as RewardAbility;
        rewardAbility.transform.parent = this.grid.transform;
        rewardAbility.gameObject.SetActive(true);
        rewardAbility.name = "AbilityType" + abilityType.ToString("00");
        rewardAbility.Set(abilityType, ability, nDelta);
        this.listAbility.Add(rewardAbility);
        nTotal += nDelta;
    }

    public void OnClickTryAgain()
    {
        // With no ending index, no request is sent at all.
        if (this.wEndingIndex == 0)
        {
            return;
        }
        if (this.bTryAgain)
        {
            int useRuby = TableHelper.GetUseRuby(17);
            // When rubies fall short, OK on the message hides this popup and opens the ruby shop
            // tab.
            if (useRuby > Managers.FamilyData.ruby)
            {
                NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1082), NGMessageBox.eMessageBoxType.okeycancel, delegate(NGMessageBox.eMessageBoxType param)
                {
                    if (param == NGMessageBox.eMessageBoxType.okey)
                    {
                        this.Show(false);
                        UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby);
                    }
                });
            }
            else if (!base.gameObject.activeSelf)
            {
                // While the popup is hidden, the retry is sent without any confirmation.
                this.goResult.SetActive(false);
                PacketHandler.Instance.sendPray(1, this.wEndingIndex);
            }
            else
            {
                NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(3613), NGMessageBox.eMessageBoxType.okeycancel, this.OnOkBattleEndPray);
            }
        }
        else
        {
            // The first click sends argument 0 and arms the retry path until OnClickOk clears it.
            PacketHandler.Instance.sendPray(0, this.wEndingIndex);
            this.bTryAgain = true;
        }
    }

    public void OnClickOk()
    {
        PacketHandler.Instance.sendPrayResult();
        NGPray.bPray = false;
        this.bTryAgain = false;
        this.Show(false);
    }

    public void ParserPray(revPck_Pray pck)
    {
        this.Show(true);
        this.goResult.SetActive(false);
        EntityMyself entityMySelf = EntityMgr.Instance.GetEntityMySelf();
        OneTimeAnimationPlay oneTimeAnimationPlay = entityMySelf.entityGO.AddComponent<OneTimeAnimationPlay>();
        oneTimeAnimationPlay.Init(entityMySelf, "Gact_Bas_Pray");
        oneTimeAnimationPlay.OnFinish = delegate
        {
            this.goResult.SetActive(true);
            this.grid.Reposition();
        };
        // Rows from the previous reply are destroyed first, so repeated replies do not stack.
        foreach (RewardAbility rewardAbility in this.listAbility)
        {
            UnityEngine.Object.DestroyImmediate(rewardAbility.gameObject);
        }
        this.listAbility.Clear();
        // Resets the scroll position of the panel that clips the grid, if that panel exists.
        UIPanel panel = this.grid.transform.parent.GetComponent<UIPanel>();
        if (panel)
        {
            panel.transform.localPosition = Vector3.zero;
            panel.clipOffset = Vector2.zero;
        }
        int nTotal = 0;
        foreach (revPck_Pray.PrayStat prayStat in pck.listPrayStat)
        {
            this.AddRewardAbility(prayStat.byStatType, prayStat.nStatValue, ref nTotal);
        }
        this.grid.Reposition();
        // A total of 5 shows "+5", -3 shows "-3" and 0 shows " 0".
        this.labelTotalPoint.text = string.Format("{0:+0;-0; 0}", nTotal);
    }

    private void OnOkBattleEndPray(NGMessageBox.eMessageBoxType param)
    {
        // Cancel sends nothing and leaves the current result on screen.
        if (param == NGMessageBox.eMessageBoxType.okey)
        {
            this.goResult.SetActive(false);
            PacketHandler.Instance.sendPray(1, this.wEndingIndex);
        }
    }
}
