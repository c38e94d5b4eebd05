using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定时事件管理: Control adds it to its own object; every frame each due event is processed, and
/// one-shot events are then dropped. An event deleted before it is due never fires.
/// </summary>
public class EventTimerManager : MonoBehaviour
{
	private List<EventTimer> timers = new List<EventTimer>();

	public void Add(EventTimer timer)
	{
		timers.Add(timer);
	}

	public void Del(EventTimer timer)
	{
		timers.Remove(timer);
	}

	void Update()
	{
		// A copy, since Process may add or delete events; one deleted by an earlier event this
		// frame is skipped.
		foreach (EventTimer timer in timers.ToArray())
		{
			if (!timers.Contains(timer) || !timer.Tick())
			{
				continue;
			}
			if (timer.IsOnce)
			{
				timers.Remove(timer);
			}
			timer.Process();
		}
	}
}
