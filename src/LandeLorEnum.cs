using UnityEngine;

public enum WindowAnchor
{
    Left,
    Center,
    Right,
    Fill
}

public enum RewardType
{
    eTiara = 1,     // 착용구
    eGold = 2,      // 돈
    eAbilty = 3,    // 매력치
    eSociality = 4, // 사교성
    eItem = 5,      // 아이템 
    eItemPet = 6,   // 펫 아이템
    eRuby = 7,      // 루비
    eRouletteCoin = 8,  // 로울렛 코인
    eEnding = 9,    // 엔딩
    eExp = 10,      // 경험치
}

/// <summary>
/// NONE is last (4), so a default-initialised value is OPEN_ALBUM rather than NONE.
/// </summary>
public enum ReceiveWaitPacket
{
    OPEN_ALBUM,
    OPEN_ENDING,
    REFRESH,
    ALBUMCHECK,
    NONE
}
