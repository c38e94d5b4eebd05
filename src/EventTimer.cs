using UnityEngine;

/// <summary>
/// 定时事件: Process runs once interval seconds of real time have passed since it was made, then
/// (once = false) again every interval. EventTimerManager ticks the events added to it; real time
/// is used so that slow motion (Time.timeScale) does not stretch the countdowns.
/// </summary>
public class EventTimer
{
	protected float interval;
	protected bool once;
	protected float startTime;

	public EventTimer(float interval, bool once)
	{
		this.interval = interval;
		this.once = once;
		startTime = Time.realtimeSinceStartup;
	}

	public bool IsOnce { get { return once; } }

	/// <summary>
	/// Whole seconds left until the event fires, rounded up; 0 once it is due.
	/// </summary>
	public int GetSurplusTime()
	{
		return Mathf.Max(0, Mathf.CeilToInt(startTime + interval - Time.realtimeSinceStartup));
	}

	/// <summary>
	/// True when due; a repeating event starts its next interval.
	/// </summary>
	public bool Tick()
	{
		if (Time.realtimeSinceStartup - startTime < interval)
		{
			return false;
		}
		startTime = Time.realtimeSinceStartup;
		return true;
	}

	/// <summary>
	/// What the event does when due. Countdown-only events (the windows read GetSurplusTime) keep it
	/// empty.
	/// </summary>
	public virtual void Process()
	{
	}
}
