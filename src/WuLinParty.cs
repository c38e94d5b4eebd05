/*
 * Holds WuLinParty state: VIP requirement, activity and party timers, remaining uses, item details
 * and seats, plus a handle to the party's timer event.
 */
using UnityEngine;
public class WuLinParty
{
	public class PartySeat
	{
		public byte seatPosition;

		public string seatName;

		public int roleID;

		public string roleName;
	}

	public byte minVIPLevel;

	public string activityTime;

	public float activityLeftTime;

	public string activityDes;

	public float partyLeftTime;

	public WulinPartyLeftTimeEvent wulinPartyTimeEvent;

	public int leftCount;

	public int seatCount;

	public int daojuID;

	public string daojuName;

	public int daojuCount;

	public WuLinParty.PartySeat[] partySeats;
}
