using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// TCP client of the login or game server (framing in Message.cs). ConnectServer connects on a
/// thread, which then reads packets and queues them on MessageQueue, together with the connection
/// events (Message.NET_*). Send only queues; Flush writes the queue on the main thread once the
/// connection is up (MessageQueue calls it each frame, CloseConnect before it closes).
/// </summary>
public class NetManager
{
	private MessageHandler messageHandler;
	private MessageQueue messageQueue;
	private TcpClient client;
	private NetworkStream stream;
	private readonly Queue<Message> sendQueue = new Queue<Message>();

	/// <summary>The account's id from the login reply and the role in play (MessageHandler.SetRoleID).</summary>
	public static long userid;
	public static long roleid;

	public string ip;
	public int port;

	public NetManager(MessageHandler messageHandler, MessageQueue messageQueue)
	{
		this.messageHandler = messageHandler;
		this.messageQueue = messageQueue;
	}

	/// <summary>True while a connection is up or being made.</summary>
	public bool IsOpen()
	{
		return client != null;
	}

	public void ConnectServer(string ip, int port)
	{
		CloseConnect();
		this.ip = ip;
		this.port = port;
		TcpClient c = new TcpClient();
		client = c;
		Thread thread = new Thread(() => Run(c, ip, port));
		thread.IsBackground = true;
		thread.Start();
	}

	public void CloseConnect()
	{
		Flush();
		TcpClient c;
		lock (sendQueue)
		{
			c = client;
			client = null;
			stream = null;
			sendQueue.Clear();
		}
		if (c != null)
		{
			c.Close();
		}
	}

	/// <summary>Dropped when there is no connection and none is being made.</summary>
	public void Send(Message msg)
	{
		if (client == null)
		{
			return;
		}
		lock (sendQueue)
		{
			sendQueue.Enqueue(msg);
		}
	}

	public void Flush()
	{
		NetworkStream s = stream;
		if (s == null)
		{
			return;
		}
		try
		{
			while (true)
			{
				Message msg;
				lock (sendQueue)
				{
					if (sendQueue.Count == 0)
					{
						return;
					}
					msg = sendQueue.Dequeue();
				}
				byte[] packet = msg.ToBytes();
				s.Write(packet, 0, packet.Length);
			}
		}
		catch (Exception e)
		{
			Lost(client, Message.NET_SOCKET_ERROR, e);
		}
	}

	/// <summary>Hands a queued reply or event to the handler (main thread); true after a break protocol.</summary>
	public bool Dispatch(Message msg)
	{
		messageHandler.OnMessage(msg);
		return messageHandler.IsBreakProtocol(msg.type);
	}

	private void Run(TcpClient c, string ip, int port)
	{
		NetworkStream s;
		try
		{
			c.Connect(ip, port);
			s = c.GetStream();
		}
		catch (Exception e)
		{
			lock (sendQueue)
			{
				if (client != c)
				{
					return;
				}
				client = null;
				sendQueue.Clear();
			}
			Debuger.Log("NetManager: connect " + ip + ":" + port + " failed: " + e.Message);
			messageQueue.Add(new Message(Message.NET_CONNECT_FAILED));
			return;
		}
		lock (sendQueue)
		{
			if (client != c)
			{
				c.Close();
				return;
			}
			stream = s;
		}
		messageQueue.Add(new Message(Message.NET_CONNECTED));
		byte[] header = new byte[6];
		try
		{
			while (true)
			{
				if (!ReadFully(s, header))
				{
					Lost(c, Message.NET_DISCONNECTED, null);
					return;
				}
				int len = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
				short code = (short)((header[4] << 8) | header[5]);
				byte[] body = new byte[len];
				if (!ReadFully(s, body))
				{
					Lost(c, Message.NET_DISCONNECTED, null);
					return;
				}
				messageQueue.Add(new Message(code, body));
			}
		}
		catch (Exception e)
		{
			Lost(c, Message.NET_SOCKET_ERROR, e);
		}
	}

	private static bool ReadFully(NetworkStream s, byte[] buf)
	{
		int off = 0;
		while (off < buf.Length)
		{
			int n = s.Read(buf, off, buf.Length - off);
			if (n <= 0)
			{
				return false;
			}
			off += n;
		}
		return true;
	}

	/// <summary>Reports the loss of the current connection once; a connection closed on purpose stays quiet.</summary>
	private void Lost(TcpClient c, short netEvent, Exception e)
	{
		lock (sendQueue)
		{
			if (c == null || client != c)
			{
				return;
			}
			client = null;
			stream = null;
			sendQueue.Clear();
		}
		if (e != null)
		{
			Debuger.Log("NetManager: " + ip + ":" + port + " " + e.Message);
		}
		c.Close();
		messageQueue.Add(new Message(netEvent));
	}
}
