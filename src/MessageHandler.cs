using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// First stop of every reply: keeps the awaited-reply state (EnableSendingStatus, polled by
/// NetworkReqGUI), reads the login server's replies and hands them to IMessageEvent, and passes game
/// replies on to IMessageEvent.OnMessage. The login server (loginHost:loginPort, set from
/// Resources/Config.txt) speaks the same TCP framing as the game servers (Message.cs).
/// Login server bodies: S2C_LOGIN (answers C2S_LOGIN and C2S_CHANNEL_LOGIN) = short state, and on
/// state 0: long user id, string account, string announcement, int last server id (-1 none),
/// string phone, string email, short count x (int id, string name, string ip, int port, byte type,
/// byte status), short count x int recently used server id. The other replies (register, modify and find password, activation,
/// select server, logout) start with a short state: 0 success, -1 refused, -2 server error.
/// </summary>
public class MessageHandler
{
	public static string loginHost = "127.0.0.1";
	public static int loginPort;

	public const short RET_SUCCESS = 0;
	public const short RET_ERROR = -1;
	public const short RET_SERVER_ERROR = -2;

	//登录服务器
	public const short C2S_LOGIN = 500;
	public const short C2S_REGISTER = 501;
	public const short C2S_MODIFY_PASSWORD = 502;
	public const short C2S_FIND_PASSWORD = 503;
	public const short C2S_LOGIN_ACTIVE = 504;
	public const short C2S_CHANNEL_LOGIN = 505;
	//游戏服务器
	public const short C2S_LOGOUT = 506;
	public const short C2S_HEART_PACKET = 508;
	public const short C2S_SELECT_SERVER = 509;		//连接游戏服务器后的第一条消息

	public const short S2C_LOGIN = 10500;
	public const short S2C_REGISTER = 10501;
	public const short S2C_MODIFY_PASSWORD = 10502;
	public const short S2C_FIND_PASSWORD = 10503;
	public const short S2C_LOGIN_ACTIVE = 10504;
	public const short S2C_LOGOUT = 10506;
	public const short S2C_SELECT_SERVER = 10509;

	/// <summary>Seconds an awaited reply may take before NetworkReqGUI reports a delay.</summary>
	public const float REQ_TIMEOUT = 10f;

	public static ServerList serverList = new ServerList();

	// 协议请求状态：-2 无, 1 等待回复, 0 已收到(读过一次后回到 -2), -1 超时(读过一次后为 0)
	private static int reqState = -2;
	private static int reqProtocol;
	private static float reqTime;

	private IMessageEvent messageEvent;
	private NetManager netManager;
	private HashSet<int> breakProtocols = new HashSet<int>();
	private bool isChannelLogin;
	private string account;
	private string password;

	public MessageHandler(IMessageEvent messageEvent)
	{
		this.messageEvent = messageEvent;
	}

	public void SetNetManager(NetManager netManager)
	{
		this.netManager = netManager;
	}

	/// <summary>Marks the reply protocol as awaited: input stays off until it arrives or times out.</summary>
	public static void EnableSendingStatus(int protocol)
	{
		reqProtocol = protocol;
		reqState = 1;
		reqTime = Time.realtimeSinceStartup;
	}

	public static int isHaveReq()
	{
		int state = reqState;
		if (state == 1 && Time.realtimeSinceStartup - reqTime > REQ_TIMEOUT)
		{
			reqState = 0;
			return -1;
		}
		if (state == 0)
		{
			reqState = -2;
		}
		return state;
	}

	public static int GetReqProtocol()
	{
		return reqProtocol;
	}

	/// <summary>After a break protocol MessageQueue leaves the remaining replies to the next frame.</summary>
	public void SetBreakProtocol(int protocol)
	{
		breakProtocols.Add(protocol);
	}

	public bool IsBreakProtocol(int protocol)
	{
		return breakProtocols.Contains(protocol);
	}

	public ServerList GetServerList()
	{
		return serverList;
	}

