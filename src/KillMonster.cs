/*
 * Holds a kill-monster activity reply: time text, remaining time, description and tasks, each with
 * awards, claim counters and per-monster kill progress.
 */
using UnityEngine;
public class KillMonster
{
	public class KillMonsterTask
	{
		public int id;

		public byte type;

		public string title;

		public string iconName;

		public Texture2D iconTex;

		public Reward[] award;

		public int totalCount;

		public int leftCount;

		public int serverLeftCount;

		public KillMonster.Monster[] monsters;
	}

	public class Monster
	{
		public int fubenID;

		public int id;

		public int totalCount;

		public int currentCount;

		public string des;

		/// <summary>
		/// Set by the parser to the character count of des multiplied by a font size.
		/// </summary>
		public int textLength;
	}

	public string activityTime;

	public float leftTime;

	public string activityDesc;

	public KillMonster.KillMonsterTask[] killMonsterTasks;
}
