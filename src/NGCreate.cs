using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 캐릭터 생성 패널: family and child names, horoscope, the create packet.
/// </summary>
public class NGCreate : MonoBehaviour
{
	public enum eCreateType
	{
		FamilyName,
		ChildName,
		Hope,
	}

	public eCreateType eState;
	public string szChildName = string.Empty;
	public byte byHoroscope = 1;
	public byte byNameResult;

	public void SetState(eCreateType eType)
	{
		eState = eType;
		// 희망 직업 단계: the career picker opens over the creation panel.
		if (eType == eCreateType.Hope)
		{
			UIManager.Inst.ngHope.Show(true);
			UIManager.Inst.ngHope.ItemSetting();
		}
	}

	public string GetNewChildName()
	{
		return szChildName;
	}

	public byte GetNewHoroscope()
	{
		return byHoroscope;
	}

	/// <summary>이름 중복 결과: 0 is free, anything else taken.</summary>
	public void ParserNameDupCheck(byte byResult)
	{
		byNameResult = byResult;
		if (byResult != 0)
			NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1405), NGMessageBox.eMessageBoxType.okey);
	}

	public void SendPckCreateCharacter(ushort wHope)
	{
		Managers.Packet.sendCreateCharacter(szChildName, byHoroscope, wHope);
	}
}
