using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands what the net manager's reader thread received (replies and connection events) to the
/// handler on the main thread, in arrival order, and flushes the requests queued for sending. After a
/// break protocol (MessageHandler.SetBreakProtocol, e.g. the scene loads) the rest waits a frame.
/// </summary>
public class MessageQueue : MonoBehaviour
{
	private NetManager netManager;
	private readonly Queue<Message> queue = new Queue<Message>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SetNetManager(NetManager netManager)
	{
		this.netManager = netManager;
	}

	/// <summary>Called from the reader thread.</summary>
	public void Add(Message msg)
	{
		lock (queue)
		{
			queue.Enqueue(msg);
		}
	}

	void Update()
	{
		if (netManager == null)
		{
			return;
		}
		netManager.Flush();
		while (true)
		{
			Message msg;
			lock (queue)
			{
				if (queue.Count == 0)
				{
					break;
				}
				msg = queue.Dequeue();
			}
			if (netManager.Dispatch(msg))
			{
				break;
			}
		}
	}
}
