/*
 * Plain data classes with no behavior: an award entry of type and count, a DuanWei record with
 * display name, icon and texture plus numeric fields, and an Info record holding DuanWei entries
 * keyed by int.
 */
using System.Collections.Generic;
using UnityEngine;

public class AthleticsAwards
{
	public byte type;
	public int count;
}

public class DuanWei
{
	public byte  duanwei_dengJi;
	public string duanwei_name;
	public string duanwei_icon;
	public Texture2D duanwei_texture;
	public short level;
	public int jingyan;
	public int max_jifen;
}

public class Info
{
	public int xuQiuDengJi;
	public int xuQiuVType;
	public int xuQiuVCount;
	public int maxMembersNum;
	public string openWeek;
	public string openTime;

	public Dictionary<int,DuanWei> duanweiInfos;
}