	public void SetRoleID(long roleID)
	{
		NetManager.roleid = roleID;
	}

	public bool IsLoginServer()
	{
		return netManager.ip == loginHost && netManager.port == loginPort;
	}

	private void SendToLoginServer(Message msg, int replyProtocol)
	{
		if (!netManager.IsOpen() || !IsLoginServer())
		{
			netManager.ConnectServer(loginHost, loginPort);
		}
		msg.Send();
		EnableSendingStatus(replyProtocol);
	}

	public void Login(string account, string password)
	{
		this.account = account;
		this.password = password;
		isChannelLogin = false;
		Message msg = new Message(C2S_LOGIN);
		msg.PutString(account);
		msg.PutString(password);
		msg.PutString(Config.ver);
		SendToLoginServer(msg, S2C_LOGIN);
	}

	public void ChannelLogin(string channelID, string ver, string packageID, string packageCode, string token)
	{
		isChannelLogin = true;
		Message msg = new Message(C2S_CHANNEL_LOGIN);
		msg.PutString(channelID);
		msg.PutString(ver);
		msg.PutString(packageID);
		msg.PutString(packageCode);
		msg.PutString(token);
		SendToLoginServer(msg, S2C_LOGIN);
	}

	public void Register(string account, string password)
	{
		Message msg = new Message(C2S_REGISTER);
		msg.PutString(account);
		msg.PutString(password);
		SendToLoginServer(msg, S2C_REGISTER);
	}

	public void ModifyPassword(string account, string oldPassword, string newPassword)
	{
		Message msg = new Message(C2S_MODIFY_PASSWORD);
		msg.PutString(account);
		msg.PutString(oldPassword);
		msg.PutString(newPassword);
		SendToLoginServer(msg, S2C_MODIFY_PASSWORD);
	}

	public void FindPassword(string account, string email)
	{
		Message msg = new Message(C2S_FIND_PASSWORD);
		msg.PutString(account);
		msg.PutString(email);
		SendToLoginServer(msg, S2C_FIND_PASSWORD);
	}

	public void LoginActive(string cdkey)
	{
		Message msg = new Message(C2S_LOGIN_ACTIVE);
		msg.PutString(account);
		msg.PutString(cdkey);
		SendToLoginServer(msg, S2C_LOGIN_ACTIVE);
	}

	/// <summary>First message on a game server connection: who logs in to which server.</summary>
	public void SelectServer(int serverID)
	{
		Message msg = new Message(C2S_SELECT_SERVER);
		msg.PutLong(NetManager.userid);
		msg.PutInt(serverID);
		msg.Send();
		EnableSendingStatus(S2C_SELECT_SERVER);
	}

	public void Logout()
	{
		Message msg = new Message(C2S_LOGOUT);
		msg.PutLong(NetManager.roleid);
		msg.Send();
	}

	/// <summary>Keeps a game server connection alive (SendHeartPacketEvent).</summary>
	public void SendHeartPacket()
	{
		if (netManager.IsOpen() && !IsLoginServer())
		{
			Message msg = new Message(C2S_HEART_PACKET);
			msg.PutLong(NetManager.roleid);
			msg.Send();
		}
	}

