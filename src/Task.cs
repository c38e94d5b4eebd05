/*
 * A plain task record filled from outside, plus static code values for task types, achievement
 * kinds, states and camps, and display label arrays. Tasks sort by fenlei_paixu ascending, through
 * either IComparer or IComparable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Both interfaces share one ordering, so a List&lt;Task&gt; can be sorted with or without passing
/// a comparer.
/// </summary>
public class Task : IComparer<Task>, System.IComparable<Task>  {

	public int id;
	public string name;	
	public byte type;	
	public byte level;	
	public byte chengjiu_type;  //成就类型	
	public byte show_type;  //显示类型		
	public byte state;	
	public int fenlei_paixu;
    public short min_dengji;  //最小等级
    public short max_dengji;    //最大等级
    public short xuqiu_zhenying;//需求阵营
    public int xian_shi;    //时间
	public short max_count;	
	public short finish_count;
	public string finish_cost;
	public short huo_yue;   //活跃度
	public Reward[] jiangli_wupin;	
	public Reward[] jiangli_shuzhi;
    public Reward[] gonghui_wupin;
    public Reward[] gonghui_shuzhi;
    public TaskEvent[] task_event;
    public short compete_total_count;
    public short compete_cur_count;

    public string mini_desc;
    public string mini_count;
    public int xinshou_yindao;//引导
	
	public Task() {}
	
	/// <summary>
	/// Type codes 1 to 6 are consecutive; 50 and 51 stand apart from them.
	/// </summary>
	public static byte TYPE_MAIN = 1;
	public static byte TYPE_BRANCH = 2;
	public static byte TYPE_DAILY = 3;
	public static byte TYPE_BUSINESS = 4;	
	public static byte TYPE_CAMP = 5;	
	public static byte TYPE_ACHIEVEMENT = 6;	
	public static byte TYPE_MAIN_BRANCH = 50;	
	public static byte TYPE_REWARD = 51;	
	
	/// <summary>
	/// Six labels, matching the count of type codes 1 to 6.
	/// </summary>
	public static string[] TYPE_STRING = new string [] {
		"【主】",
		"【支】",
		"【常】",
		 "【武】",
		"【阵】",
		"【就】",
	};
	
	public static byte TYPE_ACHIEVEMENT_EXPERIENCE = 2;	
	public static byte TYPE_ACHIEVEMENT_PROGRESS = 3;	
    public static byte TYPE_ACHIEVEMENT_UPGRADE = 4;    
    public static byte TYPE_ACHIEVEMENT_INTERACT = 5;    
	
	/// <summary>
	/// Four names, matching the four achievement codes 2 to 5.
	/// </summary>
	public static string[] ACHIEVEMENT_TYPE_NAMES = new string[] {
	  	"游戏阅历",
		"冒险历程",
		"战力提升",
        "玩家互动"
	};
	

	public static byte STATE_NONE = 0;	
	public static byte STATE_ACCEPTED = 1;	
	public static byte STATE_FINISHED = 2;	
	public static byte STATE_SUBMITTED = 3;
    public static byte STATE_FAILED = 4;
    public static byte STATE_CANT_ACCEPT = 5;
    /// <summary>
    /// CAMP_ALL (-1) has no entry in CAMP_TYPE_NAMES. The three names line up with codes 0, 1 and
    /// 2.
    /// </summary>
    public static short CAMP_ALL = -1;	//全部阵营
    public static short CAMP_NONE = 0;	//无阵营
    public static short CAMP_ONE = 1;	//应天学宫
    public static short CAMP_TWO = 2;	//极天斗府

	public static string[] CAMP_TYPE_NAMES=new string[]{
		"无阵营",
        "应天学宫",
		"极天斗府"
	};
	
 
     /// <summary>
     /// Compares only fenlei_paixu. Example: 3 against 5 gives -1, and equal values give 0, so
     /// tasks with the same value have no defined order after List.Sort. Null arguments would
     /// throw.
     /// </summary>
     public int Compare(Task t1, Task t2)
    {
        if (t1.fenlei_paixu > t2.fenlei_paixu)
        {
            return 1;
        }
        else if (t1.fenlei_paixu < t2.fenlei_paixu)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Delegates to Compare with this instance as the first argument.
    /// </summary>
    public int CompareTo(Task b) {

        return Compare(this,b);
    }
}
