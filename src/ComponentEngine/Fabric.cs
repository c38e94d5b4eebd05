/*
 * Keeps affairs and actions as intervals in a YarnFabric and reports their lifecycle to six
 * caller-supplied callbacks. The attach methods validate the interval, may purge old entries,
 * insert through YarnFabric, and fire started, finished or squeezed for the new item. They then
 * fire squeezed for each entry YarnFabric displaced and hand those entries back to it. Squeeze and
 * Finish forward to YarnFabric and fire their callback only on success, and an exception thrown by
 * any callback is discarded.
 */
using System;
using System.Collections.Generic;

namespace ComponentEngine
{
	public class Fabric
	{
		/// <summary>
		/// Holds both interval stores, affairs_ and actions_, which the size, clear, state and
		/// attach members read or change.
		/// </summary>
		public YarnFabric yanrFabric = null;
		public AffairStartedCallback affairStartedCallback;
		public AffairSqueezedCallback affairSqueezedCallback;
		public AffairFinishedCallback affairFinishedCallback;
		public ActionStartedCallback actionStartedCallback;
		public ActionSqueezedCallback actionSqueezedCallback;
		public ActionFinishedCallback actionFinishedCallback;
		// backlog and threshold control the automatic purging of old affairs and actions
		// on attach: once the present passes the last purge by the threshold,
		// everything at present - backlog is deleted.
		public uint iBacklog;
		/// <summary>
		/// Holds backlog plus the threshold argument, so backlog 100 and threshold 50 give 150.
		/// </summary>
		public uint iThreshold;
		// automatic purging based on backlog is controlled by the time stamp of the last purging iLastPurge
		public uint iLastPurge;
		/// <summary>
		/// Each += onto a null field leaves it holding just the given delegate. A null argument
		/// stays null, and calling it throws inside the callers' try blocks, where the exception is
		/// swallowed.
		/// </summary>
		public Fabric(AffairStartedCallback _affairStarted, AffairSqueezedCallback _affairSqueezed, AffairFinishedCallback _affairFinished,
					  ActionStartedCallback _actionStarted, ActionSqueezedCallback _actionSqueezed, ActionFinishedCallback _actionFinished, uint backlog = 0, uint threshold = 0)
		{
			yanrFabric = new YarnFabric();
			affairStartedCallback += _affairStarted;
			affairSqueezedCallback += _affairSqueezed;
			affairFinishedCallback += _affairFinished;
			actionStartedCallback += _actionStarted;
			actionSqueezedCallback += _actionSqueezed;
			actionFinishedCallback += _actionFinished;
			iBacklog = backlog;
			iThreshold = backlog + threshold;
			iLastPurge = 0;
		}

		public void Delself()
		{
		}

		//-------- size variables ---------
		public int AffairSize
		{
			get
			{
				return yanrFabric.affairs_.Size;
			}
		}

		public int ActionSize
		{
			get
			{
				return yanrFabric.actions_.Size;
			}
		}
		//-------- clear variables ---------
		public void Clear()
		{
			yanrFabric.actions_.Clear();
			yanrFabric.affairs_.Clear();
		}

		public void DropLt(uint when)
		{
			;
		}
		
		public uint GetAffairState(uint frameno)
		{
			return yanrFabric.GetAffairStateBits(frameno);
		}

		public uint GetActionState(uint frameno)
		{
			return yanrFabric.GetActionStateBits(frameno);
		}

