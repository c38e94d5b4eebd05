/*
 * Holds one collection activity reply: the activity's time text, remaining time and description,
 * plus its collection tasks, each with awards, required items and claim counters.
 */
using UnityEngine;
public class CollectionActivity
{
	public class Collection
	{
		public int id;

		public byte type;

		public string title;

		public string icon;

		public Texture2D iconTex;

		public Reward[] award;

		public int totalCount;

		public int leftCount;

		public int serverLeftCount;

		public Reward[] collectNeeds;
	}

	public string activityTime;

	public float leftTime;

	public string activityDesc;

	public CollectionActivity.Collection[] collections;
}
