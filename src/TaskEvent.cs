/*
 * One step of a task, with its state, text and required items. The counts are kept as strings.
 */
using UnityEngine;

public class TaskEvent {
	
	public short type;	
	public byte state;	
	/// <summary>
	/// Has no initializer, so it is 0.
	/// </summary>
	public static	  byte STATE_NONE;
	public static	  byte STATE_ACCEPTED = 1;
	public static	  byte STATE_FINISHED = 2;	
	public string guide;	
	public string desc;
	public string show_desc;	
	public Reward[] xuqiu_wupin;	
	public string total_count;	
	public string cur_count;
    public string mini_count;
    public bool isNewGet = true;
}
