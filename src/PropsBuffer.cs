using UnityEngine;

/// <summary>
/// 快捷药品: the bag's medicines of the highest level held, summed for the quick button.
/// </summary>
public class PropsBuffer
{
	public int iBufferLevel;
	public int iMaxStack;		//总数量
	public string strIcon;
	public Texture2D texIcon;
}
