using System.Collections.Generic;

namespace ComponentEngine
{
	/// <summary>
	/// One entry of a timeline: its meta and the affair or action it stands for.
	/// </summary>
	public class YarnData
	{
		public YarnMeta meta;
		public object userdata;

		public YarnData(YarnMeta meta, object userdata)
		{
			this.meta = meta;
			this.userdata = userdata;
		}
	}

	/// <summary>
	/// The entries of one kind (affairs or actions), each over a frame interval.
	/// </summary>
	public class YarnLine
	{
		internal List<KeyValuePair<Interval<uint>, YarnData>> entries = new List<KeyValuePair<Interval<uint>, YarnData>>();

		public int Size
		{
			get { return entries.Count; }
		}

		public void Clear()
		{
			entries.Clear();
		}

		/// <summary>
		/// Purges the history: drops every entry that ended at or before the interval's end.
		/// </summary>
		public void Delete(Interval<uint> old)
		{
			entries.RemoveAll(pair => pair.Key.End <= old.End);
		}

		internal uint StateBits(uint frameno)
		{
			uint bits = 0;
			foreach (KeyValuePair<Interval<uint>, YarnData> pair in entries)
			{
				if (pair.Key.Start <= frameno && frameno <= pair.Key.End)
				{
					bits |= pair.Value.meta.base_type;
				}
			}
			return bits;
		}

		internal int Find(uint low, object userdata)
		{
			return entries.FindIndex(pair => pair.Key.Start == low && pair.Value.userdata == userdata);
		}
	}

	/// <summary>
	/// A unit's timeline of affairs and actions. A new entry may not overlap an entry whose kind it
	/// respects: it is refused, or squeezed out (not kept) when that entry began after it. Once in,
	/// it takes out the overlapping entries of the kinds it squeezes and hands them back, to be
	/// re-attached ending at now.
	/// Attach answers 0 when refused, bit 1 when attached, bit 2 when the new entry was squeezed.
	/// </summary>
	public class YarnFabric
	{
		public YarnLine affairs_ = new YarnLine();
		public YarnLine actions_ = new YarnLine();

		public uint GetAffairStateBits(uint frameno)
		{
			return affairs_.StateBits(frameno);
		}

		public uint GetActionStateBits(uint frameno)
		{
			return actions_.StateBits(frameno);
		}

		public uint AttachAffair(ref List<KeyValuePair<Interval<uint>, YarnData>> squeezed_affairs, ref List<KeyValuePair<Interval<uint>, YarnData>> squeezed_actions,
								 uint present, Interval<uint> interval, YarnMeta meta, AffairBase affair)
		{
			uint tag = Respect(interval, meta);
			if (tag == 0)
			{
				return 0;
			}
			if ((tag & 2u) == 0)
			{
				Squeeze(affairs_, interval, meta.squeeze_affairs, squeezed_affairs);
				Squeeze(actions_, interval, meta.squeeze_actions, squeezed_actions);
				affairs_.entries.Add(new KeyValuePair<Interval<uint>, YarnData>(interval, new YarnData(meta, affair)));
			}
			return tag;
		}

		public uint AttachAction(ref List<KeyValuePair<Interval<uint>, YarnData>> squeezed_actions, uint present, Interval<uint> interval, YarnMeta meta, ActionBase action)
		{
			uint tag = Respect(interval, meta);
			if (tag == 0)
			{
				return 0;
			}
			if ((tag & 2u) == 0)
			{
				Squeeze(actions_, interval, meta.squeeze_actions, squeezed_actions);
				actions_.entries.Add(new KeyValuePair<Interval<uint>, YarnData>(interval, new YarnData(meta, action)));
			}
			return tag;
		}

		public void AttachSqueezedAffairs(List<KeyValuePair<Interval<uint>, YarnData>> squeezed, uint now)
		{
			Reattach(affairs_, squeezed, now);
		}

		public void AttachSqueezedActions(List<KeyValuePair<Interval<uint>, YarnData>> squeezed, uint now)
		{
			Reattach(actions_, squeezed, now);
		}

		public bool SqueezeAffair(uint low, uint now, AffairBase affair)
		{
			return Cut(affairs_, low, now, affair);
		}

		public bool SqueezeAction(uint low, uint now, ActionBase action)
		{
			return Cut(actions_, low, now, action);
		}

		public bool FinishAffair(uint low, AffairBase affair)
		{
			return Remove(affairs_, low, affair);
		}

		public bool FinishAction(uint low, ActionBase action)
		{
			return Remove(actions_, low, action);
		}

		uint Respect(Interval<uint> interval, YarnMeta meta)
		{
			uint tag = 1u;
			List<KeyValuePair<Interval<uint>, YarnData>> respected = Overlapping(affairs_, interval, meta.respect_affairs);
			respected.AddRange(Overlapping(actions_, interval, meta.respect_actions));
			foreach (KeyValuePair<Interval<uint>, YarnData> pair in respected)
			{
				if (pair.Key.Start <= interval.Start)
				{
					return 0;
				}
				tag |= 2u;
			}
			return tag;
		}

		static List<KeyValuePair<Interval<uint>, YarnData>> Overlapping(YarnLine line, Interval<uint> interval, uint kinds)
		{
			return line.entries.FindAll(pair => (pair.Value.meta.base_type & kinds) != 0 && pair.Key.OverlapsWith(interval));
		}

		static void Squeeze(YarnLine line, Interval<uint> interval, uint kinds, List<KeyValuePair<Interval<uint>, YarnData>> squeezed)
		{
			foreach (KeyValuePair<Interval<uint>, YarnData> pair in Overlapping(line, interval, kinds))
			{
				line.entries.Remove(pair);
				squeezed.Add(pair);
			}
		}

		static void Reattach(YarnLine line, List<KeyValuePair<Interval<uint>, YarnData>> squeezed, uint now)
		{
			foreach (KeyValuePair<Interval<uint>, YarnData> pair in squeezed)
			{
				if (pair.Key.Start <= now)
				{
					line.entries.Add(new KeyValuePair<Interval<uint>, YarnData>(new Interval<uint>(pair.Key.Start, now), pair.Value));
				}
			}
		}

		static bool Cut(YarnLine line, uint low, uint now, object userdata)
		{
			int index = line.Find(low, userdata);
			if (index < 0 || now < low)
			{
				return false;
			}
			line.entries[index] = new KeyValuePair<Interval<uint>, YarnData>(new Interval<uint>(low, now), line.entries[index].Value);
			return true;
		}

		static bool Remove(YarnLine line, uint low, object userdata)
		{
			int index = line.Find(low, userdata);
			if (index < 0)
			{
				return false;
			}
			line.entries.RemoveAt(index);
			return true;
		}
	}
}
