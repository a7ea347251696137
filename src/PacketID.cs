/// <summary>
/// Holds one-byte top-level packet identifiers, each a const copied into the using code at compile
/// time. Declaration order is not numeric: MoveError = 43 follows WarpRequest = 117, and ObjectNpc
/// = 104 follows Festival = 169, so a new ID must be checked against every existing value.
/// </summary>
internal static class PacketID
{
    public const byte SessionLogin = 1;
    /// <summary>
    /// Shares the value 1 with SessionLogin, so a switch over the packet byte can hold only one of
    /// them as a case label.
    /// </summary>
    public const byte Character = 1;
    public const byte GameStart = 7;
    public const byte MyInfo = 8;
    public const byte UpdateCharacter = 9;
    public const byte ReStart = 10;
    public const byte Function = 12;
    public const byte SwapStart = 11;
    public const byte LzfCompress = 23;
    public const byte Schedule = 29;
    public const byte Ending = 30;
    public const byte EndingBrowse = 32;
    public const byte UserINOUT = 33;
    public const byte UserMove = 34;
    public const byte ReqUserIN = 35;
    public const byte UserWarp = 36;
    public const byte UserRegion = 39;
    public const byte NpcInOut = 49;
    public const byte Friend = 74;
    public const byte Friend2 = 75;
    public const byte ItemExchange = 83;
    public const byte EventId = 87;
    public const byte Item = 89;
    public const byte Rank = 94;
    public const byte LogOut = 96;
    public const byte StoreTran = 99;
    public const byte Chat = 113;
    public const byte System = 114;
    public const byte ZoneChange = 115;
    public const byte WarpRequest = 117;
    public const byte MoveError = 43;
    public const byte Battle = 168;
    public const byte Festival = 169;
    public const byte ObjectNpc = 104;
    public const byte Quest = 101;
}
