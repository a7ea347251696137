using UnityEngine;

/// <summary>
/// 루비 부족 안내: says how much ruby is missing and offers the ruby shop.
/// </summary>
public class UIRubyManager
{
	public GameObject goRequester;
	public int nRefillRuby;

	public void RefillRubyCount(GameObject go, int nRuby)
	{
		goRequester = go;
		nRefillRuby = nRuby;
		int nLack = nRuby - Managers.FamilyData.ruby;
		NGMessageBox.Inst.Open(StringDefine.Get(3500), string.Format(StringDefine.Get(3027), nLack), NGMessageBox.eMessageBoxType.okeycancel,
			type => { if (type == NGMessageBox.eMessageBoxType.okey) UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby); });
	}
}
