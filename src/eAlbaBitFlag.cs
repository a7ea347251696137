using UnityEngine;

/// <summary>
/// Each job is one bit, so a set of jobs fits in one int: Nanny | Farm is 10.
/// </summary>
public enum eAlbaBitFlag
{
    Housework = 1 << 0, //  가사도우미
    Nanny = 1 << 1, //  보모
    Inn = 1 << 2, //  여관
    Farm = 1 << 3, //  농장
    Church = 1 << 4, //  교회
    Cook = 1 << 5, //  요리사
    Woodcutter = 1 << 6, //  나무꾼
    Beauty = 1 << 7,    //  미용사
    Plastering = 1 << 8,    // 미장이
    Hunter = 1 << 9,    //  사냥꾼
    Grave = 1 << 10,    //  묘지기
    Tutor = 1 << 11,    //  가정교사
    Hof = 1 << 12,    // 경비대
    Npub = 1 << 13,    // 바텐더
    Nclub = 1 << 14,    // 웨이터
}
