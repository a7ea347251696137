/// <summary>
/// DATA_DIR numbers builds in blocks of ten (tool 0, Android from 1, iOS from 11, iOSJB from 21),
/// and MarketingEventState runs from 0 to 8.
/// </summary>
public enum DATA_DIR
{
    eTool,
    eAndroid_1 = 1,
    eAndroid_2,
    eAndroid_3,
    eAndroid_4,

    eIOS_1 = 11,
    eIOS_2,
    eIOS_3,

    eIOSJB_1 = 21,
    eIOSJB_2,
    eIOSJB_3
}

public enum MarketingEventState
{
    Start = 0,
    Attendance,
    FriendInvite,
    Ending,
    Review,
    Help, //이벤트 도움말
    End,
    SalesPromotion,
    Facebook,
}
