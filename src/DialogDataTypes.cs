/*
 * Two enums, one for dialog step kinds and one for execution modes, are numbered from zero in
 * declaration order, so inserting a member shifts every later value.
 */
using UnityEngine;

public enum DialogDataType
{
    Delay,
    EndingBG,
    FadeIn,
    FadeOut,
    Function,
    Image,
    Insert,
    Link,
    Message,
    MessageDecoB,
    NGUIBG,
    Question,
    RewardBox,
    Scene,
    ShowBG,
    Speech,
    SpeechDelay,
    SpeechLetter,
    SpeechLarge,
    SpeechTbl,
}

public enum DialogExcuteType
{
    ForceExcute,
    AddExcute,
    InsertExcute,
}
