/*
 * Boots the client and connects it to the native plugin layer. Awake detects the GPU, applies the
 * per-country settings and builds the asset-bundle address. It then starts a chain that downloads
 * the list-info bundle, reads version attributes from it, fetches the web notice, and either shows
 * the notice or initialises the login SDK. Update drives a small intro state machine, and
 * callbacks such as authentication, response_login and funGuest move it toward AUTHEND and START.
 * The class also keeps friend profiles and a two-level profile-image cache (memory plus files
 * under persistentDataPath/temp). It saves purchase results before sending the purchase packet,
 * and converts epoch-second server times into local elapsed or remaining values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System;

/// <summary>
/// Singleton component: Awake stores itself in kakaoMgr, which Instance returns, and hands its
/// GameObject to Managers.DontDestory so it outlives the scene load to "BundleLoader". Outgoing
/// calls to the native side go through CallActivityFunction, which does nothing except on Android,
/// or through the cached _plugins activity when a return value is needed.
/// </summary>
public class KakaoManager : MonoBehaviour {

    /// <summary>
    /// Current intro step. UpdateIntroState reads it every frame, while authentication, funGuest
    /// and response_login overwrite it from outside the frame loop. Awake resets it to LOGO.
    /// </summary>
    KakaoManager.state kakaoState = KakaoManager.state.LOGO;
    private string agreement = string.Empty;

    public const string CLIENT_MIN_VER = "ClientMinVer";
    public const string MARKET_REVIEW = "MarketReviewSrv";
    public const string RESOURCES_VER = "ResourceVer";

    public Texture2D tempImg;

    /// <summary>
    /// Profile textures keyed by user id, filled by ProfileImgLoad and StartProfileImg and emptied
    /// per key by DelProfileImg. A key holding a null texture makes GetProfileImg(string) return
    /// tempImg without trying to reload.
    /// </summary>
    public Dictionary<string, Texture2D> dicProfileImg = new Dictionary<string, Texture2D>();
    /// <summary>
    /// App friends keyed by the first CSV field given to AddAppFriends. ClearFriends("appFriends")
    /// empties it.
    /// </summary>
    public Dictionary<string, KakaoProfile> dicAppFriends = new Dictionary<string, KakaoProfile>();
    /// <summary>
    /// Friends keyed by the first CSV field given to AddFriends. ClearFriends("Friends") empties
    /// it.
    /// </summary>
    public Dictionary<string, KakaoProfile> dicFriends = new Dictionary<string, KakaoProfile>();

    public bool bAgreement;
    /// <summary>
    /// Stays true until the LOGO state reaches 2.5 s. While it is true, a "success" authentication
    /// sends the state back to LOGO so the logo sequence can finish; after that it goes straight to
    /// CHECK.
    /// </summary>
    private bool bFirstLogin = true;

    public XmlDocument xmlListInfoAssetBundlesDoc = new XmlDocument();

    public byte byGender;

    private byte byKakaoLogin = 0;

    private static KakaoManager kakaoMgr;

    /// <summary>
    /// Seconds spent in the current SPLASH or LOGO step. It is reset to 0 on each transition, and
    /// the LOGO state treats an exact 0 as "first frame".
    /// </summary>
    float fDelta;
    float fAlpha;

    public static bool bRankUpdate = false;
    public static int nSessionLevel = 0;

    public static string szGuestAccount = string.Empty;
    public string szToken = string.Empty;
    public string szSdkver = string.Empty;
    public int nSendMsgType = -1;

    /// <summary>
    /// Map from id to count, stored as XML under the PlayerPrefs key "KakaoMsg" by SaveSendMsg and
    /// read back by LoadSendMsg.
    /// </summary>
    private Dictionary<string, int> dicKakaoMsg = new Dictionary<string, int>();

    public string szDeviceID = string.Empty;

    /// <summary>
    /// Current Android activity, cached in Awake. GetDeviceID and CallGpsOnOff call it
    /// synchronously because they need return values, which CallActivityFunction cannot give.
    /// </summary>
    private static AndroidJavaObject _plugins;

    public bool bPassLogin = false;

    /// <summary>
    /// Profile-image cache directory: persistentDataPath + "/temp", set in Awake before any image
    /// load can run.
    /// </summary>
    private string imgPath;

    public static bool bGuest;
    private Dictionary<string, bool> sendReqProfileImgDic = new Dictionary<string, bool>();
    /// <summary>
    /// Path of the last screen capture, set by WeChatShareCapture and read by loadimg and
    /// CallWeChatShare.
    /// </summary>
    private string imagePath = string.Empty;
    
    /// <summary>
    /// Credentials that LoadNotice passes to CallTWInit when no blocking notice is shown.
    /// </summary>
    private string _ixrerexAppID = "YOUR_APP_ID";
    private string _ixrerexAppKey = "YOUR_APP_KEY";

    /// <summary>
    /// Only when this is true does Awake create the thread download and resource version managers
    /// and copy the root path and webAddr into szRootPath and szWebRootAddr.
    /// </summary>
    public static bool bResDownloadThread = false;
    public static bool bDownloadZipFiles = false;
    public static ThreadDownManager ThreadDownMgr = null;
    public static ResourceVersionManager ResVersionMgr = null;

    public static long lTotalDownResSize = 0;
    public static long lDoneDownResSize = 0;
    public static long lCurDownResSize = 0;
    public static int iTotalDownResMSize = 0;
    public static int iAccDownResSize = 0;
    public static float fDownloadPercent = 0f;

    /// <summary>
    /// Instance copy of iDownloadRouteValue, taken at the start of SetDataDownloadURL. In the code,
    /// 1–4 select Android folders, 11–13 and 21–23 select the two iPhone folder families.
    /// </summary>
    public int iDownloadRoute;
	public static int iDownloadRouteValue;

    /// <summary>
    /// Chooses the branch in SettingbyCounty, which only has a China case. CallLogout also compares
    /// it to eNI_Korea.
    /// </summary>
    public static NATION_ID eNationID = NATION_ID.eNI_China;

    public static string szRootPath = string.Empty;
    public static string szWebRootAddr = string.Empty;
    public static string szDownloadDataRoot = string.Empty;

    public static string szCurAppVersion = string.Empty;

    /// <summary>
    /// Per-platform version parts and clean flags, filled by SettingChina. SetDataDownloadURL
    /// copies the set that matches the running platform into RESOURCE_CLEAN and
    /// CLIENT_VERSION_F/M/R.
    /// </summary>
    public static int RESOURCE_CLEAN_ANDROID;
    public static int CLIENT_VERSION_ANDROID_F;
    public static int CLIENT_VERSION_ANDROID_M;
    public static int CLIENT_VERSION_ANDROID_R;
    public static int VERSION_CODE_ANDROID;

    public static int RESOURCE_CLEAN_IPHONE;
    public static int CLIENT_VERSION_IPHONE_F;
    public static int CLIENT_VERSION_IPHONE_M;
    public static int CLIENT_VERSION_IPHONE_R;
    
    public static int RESOURCE_CLEAN_IPHONEJB;
    public static int CLIENT_VERSION_IPHONEJB_F;
    public static int CLIENT_VERSION_IPHONEJB_M;
    public static int CLIENT_VERSION_IPHONEJB_R;
    
    /// <summary>
    /// Used for the web player and for every platform other than Android and iPhone, which includes
    /// the editor.
    /// </summary>
    public static int RESOURCE_CLEAN_EDITOR = 1;
    public static int CLIENT_VERSION_EDITOR_F = 10000;
    public static int CLIENT_VERSION_EDITOR_M = 10000;
    public static int CLIENT_VERSION_EDITOR_R = 10000;

    /// <summary>
    /// Active values. They keep these defaults of 1 until SetDataDownloadURL runs in Awake.
    /// </summary>
    public static int RESOURCE_CLEAN = 1;
    public static int CLIENT_VERSION_F = 1;
    public static int CLIENT_VERSION_M = 1;
    public static int CLIENT_VERSION_R = 1;

    public string webAddr;

    public GPUType _gpuType;

    /// <summary>
    /// Filled from root attributes of the list-info XML. Int32.TryParse writes 0 when an attribute
    /// is missing (GetAttribute returns an empty string) or not numeric. A non-zero
    /// iMarketReviewSrv suppresses the web notice in LoadNotice.
    /// </summary>
    public int iClientMinVersion = 0;
    public int iResourceVersion = 0;
    public int iMarketReviewSrv = 0;

    public bool bDownloadListinfoXml = false;
    private static float fBGVolume = 1f;
    /// <summary>
    /// The logo sound block in the LOGO state runs only while this is true, and clears it so the
    /// clip starts once.
    /// </summary>
    private static bool bNeedPlayLogoSnd = false;

    /// <summary>
    /// Counts successful profile-image downloads since the last WWWUnload cleanup.
    /// </summary>
    private int nWWWCount = 0;
    public long nClientId = 0;
    /// <summary>
    /// Set by GetCouponMySid. The next resume in OnApplicationPause consumes it to request letters
    /// exactly once.
    /// </summary>
    private bool bClickCoupon;
    private string orderitemid;
    /// <summary>
    /// Raw JSON read back from the "data" save slot by load_p_data and load_appstore_IAB.
    /// </summary>
    private string szPData;
    /// <summary>
    /// fRankTimer is a one-shot 600 s countdown that raises bRankUpdate. fTRankTimer is a repeating
    /// 3600 s countdown that requests the total rank.
    /// </summary>
    public static float fRankTimer = 600f;
    public static float fTRankTimer = 3600f;

    /// <summary>
    /// Binds to a native function statically linked into the player ("__Internal" is how Unity
    /// reaches native code linked into an iOS build).
    /// </summary>
    [DllImport("__Internal", EntryPoint = "__shareTextContent")]
    private static extern void __shareTextContent(string text, bool timeline);

    public static KakaoManager Instance
    {
        // Null until Awake has run on the first instance.
        get { return kakaoMgr; }
    }

    /// <summary>
    /// Maps the GPU type to the folder segment used in download addresses. Every type not listed,
    /// including the eMali that Awake falls back to, maps to "etc".
    /// </summary>
    public static string GetAssetbundlePath(GPUType type)
    {
        switch (type)
        {
            case GPUType.eAdreno: return "adreno";
            case GPUType.eTegra: return "tegra";
            case GPUType.ePowerVR: return "powervr";
            default: return "etc";
        }
    }

    /// <summary>
    /// Only eNI_China has a case. Any other nation leaves the version statics, route and download
    /// root at their defaults, so SetDataDownloadURL then builds from empty values.
    /// </summary>
    public static void SettingbyCounty()
    {
        switch (eNationID)
        {
            case NATION_ID.eNI_China: SettingChina(); break;
        }
    }

    /// <summary>
    /// Sets the download root, route 4 and every per-platform version part. For example,
    /// SetCurAppVersion later formats the Android parts as "v2.1.4".
    /// </summary>
    private static void SettingChina()
    {
        // 리소스 다운로드 초기화 경로
        szDownloadDataRoot = "http://download.example/";

        // 게임 다운로드 경로
        // 0:기본, 1:안드로이드, 2:안드로이드 대체, 3:아이폰, 4:아이폰 대체		
        iDownloadRouteValue = 4;
        // 클라이언트 버전
        CLIENT_VERSION_ANDROID_F = 2;
        CLIENT_VERSION_ANDROID_M = 1;
        CLIENT_VERSION_ANDROID_R = 4;
        VERSION_CODE_ANDROID = 4;
        CLIENT_VERSION_IPHONE_F = 2;
        CLIENT_VERSION_IPHONE_M = 1;
        CLIENT_VERSION_IPHONE_R = 1;
        CLIENT_VERSION_IPHONEJB_F = 2;
        CLIENT_VERSION_IPHONEJB_M = 1;
        CLIENT_VERSION_IPHONEJB_R = 1;
		
        // 리소스 정리
        RESOURCE_CLEAN_ANDROID = 1;
        RESOURCE_CLEAN_IPHONE = 1;
        RESOURCE_CLEAN_IPHONEJB = 1;
    }

    /// <summary>
    /// Formats the "vF.M.R" string from one version set chosen by route. Routes 1–4 use the Android
    /// parts and 11–13 the iPhone parts; every other value, including 0 and 21–23, falls to the JB
    /// parts. After SettingChina, route 4 yields "v2.1.4".
    /// </summary>
    public static void SetCurAppVersion()
    {
        if (iDownloadRouteValue == 1 || iDownloadRouteValue == 2 || iDownloadRouteValue == 3 || iDownloadRouteValue == 4)
        {
            szCurAppVersion = string.Format("v{0}.{1}.{2}", CLIENT_VERSION_ANDROID_F, CLIENT_VERSION_ANDROID_M, CLIENT_VERSION_ANDROID_R);
        }
        else if (iDownloadRouteValue == 11 || iDownloadRouteValue == 12 || iDownloadRouteValue == 13)
        {
            szCurAppVersion = string.Format("v{0}.{1}.{2}", CLIENT_VERSION_IPHONE_F, CLIENT_VERSION_IPHONE_M, CLIENT_VERSION_IPHONE_R);
        }
        else
        {
            szCurAppVersion = string.Format("v{0}.{1}.{2}", CLIENT_VERSION_IPHONEJB_F, CLIENT_VERSION_IPHONEJB_M, CLIENT_VERSION_IPHONEJB_R);
        }
    }


    /// <summary>
    /// Builds webAddr as root + platform folder + GPU folder + "/", and picks the active version
    /// set. It reads szDownloadDataRoot and the per-platform statics, so SettingbyCounty must run
    /// first. Example: on Android with an Adreno GPU and route 4, webAddr = root +
    /// "PrincessMakerAndroid4/adreno/". A route outside a platform's listed values leaves webAddr
    /// unchanged.
    /// </summary>
    void SetDataDownloadURL()
    {
        iDownloadRoute = iDownloadRouteValue;

        // The web player uses the editor versions and a single "PMOWeb/" folder with no GPU
        // segment.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            RESOURCE_CLEAN = RESOURCE_CLEAN_EDITOR;
            CLIENT_VERSION_F = CLIENT_VERSION_EDITOR_F;
            CLIENT_VERSION_M = CLIENT_VERSION_EDITOR_M;
            CLIENT_VERSION_R = CLIENT_VERSION_EDITOR_R;

            webAddr = szDownloadDataRoot + "PMOWeb/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Android takes its version set regardless of route, and the detected _gpuType picks
            // the folder.
            RESOURCE_CLEAN = RESOURCE_CLEAN_ANDROID;
            CLIENT_VERSION_F = CLIENT_VERSION_ANDROID_F;
            CLIENT_VERSION_M = CLIENT_VERSION_ANDROID_M;
            CLIENT_VERSION_R = CLIENT_VERSION_ANDROID_R;

            if (iDownloadRoute == 1)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerAndroid/" + GetAssetbundlePath(_gpuType) + "/";
            }
            else if (iDownloadRoute == 2)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerAndroid2/" + GetAssetbundlePath(_gpuType) + "/";
            }
            else if (iDownloadRoute == 3)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerAndroid3/" + GetAssetbundlePath(_gpuType) + "/";
            }
            else if (iDownloadRoute == 4)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerAndroid4/" + GetAssetbundlePath(_gpuType) + "/";
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iPhone the version set depends on the route family; a route in neither family
            // keeps the previous CLIENT_VERSION values. The GPU folder is always fixed to the
            // PowerVR one.
            if (iDownloadRoute == 11 || iDownloadRoute == 12 || iDownloadRoute == 13)
            {
                RESOURCE_CLEAN = RESOURCE_CLEAN_IPHONE;
                CLIENT_VERSION_F = CLIENT_VERSION_IPHONE_F;
                CLIENT_VERSION_M = CLIENT_VERSION_IPHONE_M;
                CLIENT_VERSION_R = CLIENT_VERSION_IPHONE_R;
            }
            else if (iDownloadRoute == 21 || iDownloadRoute == 22 || iDownloadRoute == 23)
            {
                RESOURCE_CLEAN = RESOURCE_CLEAN_IPHONEJB;
                CLIENT_VERSION_F = CLIENT_VERSION_IPHONEJB_F;
                CLIENT_VERSION_M = CLIENT_VERSION_IPHONEJB_M;
                CLIENT_VERSION_R = CLIENT_VERSION_IPHONEJB_R;
            }
            
            if (iDownloadRoute == 11)
            {
                // 아이폰
                webAddr = szDownloadDataRoot + "PrincessMakerIPhone/" + GetAssetbundlePath(GPUType.ePowerVR) + "/";
            }
            else if (iDownloadRoute == 12)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerIPhone2/" + GetAssetbundlePath(GPUType.ePowerVR) + "/";
            }
            else if (iDownloadRoute == 13)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerIPhone3/" + GetAssetbundlePath(GPUType.ePowerVR) + "/";
            }
            else if (iDownloadRoute == 21)
            {
                // 아이폰
                webAddr = szDownloadDataRoot + "PrincessMakerIPhoneJB/" + GetAssetbundlePath(GPUType.ePowerVR) + "/";
            }
            else if (iDownloadRoute == 22)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerIPhoneJB2/" + GetAssetbundlePath(GPUType.ePowerVR) + "/";

            }
            else if (iDownloadRoute == 23)
            {
                webAddr = szDownloadDataRoot + "PrincessMakerIPhoneJB3/" + GetAssetbundlePath(GPUType.ePowerVR) + "/";
            }
        }
        else
        {
            // Desktop and editor builds use the editor version set and always the Adreno folder,
            // whatever GPU the machine has.
            RESOURCE_CLEAN = RESOURCE_CLEAN_EDITOR;
            CLIENT_VERSION_F = CLIENT_VERSION_EDITOR_F;
            CLIENT_VERSION_M = CLIENT_VERSION_EDITOR_M;
            CLIENT_VERSION_R = CLIENT_VERSION_EDITOR_R;

            if (iDownloadRoute == 1)
            {
                // 에디터
                webAddr = szDownloadDataRoot + "/PrincessMakerAndroid/" + GetAssetbundlePath(GPUType.eAdreno) + "/";
            }
            else if (iDownloadRoute == 2)
            {
                webAddr = szDownloadDataRoot + "/PrincessMakerAndroid2/" + GetAssetbundlePath(GPUType.eAdreno) + "/";
            }
            else if (iDownloadRoute == 3)
            {
                webAddr = szDownloadDataRoot + "/PrincessMakerAndroid3/" + GetAssetbundlePath(GPUType.eAdreno) + "/";
            }
            else if (iDownloadRoute == 4)
            {
                webAddr = szDownloadDataRoot + "/PrincessMakerAndroid4/" + GetAssetbundlePath(GPUType.eAdreno) + "/";
            }
        }
    }

    // Web의 ListInfo 정보 가져오기
    IEnumerator LoadReviewSvrXML()
    {
        // Downloads the list-info bundle from the address built in Awake. On failure it clears
        // bDownloadListinfoXml and asks the native side for a quit alert, which only does anything
        // on Android. On success it continues through StartLoadNotice into LoadNotice.
        WWW w = new WWW(webAddr + "AssetBundles/AssetBundleDatabase/listInfo_xml.assetbundle");
        yield return w;

        if (w.error != null)
        {
            bDownloadListinfoXml = false;
            KakaoManager.Instance.CallQuitAlter(StringDefine.PreString(4));
        }
        else
        {
            bDownloadListinfoXml = true;
            // The XML text is read from the bundle's main asset before Unload(false).
            // Unload(false) frees the bundle while keeping the already loaded TextAsset, so the
            // text is still valid after this line.
            TextAsset xmlAsset = w.assetBundle.mainAsset as TextAsset;
            xmlListInfoAssetBundlesDoc.LoadXml(xmlAsset.text);
            w.assetBundle.Unload(false);
            w.Dispose();
            // A missing attribute returns an empty string, so TryParse leaves the field at 0
            // instead of throwing.
            string tempStr = xmlListInfoAssetBundlesDoc.DocumentElement.GetAttribute(KakaoManager.CLIENT_MIN_VER);
            Int32.TryParse(tempStr, out iClientMinVersion);

            tempStr = xmlListInfoAssetBundlesDoc.DocumentElement.GetAttribute(KakaoManager.MARKET_REVIEW);
            Int32.TryParse(tempStr, out iMarketReviewSrv);

            tempStr = xmlListInfoAssetBundlesDoc.DocumentElement.GetAttribute(KakaoManager.RESOURCES_VER);
            Int32.TryParse(tempStr, out iResourceVersion);

            // The notice is fetched only after these attributes are parsed, so LoadNotice sees the
            // real iMarketReviewSrv value.
            StartLoadNotice();
        }
    }

    private void StartLoadNotice()
    {
        StartCoroutine(LoadNotice());
    }

    /// <summary>
    /// Order matters. The singleton and cached activity are set before anything can call Instance.
    /// _gpuType is detected before SetDataDownloadURL uses it, and SettingbyCounty fills the root
    /// and versions before webAddr is built. webAddr is set before the list-info coroutine starts
    /// and before szWebRootAddr copies it.
    /// </summary>
    void Awake()
    {
        // Keeps the player running while in the background, so coroutines and timers continue when
        // the app loses focus.
        Application.runInBackground = true;

        ConfigMgr.ReadAdminSession();
        ConfigMgr.ReadForcedServerLogin();

        StringDefine.LoadPreString();

        // All profile-image reads and writes build their paths from this directory.
        imgPath = AssetBundleHelper.persistentDataPath + "/temp";

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        kakaoMgr = this;
        _plugins = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        Managers.DontDestory(gameObject);
        tempImg = Resources.Load("Data/Loader/EmptyProfile_Img") as Texture2D;

        this.gameObject.transform.position = new Vector3(100, 0, 0);

        kakaoState = KakaoManager.state.LOGO;

        bGuest = false;
        szGuestAccount = string.Empty;

        //GPU TYPE 설정하는 부분
        if (SystemInfo.graphicsDeviceName.ToLower().Contains("adreno"))
        {
            // The match is on the lowercased device name, checked as substrings in the order
            // adreno, powervr, tegra. Any other name, for example a Mali device, becomes eMali.
            _gpuType = GPUType.eAdreno;
        }
        else if (SystemInfo.graphicsDeviceName.ToLower().Contains("powervr"))
        {
            _gpuType = GPUType.ePowerVR;
        }
        else if (SystemInfo.graphicsDeviceName.ToLower().Contains("tegra"))
        {
            _gpuType = GPUType.eTegra;
        }
        else
        {
            _gpuType = GPUType.eMali;
        }

        ConfigMgr.SetPersistentDataPath(AssetBundleHelper.persistentDataPath);

        SettingbyCounty();
        SetDataDownloadURL();

        StartCoroutine(LoadReviewSvrXML());

        // The thread-based resource download path is set up only when the static flag was already
        // true before Awake.
        if (bResDownloadThread)
        {
            ThreadDownMgr = new ThreadDownManager();
            ResVersionMgr = new ResourceVersionManager();
            ResVersionMgr.SetPersistentDataPath(AssetBundleHelper.persistentDataPath);

            szRootPath = AssetBundleHelper.persistentDataPath + "/";
            szWebRootAddr = webAddr;
        }
    }

    /// <summary>
    /// Per-frame intro state machine. SPLASH shows the first logo for 2 s, then moves to LOGO. LOGO
    /// initialises shaders on its first frame, shows the second logo until 2.5 s, then starts the
    /// opening music and moves to CHECK (or to AUTHEND on a restart without logout). AUTHEND starts
    /// the game once. NONE, CHECK, AGREEMENT, LOGIN and START wait for external callbacks to change
    /// the state.
    /// </summary>
    void UpdateIntroState()
    {
        switch (kakaoState)
        {
            case KakaoManager.state.NONE: break;
            case KakaoManager.state.SPLASH:
                // The login UI is loaded lazily. A failed load is ignored and retried on the next
                // frame, because the null check runs again.
                if (UIManager.Inst.ngLogin == null)
                {
                    if (!UIManager.Inst.LoadLogin())
                    {
                    }
                }
                if (UIManager.Inst.ngLogin)
                {
                    UIManager.Inst.ngLogin.Show(true, NGLogin.eLoginState.eKakaoLogo);
                }

                // At 60 fps, about 120 frames pass before fDelta reaches 2 and the state moves to
                // LOGO with the timer reset.
                fDelta += Time.deltaTime;
                if (fDelta >= 2f)
                {
                    kakaoState = KakaoManager.state.LOGO;
                    fDelta = 0f;
                }
                break;
            case KakaoManager.state.LOGO:
                if (bNeedPlayLogoSnd)
                {
                    bNeedPlayLogoSnd = false;
                    Managers.Audio._curBgAudioSrc.loop = false;
                    Managers.Audio._curBgAudioSrc.clip = Resources.Load("Data/Loader/mgamelogo") as AudioClip;
                    fBGVolume = Managers.FamilyData.option.musicVolume;
                    Managers.Audio._curBgAudioSrc.volume = fBGVolume;
                    Managers.Audio._curBgAudioSrc.Play();
                }

                if (UIManager.Inst.ngLogin == null)
                {
                    if (!UIManager.Inst.LoadLogin())
                    {
                    }
                }

                // Shaders are initialised only on a frame where fDelta is exactly 0, that is the
                // first LOGO frame after Awake or after SPLASH resets it. Re-entering LOGO through
                // authentication keeps the leftover fDelta and skips this.
                if (fDelta == 0f)
                {
                    Managers.InitShader();
                }
                else if (fDelta < 2.5f)
                {
                    if (UIManager.Inst.ngLogin)
                    {
                        UIManager.Inst.ngLogin.Show(true, NGLogin.eLoginState.eJalberixLogo);
                    }
                }
                else if (fDelta >= 2.5f)
                {
                    // At 2.5 s the one-shot logo clip gives way to the looping opening track, at
                    // the same volume.
                    Managers.Audio._curBgAudioSrc.loop = true;
                    Managers.Audio._curBgAudioSrc.volume = fBGVolume;
                    Managers.Audio._curBgAudioSrc.clip = Resources.Load("Data/Loader/Music/BG_OPENING") as AudioClip;
                    Managers.Audio._curBgAudioSrc.Play();

                    bFirstLogin = false;

                    kakaoState = KakaoManager.state.CHECK;

                    // A restart that was not caused by logout skips the login check and goes
                    // straight to starting the game.
                    if (Managers.bIsReStart && !Managers.bLogout)
                    {
                        kakaoState = KakaoManager.state.AUTHEND;
                    }
                    fDelta = 0f;

                    // Saved message counts are restored once, when the logo sequence ends.
                    LoadSendMsg();
                }
                // This also runs on the transition frame, so fDelta ends slightly above 0 even
                // after the reset above.
                fDelta += Time.deltaTime;
                break;
            case KakaoManager.state.NOTICE:
                if (UIManager.Inst.ngLogin)
                {
                    UIManager.Inst.ngLogin.Show(false, NGLogin.eLoginState.eLoginStateMax);
                }
                break;
            case KakaoManager.state.CHECK: break;
            case KakaoManager.state.AGREEMENT: break;
            case KakaoManager.state.LOGIN: break;
            // State moves to START first, so this block runs only once. A fresh launch loads the
            // "BundleLoader" scene. A restart instead reloads the UI, shows the intro in its
            // loading state and starts the procedure in the current scene.
            case KakaoManager.state.AUTHEND:
                kakaoState = KakaoManager.state.START;
                
                Managers.bLogout = false;

                if (!Managers.bIsReStart)
                {
                    Application.LoadLevel("BundleLoader");
                }
                else
                {
                    UIManager.Inst.restartLoadUI();

                    if (UIManager.Inst.ngIntro == null)
                    {
                        if (!UIManager.Inst.LoadIntro())
                        {
                        }
                    }
                    if (UIManager.Inst.ngIntro)
                    {
                        UIManager.Inst.ngIntro.Show(true, NGIntro.eIntroState.eLoading);
                    }
                    Managers.FamilyData.bFirstCharLoad = true;
                    Managers.Procedure.StartPMO();
                }
                break;
            case KakaoManager.state.START: break;
            // RESUME carries no work of its own and returns straight to START.
            case KakaoManager.state.RESUME:
                kakaoState = KakaoManager.state.START; break;
        }
    }

    // Update is called once per frame

    void Update()
    {
        // One-shot: after 600 s of frames, bRankUpdate becomes true and this class never clears
        // it.
        if (fRankTimer > 0)
        {
            fRankTimer -= Time.deltaTime;
        }
        else if (!bRankUpdate)
        {
            bRankUpdate = true;
        }

        if (fTRankTimer > 0)
        {
            fTRankTimer -= Time.deltaTime;
        }
        else
        {
            // The frame that reaches 0 resets the timer to 3600 without subtracting its own delta,
            // then requests the total rank. This repeats roughly every hour of running time.
            fTRankTimer = 3600;
            Managers.FriendsData.ReqMyTotalRank();
        }

        UpdateIntroState();
    }

    // Android 용 리스너 함수


    public void authentication(string arg)
    {
        if (arg == "ready")
        {
            byKakaoLogin = 2;
            if (kakaoState == KakaoManager.state.AGREEMENT || kakaoState == KakaoManager.state.LOGIN)
                return;
            kakaoState = KakaoManager.state.LOGO;
        }
        else if (arg == "login")
        {
            kakaoState = KakaoManager.state.LOGIN;
        }
        else if (arg == "success")
        {
            if (UIManager.Inst.ngLogin)
            {
                UIManager.Inst.ngLogin.LoginSuccess();
            }

            CallMyinfo();
            byKakaoLogin = 1;
            if (kakaoState == KakaoManager.state.START)
            {
            }
            else
            {
                if (bFirstLogin)
                {
                    kakaoState = KakaoManager.state.LOGO;
                }
                else
                {
                    kakaoState = KakaoManager.state.CHECK;
                }
            }
        }
        else if (arg == "fail")
        {
        }
    }

    public void post_result(string arg)
    {
    }

    public void msg_error(string arg)
    {

    }

    public void msg_result(string arg)
    {

    }

    /// <summary>
    /// Expects "id,name,url". Fewer than three comma-separated fields throws
    /// IndexOutOfRangeException, and extra fields are ignored.
    /// </summary>
    public void MyInfo(string arg)
    {
        string[] tempStr = arg.Split(new char[] { ',' });

        Managers.FamilyData.Userid = tempStr[0];
        Managers.FamilyData.szName = tempStr[1];
        Managers.FamilyData.Url = tempStr[2];
    }

    public void ClearFriends(string arg)
    {
        // The argument selects which list to empty; any other value clears neither.
        if (arg == "appFriends")
        {
            dicAppFriends.Clear();
        }
        else if (arg == "Friends")
        {
            dicFriends.Clear();
        }
    }

    /// <summary>
    /// Expects "id,name,imgUrl,flag", where flag "1" means true; the profile's last argument is
    /// always true here. Dictionary.Add throws on an id already present, so
    /// ClearFriends("appFriends") must precede a refill. The profile image starts loading at once.
    /// </summary>
    public void AddAppFriends(string arg)
    {
        string[] tempStr = arg.Split(new char[] { ',' });
        dicAppFriends.Add(tempStr[0], new KakaoProfile(tempStr[0], tempStr[1], tempStr[2], tempStr[3] == "1", true));

        ProfileImgLoad(tempStr[0], tempStr[2]);
    }

    public void AddFriends(string arg)
    {
        // A leading "-" is dropped before parsing, so "-id,..." and "id,..." produce the same
        // entry.
        if (arg.StartsWith("-"))
        {
            arg = arg.Substring(1);
        }

        // Expects five fields; the fourth and fifth become booleans when they equal "1". A
        // duplicate id throws, like in AddAppFriends. No image is loaded here; GetProfileImg loads
        // it on first request.
        string[] tempStr = arg.Split(new char[] { ',' });
        dicFriends.Add(tempStr[0], new KakaoProfile(tempStr[0], tempStr[1], tempStr[2], tempStr[3] == "1", tempStr[4] == "1"));
    }

    /// <summary>
    /// Synchronous lookup. If the id is cached, it returns the texture or tempImg. Otherwise it
    /// starts loading from the app-friend or friend URL and still returns tempImg for this call,
    /// even when ProfileImgLoad filled the cache from disk, so the real texture appears on the next
    /// call.
    /// </summary>
    public Texture2D GetProfileImg(string userid)
    {
        if (dicProfileImg.ContainsKey(userid))
        {
            if (dicProfileImg[userid] != null)
                return dicProfileImg[userid];
            else
                return tempImg;
        }

        string szUrl = string.Empty;
        if (dicAppFriends.ContainsKey(userid))
        {
            szUrl = dicAppFriends[userid].szImgUrl;
        }
        else if (dicFriends.ContainsKey(userid))
        {
            szUrl = dicFriends[userid].szImgUrl;
        }

        if (szUrl != string.Empty)
        {
            ProfileImgLoad(userid, szUrl);
        }
        return tempImg;
    }

    public void GetProfileImg(string userid, Action<string> callback)
    {
        GetProfileImg(userid, null, callback);
    }

    /// <summary>
    /// Callback version. A cached id calls back only if its texture is not null. With no URL from
    /// the argument or either friend list, it calls back at once with nothing cached. A disk hit
    /// loads synchronously and calls back. Otherwise a download coroutine calls back only after
    /// success, so a failed download never invokes the callback.
    /// </summary>
    public void GetProfileImg(string userid, string imageUrl, Action<string> callback)
    {
        if (dicProfileImg.ContainsKey(userid))
        {
            if (dicProfileImg[userid] != null && callback != null)
                callback(userid);
        }
        else
        {
            string szUrl = string.Empty;
            if (string.IsNullOrEmpty(imageUrl))
            {
                if (dicAppFriends.ContainsKey(userid))
                {
                    szUrl = dicAppFriends[userid].szImgUrl;
                }
                else if (dicFriends.ContainsKey(userid))
                {
                    szUrl = dicFriends[userid].szImgUrl;
                }
            }
            else
            {
                szUrl = imageUrl;
            }

            if (!string.IsNullOrEmpty(szUrl))
            {
                if (!Directory.Exists(imgPath))
                {
                    Directory.CreateDirectory(imgPath);
                }
                // The cache file is a dot-prefixed copy of the URL's last path segment:
                // ".../a/photo.jpg" becomes imgPath + "/.photo.jpg". ProfileImgSave and
                // ProfileImgLoad use the same rule, so files are found again.
                string path = imgPath + "/." + System.IO.Path.GetFileName(szUrl);
                if (File.Exists(path))
                {
                    byte[] imgBytes = File.ReadAllBytes(path);
                    // A 1×1 texture is a placeholder; LoadImage resizes it to the decoded image.
                    dicProfileImg[userid] = new Texture2D(1, 1);
                    dicProfileImg[userid].LoadImage(imgBytes);
                    dicProfileImg[userid].Apply();
                    if (callback != null)
                        callback(userid);
                }
                else if (callback != null)
                {
                    StartCoroutine(StartProfileImg(userid, szUrl, callback));
                }
                else
                {
                    StartCoroutine(StartProfileImg(userid, szUrl));
                }
            }
            else if (callback != null)
            {
                callback(userid);
            }
        }
    }

    /// <summary>
    /// Unloads unused assets only after nCount successful downloads. With the default 100, the call
    /// after the 100th download unloads and resets the counter, and earlier calls do nothing.
    /// </summary>
    public void WWWUnload(int nCount = 100)
    {
        if (nWWWCount >= nCount)
        {
            Resources.UnloadUnusedAssets();
            nWWWCount = 0;
        }
    }

    /// <summary>
    /// After the yield the request has finished. On success the bytes are written to disk before
    /// the texture is cached, so the next launch hits the file. On error the dictionary is
    /// untouched, so later requests try again.
    /// </summary>
    IEnumerator StartProfileImg(string id, string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.isDone == true)
        {
            if (www.error == null)
            {
                ProfileImgSave(url, www.bytes);
                dicProfileImg[id] = www.texture;
                www.Dispose();

                nWWWCount++;
            }
            else
                www.Dispose();
        }
    }

    /// <summary>
    /// Same as the two-argument version, but it calls back after caching and never calls back on
    /// error.
    /// </summary>
    IEnumerator StartProfileImg(string id, string url, Action<string> callback)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.isDone == true)
        {
            if (www.error == null)
            {
                ProfileImgSave(url, www.bytes);
                dicProfileImg[id] = www.texture;
                www.Dispose();
                nWWWCount++;
                if (callback != null)
                    callback(id);
            }
            else
                www.Dispose();
        }
    }

    /// <summary>
    /// The directory gets the Hidden attribute only when this method creates it; GetProfileImg and
    /// ProfileImgLoad create it without the attribute.
    /// </summary>
    private void ProfileImgSave(string szUrl, byte[] data)
    {
        if (!Directory.Exists(imgPath))
        {
            DirectoryInfo di = Directory.CreateDirectory(imgPath);
            di.Attributes = FileAttributes.Hidden;
        }
        File.WriteAllBytes(imgPath + "/." + System.IO.Path.GetFileName(szUrl), data);
    }

    /// <summary>
    /// Reads the dot-prefixed cache file synchronously if it exists, otherwise downloads in the
    /// background without a callback.
    /// </summary>
    private void ProfileImgLoad(string id, string szUrl)
    {
        // 외부에서 불려지는 지점이 일원화 되어 있지 않아 추가한 방어코드
        if (!Directory.Exists(imgPath))
        {
            Directory.CreateDirectory(imgPath);
        }
        string path = imgPath + "/." + System.IO.Path.GetFileName(szUrl);
        if (File.Exists(path))
        {
            byte[] imgBytes = File.ReadAllBytes(path);
            dicProfileImg[id] = new Texture2D(1, 1);
            dicProfileImg[id].LoadImage(imgBytes);
            dicProfileImg[id].Apply();
        }
        else
        {
            StartCoroutine(StartProfileImg(id, szUrl));
        }
    }

    public void DelProfileImg(string userid)
    {
        if (dicProfileImg.ContainsKey(userid))
        {
            // Destroying the texture frees its memory. Removing the key makes the next request
            // reload it from disk or the network.
            Destroy(dicProfileImg[userid]);
            dicProfileImg.Remove(userid);
        }
    }

    /// <summary>
    /// "true" starts GPS and returns 1. "check" asks the user, through an OK/Cancel box handled by
    /// ResponseGpsOffCheck, to open the settings. "exception" shows an error box. Every value
    /// except "true" returns 0.
    /// </summary>
    public int GpsCheckService(string szState)
    {
        if (szState == "true") // 친구 추가 gps 기능 on설정
        {
            GPSManager.Instance.GpsStart();
            return 1;
        }
        else if (szState == "check") // gps 오프 상태 모듈별 팝업창 space
        {
            NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(15029), NGMessageBox.eMessageBoxType.okeycancel, ResponseGpsOffCheck);
        }
        else if (szState == "exception") // android 오류
        {
            NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(15030), NGMessageBox.eMessageBoxType.okey);
        }
        return 0;
    }

    // SDK1.0 인증 세팅.
    public void TokenCheck(string arg)
    {
        // Expects "token,clientId,sdkver". An unparsable client id leaves nClientId at 0. All
        // three fields are stored before the game-start packet is sent.
        string[] tempStr = arg.Split(new char[] { ',' });
        szToken = tempStr[0];
        long.TryParse(tempStr[1], out nClientId);
        szSdkver = tempStr[2];

        Managers.Packet.sendGameStart();
    }

    /// <summary>
    /// Guest login reuses the stored "GuestAccount" preference (empty if none) and jumps straight
    /// to AUTHEND, skipping CHECK.
    /// </summary>
    public void funGuest()
    {
        if (UIManager.Inst.ngLogin)
        {
            UIManager.Inst.ngLogin.LoginSuccess();
        }
        bGuest = true;

        szGuestAccount = PlayerPrefs.GetString("GuestAccount", string.Empty);

        kakaoState = KakaoManager.state.AUTHEND;
    }

    public string GetCouponMySid()
    {
        // Arms the one-time letter request that runs on the next resume.
        bClickCoupon = true;
        return Managers.FamilyData.Userid;
    }

    /// <summary>
    /// On pause, closes the inline web view and sends the room position. On resume, hands the
    /// resume to the first open web view in this priority: inline web, intro marketing, login. Then
    /// it sends any pending coupon letter request.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            UIManager.Inst.InlineWebViewClose();
            Managers.Packet.SendUserRoomPosX();
        }
        else
        {
            if (UIManager.Inst.ngInlineWeb && UIManager.Inst.ngInlineWeb.bOpenWeb)
			{
                UIManager.Inst.ngInlineWeb.OnApplicationResume();
			}
			else
			{
				// 이벤트 나 공지 사항 처리 후 웹뷰 돌아와졌을때
				if (UIManager.Inst.ngIntroMarketing && UIManager.Inst.ngIntroMarketing.bOpenWeb)
				{
					UIManager.Inst.ngIntroMarketing.OnApplicationResume();
				}
				else if (UIManager.Inst.ngLogin)
				{
                    if (UIManager.Inst.ngLogin.bOpenWeb)
					{
						UIManager.Inst.ngLogin.OnApplicationResume();
					}
				}
            }

            if (bClickCoupon )
            {
                Managers.Packet.sendLoadLetter();
                bClickCoupon = false;
            }
        }
    }

    public void DeviceIDSet(string arg)
    {
        szDeviceID = arg;
    }

    /// <summary>
    /// Only Android queries the activity; on other platforms szDeviceID keeps whatever DeviceIDSet
    /// or earlier code stored.
    /// </summary>
    public void GetDeviceID()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            szDeviceID = _plugins.Call<string>("CallDeviceID");
        }
    }

    public void CallloginCheck()
    {
    }
    
    public void CallMemoryInfo()
    {
    }

    public
    void CallSetup()
    {
    }


    public
    void CallLogin()
    {
        CallActivityFunction("CallTWLogin");
    }

    /// <summary>
    /// Resets the child's ending and leave flag before logging out. With the default eNI_China, the
    /// SDK logout call is made.
    /// </summary>
    public void CallLogout()
    {
        Managers.FamilyData.child.endingid = 0;
        Managers.FamilyData.bCharacterLeave = false;
        if (eNationID != NATION_ID.eNI_Korea)
        {
            CallTWLogout();
        }
    }

    public void CallUnregister()
    {
        Application.Quit();
    }

    public
    void CallMyinfo()
    {
    }

    public
    void CallFriends()
    {
    }

    public
    void CallSendMessage(string id, string msg)
    {
    }

    /// <summary>
    /// Replaces dicKakaoMsg only when the preference holds text; an empty preference keeps the
    /// current map.
    /// </summary>
    public void LoadSendMsg()
    {
        string szList = PlayerPrefs.GetString("KakaoMsg", string.Empty);
        if (szList != string.Empty)
        {
            XmlSerializer xs = new XmlSerializer(typeof(Dictionary<string, int>));
			
            using (StringReader sr = new StringReader(szList))
            {
                Dictionary<string, int> dicMsg = (Dictionary<string, int>)xs.Deserialize(sr);
                dicKakaoMsg = dicMsg;
            }
        }
    }

    /// <summary>
    /// Serialises the map to XML into a StringBuilder, stores it and calls PlayerPrefs.Save to
    /// flush it to disk immediately.
    /// </summary>
    public void SaveSendMsg()
    {
        XmlSerializer xs = new XmlSerializer(typeof(Dictionary<string, int>));
        StringBuilder sb = new StringBuilder();
        using (XmlTextWriter tw = new XmlTextWriter(new StringWriter(sb)))
        {
            xs.Serialize(tw, dicKakaoMsg);
            PlayerPrefs.SetString("KakaoMsg", sb.ToString());
            PlayerPrefs.Save();
        }
    }

    public void KakaoCallSendMessage(string id, int nType)
    {
    }

    public void OtherUserBlockMsg(string id, int nType)
    {
        // Clears the pending send type first, then picks a message: types 3 and 6 share one, 5 has
        // another, and every other type gets the default.
        nSendMsgType = -1;
        if (nType == 3 || nType == 6)
        {
            NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(200212), NGMessageBox.eMessageBoxType.okey);
            return;
        }
        else if (nType == 5)
        {
            NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(200213), NGMessageBox.eMessageBoxType.okey);
            return;
        }

        NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(200208), NGMessageBox.eMessageBoxType.okey);
    }

    void SupportDeviceMsg()
    {
        NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(2005006), NGMessageBox.eMessageBoxType.okey);
    }

    public void CallSendMessage(string id, string msg, int nType)
    {
        CallActivityFunction("CallSendMessage", id, msg, nType);
    }

    /// <summary>
    /// On iPhone it checks the GPS state synchronously and only a result of 1 goes on to start GPS.
    /// On Android it only asks the activity, and the outcome is not returned here.
    /// </summary>
    public void CallCheckGps()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (KakaoManager.Instance.CallGpsOnOff() != 1)
            {
                NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(15030), NGMessageBox.eMessageBoxType.okey);
                return;
            }

            GpsCheckService("true");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            CallActivityFunction("CallCheckGps");
        }
    }

    public int CallGpsOnOff()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return _plugins.Call<int>("CallCheckGps2");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        // 2 is the value the code uses for "neither on nor off": the OS network is off.
        return 2;       // on, off가 아닌 네트워크 off 상태(os상)
    }

    public void CallGpsSetting()
    {
        CallActivityFunction("CallGpsSetting");
    }

    public void CallQuitAlter(string msg)
    {
        CallActivityFunction("CallQuitAlter", msg);
    }

    public void CallAppStart()
    {
        CallActivityFunction("CallAppStart");
    }

    public void CallResponseAlter(string msg, string response)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            CallActivityFunction("CallResponseAlter", msg, response);
        }
    }

    public void CallResponseAlterOK(string msg, string response)
    {
        CallActivityFunction("CallResponseAlterOK", msg, response);
    }

    /// <summary>
    /// "VER_QUIT" opens the store page (through a URL in the Windows editor, otherwise through the
    /// activity). "QUIT" stops the managed threads before quitting. Any other text does nothing.
    /// </summary>
    public void ResponseAlterOK(string arg)
    {
        //클라이언트 아래버전 종료
        if (arg == "VER_QUIT")
        {
            //마켓이동
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Application.OpenURL(URLData.urlGoogleDownload);
            }
            else
            {
                CallActivityFunction("launchGooglePlayApp");
            }
        }
        else if (arg == "QUIT")
        {
            Managers.ThreadKill();
            Application.Quit();
        }
    }

    public void InvokeProcessKill()
    {
        Managers.ThreadKill();
        Application.Quit();
    }

    public void CallAlterGuestLogin()
    {
        CallActivityFunction("CallTWGuestLogin");
    }

    public
    void CallTokenCheck()
    {
        CallActivityFunction("CallTokenCheck");
    }

    public void CallStoryPost()
    {
    }

    public void MyBlockMsg(string str)
    {
    }

    public
    void CallMyBlockMsg()
    {
    }

    /// <summary>
    /// If arg names a public method of AssetBundleManager, that method is invoked on its instance
    /// with no arguments, so it must take no parameters and must not be overloaded, or reflection
    /// throws. "AlterClose" does nothing. Any other text stops the threads and quits.
    /// </summary>
    public void ResponseAlter(string arg)
    {
        if (typeof(AssetBundleManager).GetMethod(arg) != null)
        {
            typeof(AssetBundleManager).GetMethod(arg).Invoke(AssetBundleManager.Instance, null);
        }
        else if (arg == "AlterClose")
        {
        }
        else
        {
            Managers.ThreadKill();
            Application.Quit();
        }
    }

    public void SensorChanged(string arg)
    {
    }

    public
    void CallunusedKakaoLibMyInfo()
    {
        // On Android it builds a local profile: device id as user id, a fixed name, no image URL.
        // The device id is fetched first so Userid is not stale.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            GetDeviceID();
            Managers.FamilyData.Userid = szDeviceID;
            Managers.FamilyData.szName = "princessmaker";
            Managers.FamilyData.Url = string.Empty;
            Managers.mProfile = new KakaoProfile(Managers.FamilyData.Userid, Managers.FamilyData.szName, string.Empty, false, true);
        }
    }

    public void ADBrixEndSession()
    {
    }

    public void ADBrixStartSession()
    {
    }

    public void ADBrixBuying(string szInfo)
    {
    }

    public void ADBrixRetention(string szInfo)
    {
    }

    public void ADBrixFirstTimeExperience(string szInfo)
    {
    }

    public void ADBrixGameItemBuying(int nItemID)
    {
    }

	/// <summary>
	/// On a restart that was not a logout it does nothing, since the session is kept. iPhone does
	/// nothing. A first start initialises the SDK with the app id, key and SectManager id. After a
	/// logout it asks for login directly instead of initialising again.
	/// </summary>
	public void CallTWInit(string szAppId, string szAppKey)
	{
		if (Managers.bIsReStart)
		{
			if (!Managers.bLogout)
				return;
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if(!Managers.bLogout)
		{
			CallActivityFunction("CallTWInit", szAppId, szAppKey, SectManager.szWechatAppID);
		}
		else
		{
			CallActivityFunction("CallTWLogin");
		}
	}

	public void CallTWLogout()
	{
	    if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else
		{
			CallActivityFunction("CallTWLogout");
		}
	}

    public void CallTWPurchseItem(string szOrderID)
    {
	    if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            // The order id is recorded before the purchase call; the result comes back through
            // response_purchase.
            orderitemid = szOrderID;
            CallActivityFunction("CallTWPurchseItem", szOrderID);
        }
    }

    /// <summary>
    /// Resamples by reading the source bilinearly at each target pixel of mip 0. Pixel index px
    /// maps to x = px % targetWidth and y = px / targetWidth, scaled by 1/targetWidth and
    /// 1/targetHeight into UV space. For 240×160, px 241 gives x 1, y 1 and UV (1/240, 1/160).
    /// Apply also rebuilds the mip chain.
    /// </summary>
    public Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
        Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / targetWidth);
        float incY = (1.0f / targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor(px / targetWidth));
        }
		
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }

    public void CallIxreRexSendUserInfo()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            CallActivityFunction("CallIxreRexSendUserInfo", Managers.FamilyData.Userid, Managers.FamilyData.szName, Managers.FamilyData.ruby.ToString());
        }


        // After the user info is sent, any saved purchase is replayed. The app-store build
        // restores only the present account; other stores resend the purchase packet through
        // load_p_data.
        if (SectManager.szStoreName != "appstore")
        {
            load_p_data();
        }
        else
        {
            load_appstore_IAB();
        }
    }

    #region WeChat
    /// <summary>
    /// On Android it writes a 240×160 PNG thumbnail next to the full capture, then passes both
    /// paths. imagePath must already be set by WeChatShareCapture.
    /// </summary>
    public void CallWeChatShare(Texture2D content, bool timeline)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
	    {
	    }
        else if (Application.platform == RuntimePlatform.Android)
        {
            File.WriteAllBytes(Application.persistentDataPath + "/wechat_thumbnail.png", ScaleTexture(content, 240, 160).EncodeToPNG());
            CallActivityFunction("CallWeChatShare", imagePath, Application.persistentDataPath + "/wechat_thumbnail.png", timeline);
        }
    }

    public void ShareImageContent(string thumbnailPath, string contentPath, bool timeline)
    {
    }

    public void Init(string wechatAppId, string listenerGameObject)
    {
    }

    public bool IsWXAppInstalled()
    {
        return true;
    }

    public bool IsWXAppSupportApi()
    {
        return true;
    }

    public void OpenWXAppOnAppStore()
    {
    }

    public bool IsWXAppInstalledAndSupported(bool promptToInstall = false)
    {
        return false;
    }

    #endregion

    #region IxreRex

    /// <summary>
    /// Codes "01" and "0000" both count as success. The profile id is the channel id followed by
    /// userId, so channel "007" and user "123" give "007123". Any other code is ignored and the
    /// state stays where it was.
    /// </summary>
    public void response_login(string jsonData)
    {
        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(jsonData);
        string tempStr = string.Empty;
        tempStr = N["code"].Value.ToString();
        //자동로그인 , 회원가입시
        if (tempStr == "01" || tempStr == "0000")
        {
            Managers.mProfile = new KakaoProfile(Managers.szTWChannelID + N["userId"].Value.ToString(), string.Empty, string.Empty, false, true);
            kakaoState = KakaoManager.state.AUTHEND;
        }
    }

    public void recvMessage(string str)
    {
    }

    public void Call_CPA()
    {
    }

    /// <summary>
    /// Uses the same "data" save slot as save_p_data, so whichever runs last replaces the other's
    /// record.
    /// </summary>
    public void save_appstore_IAB( string szAccount , string szOrderID )
    {
        SimpleJSON.JSONClass N = new SimpleJSON.JSONClass();
        N.Add("sendaccountId", szAccount);
        N.Add("orderId", szOrderID);

        Save.SaveData("data", N.ToString());
    }

    /// <summary>
    /// Restores the present flag and recipient account from the slot. A failed or empty load
    /// changes nothing.
    /// </summary>
    void load_appstore_IAB()
    {
        if (!Save.LoadData("data", ref szPData))
        {
            return;
        }
        if (szPData.Length > 0)
        {
            SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(szPData);

            Managers.FamilyData.bPresentPay = true;
            Managers.FamilyData.szPresentAccount = N["sendaccountId"].Value.ToString();
        }
    }

    /// <summary>
    /// Saved before the purchase packet is sent, so load_p_data can replay the purchase on a later
    /// CallIxreRexSendUserInfo until the slot is deleted.
    /// </summary>
    public void save_p_data(string orderid, string itemid)
    {
        SimpleJSON.JSONClass N = new SimpleJSON.JSONClass();
        N.Add("orderId", orderid);
        N.Add("goodId", itemid);
        N.Add("present", Managers.FamilyData.bPresentPay ? "true" : "false");

        Save.SaveData("data", N.ToString());
    }

    /// <summary>
    /// Restores the present flag from the saved text, then replays the purchase through
    /// ChinaPurchaseSucceededEvent. That saves the same data again and sends the packet.
    /// </summary>
    void load_p_data()
    {
        if (!Save.LoadData("data", ref szPData))
        {
            return;
        }
        if (szPData.Length > 0)
        {
            SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(szPData);
            Managers.FamilyData.bPresentPay = N["present"].Value.ToString() == "true";

            ChinaPurchaseSucceededEvent(N["orderId"].Value.ToString(), N["goodId"].Value.ToString());
        }
    }

    public void delete_SaveFile()
    {
        Save.DeleteData("data", ref szPData);
    }

    /// <summary>
    /// Success codes match response_login ("01", "0000"). "03" shows a cancel message; any other
    /// code is ignored.
    /// </summary>
    public void response_purchase(string jsonData)
    {
        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(jsonData);

        string tempStr = string.Empty;
        tempStr = N["code"].Value.ToString();
        if (tempStr == "01" || tempStr == "0000")
        {
            ChinaPurchaseSucceededEvent(N["orderId"].Value.ToString(), N["goodId"].Value.ToString());
        }
        else if (tempStr == "03") //취소
        {
            NGMessageBox.Inst.Open (string.Empty, StringDefine.Get (316), NGMessageBox.eMessageBoxType.okey );
            
        }
    }

    /// <summary>
    /// Saves the order first, then searches the pay table linearly for a matching product id. If
    /// none matches, no packet is sent, but the saved data remains for a later replay. The length
    /// fields are cast to byte or short from Managers.StrLength.
    /// </summary>
    void ChinaPurchaseSucceededEvent(string orderId, string itemID)
    {
        save_p_data(orderId, itemID);

        GameTableStruct.PAY_AOS_TABLE payItem = null;
        foreach (GameTableStruct.PAY_AOS_TABLE item in Managers.table.m_tbl_Pay.Values)
        {
            if (item.sProductID == itemID)
            {
                payItem = item;
                break;
            }
        }

        if (payItem != null)
        {
            sendPck_PurchaseData package = new sendPck_PurchaseData();
            package.dwIndex = payItem.wPayID;
            package.byProductIDLength = (byte)Managers.StrLength(itemID);
            package.szProductID = itemID;
            package.byActionType = 1;	//액션타입=>0:개발모드(구매완료), 1:ios, ios(is), 2:ios(jb), 3:android(playstore)

            package.byAccountLength = 0;
            package.szAccount = string.Empty;
            package.byDeviceType = Managers.FamilyData.byOSType;		//0:None, 1:Ios, 2:Android

            package.wOrderIDLength = (short)Managers.StrLength(orderId);
            package.szOrderID = orderId;
            package.dwPurchaseTime = 0;
            package.wBase64EncodedReceiptLength = 0;
            package.szBase64EncodedReceipt = string.Empty;
            package.wPublickeyLength = (short)Managers.StrLength(Managers.szTWChannelID);
            package.szPublickey = Managers.szTWChannelID;
            package.wSignatureLength = 0;
            package.szSignature = string.Empty;
            package.wOriginalJsonLength = 0;
            package.szOriginalJson = string.Empty;

            //구매품목이 선물품이면
            if (Managers.FamilyData.bPresentPay)
            {
                // The present count is ten times the table's pay count: a dPayCount of 6 shows 60.
                int nPresentCount = payItem.dPayCount * 10;
                NGMessageBox.Inst.Open ( StringDefine.Get ( 15008 ), string.Format(StringDefine.Get (15003), Managers.FriendsData.GetFriendName (Managers.FamilyData.szPresentAccount), nPresentCount.ToString())  , NGMessageBox.eMessageBoxType.okey);
                package.byAccountLength = (byte)Managers.StrLength(Managers.FamilyData.szPresentAccount);
                package.szAccount = Managers.FamilyData.szPresentAccount;
            }
            else if (Managers.FamilyData.bPresentTiaraPay)
            {
                Managers.FamilyData.bPresentTiaraPay = false;
                UIManager.Inst.ngStorage.Show(true);
            }

            Managers.Packet.SendPurchaseData(package);
        }
    }

    /// <summary>
    /// Invoke refers to the method by name, so renaming logout_Restart breaks this. The restart
    /// happens 2 s later.
    /// </summary>
    public void response_logout()
    {
        Managers.bLogout = true;
        Invoke("logout_Restart", 2f);
    }
     
    /// <summary>
    /// Only code "01" acts. With an exit pending it clears the flag, stops the threads and quits;
    /// otherwise it restarts the same way as response_logout.
    /// </summary>
    public void response_logout_aos(string jsondata)
    {
        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(jsondata);
        string tempStr = string.Empty;
        tempStr = N["code"].Value.ToString();

        if (tempStr == "01")
        {
            if (Managers.bIsExit)
            {
                Managers.bIsExit = false;
                Managers.ThreadKill();
                Application.Quit();
            }
            else
            {
                Managers.bLogout = true;
                Invoke("logout_Restart", 2f);
            }
        }
    }

    void logout_Restart()
    {
        Managers.reStart();
    }

    /// <summary>
    /// The version-check UI is destroyed right after the update request is forwarded.
    /// </summary>
    public void CallUpdateAPP(int nCode)
    {
        CallActivityFunction("CallUpdateAPP", nCode);
        UIManager.Inst.DestroyVersionCheck();
    }

    /// <summary>
    /// "01" maps to mode 0 and "04" to mode 1. Every other code, including unknown ones, maps to
    /// mode 2.
    /// </summary>
    public void CheckVersion(string code)
    {
        if (code == "01") //최신버전
        {
            UIManager.Inst.LoadVersionCheck(0);
        }
        else if (code == "04") //강제업뎃
        {
            UIManager.Inst.LoadVersionCheck(1);
        }
        else // 평타업뎃
        {
            UIManager.Inst.LoadVersionCheck(2);
        }
    }

    /// <summary>
    /// The UI is hidden so the capture shows only the scene. The string "true" selects timeline
    /// sharing; any other value shares normally.
    /// </summary>
    public void WeChatShareCapture(string timeline)
    {
        string fileName = string.Format ("wechat_content.png");
        UIManager.Inst.gameObject.SetActive(false);
        Application.CaptureScreenshot(string.Format("/" + fileName));

        imagePath = string.Format(AssetBundleHelper.persistentDataPath + "/" + fileName);
        StartCoroutine(loadimg(timeline == "true"));
    }

    IEnumerator loadimg(bool timeline)
    {
        yield return new WaitForSeconds(1f);

        UIManager.Inst.gameObject.SetActive(true);
        WWW www = new WWW("file://" + imagePath);
        yield return www;

        if (www.isDone == true)
        {
            if (www.error == null)
            {
                CallWeChatShare(www.texture, timeline);
                www.Dispose();
            }
        }
    }
    #endregion

    #region ANDROID PLUGIN FUNCTION

    /// <summary>
    /// Does nothing except on Android. It fetches the current activity each time and posts the Java
    /// call to the UI thread, so it returns before the Java method runs and can give no result.
    /// Exceptions thrown while posting are swallowed. Exceptions from the posted call happen later
    /// on that thread, outside this try.
    /// </summary>
    public static void CallActivityFunction(string methodName, params System.Object[] args)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        try
        {
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                activity.Call(methodName, args);
            }));
        }
        catch (Exception)
        {
        }
    }

    #endregion

    public void SendFriendList()
    {

    }

    /// <summary>
    /// t is seconds since the 1970 epoch, read as UTC and converted to local time, then subtracted
    /// from now. One or more whole days gives the day count plus a suffix; otherwise "HH:MM " plus
    /// a suffix. For example, 90 minutes ago gives "01:30 " and 1 day 23 hours gives "1" with the
    /// day suffix.
    /// </summary>
    public static string GetPassedTimeHM(int t)
    {
        // 1970년 1월 1일 이벤트 발생 시간에 t를 초단위로 더하여 변환해 줌
        DateTime curDay = new DateTime(1970, 1, 1, 0, 0, 0);
        curDay = curDay.AddSeconds(t);

        // 서버 시간을 UTC라고 가정하고 unity에서 사용하는 시간으로 변경
        curDay = DateTime.SpecifyKind(curDay, DateTimeKind.Utc).ToLocalTime();

        TimeSpan passTime = DateTime.Now - curDay;
        if (passTime.Days > 0)
        {
            return passTime.Days.ToString() + StringDefine.Get(4);
        }
        return String.Format("{0:00}:{1:00} ", passTime.Hours, passTime.Minutes) + StringDefine.Get(173);
    }

    /// <summary>
    /// Elapsed seconds since t, rounded by Convert.ToInt32; a time in the future gives a negative
    /// value.
    /// </summary>
    public static int GetPassedTime(int t)
    {
        // 1970년 1월 1일 이벤트 발생 시간에 t를 초단위로 더하여 변환해 줌
        DateTime curDay = new DateTime(1970, 1, 1, 0, 0, 0);
        curDay = curDay.AddSeconds(t);

        // 서버 시간을 UTC라고 가정하고 unity에서 사용하는 시간으로 변경
        curDay = DateTime.SpecifyKind(curDay, DateTimeKind.Utc).ToLocalTime();

        TimeSpan passTime = DateTime.Now - curDay;
        return Convert.ToInt32(passTime.TotalSeconds);
    }

    /// <summary>
    /// Also measures time elapsed since t. Under a day it is formatted as HH:MM:SS, so 3725 s
    /// becomes "01:02:05".
    /// </summary>
    public static string szRemainTime(int t)
    {
        // 1970년 1월 1일 이벤트 발생 시간에 t를 초단위로 더하여 변환해 줌
        DateTime curDay = new DateTime(1970, 1, 1, 0, 0, 0);
        curDay = curDay.AddSeconds(t);

        // 서버 시간을 UTC라고 가정하고 unity에서 사용하는 시간으로 변경
        curDay = DateTime.SpecifyKind(curDay, DateTimeKind.Utc).ToLocalTime();

        TimeSpan passTime = DateTime.Now - curDay;
        if (passTime.Days > 0)
        {
            return passTime.Days.ToString() + StringDefine.Get(4);
        }
        return String.Format("{0:00}:{1:00}:{2:00}", passTime.Hours, passTime.Minutes, passTime.Seconds);
    }

    /// <summary>
    /// Seconds from now until t; a past time gives a negative value.
    /// </summary>
    public static int GetRemainTime(int t)
    {
        // 1970년 1월 1일 이벤트 발생 시간에 t를 초단위로 더하여 변환해 줌
        DateTime curDay = new DateTime(1970, 1, 1, 0, 0, 0);
        curDay = curDay.AddSeconds(t);

        // 서버 시간을 UTC라고 가정하고 unity에서 사용하는 시간으로 변경
        curDay = DateTime.SpecifyKind(curDay, DateTimeKind.Utc).ToLocalTime();

        TimeSpan passTime = curDay - DateTime.Now;
        return Convert.ToInt32(passTime.TotalSeconds);
    }

	/// <summary>
	/// Both the epoch and DateTime.Now are in local time, so the offset cancels and the result is
	/// the current Unix time in whole seconds.
	/// </summary>
	public static int GetInitRemainTime()
	{
		DateTime curDay = new DateTime(1970, 1, 1, 0, 0, 0);
		
		// 서버 시간을 UTC라고 가정하고 unity에서 사용하는 시간으로 변경
		curDay = DateTime.SpecifyKind(curDay, DateTimeKind.Utc).ToLocalTime();
		
		TimeSpan passTime = DateTime.Now - curDay;
		return Convert.ToInt32(passTime.TotalSeconds);
	}

    ///////////// SERVER DIVISION

    public void CallNoticeMsgAlter(string szMessage, bool bShowNotice = false)
    {
        // iPhone returns early; on every other platform the message and flag are passed on, and
        // CallActivityFunction acts only on Android.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
	    {
            return;
	    }
	        CallActivityFunction("CallNoticeMsgAlter", szMessage, bShowNotice);
    }

    /// <summary>
    /// Downloads and parses the notice. It shows the first popup only if Check() passes, the review
    /// server flag is 0 and the config does not ignore web notices; otherwise it starts the SDK.
    /// Any exception goes to the fallback below, whether from a download error, bad XML or an empty
    /// popup list. A shown notice does not call CallTWInit here.
    /// </summary>
    IEnumerator LoadNotice()
    {
        WWW w = new WWW(URLData.urlNotice);
        yield return w;
        try
        {
            if (w.error != null)
            {
                throw new Exception(w.error);
            }

            noticeData = XmlClass.Loader.Load<XmlClass.NoticeData>(Encoding.UTF8.GetString(w.bytes));
            if (noticeData != null && noticeData.listNotice[0].Check() && iMarketReviewSrv == 0 && !ConfigMgr.bIgnoreWebNotice)
            {
                SetNotice();
            }
            else
            {
                CallTWInit(_ixrerexAppID, _ixrerexAppKey);
            }
        }
        catch (Exception)
        {
            // The fallback keeps one empty popup so later listNotice[0] lookups still find an
            // element.
            noticeData = new XmlClass.NoticeData();
            noticeData.listNotice = new List<XmlClass.Popup>()
            {
                new XmlClass.Popup()
            };
            // 공지를 읽지 못하면 공지 없이 시작한다.
            w.Dispose();
            CallTWInit(_ixrerexAppID, _ixrerexAppKey);
            yield break;
        }
        if( w!=null)
        {
            w.Dispose();
        }
    }

    /// <summary>
    /// Shared between LoadNotice, SetNotice and OpenNotice. Those two read listNotice[0] and assume
    /// LoadNotice filled it.
    /// </summary>
    private static XmlClass.NoticeData noticeData = null;

    private void SetNotice()
    {
        string szMessage = noticeData.listNotice[0].Message;
        // Both a literal backslash-n and "<BR>" become real line breaks before the text reaches
        // the native alert.
        szMessage = szMessage.Replace("\\n", "\n");
        szMessage = szMessage.Replace("<BR>", "\n");

        // Types 1 and 2 send the flag as false and every other type sends true; the method returns
        // either way.
        if (noticeData.listNotice[0].Type == 1 || noticeData.listNotice[0].Type == 2)
        {
            CallNoticeMsgAlter(szMessage, false);
            return;
        }
        CallNoticeMsgAlter(szMessage, true);
        return;
    }

    private void OpenNotice()
    {
        string szURL = noticeData.listNotice[0].Link;
        Application.OpenURL(szURL);
    }

    /// <summary>
    /// Button "0" stops the threads and quits. Button "1" opens the notice link. Any other value
    /// does nothing.
    /// </summary>
    public void onCheckNoticeDlg(string szButton)
    {
        if (szButton == "0")
        {
            Managers.ThreadKill();
            Application.Quit();
        }
        else if (szButton == "1")
        {
            OpenNotice();
        }
    }

    public void CallUserCenter()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
	    {
	    }
        else
        {
            CallActivityFunction("CallUserCenter");
        }
    }

    public void CallBBS()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
	    {
	    }
        else
        {
            CallActivityFunction("CallBBS");
        }
    }

    /// <summary>
    //  IxreRex
    //  유저센터, BBS 이동 관련
    /// </summary>
    public void UserCenter(string szActive)
    {
        // Only the exact string "true" sets the flag; anything else clears it.
        Managers.bUserCenter = szActive == "true";
    }

    public void BBS(string szActive)
    {
        Managers.bBBS = szActive == "true";
    }

    public void SetChannelID(string arg)
    {
        // Pads the channel id to three digits, so "7" becomes "007" while "1234" stays "1234".
        // Non-numeric text throws FormatException.
        Managers.szTWChannelID = String.Format("{0:000}", int.Parse(arg));
    }

    public void SetRetinaDisplay(string arg)
    {
        // Expects "flag,width,height", where flag "1" marks a retina display. An unparsable width
        // or height writes 0.
        string[] tempStr = arg.Split(new char[] { ',' });
        Managers.bRetinaDisplay = tempStr[0] == "1";
        Single.TryParse(tempStr[1], out Managers.deviceWidthPoint);
        Single.TryParse(tempStr[2], out Managers.deviceHeightPoint);

    }

    private void ResponseGpsOffCheck(NGMessageBox.eMessageBoxType param)
    {
        // OK opens the system GPS settings. Cancel switches the recommend-friend GPS toggle back
        // off so the UI matches the disabled GPS.
        if (param == NGMessageBox.eMessageBoxType.okey)
        {
            CallGpsSetting();
        }
        else
        {
            // turn gpsOn btn off
            if (UIManager.Inst.ngFriendInfo != null)		// 친추설정
            {
                if (UIManager.Inst.ngFriendInfo.panelRecommendFriend.toggleGPS.value)
                    UIManager.Inst.ngFriendInfo.panelRecommendFriend.toggleGPS.value = false;
            }
        }
    }

    /// <summary>
    /// Intro states used by UpdateIntroState. NONE, CHECK, AGREEMENT, LOGIN and START do nothing
    /// per frame; they change only through plugin callbacks or funGuest.
    /// </summary>
    private enum state
    {
        NONE,
        SPLASH,
        LOGO,
        NOTICE,
        CHECK,
        AGREEMENT,
        LOGIN,
        AUTHEND,
        START,
        RESUME
    }
}
