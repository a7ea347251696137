using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using P = IG.NETWORK.Packet;

/// <summary>
/// 패킷 처리 (the core piece of PacketHandler): the TCP connection, a receive thread that queues whole
/// frames, and Update handing each frame to the parser registered for its (main, sub) id.
/// </summary>
public partial class PacketHandler : MonoBehaviour
{
	public static PacketHandler Instance;

	TcpClient client;
	NetworkStream stream;
	Thread threadReceive;
	Queue<byte[]> queueReceive = new Queue<byte[]>();
	EventFunc funcConnected;
	bool bConnected;
	bool bLost;
	public int nConnectType;
	public int nGameSID;

	// 답이 오지 않는 요청: sent without the wait image.
	static readonly int[] arrNoAnswer = { Key(P.MYINFO, P.MYINFO_POSX), Key(P.FRIENDS, P.FRIENDS_PRIVATEPROFILE), Key(P.FRIENDS2, P.FRIENDS2_KAKAOMSGSET),
		Key(P.FRIENDS, P.FRIENDS_TIARAFLAG), Key(P.FRIENDS, P.FRIENDS_GIFTREQUEST), Key(P.FRIENDS, P.FRIENDS_GPSUPDATE), Key(P.QUEST, P.QUEST_PURPOSETYPE),
		Key(P.FRIENDS2, P.FRIENDS2_INVITEINSERT), Key(P.FRIENDS2, P.FRIENDS2_INVITEUPDATE), Key(P.FRIENDS2, P.FRIENDS2_INVITEDELETE),
		Key(P.ENDINGBROWSE, P.ENDING_READSINGLE), Key((P)User.Packet.USER_REGION, 0), Key((P)User.Packet.USER_MOVE, 0), Key((P)User.Packet.USER_IN, 0),
		Key(P.FRIENDS, P.FRIENDS_WARPREQUEST), Key(P.WIZARD, P.WIZARD_CHATTINGOPTION), Key(P.ITEM, P.ITEM_MONEY), Key(P.ITEM, P.ITEM_USEALL),
		Key(P.ITEM, P.ITEM_GAMBLE), Key(P.ITEM, P.ITEM_CHANGEFACE), Key(P.ITEM, P.ITEM_BUY_GAMBLE_COIN) };

	delegate void Parser(revPacket packet);
	Dictionary<int, Parser> dicParser = new Dictionary<int, Parser>();

	void Awake()
	{
		Instance = this;
		RegisterParsers();
	}

	void OnDestroy()
	{
		Disconnect();
	}

	static int Key(P main, P sub)
	{
		return ((byte)main << 8) | (byte)sub;
	}

	void Register(P main, P sub, Parser parser)
	{
		dicParser[Key(main, sub)] = parser;
	}

	/// <summary>
	/// 접속: connects to ip:port (the previous connection is closed); callback runs on the next frame
	/// once connected. A failed connect shows the connection window's exit button.
	/// </summary>
	public void ServerConnect(string ip, int port, int nType, EventFunc callback)
	{
		Disconnect();
		nConnectType = nType;
		try
		{
			client = new TcpClient();
			client.Connect(ip, port);
			stream = client.GetStream();
			bConnected = true;
			bLost = false;
			funcConnected = callback;
			threadReceive = new Thread(ReceiveThread);
			threadReceive.IsBackground = true;
			threadReceive.Start(stream);
			Managers.DebugLog("ServerConnect " + ip + ":" + port);
			ShowWait(true, true);
		}
		catch (Exception e)
		{
			Managers.DebugLog("ServerConnect failed " + ip + ":" + port + " " + e.Message);
			bConnected = false;
			ShowLostConnection();
		}
	}

	public bool ConnectedSocket()
	{
		return bConnected && client != null && client.Connected;
	}

	public void Disconnect()
	{
		bConnected = false;
		// 먼저 비운다: the receive thread then sees a closed stream that is not the current one.
		NetworkStream ns = stream;
		TcpClient tc = client;
		stream = null;
		client = null;
		try
		{
			if (ns != null) ns.Close();
			if (tc != null) tc.Close();
		}
		catch (Exception)
		{
		}
		lock (queueReceive) queueReceive.Clear();
	}

