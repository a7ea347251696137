/*
 * Keeps a record of which resources are already on the device in a text file, version_list.dat,
 * under a persistent data path that SetPersistentDataPath must set before any file call.
 * PrepareVerListData loads each "version|path" line into dicVerListData, AppendVerListData adds
 * one line per finished download, and Close deletes the file and empties the dictionary. The path
 * is static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
public class ResourceVersionManager
{
    /// <summary>
    /// Keyed by the second field of each line; AppendVerListData writes only to the file, so this
    /// changes only when PrepareVerListData runs again.
    /// </summary>
    public Dictionary<string, VersionListData> dicVerListData = new Dictionary<string, VersionListData>();

    static string szPersistentDataPath = string.Empty;

    public ResourceVersionManager()
    {
    }
    public void SetPersistentDataPath( string szDataPath )
    {
        szPersistentDataPath = szDataPath;
    }
    public void Close()
    {
        try
        {
            // Any delete error is swallowed, so the dictionary is still cleared.
            if (File.Exists(szPersistentDataPath + "/" + "version_list.dat"))
            {
                File.Delete(szPersistentDataPath + "/" + "version_list.dat");
            }
        }
        catch
        {
        }

        dicVerListData.Clear();
    }

    public void PrepareVerListData()
    {
        // OpenOrCreate creates an empty file when none exists, so loading then adds nothing.
        FileStream fs01 = new FileStream(szPersistentDataPath + "/" + "version_list.dat", FileMode.OpenOrCreate);
        if(null != fs01)
        {
            //Version_List.dat 파일이 로컬에 있음 읽기
            StreamReader sr = new StreamReader(fs01);
            string szLine = sr.ReadLine();
            // Reading stops at the first empty line, so lines after a blank one are never loaded.
            while(false == string.IsNullOrEmpty(szLine) )
            {
                //iVersion, szResPath
                string[] strFieldsPerLine = szLine.Split(new char[] { '|' });

                // When a path appears twice, the first line wins.
                if( false == dicVerListData.ContainsKey(strFieldsPerLine[1]) )
                {
                    //version, PathFile
                    int iVersion;
                    // A version that fails to parse is stored as 0.
                    int.TryParse( strFieldsPerLine[0], out iVersion );
                    VersionListData vListFileData = new VersionListData();
                    vListFileData.iVersion = iVersion;
                    vListFileData.szPathFile = strFieldsPerLine[1];
                    dicVerListData.Add(vListFileData.szPathFile, vListFileData);
                }
                szLine = sr.ReadLine(); 
            }
            sr.Close();
            sr.Dispose();
            fs01.Close();
            fs01.Dispose();
        }
    }

    public void AppendVerListData(int iVersion, string szPathFile )
    {
        FileStream fs01 = new FileStream(szPersistentDataPath + "/" + "version_list.dat", FileMode.Append );
        StreamWriter sw = new StreamWriter(fs01);
        // For example, version 5 and "a/b" write "5|a/b", the layout PrepareVerListData splits on
        // '|'.
        string szData = string.Format("{0}|{1}", iVersion, szPathFile );
        sw.WriteLine(szData);
        sw.Flush();
        sw.Close();
        sw.Dispose();
        fs01.Close();
        fs01.Dispose();
    }
}
