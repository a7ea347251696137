/*
 * Downloads queued resource files over HTTP into a ZipTemp folder under the root path, resumes
 * partial files, and moves each file whose size matches into place. AddData queues entries keyed
 * by file name, and DownStart calls Down for each entry whose name is not in the version list
 * dictionary. Down streams the body, updates the shared download percent, then hands the byte
 * total to CheckFileValidation, which installs and records the file or marks failure. Any failure
 * clears bResValidate and raises iReDownload, and DownStart then runs the whole pass again. Once
 * the counter passes 3, a quit alert is shown and no further pass starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;

public class ThreadDownManager
{
    string szFullPathFile;
    string szFullUrlFile;
    public int iReDownload;
    /// <summary>
    /// Add throws if the same file name is queued twice.
    /// </summary>
    public Dictionary<string, ResVersion> dicResVersion = new Dictionary<string, ResVersion>();
    public bool bResValidate = true;

    public ThreadDownManager()
    {
    }
    public void AddData(string szFileName, string szPathFile, int iVersion, long lSize)
    {
        ResVersion Resver = new ResVersion();
        Resver.szFileName = szFileName;
        Resver.szPathFile = szPathFile;
        Resver.iVersion = iVersion;
        Resver.lSize = lSize;
        dicResVersion.Add(szFileName, Resver);
    }

    public void DownStart()
    {
        if(!Directory.Exists(KakaoManager.szRootPath + "ZIP"))
        {
            Directory.CreateDirectory(KakaoManager.szRootPath + "ZIP");
        }

        if (!Directory.Exists(KakaoManager.szRootPath + "ZipTemp"))
        {
            Directory.CreateDirectory(KakaoManager.szRootPath + "ZipTemp");
        }
        
        foreach (ResVersion ResVer in dicResVersion.Values)
        {
            // The pass stops at the first failed file; the retry below starts a new pass.
            if( !bResValidate )
            {
                break;
            }

            // File names are the keys that CheckFileValidation records, so files already listed
            // are skipped.
            if( false == KakaoManager.ResVersionMgr.dicVerListData.ContainsKey(ResVer.szFileName) )
            {
                Down(ResVer);
            }
        }


        //다운로드한 파일의 사이즈가 맞지 않을경우 다시 다운로드 합니다 (종료 알림 뒤로는 받지 않습니다).
        if (false == bResValidate && iReDownload <= 3)
        {
            // iReDownload is never reset, so passes end: each failure adds 1, and after the fourth
            // failure the counter is 4 and the retry condition fails.
            bResValidate = true;
            DownStart();
        }
    }

    public void Down(ResVersion ResVer)
    {
        long lNowFileSize = 0;
        long lDownFileSize = 0;
        szFullPathFile = KakaoManager.szRootPath + string.Format("ZipTemp/{0}.zip", ResVer.szFileName);
        szFullUrlFile = KakaoManager.szWebRootAddr + ResVer.szPathFile;
        // The temp file and the final destination must both resolve inside the root; otherwise the
        // entry is skipped without counting as a failure.
        if (!IsUnderRoot(szFullPathFile) || !IsUnderRoot(KakaoManager.szRootPath + ResVer.szPathFile))
        {
            return;
        }
        FileStream fileStream;
        Stream stream = null;

        // An existing temp file is a partial download: writing continues at its end and its length
        // becomes the resume offset.
        if (File.Exists(szFullPathFile))
        {
            fileStream = File.OpenWrite(szFullPathFile);
            //파일의 크기(Length)를 구함
            lDownFileSize = fileStream.Length;
            //파일의 크기 만큼 이동
            fileStream.Seek(lDownFileSize, SeekOrigin.Current);
        }
        else
        {
            fileStream = new System.IO.FileStream(szFullPathFile, FileMode.Create);
            lDownFileSize = 0;
        }
        try
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(szFullUrlFile);
            if (lDownFileSize > 0)
            {
                // Asks the server for bytes from the resume offset on.
                req.AddRange((int)lDownFileSize);
            }
            stream = req.GetResponse().GetResponseStream();
            byte[] bytes = new byte[1204];
            int nReadSize = 0;
            nReadSize = stream.Read(bytes, 0, 1024);
            while (nReadSize > 0)
            {
                fileStream.Write(bytes, 0, nReadSize);
                fileStream.Flush();
                lNowFileSize += nReadSize;
                nReadSize = stream.Read(bytes, 0, 1024);

                // Progress counts resumed plus new bytes, e.g. 400 already on disk, 100 read, size
                // 1000 gives 0.5.
                KakaoManager.fDownloadPercent = (float)(lDownFileSize + lNowFileSize) / ResVer.lSize;
            }
            fileStream.Close();
            stream.Close();
            //다운로드한 파일의 사이즈가 맞지 않을경우 다시 다운로드 합니다.
            CheckFileValidation( ResVer, lDownFileSize + lNowFileSize);
        }
        catch (System.Exception)
        {
            // The partial temp file is kept, so the next pass resumes from its length.
            fileStream.Close();
            if (stream != null)
                stream.Close();
            //받지 못한 파일도 다시 받습니다 (받은 만큼은 남겨 두고 이어 받습니다).
            iReDownload = iReDownload + 1;
            bResValidate = false;
            if(3 < iReDownload )
            {
                KakaoManager.Instance.CallQuitAlter(StringDefine.PreString(3));
            }
        }

    }

    private static bool IsUnderRoot(string szPath)
    {
        try
        {
            // An empty root path falls back to the current directory.
            string szRoot = Path.GetFullPath(string.IsNullOrEmpty(KakaoManager.szRootPath) ? "." : KakaoManager.szRootPath);
            if (!szRoot.EndsWith(Path.DirectorySeparatorChar.ToString()) && !szRoot.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops a root like "/data" from matching "/database/x".
                szRoot += Path.DirectorySeparatorChar;
            }
            string szFull = Path.GetFullPath(szPath);
            // Ordinal comparison, so the check is case-sensitive.
            return szFull.StartsWith(szRoot, StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    void CheckFileValidation(ResVersion ResVer, long lDownFileSize)
    {
        // On a size mismatch the temp file is deleted, so the next attempt starts from zero rather
        // than resuming.
        if (ResVer.lSize != lDownFileSize)
        {
            iReDownload = iReDownload + 1;
            bResValidate = false;
            File.Delete(szFullPathFile);
            if(3 < iReDownload )
            {
                KakaoManager.Instance.CallQuitAlter(StringDefine.PreString(3));
            }
        }
        else
        {
            if (File.Exists(szFullPathFile))
            {
                // Overwrites any older copy at the destination.
                File.Copy(szFullPathFile, KakaoManager.szRootPath + ResVer.szPathFile, true);
                File.Delete(szFullPathFile);
            }
            // Records the file name, not the path; this is the key DownStart checks.
            KakaoManager.ResVersionMgr.AppendVerListData(ResVer.iVersion, ResVer.szFileName );
            AssetBundleManager.Instance.AddDoneDownResSize(ResVer.lSize);
        }
    }
}
