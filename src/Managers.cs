using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 매니저: sits in the first scene and lives through every scene. Its Awake makes the managers the
/// game reaches through it (procedure, packets, sound, data, tables) and the UI root.
/// </summary>
public class Managers : MonoBehaviour
{
	public static Managers Inst;
	public static GameProcedure Procedure;
	public static PacketHandler Packet;
	public static AudioManager Audio;
	public static TableManager table;
	public static FamilyData FamilyData;
	public static FriendsData FriendsData;
	public static FriendRoomData FriendRoomData;
	public static KakaoProfile mProfile;
	public static UIDialog uiDialog;
	public static EventMgr eventMgr;
	public static EvnMgr evnMgr;
	public static KingdomFestival kingdomFestival;
	public static ScheduleDialog scheduleDialog;
	public static UIRubyManager uiRubyManager;

	public static bool bIsReStart;
	public static bool bLogout;
	public static bool bIsExit;
	public static bool bUserCenter;
	public static bool bBBS;
	public static bool bRetinaDisplay;
	public static bool bDevelop;
	public static bool bCheckFieldArea;
	public static bool b2ndCreateMsg;
	public static bool bShaderInit;
	public static float deviceWidthPoint;
	public static float deviceHeightPoint;
	public static string szTWChannelID = "000";
	public static int nServerSelect;
	public static List<GameObject> listFieldAreaObj = new List<GameObject>();

	void Awake()
	{
		Inst = this;
		bIsReStart = bLogout = bIsExit = false;
		mProfile = null;
		szTWChannelID = "000";
		nServerSelect = 0;
		DontDestroyOnLoad(gameObject);
		table = new TableManager();
		table.LoadAll();
		NewSession();
		Procedure = gameObject.AddComponent<GameProcedure>();
		Packet = gameObject.AddComponent<PacketHandler>();
		Audio = gameObject.AddComponent<AudioManager>();

		GameObject uiRoot = new GameObject("UI Root");
		DontDestroyOnLoad(uiRoot);
		uiRoot.AddComponent<UIManager>();
	}

	/// <summary>한 번의 접속 동안의 데이터 (the signed-in profile stays).</summary>
	static void NewSession()
	{
		FamilyData = new FamilyData();
		FriendsData = new FriendsData();
		FriendRoomData = new FriendRoomData();
		uiDialog = new UIDialog();
		eventMgr = new EventMgr();
		evnMgr = new EvnMgr();
		kingdomFestival = new KingdomFestival();
		scheduleDialog = new ScheduleDialog();
		uiRubyManager = new UIRubyManager();
	}

	/// <summary>행동력 회복 시간: counts down while the power is below its maximum (the server sends the next power when it ends).</summary>
	void Update()
	{
		if (NGStatus.ActingPower < NGStatus.MaxActingPower && NGStatus.RemainSec > 0)
			NGStatus.RemainSec = Mathf.Max(0f, NGStatus.RemainSec - Time.deltaTime);
	}

	/// <summary>번들 로더 씬: the game procedure starts there; 시작 장면: the room again.</summary>
	void OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevelName == "BundleLoader")
			Procedure.StartPMO();
		// 시작 장면 (엔딩이 끝나고): 엔딩 화면들은 닫히고, 다시 읽은 딸과 방에서 시작한다.
		else if (Application.loadedLevelName == "PMO_Start")
		{
			UIManager.Inst.bEndingSequences = false;
			if (UIManager.Inst.ngEndingSeq) UIManager.Inst.ngEndingSeq.gameObject.SetActive(false);
			UIManager.Inst.ngEndingResult.gameObject.SetActive(false);
			Procedure.ZoneChange(2, 0);
		}
	}

	public static void DontDestory(Object obj)
	{
		DontDestroyOnLoad(obj);
	}

	public static void InitShader()
	{
		bShaderInit = true;
	}

	public static void DebugLog(string szLog)
	{
		Debug.Log(szLog);
	}

	/// <summary>패킷에 쓰는 문자열 길이 (bytes).</summary>
	public static int StrLength(string str)
	{
		return string.IsNullOrEmpty(str) ? 0 : System.Text.Encoding.UTF8.GetByteCount(str);
	}

	/// <summary>받는 쓰레드를 멈춘다.</summary>
	public static void ThreadKill()
	{
		if (Packet) Packet.Disconnect();
	}

	public static void ClearGameFieldAreaObjLists()
	{
		listFieldAreaObj.Clear();
	}

	/// <summary>
	/// 재시작: the connection and the session's data are dropped, and the first scene's KakaoManager is
	/// made again, which goes back to the login (or straight to the procedure when not logged out).
	/// </summary>
	public static void reStart()
	{
		bIsReStart = true;
		ThreadKill();
		// 로그인 화면으로: the HUD and the state's menus go as at the login.
		if (UIManager.Inst) UIManager.Inst.StartCoroutine(UIManager.Inst.SetState(typeof(SessionLogin)));
		if (Procedure.CurrentState != null) Destroy(Procedure.CurrentState);
		Procedure.CurrentStateType = null;
		NewSession();
		if (KakaoManager.Instance) Destroy(KakaoManager.Instance.gameObject);
		GameObject go = new GameObject("KakaoManager");
		go.AddComponent<KakaoManager>();
	}
}
