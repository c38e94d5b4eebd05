/*
 * Holds WuLinPartyRecharge award entries and the ShuZhiAward pairs read when a claim succeeds.
 */
using UnityEngine;
public class WuLinPartyRecharge
{
	public class Awards
	{
		public int id;

		public string title;

		public int getFlag;

		public Reward[] selfRewards;

		public Reward[] juntuanRewards;
	}

	public class ShuZhiAward
	{
		public byte shuzhiType;

		public int shuzhiCount;
	}

	public string des;

	public WuLinPartyRecharge.Awards[] awards;
}
