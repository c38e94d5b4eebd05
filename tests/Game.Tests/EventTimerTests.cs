/*
 * Drives an EventTimerManager through PlayerLoop.Update frames: a one-shot Counter due in 0.3 s
 * must fire exactly once and no earlier, while one deleted before any frame must never fire.
 */
using System.IO;
using System.Threading;
using Xunit;
using UnityEngine;

public class EventTimerTests
{
	/// <summary>
	/// Counts Process calls and keeps the real time of the last one, so the test checks both how
	/// often and when it fired.
	/// </summary>
	class Counter : EventTimer
	{
		public int fired;
		public float firedAt;

		public Counter(float interval, bool once) : base(interval, once)
		{
		}

		public override void Process()
		{
			fired++;
			firedAt = Time.realtimeSinceStartup;
		}
	}

	[Fact]
	public void TimedEventFiresOnceAtItsTimeAndADeletedOneNever()
	{
		string dir = Path.Combine(Path.GetTempPath(), "eventtimer-tests");
		PlayerLoop.Setup(Path.Combine(dir, "Resources"), Path.Combine(dir, "run"));
		EventTimerManager manager = new GameObject("Control").AddComponent<EventTimerManager>();

		float start = Time.realtimeSinceStartup;
		Counter timed = new Counter(0.3f, true);
		Counter deleted = new Counter(0.1f, true);
		manager.Add(timed);
		manager.Add(deleted);
		// Deleted before the first frame, so it is never run.
		manager.Del(deleted);

		// Frames well before the time: nothing fires yet.
		PlayerLoop.Update();
		PlayerLoop.Update();
		Assert.Equal(0, timed.fired);
		Assert.True(timed.GetSurplusTime() > 0);

		// Frames for about a second, well past the time.
		while (Time.realtimeSinceStartup - start < 1f)
		{
			Thread.Sleep(20);
			PlayerLoop.Update();
		}

		Assert.Equal(1, timed.fired);
		// start was read before the timer was built, so 0.3 s is a safe lower bound.
		Assert.True(timed.firedAt - start >= 0.3f);
		Assert.Equal(0, timed.GetSurplusTime());
		Assert.Equal(0, deleted.fired);
	}
}
