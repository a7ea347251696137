/// <summary>
/// NPC에 대한 데이터 정의
/// </summary>
public class NPC_DATA
{
    private int dwNPCID; //  ID값  
    private int dwTableID; //  테이블 ID값
    private int nHP; //  HP값
    private int nMP; //  MP값
    private int nHPMax; //  HP최대값
    private int nMPMax; //  MP최대값
    private short sZone; //  몬스터의 Zone정보
    private byte byWalkType; //  걷는중인지 여부
    private float fPX; //  X값
    private float fPZ; //  Z값
    private float fPY; //  Y값
    private float fSpeed; //  몬스터의 스피드 속도
    private byte byLevel; //  몬스터의 레벨 값
    private string strName; //  몬스터의 이름
}

/// <summary>
/// 다른 플레이어에 대한 정보 정의
/// </summary>
public class PLAYER_DATA
{
    /// <summary>
    /// Record for another player. Unlike MYSELF_DATA it carries no zone or combat stats.
    /// </summary>
    public int dwSID; //  주인공 ID

    public UnityEngine.Vector3 Pos; //	위치값

    public string Name; // 주인공의 이름

    public int nBodyIdx; //	body의 index위치값
    public int nFaceIdx; // face의 index위치값
    public int nHairIdx; // hair의 index위치값
    public UnityEngine.Color mainColor;
    public UnityEngine.Color rimColor;
    public UnityEngine.Color eyeColor;
    public UnityEngine.Color hairColor;

    public float fWalkSpeed; //	걷는 속도 값
    public float fRunSpeed; //	달리는 속도 값
}

/// <summary>
/// 자신에 대한 정보를 정의
/// </summary>
public class MYSELF_DATA
{
    /// <summary>
    /// A standalone record, not derived from PLAYER_DATA, so a field added to one is not present in
    /// the other.
    /// </summary>
    public int dwSID; // 주인공 ID
    public short sZone;	// 주인공의 Zone 정보


    public UnityEngine.Vector3 Pos;	//	위치값

    //###owner	
    public string Name;

    public int nBodyIdx; //	body의 index위치값
    public int nFaceIdx; // face의 index위치값
    public int nHairIdx; // hair의 index위치값

    public UnityEngine.Color mainColor;
    public UnityEngine.Color rimColor;
    public UnityEngine.Color eyeColor;
    public UnityEngine.Color hairColor;

    public float fWalkSpeed; //	걷는 속도 값
    public float fRunSpeed; //	달리는 속도 값

    //###status
    public short sHPMax; //	최대 HP 값
    public short sMPMax; // 최대 MP 값

    /// <summary>
    /// Stats are shorts, so each holds only -32768..32767. An unchecked cast from a wider value
    /// wraps around.
    /// </summary>
    public short sMinAttack; //	최소 공격력 값
    public short sMaxAttack; //	최대 공격력 값

    public short sMinMagicAttack; //	최소 마법 공격력 값
    public short sMaxMagicAttack; //	최대 마법 공격력 값

    public short sDefense; // 방어력 값
    public short sMagicDefense;	// 마법 방어력 값

    public short sHitValue;	//	타격 범위 값
    public short sAvoidanceValue;	// 회피값


}