	public void OnMessage(Message msg)
	{
		// The awaited reply came, or the connection failed or dropped and none will come: either way
		// NetworkReqGUI gives the input back.
		if (reqState == 1 && (msg.type == reqProtocol || msg.type < 0 && msg.type != Message.NET_CONNECTED))
		{
			reqState = 0;
		}
		switch (msg.type)
		{
		case Message.NET_CONNECTED:
			messageEvent.OnConnected(true);
			if (!IsLoginServer())
			{
				messageEvent.OnSendFirstMsg(netManager.ip, netManager.port);
			}
			break;
		case Message.NET_CONNECT_FAILED:
			messageEvent.OnConnected(false);
			break;
		case Message.NET_DISCONNECTED:
			messageEvent.OnDisconnected();
			break;
		case Message.NET_SOCKET_ERROR:
			messageEvent.OnSocketError(msg.type);
			break;
		case S2C_LOGIN:
			ReadLogin(msg);
			break;
		case S2C_REGISTER:
			messageEvent.OnRegister(msg);
			break;
		case S2C_MODIFY_PASSWORD:
			messageEvent.OnModifyPassword(msg);
			break;
		case S2C_FIND_PASSWORD:
			messageEvent.OnFindPassword(msg);
			break;
		case S2C_LOGIN_ACTIVE:
			// An activated account logs in again with what it last tried.
			if (messageEvent.OnLoginActive(msg.GetShort()))
			{
				Login(account, password);
			}
			break;
		case S2C_SELECT_SERVER:
			messageEvent.OnSelectServer(msg);
			break;
		case S2C_LOGOUT:
			messageEvent.OnLoginOut(msg.GetShort());
			break;
		default:
			messageEvent.OnMessage(msg.type, msg);
			break;
		}
	}

	private void ReadLogin(Message msg)
	{
		short state = msg.GetShort();
		if (state == RET_SUCCESS)
		{
			NetManager.userid = msg.GetLong();
			string loginAccount = msg.GetString();
			if (isChannelLogin)
			{
				messageEvent.OnChannelServer(loginAccount);
			}
			serverList.ServerAnnouncement = msg.GetString();
			int lastServer = msg.GetInt();
			string phone = msg.GetString();
			string email = msg.GetString();
			ServerInfo[] servers = new ServerInfo[msg.GetShort()];
			for (int i = 0; i < servers.Length; i++)
			{
				ServerInfo server = new ServerInfo();
				server.id = msg.GetInt();
				server.name = msg.GetString();
				server.ip = msg.GetString();
				server.port = msg.GetInt();
				server.type = msg.GetByte();
				server.status = msg.GetByte();
				servers[i] = server;
			}
			int[] lastServers = new int[msg.GetShort()];
			for (int i = 0; i < lastServers.Length; i++)
			{
				lastServers[i] = msg.GetInt();
			}
			serverList.SetServers(servers, lastServer, lastServers);
			messageEvent.OnLogin(state);
			messageEvent.OnServerList(servers, lastServer, phone, email);
		}
		else
		{
			messageEvent.OnLogin(state);
		}
	}

	/// <summary>The servers of the last login reply and the one this client entered.</summary>
	public class ServerList
	{
		public string ServerAnnouncement = string.Empty;
		private ServerInfo[] servers = new ServerInfo[0];
		private int lastServerID = -1;
		private int[] lastServerIDs = new int[0];
		private ServerInfo curLoginServer;

		public void SetServers(ServerInfo[] servers, int lastServerID, int[] lastServerIDs)
		{
			this.servers = servers;
			this.lastServerID = lastServerID;
			this.lastServerIDs = lastServerIDs;
		}

		public ServerInfo[] GetAllServer()
		{
			return servers;
		}

		public int LastServerID()
		{
			return lastServerID;
		}

		public ServerInfo[] GetLastServers()
		{
			List<ServerInfo> list = new List<ServerInfo>();
			foreach (int id in lastServerIDs)
			{
				ServerInfo server = GetServerByID(id);
				if (server != null)
				{
					list.Add(server);
				}
			}
			return list.ToArray();
		}

		public ServerInfo GetServerByID(int id)
		{
			foreach (ServerInfo server in servers)
			{
				if (server.id == id)
				{
					return server;
				}
			}
			return null;
		}

		/// <summary>
		/// The listed server this client connected to. The server windows connect with the chosen
		/// entry's own address string, so of several servers on one address it is the chosen one.
		/// </summary>
		public void SetCurLoginServer(string ip, int port)
		{
			curLoginServer = null;
			foreach (ServerInfo server in servers)
			{
				if (ReferenceEquals(server.ip, ip) && server.port == port)
				{
					curLoginServer = server;
					return;
				}
			}
		}

		public ServerInfo GetCurLoginSever()
		{
			return curLoginServer;
		}
	}
}
