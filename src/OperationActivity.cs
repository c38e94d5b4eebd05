/*
 * Data for one timed operation activity, with a display name picked from type and start/end checks
 * against Utils.GetSystemSecond.
 */
using System;
using UnityEngine;

public class OperationActivity
{
    public int id;
    public byte type;
    public int start_time;
    public int duration_time;
    public string cost_prop_name;
    public byte cost_prop_quality;

    public int[] msg_content_id;
    public string[] msg_content;
    public short[] cost_prop_count;

    public string start_tip = String.Empty;
    public string end_tip = String.Empty;
    public int cost_prop_id = -1;

    /// <summary>
    /// Types 1 and 2 map to fixed names; any other type gives an empty string.
    /// </summary>
    public string name
    {
        get
        {
            switch (type)
            {
                case 1:
                    return "踩楼活动";
                case 2:
                    return "抢答";
                default:
                    return String.Empty;
            }
        }
    }

    /// <summary>
    /// The window excludes start_time and includes its end: with start_time 1000 and duration_time
    /// 60, seconds 1001 to 1060 are acting, 1061 onward is IsEnd, and 1000 or earlier is neither.
    /// </summary>
    public bool IsActing { get { long now = Utils.GetSystemSecond(); return now > start_time && now <= start_time + duration_time; } }
    public bool IsEnd { get { return Utils.GetSystemSecond() > start_time + duration_time; } }
}
