using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 버전 확인 패널: 0 latest, 1 forced update, 2 optional update.
/// </summary>
public class NGVersionCheck : MonoBehaviour
{
	public int nType;
	public UILabel labelMessage;

	public void SetType(int type)
	{
		nType = type;
		if (labelMessage) labelMessage.text = StringDefine.Get(200220 + type);
	}

	void OnClickUpdate()
	{
		KakaoManager.Instance.CallUpdateAPP(nType);
	}
}
