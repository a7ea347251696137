using UnityEngine;

/// <summary>
/// 받은 리소스 기록: a file's version.
/// </summary>
public class VersionListData
{
	public int iVersion;
	public string szPathFile;
}
