/*
 * Holds PrerogativeFuBen entries with their VIP range and use counts. Each entry's LeftCount
 * setter keeps leftColor in step with the count.
 */
using UnityEngine;
public class PrerogativeFuBen
{
	public class VIPFuBen
	{
		public int id;

		public int fubenID;

		public string fubenName;

		public string des;

		public int minVip;

		public int maxVip;

		public int totalCount;

		private int leftCount;

		public string leftColor;

		/// <summary>
		/// Values above 0 pick strTextColors[1], and 0 or below pick strTextColors[7]. Writing the
		/// private field directly would skip this.
		/// </summary>
		public int LeftCount
		{
			get
			{
				return this.leftCount;
			}
			set
			{
				this.leftCount = value;
				if (this.leftCount > 0)
				{
					this.leftColor = CommonText.strTextColors[1];
				}
				else
				{
					this.leftColor = CommonText.strTextColors[7];
				}
			}
		}
	}

	public string activityTime;

	public float leftTime;

	public string activityDes;

	public PrerogativeFuBen.VIPFuBen[] vipFuBens;
}
