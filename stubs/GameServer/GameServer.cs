// Stand-in for the game's servers: the session server (server groups, login, server list, guest
// accounts), the game server (game start and the requests the jobs send) and the web host, all on
// 127.0.0.1 at the ports of the game's settings. It is not the real server: it keeps one in-memory
// world loaded from world.json and answers each request with the packets the client parses, by the
// plain rule the request names. It reuses the game's packet classes and serializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using P = IG.NETWORK.Packet;

namespace GameServerStandIn
{
	public class Account
	{
		public revPck_MyInfoCharacter character = new revPck_MyInfoCharacter();
		public revPck_MyInfoState state = new revPck_MyInfoState();
		public short maxActingPower = 30;
		public int playTime;
		public byte vipLevel;
		public int rubyPayment;
		/// <summary>When the next acting power comes back (unix seconds; 0 while at the maximum).</summary>
		public int actingRefillAt;
		public bool privateProfile;
		public byte kakaoMsg = 1;
		public List<revPck_Pray.PrayStat> pray;
		public List<int> quests = new List<int>();
		public List<EquipItem> items = new List<EquipItem>();
		public List<EquipItem> equips = new List<EquipItem>();
		public List<revPck_EndingReadAlbum.AlbumInfo> album = new List<revPck_EndingReadAlbum.AlbumInfo>();
		public List<revPck_ReadCollection.Collection> collection = new List<revPck_ReadCollection.Collection>();
		public List<revPck_AppFriendList.FriendInfo> friends = new List<revPck_AppFriendList.FriendInfo>();
		public Dictionary<byte, List<EndingRank>> endingRanks = new Dictionary<byte, List<EndingRank>>();
		public sendPck_GpsUpdate gps;
		public int weeklyScore;
		public List<PetHelpRequest> petHelpRequests = new List<PetHelpRequest>();
		public List<EquipItem> pets = new List<EquipItem>();
		public revPck_Egg egg = new revPck_Egg { byLevel = 1 };
		public int eggPet;
		public byte equipPetSlot = 100;
		public byte maxPetSlot = 4;
		public int maxInvenSlot = 30;
		/// <summary>The pets placed outside; in world.json nEndTime is the seconds left from the load.</summary>
		public List<revPck_LoadPetFood.PetFood> petFoods = new List<revPck_LoadPetFood.PetFood>();
		public List<revPck_HelpList.HelpInfo> petHelps = new List<revPck_HelpList.HelpInfo>();
		public List<revPck_HelpList.HelpInfo> helps = new List<revPck_HelpList.HelpInfo>();
		public revPck_KFLastRank kfLastRank = new revPck_KFLastRank { szDate = string.Empty };
		public List<revPck_SchedlueFriendHelpList.FriendInfo> scheduleHelped = new List<revPck_SchedlueFriendHelpList.FriendInfo>();
		public List<InviteDaughterInfo> invites = new List<InviteDaughterInfo>();
		public List<InviteDaughterFeature> inviteFeatures = new List<InviteDaughterFeature>();
		public byte tiaraFlag;
		public int dayIndex;
		public List<revPck_EventStart> events = new List<revPck_EventStart>();
		/// <summary>Who invited this family to be friends.</summary>
		public List<string> invitedBy = new List<string>();
		/// <summary>The career chosen (the ending's group), the ending evaluated and the daughter ended (her card).</summary>
		public byte jobType = 1;
		public revPck_Ending ending;
		public revPck_EndingReadAlbum.AlbumInfo ended;
		/// <summary>The ending of the daughter being raised (0 while she has not ended).</summary>
		public int childEnding;
		/// <summary>The abilities of the daughters not being raised, by name.</summary>
		public Dictionary<string, revPck_MyInfoState> states = new Dictionary<string, revPck_MyInfoState>();
	}

