/*
 * Tracks the in-game time-of-day slot from server updates and turns the remaining time into
 * progress values and display text. Start must be called first: it records the current slot, the
 * following slot, the slot length and the local time the update arrived, and every getter measures
 * elapsed time from that moment.
 */
using System.Collections.Generic;
using flatmsg.sharemsg;
using UnityEngine;

public static class TimeManager{    
    private static WeatherState.TimeSlot current_time = WeatherState.TimeSlot.Unknow;
    private static WeatherState.TimeSlot next_time = WeatherState.TimeSlot.Unknow;
    
    /// <summary>
    /// Display names for each slot, used by LeftTimeInfo for the next slot.
    /// </summary>
    public static readonly Dictionary<WeatherState.TimeSlot, string> TimeSlotName = new Dictionary<WeatherState.TimeSlot, string>{
        { WeatherState.TimeSlot.Unknow , "未知" },
        { WeatherState.TimeSlot.DayTime , "白天" },
        { WeatherState.TimeSlot.Dusk , "黄昏" },
        { WeatherState.TimeSlot.Evening , "夜晚" },
    };

    /// <summary>
    /// Every slot has the same total length, in seconds.
    /// </summary>
    public static Dictionary<WeatherState.TimeSlot, float> TimeSlotSum = new Dictionary<WeatherState.TimeSlot, float>{
        { WeatherState.TimeSlot.Unknow , 7200f },
        { WeatherState.TimeSlot.DayTime , 7200f },
        { WeatherState.TimeSlot.Dusk , 7200f },
        { WeatherState.TimeSlot.Evening , 7200f }
    };

    /// <summary>
    /// -1 until Start is called.
    /// </summary>
    private static float duration = -1;
    private static float left_tick = 0;
    private static float start_tick = 0;

    public static void Start(FrameUpdateResGameTime msg){
        current_time = (WeatherState.TimeSlot) msg.Type;
        // Cycles numeric types 1 to 2, 2 to 3 and 3 to 1; type 0 maps to 1.
        next_time =  (WeatherState.TimeSlot)(msg.Type % 3 + 1); 
        duration = TimeSlotSum[current_time];
        left_tick = msg.LeftTime;
        start_tick = Time.time;
    }

    public static WeatherState.TimeSlot CurrentTimeSlot{
        get{
            return current_time;
        }
    }

    public static WeatherState.TimeSlot NextTimeSlot{
        get{
            return next_time;
        }
    }

    public static float LeftTime{
        get{
            // Subtracts the local time since Start from the server's remaining time, so it never
            // goes below 0.
            return Mathf.Max(left_tick - (Time.time - start_tick), 0);
        }
    }

    public static string LeftTimeInfo{
        get{
            // This value is a count of seconds.
            int hour = (int)TimeManager.LeftTime;
            int hour_out = hour / 3600;              

            // Any leftover part of a minute rounds up; for example, 3725 seconds gives 1 hour and
            // 125 seconds, which is 2 minutes plus 1 for the extra 5 seconds, shown as 1时3分.
            int minute_out = hour % 3600 / 60 + (hour % 60 > 0 ? 1 : 0);
            return string.Format("距离{0}：<color={1}>{2}</color>", 
                                TimeSlotName[next_time],
                                CommonText.strTextColors[1],
                                hour_out > 0 ? string.Format("{0}时{1}分", hour_out, minute_out) :
                                string.Format("{0}分", minute_out));

        }
    }

    public static float LeftTimePer{
        get{
            // Fraction of the slot elapsed; 1800 seconds left of 7200 gives 0.75.
            return 1 - LeftTime / duration;
        }   
    }

    public static float Duration{
        get{
            return duration;
        }
    }
}
