using System;
using System.Collections;
using UnityEngine;

public class ContentOpenItem : MonoBehaviour
{
    public delegate IEnumerator CallbackHide(GameTableStruct.OPENSYS_TABLE tbl, ContentOpenItem contentOpenItem);
    private CallbackHide callbackHide = null;

    public UISprite sprLock = null;
    public UIEventListener listenerClick = null;

    private GameTableStruct.OPENSYS_TABLE tbl = default(GameTableStruct.OPENSYS_TABLE);

    [HideInInspector]
    public bool bActive = true;

    void Awake()
    {
        listenerClick.onClick = OnClickLock;
        callbackHide = WaitOpen;
    }

    // 보이는 잠금: fades once the family point reaches it (while it stays shown).
    IEnumerator WaitOpen(GameTableStruct.OPENSYS_TABLE tbl, ContentOpenItem contentOpenItem)
    {
        while (Managers.FamilyData.familyPoint < (float)tbl.dwFamilyResult)
        {
            if (!contentOpenItem.gameObject.activeInHierarchy)
                yield break;
            yield return new WaitForSeconds(1);
        }
        if (contentOpenItem.gameObject.activeInHierarchy)
            contentOpenItem.OnEnable();
    }

    void OnEnable()
    {
        if (!sprLock.enabled)
        {
            sprLock.enabled = true;
        }
        if (Managers.FamilyData.familyPoint >= (float)tbl.dwFamilyResult)
        {
            TweenAlpha component = base.gameObject.GetComponent<TweenAlpha>();
            component.ResetToBeginning();
            component.PlayForward();
        }
        else
        {
            if (base.gameObject.activeSelf)
            {
                if (Managers.FamilyData.IsTutorial(10) || Managers.FamilyData.bCommonTutorial)
                {
                    Coroutine routine = UIManager.Inst.StartCoroutine(this.TutorialHide());
                    return;
                }
            }
            if (this.callbackHide != null)
            {
                Coroutine routine2 = UIManager.Inst.StartCoroutine(this.callbackHide(this.tbl, this));
            }
        }
    }

    void OnDisable()
    {
        if (this.callbackHide != null)
        {
            UIManager.Inst.StopCoroutine(this.callbackHide(this.tbl, this));
        }
    }

    public IEnumerator TutorialHide()
    {
        EnableLockSprite(false, false);
        while (Managers.FamilyData.IsTutorial(10) || Managers.FamilyData.bCommonTutorial)
        {
            yield return null;
        }
        EnableLockSprite(true, false);
        yield break;
    }

    public void SetShow()
    {
        bActive = true;
        EnableLockSprite(true, true);
        base.gameObject.SetActive(true);
    }

    public void SetHide()
    {
        bActive = false;
        EnableLockSprite(false, false);
        base.gameObject.SetActive(false);
    }

    public GameTableStruct.OPENSYS_TABLE GetTabel()
    {
        return this.tbl;
    }

    public bool IsLockSprite()
    {
        return sprLock.enabled;
    }

    public void EnableLockSprite(bool bEnable, bool bForce)
    {
        if (!bForce)
        {
            if (sprLock.enabled == bEnable)
            {
                return;
            }
        }
        sprLock.enabled = bEnable;
        Collider component = base.transform.parent.collider;
        if (component)
        {
            UIWidget[] componentsInChildren = component.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget uIWidget in componentsInChildren)
            {
                if (!uIWidget.gameObject.name.StartsWith("Lock"))
                {
                    uIWidget.alpha = ((!bEnable) ? 1f : 0.25f);
                }
            }
            component.enabled = !bEnable;
        }
        UIButton component2 = base.transform.parent.GetComponent<UIButton>();
        if (component2)
        {
            Color defaultColor = component2.defaultColor;
            defaultColor.a = ((!bEnable) ? 1f : 0.25f);
            component2.defaultColor = defaultColor;
            component2.enabled = false;
            component2.enabled = true;
        }
    }

    public void SetData(GameTableStruct.OPENSYS_TABLE tbl)
    {
        this.tbl = tbl;
        base.gameObject.name = string.Format("Lock ({0}_{1})", tbl.bOpenIndex, tbl.dwFamilyResult);
        base.gameObject.transform.localPosition = new Vector3(0f, 4f, 0f);
        BoxCollider component = base.gameObject.transform.parent.GetComponent<BoxCollider>();
        BoxCollider component2 = base.gameObject.GetComponent<BoxCollider>();
        if (component)
        {
            if (component2)
            {
                component2.center = component.center;
                component2.size = component.size;
            }
        }
        int num = 0;
        UIWidget component3 = base.transform.parent.gameObject.GetComponent<UIWidget>();
        if (component3)
        {
            num = component3.depth;
        }
        UIWidget[] componentsInChildren = base.transform.parent.gameObject.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget uIWidget in componentsInChildren)
        {
            if (num < uIWidget.depth)
            {
                num = uIWidget.depth;
            }
        }
        this.sprLock.depth = num + 1;
        this.bActive = ((float)tbl.dwFamilyResult > Managers.FamilyData.familyPoint);
        base.gameObject.SetActive(this.bActive);
        this.EnableLockSprite(this.bActive, true);
    }

    private void OnClickLock(GameObject o)
    {
        NGMessageBox.Inst.Open(string.Empty, this.tbl.szOpenString, NGMessageBox.eMessageBoxType.okey, null);
    }
}