	public class World
	{
		public List<ServerGroupData> groups = new List<ServerGroupData>();
		/// <summary>The servers of each group; a server's game port is the one at its index in the settings.</summary>
		public Dictionary<byte, List<revPck_ServerList.ServerInfo>> servers = new Dictionary<byte, List<revPck_ServerList.ServerInfo>>();
		public Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		public Account newAccount = new Account();
		public int nextGuest = 1;
		public List<revPck_KFGameTotalRank.KFTotalRanking> kfLastWeek = new List<revPck_KFGameTotalRank.KFTotalRanking>();
		public int nextSID = 1000;
		/// <summary>The store rows on sale for a limited count, and how many are left.</summary>
		public List<revPck_StoreTranOpen.EventItem> storeEvents = new List<revPck_StoreTranOpen.EventItem>();
		/// <summary>The billing orders already paid.</summary>
		public HashSet<string> paidOrders = new HashSet<string>();
		/// <summary>Seconds for one point of acting power to come back.</summary>
		public int actingRefillSec = 300;
	}

	/// <summary>One client connection: whose account it is and its socket id.</summary>
	public class Conn
	{
		public NetworkStream stream;
		public string account = string.Empty;
		public int sid;
		public bool game;
	}

	public partial class GameServer
	{
		static GameServer s_inst;
		/// <summary>The running stand-in, its world as it is now.</summary>
		public static GameServer Current { get { return s_inst; } }
		public static string Dir { get { return Path.Combine(AppContext.BaseDirectory, "GameServer"); } }

		public World world;
		public int sessionPort, webPort;
		int[] gamePorts;
		public readonly List<string> Log = new List<string>();
		readonly Dictionary<int, Action<Conn, revPacket>> handlers = new Dictionary<int, Action<Conn, revPacket>>();
		readonly Dictionary<int, string> pendingSID = new Dictionary<int, string>();
		readonly List<TcpClient> clients = new List<TcpClient>();
		readonly List<Conn> conns = new List<Conn>();
		readonly List<Timer> timers = new List<Timer>();

		/// <summary>Starts the stand-in once a process (HTTP_PROXY then points at its web host); every call loads the world anew.</summary>
		public static GameServer Start()
		{
			if (s_inst == null)
			{
				s_inst = new GameServer();
				s_inst.Listen();
			}
			s_inst.LoadWorld();
			Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + s_inst.webPort);
			return s_inst;
		}

		public void LoadWorld()
		{
			lock (this)
			{
				world = JsonConvert.DeserializeObject<World>(File.ReadAllText(Path.Combine(Dir, "world.json")));
				foreach (Account acc in world.accounts.Values)
					foreach (revPck_LoadPetFood.PetFood food in acc.petFoods) food.nEndTime += Now;
				pendingSID.Clear();
			}
		}

		static string Setting(string key, string def)
		{
			foreach (KeyValuePair<string, string> kv in ConfigMgr.ReadSettings())
				if (kv.Key == key) return kv.Value;
			return def;
		}

		void Listen()
		{
			sessionPort = int.Parse(Setting("ForcedSessionServPort", "15010"));
			gamePorts = Setting("GameServerPort", "15011").Split(',').Select(int.Parse).ToArray();
			webPort = int.Parse(Setting("WebProxyPort", "15012"));
			RegisterHandlers();
			Accept(sessionPort, c => Serve(c, false));
			foreach (int port in gamePorts) Accept(port, c => Serve(c, true));
			Accept(webPort, ServeWeb);
		}

