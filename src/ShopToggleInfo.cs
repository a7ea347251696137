/*
 * Registers its toggle with the PanelShop during Awake, along with the group and tab it stands
 * for. panelShop must already be assigned, because Awake calls it directly.
 */
using UnityEngine;

public class ShopToggleInfo : MonoBehaviour
{
    public NGShop.eGroupType groupType = NGShop.eGroupType.home;
    public NGShop.eShopTab tabType = NGShop.eShopTab.tab_home_convenient;
    public PanelShopItem shopItem = null;
    [HideInInspector]
    public UIToggle toggle = null;
    public PanelShop panelShop = null;

    void Awake()
    {
        toggle = gameObject.GetComponent<UIToggle>();
        panelShop.AddToggleInfo(this);
    }
}
