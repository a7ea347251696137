/*
 * Logs a player into the session server and then asks it for a game server. Awake picks the path.
 * Guests connect with LoginGuest as the callback. Mobile users reuse the profile's user ID and
 * call ServerConnect. Desktop users type an ID and password into the OnGUI login window.
 * ServerConnect resolves the session host for the platform and connects with LoginUser as the
 * callback, which sends a server-group check for the shared static ID. On desktop, SetServerList
 * opens a UIServer window, and OnGUI sends the server picked there.
 */
using UnityEngine;
using System.Collections;

public class SessionLogin : MonoBehaviour {
    /// <summary>
    /// Window IDs for GUI.Window start above BaseID, so Login is 20001 and the later members follow
    /// in order: Option 20002, Server 20003, Loading 20004.
    /// </summary>
    public enum WindowID
    {
        BaseID = 20000,
        Login = BaseID + 1,
        Option,
        Server,
        Loading
    }
    /// <summary>
    /// Static login state read by ServerConnect and LoginUser; ServerConnect does nothing unless
    /// both ID and Password are non-empty.
    /// </summary>
    public static string ID = string.Empty;
    public static string Password = string.Empty;

    public static int gamever = 100000;
    public static string pcroomid = string.Empty;
    public static byte sflag = 0;
    public static byte sergroup = 1;

    /// <summary>
    /// Characters refused in the typed ID; DrawLogin throws away any edit that contains one of
    /// them.
    /// </summary>
    private static char[] except = { '`', '~', '!', '@', '#', '$', '%', '^', '&', '*', '(', ')', '-', '_', '=', '+', '\\', '|', '[', '{', ']', '}', ';', ':', '\'', '"', ',', '<', '.', '>', '/', '?', '"', ';' };

    /// <summary>
    /// Created by SetServerList, so it stays null until a server list has been passed in.
    /// </summary>
    private UIServer uiServer;

    /// <summary>
    /// Polls once per frame until Managers.mProfile is set, then copies the user ID from it and
    /// connects; Awake starts it when the profile is not ready yet.
    /// </summary>
    IEnumerator CheckProfile()
    {
        while (Managers.mProfile == null)
        {
            yield return null;
        }


        ID = Managers.mProfile.szUserID;
        ServerConnect();
    }

	void Awake(){
        // A guest connects here only when the forced-server setting is on or the player runs on
        // iPhone, and in both cases the connect callback is LoginGuest rather than LoginUser.
        if (KakaoManager.bGuest)
        {
            if (ConfigMgr.bForcedServerLogin)
            {
                // The forced host name is resolved through DNS, and the first address in the
                // result is used with the configured port.
                System.Net.IPHostEntry he = System.Net.Dns.GetHostByName(ConfigMgr.szForcedSessionServIP);
                string addr = he.AddressList[0].ToString();
                Managers.Packet.ServerConnect(addr, ConfigMgr.iForcedSessionServPort, 0, LoginGuest);
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone, the host and port depend on whether a review server is set and on the
                // download route. Without a review server the port is random: the int overload of
                // Random.Range excludes its upper bound, so it yields 16100 to 16104, or 17100 to
                // 17104.
                if (KakaoManager.Instance.iMarketReviewSrv != 0)
                {
                    if (KakaoManager.Instance.iDownloadRoute == 11 || KakaoManager.Instance.iDownloadRoute == 12 || KakaoManager.Instance.iDownloadRoute == 13)
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("session.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, 17000, 0, LoginGuest);
                    }
                    else
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("iospbsession.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, 18000, 0, LoginGuest);
                    }
                }
                else
                {
                    if (KakaoManager.Instance.iDownloadRoute == 11 || KakaoManager.Instance.iDownloadRoute == 12 || KakaoManager.Instance.iDownloadRoute == 13)
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("iossession.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, Random.Range(16100, 16105), 0, LoginGuest);
                    }
                    else
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("iospbsession.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, Random.Range(17100, 17105), 0, LoginGuest);
                    }
                }
            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Mobile logins use the fixed password "1" with the profile's user ID, which is
                // enough for ServerConnect's non-empty check.
                Password = "1";

                if (Managers.mProfile == null)
                {
                    // The profile is not loaded yet, so the coroutine finishes the login later and
                    // Awake stops here.
                    StartCoroutine("CheckProfile");
                    return;
                }
                else
                    ID = Managers.mProfile.szUserID;

                // With an empty user ID, the code falls through to the lines below and clears ID
                // and Password, the same as the desktop path.
                if(ID != string.Empty)
                {
                    ServerConnect();
                    return;
                }
            }

            // Desktop start: both fields begin empty, and IME composition stays off while typing;
            // OnDestroy turns it back to Auto.
            ID = string.Empty;
            Password = string.Empty;
            Input.imeCompositionMode = IMECompositionMode.Off;
        }
	}
	
