using UnityEngine;

/// <summary>
/// 받을 리소스 파일: its name, path, version and size.
/// </summary>
public class ResVersion
{
	public string szFileName;
	public string szPathFile;
	public int iVersion;
	public long lSize;
}