	/// <summary>Frames are read whole (ushort length first) and queued for Update.</summary>
	void ReceiveThread(object param)
	{
		NetworkStream ns = (NetworkStream)param;
		try
		{
			byte[] head = new byte[2];
			while (true)
			{
				if (!ReadFull(ns, head, 0, 2)) break;
				int length = head[0] | (head[1] << 8);
				byte[] data = new byte[length];
				data[0] = head[0];
				data[1] = head[1];
				if (length < 4 || !ReadFull(ns, data, 2, length - 2)) break;
				lock (queueReceive) queueReceive.Enqueue(data);
			}
		}
		catch (Exception)
		{
		}
		if (ns == stream) bLost = true;
	}

	static bool ReadFull(NetworkStream ns, byte[] buf, int offset, int count)
	{
		while (count > 0)
		{
			int n = ns.Read(buf, offset, count);
			if (n <= 0) return false;
			offset += n;
			count -= n;
		}
		return true;
	}

	void Update()
	{
		if (funcConnected != null)
		{
			EventFunc func = funcConnected;
			funcConnected = null;
			ShowWait(true, false);
			func();
		}
		while (true)
		{
			byte[] data;
			lock (queueReceive)
			{
				if (queueReceive.Count == 0) break;
				data = queueReceive.Dequeue();
			}
			ShowWait(false, false);
			Dispatch(new revPacket(data));
		}
		if (bLost)
		{
			bLost = false;
			bConnected = false;
			Managers.DebugLog("connection lost");
			ShowLostConnection();
		}
	}

	void Dispatch(revPacket packet)
	{
		Parser parser;
		if (dicParser.TryGetValue((packet.byMain << 8) | packet.bySub, out parser))
			parser(packet);
		else
			Managers.DebugLog("no parser for packet " + packet.byMain + "/" + packet.bySub);
	}

	/// <summary>기다림 표시: NGConnect's wait image while connecting (forced) or waiting for an answer.</summary>
	void ShowWait(bool bForce, bool bShow)
	{
		if (!UIManager.Inst || !UIManager.Inst.ngConnect) return;
		if (bShow) UIManager.Inst.ngConnect.gameObject.SetActive(true);
		if (bForce) UIManager.Inst.ngConnect.ShowForceWaittingImg(bShow);
		else UIManager.Inst.ngConnect.ShowWaittingImg(bShow);
	}

	void ShowLostConnection()
	{
		if (UIManager.Inst && UIManager.Inst.ngConnect)
		{
			UIManager.Inst.ngConnect.gameObject.SetActive(true);
			UIManager.Inst.ngConnect.ShowExitWindow(true);
		}
	}

	/// <summary>보내기: the frame of main/sub with data's fields, logged.</summary>
	public void SendPacket(string szLog, byte byMain, byte bySub = 0, object data = null)
	{
		if (szLog.Length > 0) Managers.DebugLog(szLog);
		sendPacket packet = new sendPacket(byMain, bySub);
		if (data != null) packet.InsertClass(data);
		SendPck(packet.Data);
	}

	void Send(string szLog, P main, P sub, object data = null)
	{
		SendPacket(szLog, (byte)main, (byte)sub, data);
	}

	public void SendPck(byte[] data)
	{
		if (!ConnectedSocket())
		{
			Managers.DebugLog("not connected: packet dropped");
			return;
		}
		try
		{
			stream.Write(data, 0, data.Length);
			if (Array.IndexOf(arrNoAnswer, Key((P)data[2], (P)data[3])) < 0) ShowWait(false, true);
		}
		catch (Exception)
		{
			bLost = true;
		}
	}

	static sendPck_Account Account(string szAccount)
	{
		sendPck_Account data = new sendPck_Account();
		data.szAccount = szAccount ?? string.Empty;
		data.byLen = (byte)Managers.StrLength(data.szAccount);
		return data;
	}
}
