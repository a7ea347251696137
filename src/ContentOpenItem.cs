/*
 * Shows a lock overlay on a UI element until the family point reaches the bound table row's
 * dwFamilyResult threshold. SetData must run first: it binds the row, fits the lock's collider to
 * the parent, raises the lock sprite above the parent's widgets, and shows or hides the lock.
 * While the lock is enabled and below threshold, a coroutine on UIManager polls once a second; at
 * threshold it plays the lock's TweenAlpha. EnableLockSprite dims the parent's other widgets and
 * switches the parent collider, and clicking the lock opens a message box with the row's text.
 */
using System;
using System.Collections;
using UnityEngine;

public class ContentOpenItem : MonoBehaviour
{
    /// <summary>
    /// The coroutine gets the row and item as arguments because it runs on UIManager.Inst, not on
    /// this component.
    /// </summary>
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
        // The coroutine runs on UIManager, so hiding this object does not end it; the
        // activeInHierarchy checks end it instead.
        while (Managers.FamilyData.familyPoint < tbl.dwFamilyResult)
        {
            if (!contentOpenItem.gameObject.activeInHierarchy)
                yield break;
            yield return new WaitForSeconds(1);
        }
        // Calling OnEnable again now takes its threshold-reached branch and starts the fade.
        if (contentOpenItem.gameObject.activeInHierarchy)
            contentOpenItem.OnEnable();
    }

    void OnEnable()
    {
        if (!sprLock.enabled)
        {
            sprLock.enabled = true;
        }
        // With dwFamilyResult 100, a familyPoint of 120 fades the lock now, while 80 waits for it
        // to reach 100.
        if (Managers.FamilyData.familyPoint >= tbl.dwFamilyResult)
        {
            TweenAlpha tweenAlpha = base.gameObject.GetComponent<TweenAlpha>();
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
        }
        else
        {
            if (base.gameObject.activeSelf)
            {
                // During tutorial 10 or the common tutorial, the lock is hidden and no polling
                // starts. TutorialHide only restores the sprite afterwards.
                if (Managers.FamilyData.IsTutorial(10) || Managers.FamilyData.bCommonTutorial)
                {
                    UIManager.Inst.StartCoroutine(this.TutorialHide());
                    return;
                }
            }
            if (this.callbackHide != null)
            {
                UIManager.Inst.StartCoroutine(this.callbackHide(this.tbl, this));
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
        // Checks once per frame until both tutorial flags are clear.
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
        // bForce skips the early return, so the parent's dimming, collider and button color are
        // applied again even when the sprite already matches.
        if (!bForce)
        {
            if (sprLock.enabled == bEnable)
            {
                return;
            }
        }
        sprLock.enabled = bEnable;
        Collider parentCollider = base.transform.parent.collider;
        if (parentCollider)
        {
            UIWidget[] componentsInChildren = parentCollider.GetComponentsInChildren<UIWidget>(true);
            foreach (UIWidget widget in componentsInChildren)
            {
                // The lock's own widgets keep their alpha. SetData gives this object a name
                // beginning with "Lock" so that it passes this filter.
                if (!widget.gameObject.name.StartsWith("Lock"))
                {
                    // When locked, the parent's other widgets are drawn at 0.25 alpha. When
                    // unlocked, they go back to full alpha.
                    widget.alpha = ((!bEnable) ? 1f : 0.25f);
                }
            }
            parentCollider.enabled = !bEnable;
        }
        UIButton parentButton = base.transform.parent.GetComponent<UIButton>();
        if (parentButton)
        {
            Color defaultColor = parentButton.defaultColor;
            defaultColor.a = ((!bEnable) ? 1f : 0.25f);
            parentButton.defaultColor = defaultColor;
            // Turning the button off and on again makes its enable handling run, so the new
            // defaultColor shows at once.
            parentButton.enabled = false;
            parentButton.enabled = true;
        }
    }

    public void SetData(GameTableStruct.OPENSYS_TABLE tbl)
    {
        this.tbl = tbl;
        base.gameObject.name = string.Format("Lock ({0}_{1})", tbl.bOpenIndex, tbl.dwFamilyResult);
        base.gameObject.transform.localPosition = new Vector3(0f, 4f, 0f);
        BoxCollider parentBox = base.gameObject.transform.parent.GetComponent<BoxCollider>();
        BoxCollider box = base.gameObject.GetComponent<BoxCollider>();
        if (parentBox)
        {
            if (box)
            {
                box.center = parentBox.center;
                box.size = parentBox.size;
            }
        }
        int nMaxDepth = 0;
        UIWidget parentWidget = base.transform.parent.gameObject.GetComponent<UIWidget>();
        if (parentWidget)
        {
            nMaxDepth = parentWidget.depth;
        }
        // The sprite goes one above the highest depth among the parent and all its children. With
        // a parent at 5 and children at 3 and 8, the result is 9.
        UIWidget[] componentsInChildren = base.transform.parent.gameObject.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget widget in componentsInChildren)
        {
            if (nMaxDepth < widget.depth)
            {
                nMaxDepth = widget.depth;
            }
        }
        this.sprLock.depth = nMaxDepth + 1;
        // The lock stays active only while the threshold is above the current point. With 100
        // against 80 it is active, and with 100 against 100 it is hidden.
        this.bActive = (tbl.dwFamilyResult > Managers.FamilyData.familyPoint);
        base.gameObject.SetActive(this.bActive);
        this.EnableLockSprite(this.bActive, true);
    }

    private void OnClickLock(GameObject o)
    {
        // The message box has an empty title, and its body is the row's open string.
        NGMessageBox.Inst.Open(string.Empty, this.tbl.szOpenString, NGMessageBox.eMessageBoxType.okey, null);
    }
}
