/*
 * Caches downloaded bytes as files in the persistent data folder, each named by the last path
 * segment of its URL. Two URLs ending in the same name share one file.
 */
using UnityEngine;
using System.IO;

public static class TempFile
{
	public static void Write(string strFullUrl, byte[] bytes)
	{
		string fileName = PathForDocumentsFile(GetFileName(strFullUrl));
		File.WriteAllBytes(fileName, bytes);
	}
	
	public static bool Read(string strFullUrl, out byte[] bytes)
	{
		string fileName = PathForDocumentsFile(GetFileName(strFullUrl));
		if (File.Exists(fileName)) 
		{
			bytes = File.ReadAllBytes(fileName);
			return true;
		}
		
		// A missing file yields an empty array and false rather than null.
		bytes = new byte[0];
		return false;
	}
	
	public static string PathForDocumentsFile(string filename)
	{
		return AssetBundleHelper.persistentDataPath + "/" + filename;
	}
	
	public static string GetFileName(string strUrl)
	{
		string strName = strUrl;
		int nIndex = strUrl.LastIndexOf("/");
		if(nIndex != -1)
		{
			strName = strUrl.Substring(nIndex+1);
		}
		return strName;
	}
}
