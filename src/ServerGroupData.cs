using UnityEngine;

/// <summary>
/// 서버 그룹: its number and name.
/// </summary>
public class ServerGroupData
{
	public byte byIndex;
	public string szName;
}
