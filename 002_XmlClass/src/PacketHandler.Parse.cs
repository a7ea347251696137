using UnityEngine;
using System;
using P = IG.NETWORK.Packet;

/// <summary>
/// 받는 패킷: which parser takes each (main, sub) id.
/// </summary>
public partial class PacketHandler : MonoBehaviour
{
	void RegisterParsers()
	{
		Register(P.MYINFO, P.MYINFO_INVENTORY, parserMyInfoInventory);
		Register(P.MYINFO, P.MYINFO_BUFF, parserMyInfoBuff);
		Register((P)User.Packet.USER_WARP, 0, parserUserWarp);
		Register(P.CREATE, P.CREATE_CHECKNAME, ParserCharacterDupcheck);
		Register(P.CREATE, P.CREATE_CHECKNICKNAME, ParserCharacterNameCheck);
		Register(P.CHARACTER, P.CHARACTER_STATUSUPDATE, ParserCharacterStatusUpdate);
		Register(P.CHARACTER, P.CHARACTER_FAMILYPOINT, ParserCharacterFamilyPoint);
		Register(P.CHARACTER, P.CHARACTER_LEAVE, ParserCharacterLeave);
		Register(P.CHARACTER, P.CHARACTER_RE_CREATE, ParserCharacterReCreate);
		Register(P.FAMILY, P.FAMILY_CHECKNAME, ParserFamilyDupCheck);
		Register(P.ENDING, P.ENDING_START, ParserEnding);
		Register(P.ENDING, P.ENDING_SCENE, ParserEndingScene);
		Register(P.ENDING, P.ENDING_SCHEDULE, ParserEndingSchedule);
		Register(P.ENDING, P.ENDING_TEMP_START, ParserTempEndingStart);
		Register(P.STORE, P.STORE_OPEN, ParserStoreTranOpen);
		Register(P.TRAN_STORE, P.TRAN_STORE_TYPE_BUY, ParserStoreTranBuy);
		Register(P.TRAN_STORE, P.TRAN_STORE_TYPE_SELL, ParserStoreTranSell);
		Register(P.STORE, P.STORE_PRESENT, ParserStoreTranPresent);
		Register(P.STORE, P.STORE_BUYRANDOMBOX, ParserStoreTranBuyRandomBox);
		Register(P.SCHEDULE, P.ACTING_POWER, ParserActingPower);
		Register(P.SCHEDULE, P.DAY_IDX, ParserDayIndex);
		Register(P.SCHEDULE, P.REQ_SCH_PROGRESS, ParserScheduleProgress);
		Register(P.SCHEDULE, P.SCH_PROGRESS_CHECK, ParserScheduleProgressCheck);
	}
}
