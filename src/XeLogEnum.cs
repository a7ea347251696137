/*
 * Value types for logging: XeLogData pairs a log kind and an output target with text, while
 * XeValueTick and XeValueTime hold tick counts and hour-minute-second parts.
 */
using System;


public enum XeLogType
{
    eLog,
    eError
}

public enum XeLogOutType
{
    eTool,
    eFile,
    eToolNFile
}


public struct XeLogData
{
    public XeLogType xeLogType;
    public XeLogOutType xeLogOutType;
    public String szLog;
}

public struct XeValueTick
{
    public string szTag;
    public long lStartTicks;
    public long lDuringTicks;
}

public struct XeValueTime
{
    public int iHour;
    public int iMinute;
    public int iSecond;
}
