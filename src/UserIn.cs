using UnityEngine;

/// <summary>
/// 유저 입장 정보: a user entering the area.
/// </summary>
public class UserIn
{
	public int dwSID;
	public int ucid;
	public string szName = string.Empty;
	public float fX;
	public float fZ;
}