    /// <summary>
    /// Calls itself again through Invoke once a second until the packet socket reports connected,
    /// then requests the server list.
    /// </summary>
    private void reServerlist() {
        if (!Managers.Packet.ConnectedSocket()) {
            Invoke("reServerlist", 1f);
            return;
        }
        Managers.Packet.sendSessionLoginServerlist();
    }

    /// <summary>
    /// Restores the IME mode that Awake turned off for the desktop login form.
    /// </summary>
    private void OnDestroy() {
        Input.imeCompositionMode = IMECompositionMode.Auto;
    }
    /// <summary>
    /// Mobile builds draw no IMGUI windows, so only the desktop server window is repositioned.
    /// </summary>
    public void Rerect() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            return;

        uiServer.Rerect();
    }

    void OnGUI() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            return;

		Rate.ScaleGUI();
        // Setting GUI.skin to null selects Unity's built-in skin, so the font DrawLogin assigns
        // goes on that skin.
        GUI.skin = null;
        GUI.Window((int)WindowID.Login, new Rect(390, 160, 500, 400), DrawLogin, string.Empty);

        // 서버 창: a server picked there is the game server asked for.
        if (uiServer != null && uiServer.active)
        {
            // GUI.changed is cleared first so that only a change made while drawing the server
            // window counts as a pick. The window then closes, and Managers.nServerSelect, which
            // UIServer.SubDraw writes, is sent as the chosen server.
            GUI.changed = false;
            uiServer.Draw();
            if (GUI.changed)
            {
                uiServer.active = false;
                Managers.Packet.sendSessionLoginGameserver(Managers.nServerSelect);
            }
        }
    }

    /// <summary>
    /// 서버 목록 (desktop): the server window lists them.
    /// </summary>
    public void SetServerList(System.Collections.Generic.List<revPck_ServerList.ServerInfo> listServer)
    {
        // A new window replaces any earlier one, and each entry starts unselected with the
        // server's index and name.
        uiServer = new UIServer((int)WindowID.Server);
        foreach (revPck_ServerList.ServerInfo info in listServer)
            uiServer.serverSel.Add(new UIServer.ServerSel(info.nIndex, false, info.szName));
        uiServer.active = true;
    }

    void DrawLogin(int id)
    {
        GUI.skin.font = UICommon.fontBig;
        // Records whether the current event is a Return key press; the focus handling below
        // depends on it.
        bool isEnter = false;

        switch ((WindowID)id)
        {
            case WindowID.Login:
                if (Event.current.Equals(Event.KeyboardEvent("return")))
                    isEnter = true;

                GUI.SetNextControlName("id");
                string tempStr = GUI.TextField(new Rect(30, 100, 440, 74), ID);

                // A typed edit is kept only if it holds none of the except characters; for
                // example, typing "!" after "ab" leaves ID as "ab".
                if (GUI.changed)
                {
                    if (tempStr.IndexOfAny(except) == -1)
                        ID = tempStr;
                }

                GUI.SetNextControlName("pw");
                Password = GUI.PasswordField(new Rect(30, 180, 440, 74), Password, '*');

                // OK calls ServerConnect, which returns at once if ID or Password is still empty.
                if (GUI.Button(new Rect(150, 280, 200, 80), "OK"))
                    ServerConnect();

				// Return on the ID field moves focus to the password field once an ID exists.
				// Return on the password field logs in once a password exists. With neither field
				// focused, focus goes to the first empty field.
				switch(GUI.GetNameOfFocusedControl()){
					case "id":
						if(isEnter)
							if(ID != string.Empty)
								GUI.FocusControl("pw");
						break;
					case "pw":
						if(isEnter)
							if(Password != string.Empty)
								ServerConnect();
						break;
					default:
						if(ID == string.Empty)
							GUI.FocusControl("id");
						else if(Password == string.Empty)
							GUI.FocusControl("pw");
						break;
				}
                break;
        }
    }

    /// <summary>
    /// Maps a Unity LogType to a byte code: Log 1, Warning 2, Assert 3, Error 4, Exception 5, and
    /// any other value 0.
    /// </summary>
    private byte convertDebugType(LogType type)
    {
        switch (type)
        {
            case LogType.Log:
                return 1;
            case LogType.Warning:
                return 2;
            case LogType.Assert:
                return 3;
            case LogType.Error:
                return 4;
            case LogType.Exception:
                return 5;
            default:
                return 0;
        }
    }
    public static void ServerConnect()
    {
        // The button sound plays only for an attempt that gets past this check.
        if (ID == string.Empty || Password == string.Empty)
            return;

        Managers.Audio.PushButtonSnd();


        // The forced-server setting overrides every platform choice below.
        if (ConfigMgr.bForcedServerLogin)
        {
            System.Net.IPHostEntry he = System.Net.Dns.GetHostByName(ConfigMgr.szForcedSessionServIP);
            string addr = he.AddressList[0].ToString();
            Managers.Packet.ServerConnect(addr, ConfigMgr.iForcedSessionServPort, 0, LoginUser);
        }
        else 
        {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {

                if (KakaoManager.Instance.iMarketReviewSrv != 0)
                {
                    if (KakaoManager.Instance.iDownloadRoute == 11 || KakaoManager.Instance.iDownloadRoute == 12 || KakaoManager.Instance.iDownloadRoute == 13)
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("session.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, 17000, 0, LoginUser);
                    }
                    else
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("iospbsession.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, 18000, 0, LoginUser);
                    }
                }
                else
                {
                    if (KakaoManager.Instance.iDownloadRoute == 11 || KakaoManager.Instance.iDownloadRoute == 12 || KakaoManager.Instance.iDownloadRoute == 13)
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("iossession.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, Random.Range(16100, 16105), 0, LoginUser);
                    }
                    else
                    {
                        System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("iospbsession.game.example");
                        string addr = he.AddressList[0].ToString();
                        Managers.Packet.ServerConnect(addr, Random.Range(17100, 17105), 0, LoginUser);
                    }
                }
			}			
            else if (Application.platform == RuntimePlatform.Android)
            {
                // Android uses port 15000 when a review server is set; otherwise it picks a random
                // port from 15100 to 15104.
                if (KakaoManager.Instance.iMarketReviewSrv != 0)
                {
                    System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("session.game.example");
                    string addr = he.AddressList[0].ToString();
                    Managers.Packet.ServerConnect(addr, 15000, 0, LoginUser);
                }
                else
                {
                    System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("ansession.game.example");
                    string addr = he.AddressList[0].ToString();
                    Managers.Packet.ServerConnect(addr, Random.Range(15100, 15105), 0, LoginUser);
                }
            }
            else
            {
                // Any other platform, including desktop and the editor, uses port 15000.
                System.Net.IPHostEntry he = System.Net.Dns.GetHostByName("session.game.example");
                string addr = he.AddressList[0].ToString();
                Managers.Packet.ServerConnect(addr, 15000, 0, LoginUser);
            }
        }
    }
	
    /// <summary>
    /// Connect callback for registered users and the last step for guests: sends the server-group
    /// check for whatever ID is set at that moment.
    /// </summary>
    public static void LoginUser()
    {
        Managers.Packet.SendCheckServerGroup(ID);
    }

    public void ParseGuestLogin(string szAccount)
    {
        // The guest account is saved under the PlayerPrefs key "GuestAccount" and flushed to disk
        // at once.
        PlayerPrefs.SetString("GuestAccount", szAccount);
        PlayerPrefs.Save();

        // Builds a "Guest" profile and family record for the account and sets the fixed password
        // "1", then goes straight to LoginUser on the existing connection.
        Managers.mProfile = new KakaoProfile(szAccount, "Guest", string.Empty, false, true);
        Managers.FamilyData.Userid = szAccount;
        Managers.FamilyData.szName = "Guest";

        // LoginGuest checks this value on later connects to decide whether a new account is
        // needed.
        KakaoManager.szGuestAccount = szAccount;
        ID = szAccount;
        Password = "1";

        LoginUser();
    }

    /// <summary>
    /// Connect callback for guests. With no stored guest account it asks the server for a new one;
    /// otherwise it rebuilds the guest profile from the stored account and goes on to LoginUser.
    /// </summary>
    void LoginGuest()
    {
        if (KakaoManager.szGuestAccount == string.Empty)
        {
            Managers.Packet.SendReqGuestLogin();
        }
        else
        {
            Managers.FamilyData.Userid = KakaoManager.szGuestAccount;
            Managers.mProfile = new KakaoProfile(KakaoManager.szGuestAccount, "Guest", string.Empty, false, true);

            ID = KakaoManager.szGuestAccount;
            Password = "1";

            LoginUser();
        }
    }

}
