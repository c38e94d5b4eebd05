using UnityEngine;

/// <summary>
/// Task daily.
/// </summary>
public class TaskDaily {
	
	public short huo_yue;
	public byte flag;
	public Reward[] jiangli;
    public float shiftx;	
}