		static void Accept(int port, Action<TcpClient> serve)
		{
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			var t = new Thread(() =>
			{
				while (true)
				{
					TcpClient c = listener.AcceptTcpClient();
					new Thread(() => serve(c)) { IsBackground = true }.Start();
				}
			});
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>Closes every open connection, as a server going down would.</summary>
		public void DropClients()
		{
			lock (clients)
			{
				foreach (TcpClient c in clients) c.Close();
				clients.Clear();
				conns.Clear();
			}
		}

		void Serve(TcpClient client, bool game)
		{
			lock (clients) clients.Add(client);
			var conn = new Conn { stream = client.GetStream(), game = game };
			lock (clients) conns.Add(conn);
			try
			{
				byte[] head = new byte[2];
				while (ReadFull(conn.stream, head, 2))
				{
					int length = head[0] | (head[1] << 8);
					byte[] data = new byte[length];
					data[0] = head[0];
					data[1] = head[1];
					if (length < 4 || !ReadFull(conn.stream, data, length - 2, 2)) break;
					var packet = new revPacket(data);
					Action<Conn, revPacket> handler;
					lock (this)
					{
						Log.Add(packet.byMain + "/" + packet.bySub);
						if (handlers.TryGetValue((packet.byMain << 8) | packet.bySub, out handler))
							handler(conn, packet);
					}
				}
			}
			catch (Exception)
			{
			}
			client.Close();
			lock (clients) { clients.Remove(client); conns.Remove(conn); }
		}

		static bool ReadFull(Stream s, byte[] buf, int count, int offset = 0)
		{
			while (count > 0)
			{
				int n = s.Read(buf, offset, count);
				if (n <= 0) return false;
				offset += n;
				count -= n;
			}
			return true;
		}

		void On(P main, P sub, Action<Conn, revPacket> handler)
		{
			handlers[((byte)main << 8) | (byte)sub] = handler;
		}

		static T Read<T>(revPacket packet) where T : new()
		{
			T data = new T();
			packet.makeClass(data);
			return data;
		}

		public static void Send(Conn conn, P main, P sub, object data = null)
		{
			var packet = new sendPacket((byte)main, (byte)sub);
			if (data != null) packet.InsertClass(data);
			Send(conn, packet);
		}

		/// <summary>A packet written field by field, as some parsers read it.</summary>
		public static void Send(Conn conn, sendPacket packet)
		{
			byte[] bytes = packet.Data;
			conn.stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>The account, made from the new-account template the first time it is seen.</summary>
		public Account GetAccount(string id)
		{
			Account acc;
			if (!world.accounts.TryGetValue(id, out acc))
			{
				acc = JsonConvert.DeserializeObject<Account>(JsonConvert.SerializeObject(world.newAccount));
				world.accounts[id] = acc;
			}
			return acc;
		}

		/// <summary>The new account's abilities, a copy.</summary>
		revPck_MyInfoState NewState()
		{
			return JsonConvert.DeserializeObject<revPck_MyInfoState>(JsonConvert.SerializeObject(world.newAccount.state));
		}

		void RegisterHandlers()
		{
			RegisterHudHandlers();
			RegisterItemHandlers();
			RegisterShopHandlers();
			RegisterAlbumHandlers();
			RegisterFriendHandlers();
			RegisterPetHandlers();
			// 세션: groups, then login with the server list, then the chosen game server's address.
			On(P.SESSION, P.SESSION_SERVERGROUP, (c, p) =>
			{
				c.account = Read<sendPck_Account>(p).szAccount;
				Send(c, P.SESSION, P.SESSION_SERVERGROUP, new revPck_ServerGroup { listGroup = world.groups });
			});
			On(P.SESSION, P.SESSION_SERVERLIST, (c, p) =>
			{
				sendPck_SessionLogin login = Read<sendPck_SessionLogin>(p);
				if (string.IsNullOrEmpty(login.szID) || string.IsNullOrEmpty(login.szPW)) return;
				c.account = login.szID;
				List<revPck_ServerList.ServerInfo> list;
				Send(c, P.SESSION, P.SESSION_SERVERLIST, new revPck_ServerList { listServer = world.servers.TryGetValue(login.bySerGroup, out list) ? list : new List<revPck_ServerList.ServerInfo>() });
			});
			On(P.SESSION, P.SESSION_GAMESERVER, (c, p) =>
			{
				int sid = world.nextSID++, server = Read<sendPck_Int>(p).dwValue;
				pendingSID[sid] = c.account;
				if (server < 0 || server >= gamePorts.Length) return;
				Send(c, P.SESSION, P.SESSION_GAMESERVER, new revPck_GameServer { szIP = "127.0.0.1", nPort = gamePorts[server], dwSID = sid });
			});
			On(P.SESSION, P.SESSION_GUESTLOGIN, (c, p) =>
			{
				string guest = "guest" + world.nextGuest++;
				GetAccount(guest);
				Send(c, P.SESSION, P.SESSION_GUESTLOGIN, new revPck_GuestLogin { szAccount = guest });
			});

			// 게임 시작: the character and its state, then the start.
			On(P.GAMESTART, 0, (c, p) =>
			{
				sendPck_GameStart start = Read<sendPck_GameStart>(p);
				string account;
				c.account = pendingSID.TryGetValue(start.dwSID, out account) ? account : start.szAccount;
				c.sid = start.dwSID;
				Account acc = GetAccount(c.account);
				acc.character.dwSID = c.sid;
				acc.character.szAccount = c.account;
				Send(c, P.MYINFO, P.MYINFO_CHARACTER, acc.character);
				Send(c, P.MYINFO, P.MYINFO_PLAYTIME, new revPck_PlayTime { dwPlayTime = acc.playTime });
				Send(c, P.MYINFO, P.MYINFO_STATE, acc.state);
				Send(c, P.MYINFO, P.MYINFO_INVENTORY, Inventory(acc));
				Send(c, P.ITEM, P.ITEM_EQUIP, Equips(acc));
				SendPets(c, acc);
				Send(c, P.FRIENDS, P.FRIENDS_APPFRIEND, new revPck_AppFriendList { listFriend = acc.friends });
				Send(c, P.FRIENDS, P.FRIENDS_FRIENDLIST, new revPck_AppFriendList { listFriend = acc.friends });
				SendRankScore(c, acc);
				Send(c, P.FRIENDS, P.FRIENDS_SCHEDULEHELPLIST, new revPck_SchedlueFriendHelpList { listFriend = acc.scheduleHelped });
				Send(c, P.FRIENDS, P.FRIENDS_KFLASTRANK, acc.kfLastRank);
				Send(c, P.FRIENDS, P.FRIENDS_REVHELPLIST, new revPck_HelpList { listHelp = acc.helps });
				Send(c, P.FRIENDS, P.FRIENDS_PETHELPREQUESTLIST, new revPck_PetHelpRequestList { listRequest = acc.petHelpRequests });
				Send(c, P.ENDINGBROWSE, P.ENDING_READBROWSE, EndingBits(acc, false));
				Send(c, P.ENDINGBROWSE, P.ENDING_READBROWSE2, EndingBits(acc, true));
				foreach (revPck_EventStart e in acc.events) Send(c, P.EVENT, P.EVENT_START, e);
				SendActingPower(c, acc);
				SendFamilyPoint(c, acc);
				Send(c, P.FRIENDS, P.FRIENDS_INVITATIONCOUNT, new sendPck_Int { dwValue = acc.invitedBy.Count });
				Send(c, P.GAMESTART, 0, new revPck_GameStart { byResult = 0 });
				// VIP 등급 알림, 방 손님과 밖의 펫: sent once the room is up, a second after the start.
				SendOnceRoomIsUp(() => { Send(c, P.MYINFO, P.MYINFO_VIPLEVEL, new revPck_VIPLevel { byVIPLevel = acc.vipLevel, nRubyPayment = acc.rubyPayment }); SendInvites(c, acc); SendPetFood(c, acc); });
			});

			// 캐릭터: the daughter leaves; a re-create makes a new one (the new account's daughter, with the asked name and a fresh id); the load answers her.
			On(P.CHARACTER, P.CHARACTER_LEAVE, (c, p) => Send(c, P.CHARACTER, P.CHARACTER_LEAVE, new revPck_CharacterLeave { byResult = 0 }));
			On(P.CHARACTER, P.CHARACTER_RE_CREATE, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				revPck_MyInfoCharacter ch = acc.character, born = world.newAccount.character;
				ch.ucid = world.nextSID++;
				ch.szChildName = Read<sendPck_CharacterReCreate>(p).szName;
				(ch.byAge, ch.wBirthYear, ch.byBirthMonth, ch.byBirthDay, ch.wYear, ch.byMonth, ch.byDay) = (born.byAge, born.wBirthYear, born.byBirthMonth, born.byBirthDay, born.wYear, born.byMonth, born.byDay);
				(ch.byHoroscope, ch.byBodyType, ch.byDiet) = (born.byHoroscope, born.byBodyType, born.byDiet);
				acc.state = NewState();
				Send(c, P.CHARACTER, P.CHARACTER_RE_CREATE, new revPck_CharacterReCreate { dwUcid = ch.ucid });
			});
			On(P.CHARACTER, P.CHARACTER_LOAD, (c, p) =>
			{
				Account acc = GetAccount(c.account);
				Send(c, P.MYINFO, P.MYINFO_CHARACTER, acc.character);
				Send(c, P.MYINFO, P.MYINFO_STATE, acc.state);
			});
		}

		/// <summary>Sends a second later, once the room the client enters is up (a connection gone by then is let be).</summary>
		void SendOnceRoomIsUp(Action send)
		{
			timers.Add(new Timer(_ => { lock (this) try { send(); } catch (Exception) { } }, null, 1000, Timeout.Infinite));
		}

		/// <summary>The web host, reached as an HTTP proxy: any URL is the file web/&lt;last path segment&gt;.</summary>
		void ServeWeb(TcpClient client)
		{
			using (client)
			using (NetworkStream ns = client.GetStream())
			{
				var reader = new StreamReader(ns);
				string request = reader.ReadLine();
				string line;
				long from = 0;
				while (!string.IsNullOrEmpty(line = reader.ReadLine()))
					if (line.StartsWith("Range: bytes=", StringComparison.OrdinalIgnoreCase))
						long.TryParse(line.Substring(13).Split('-')[0], out from);
				if (request == null) return;
				string url = request.Split(' ')[1];
				string name = Uri.UnescapeDataString(url.TrimEnd('/').Substring(url.TrimEnd('/').LastIndexOf('/') + 1));
				int q = name.IndexOf('?');
				if (q >= 0) name = name.Substring(0, q);
				string file = Path.Combine(Dir, "web", name);
				lock (this) Log.Add("GET " + url + (from > 0 ? " from " + from : ""));
				byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
				// 주소 찾기: the address of the district nearest the asked position (web/districts.txt: latitude, longitude, address).
				int at = url.IndexOf("latlng=");
				if (name == "xml" && at >= 0)
				{
					Func<string, double> num = v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
					double[] pos = url.Substring(at + 7).Split('&')[0].Split(',').Select(num).ToArray();
					string[] near = File.ReadAllLines(Path.Combine(Dir, "web", "districts.txt")).Select(l => l.Split('\t'))
						.OrderBy(d => Math.Pow(num(d[0]) - pos[0], 2) + Math.Pow(num(d[1]) - pos[1], 2)).First();
					body = System.Text.Encoding.UTF8.GetBytes(System.Text.RegularExpressions.Regex.Replace(System.Text.Encoding.UTF8.GetString(body), "<formatted_address>.*</formatted_address>", "<formatted_address>" + near[2] + "</formatted_address>"));
				}
				string status = File.Exists(file) ? "200 OK" : "404 Not Found";
				string range = string.Empty;
				if (from > 0 && from < body.Length)
				{
					// 이어받기: the bytes from the asked offset on.
					range = "Content-Range: bytes " + from + "-" + (body.Length - 1) + "/" + body.Length + "\r\n";
					byte[] rest = new byte[body.Length - from];
					Array.Copy(body, from, rest, 0, rest.Length);
					body = rest;
					status = "206 Partial Content";
				}
				byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\n" + range + "Connection: close\r\n\r\n");
				ns.Write(head, 0, head.Length);
				ns.Write(body, 0, body.Length);
			}
		}
	}
}
