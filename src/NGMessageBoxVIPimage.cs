using UnityEngine;
using ProjectCommon;

public class NGMessageBoxVIPimage : MonoBehaviour {

	public UISprite sprVIP;
	public UISprite sprComplete;
	public UILabel txtTitle;
	public UILabel txtMsg;


	//No, Atlas trans 2014.09.15 : Sprite 정보를 문자로 직접 입력하지 말고 변수에 넣어서 사용 할 것

	//Key Key Key Key Key
	string strVipSuccEnable = "MUI_eventsuccess_VIP01"; //복구해야하는 스트링 정보
	string strVipSuccDisable = "MUI_eventsuccess_VIP02";//복구해야하는 스트링 정보

	/// <summary>
	/// index is this row's tier. The row matching vip is bright and marked; lower tiers are dimmed
	/// but still marked; higher tiers are dimmed and unmarked. The sprite name is the prefix plus
	/// the index, e.g. prefix + "3".
	/// </summary>
	public void SetVIPComplete(int index, int vip)
	{
		//Set VIP board
		//sample : MUI_Vip1_BG1 (Enable)
		//sample : MUI_Vip1_BG3 (Disable)
		sprVIP.spriteName = NGStatus.strVIPLevel + index.ToString();
		
		//Set VIP Complete
		//Enable Part
		if( index == vip )
		{
			//Set board Color
			sprVIP.color = Color.white;
		
			sprComplete.spriteName = strVipSuccEnable;
			txtTitle.color = Color.white;
			txtMsg.color = Color.white;
			
			sprComplete.gameObject.SetActive(true);
		}
		else//Disable Part
		{
			//Set board Color
			sprVIP.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

			sprComplete.spriteName = strVipSuccDisable;
			txtTitle.color = new Color(0.7f, 0.7f, 0.7f);
			txtMsg.color = new Color(0.7f, 0.7f, 0.7f);
			
			if(index<vip)
				sprComplete.gameObject.SetActive(true);
			else
				sprComplete.gameObject.SetActive(false);
		}
	}
}