		/// <summary>
		/// Passes low before now to YarnFabric, and the callback reports now as the end with final
		/// set to false.
		/// </summary>
		public bool SqueezeAffair(uint now, uint low, AffairBase affair)
		{
			if (yanrFabric.SqueezeAffair(low, now, affair))
			{
				try
				{
					affairSqueezedCallback(affair, now, low, now, false);
				}
				catch (Exception)
				{
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool SqueezeAction(uint now, uint low, ActionBase action)
		{
			if (yanrFabric.SqueezeAction(low, now, action))
			{
				try
				{
					actionSqueezedCallback(action, now, low, now, false);
				}
				catch (Exception)
				{
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Only low and the affair reach YarnFabric, and now is used just for the callback.
		/// </summary>
		public bool FinishAffair(uint now, uint low, AffairBase affair)
		{
			if (yanrFabric.FinishAffair(low, affair))
			{
				try
				{
					affairFinishedCallback(affair, now, low, now, false);
				}
				catch (Exception)
				{
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool FinishAction(uint now, uint low, ActionBase action)
		{
			if (yanrFabric.FinishAction(low, action))
			{
				try
				{
					actionFinishedCallback(action, now, low, now, false);
				}
				catch (Exception)
				{
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool AttachAffair(uint now, uint low, uint high, YarnMeta meta, AffairBase affair)
		{
			uint present = now;
			Interval<uint> interval = new Interval<uint>(low, high);
			List<KeyValuePair<Interval<uint>, YarnData>> squeezed_affairs = new List<KeyValuePair<Interval<uint>, YarnData>>();
			List<KeyValuePair<Interval<uint>, YarnData>> squeezed_actions = new List<KeyValuePair<Interval<uint>, YarnData>>();

			// The Interval constructor already rejects a start above the end, and this check also
			// rejects intervals that start after now.
			if (interval.Start > interval.End || interval.Start > present)
			{
				throw new ArgumentException("the start value of the interval must be smaller than the end value. null interval are not allowed");
			}
			// Example: with backlog 100, threshold 50 and last purge 0, now 151 sets iLastPurge to
			// 51 and deletes [51, 51] from both stores. The next purge then needs now above 201.
			if (iBacklog > 0 && present > iLastPurge + iThreshold)
			{
				iLastPurge = present - iBacklog;
				Interval<uint> old_interval = new Interval<uint>(iLastPurge, iLastPurge);
				yanrFabric.affairs_.Delete(old_interval);
				yanrFabric.actions_.Delete(old_interval);
			}
			// A zero tag means nothing was attached, and bit 2 marks the new affair itself as
			// squeezed. The two lists collect the affairs and actions it displaced.
			uint tag = yanrFabric.AttachAffair(ref squeezed_affairs, ref squeezed_actions, present, interval, meta, affair);
			if (tag != 0u)
			{
				try
				{
					// Without the squeeze bit, an interval ending before now counts as finished
					// and any other as started, and started gets no final flag.
					if ((tag & 2u) != 0)
						affairSqueezedCallback(affair, now, low, interval.End, true);
					else if (interval.End < present)
						affairFinishedCallback(affair, now, low, interval.End, true);
					else
						affairStartedCallback(affair, now, low, interval.End);
				}
				catch (Exception)
				{
				}
			}
			// This runs even when the new affair was not attached. A userdata that is not an
			// AffairBase makes the cast throw, which skips only that callback.
			if (squeezed_affairs.Count > 0)
			{
				foreach (KeyValuePair<Interval<uint>, YarnData> pair in squeezed_affairs)
				{
					try
					{
						affairSqueezedCallback((AffairBase)pair.Value.userdata, now, low, now, false);
					}
					catch (Exception)
					{
					}
				}
				// Callbacks fire before the displaced entries are reattached with now.
				yanrFabric.AttachSqueezedAffairs(squeezed_affairs, now);
			}
			if (squeezed_actions.Count > 0)
			{
				foreach (KeyValuePair<Interval<uint>, YarnData> pair in squeezed_actions)
				{
					try
					{
						actionSqueezedCallback((ActionBase)pair.Value.userdata, now, low, now, false);
					}
					catch (Exception)
					{
					}
				}
				yanrFabric.AttachSqueezedActions(squeezed_actions, now);
			}
			return tag != 0u;
		}

		/// <summary>
		/// Follows the same steps as AttachAffair, but YarnFabric returns only displaced actions
		/// here.
		/// </summary>
		public bool AttachAction(uint now, uint low, uint high, YarnMeta meta, ActionBase action)
		{
			uint present = now;
			Interval<uint> interval = new Interval<uint>(low, high);
			List<KeyValuePair<Interval<uint>, YarnData>> squeezed_actions = new List<KeyValuePair<Interval<uint>, YarnData>>();

			if (interval.Start > interval.End || interval.Start > present)
			{
				throw new ArgumentException("the start value of the interval must be smaller than the end value. null interval are not allowed");
			}
			if (iBacklog > 0 && present > iLastPurge + iThreshold)
			{
				iLastPurge = present - iBacklog;
				Interval<uint> old_interval = new Interval<uint>(iLastPurge, iLastPurge);
				yanrFabric.affairs_.Delete(old_interval);
				yanrFabric.actions_.Delete(old_interval);
			}
			uint tag = yanrFabric.AttachAction(ref squeezed_actions, present, interval, meta, action);
			if (tag != 0u)
			{
				try
				{
					if ((tag & 2u) != 0)
						actionSqueezedCallback(action, now, low, interval.End, true);
					else if (interval.End < present)
						actionFinishedCallback(action, now, low, interval.End, true);
					else
						actionStartedCallback(action, now, low, interval.End);
				}
				catch (Exception)
				{
				}
			}
			if (squeezed_actions.Count > 0)
			{
				foreach (KeyValuePair<Interval<uint>, YarnData> pair in squeezed_actions)
				{
					try
					{
						actionSqueezedCallback((ActionBase)pair.Value.userdata, now, low, now, false);
					}
					catch (Exception)
					{
					}
				}
				yanrFabric.AttachSqueezedActions(squeezed_actions, now);
			}
			return tag != 0u;
		}
	}

	/// <summary>
	/// A pair of comparable bounds where equal bounds are allowed and a start above the end throws.
	/// </summary>
	public class Interval<T> where T : IComparable<T>
	{
		public T Start;
		public T End;

		public Interval(T start, T end)
		{
			if (start.CompareTo(end) > 0)
			{
				throw new ArgumentException("the start value of the interval must be smaller than the end value. null interval are not allowed");
			}
			Start = start;
			End = end;
		}

		public bool OverlapsWith(Interval<T> other)
		{
			// The comparisons are strict, so [1, 3] and [3, 5] do not overlap, while [2, 2] does
			// overlap [1, 3].
			return Start.CompareTo(other.End) < 0 && End.CompareTo(other.Start) > 0;
		}

		public override string ToString()
		{
			return String.Format("[{0}, {1}]", Start.ToString(), End.ToString());
		}
	}
}
