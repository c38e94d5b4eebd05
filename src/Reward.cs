using UnityEngine;

/// <summary>
/// 奖励: one reward, need or attachment entry. iType 1 is a currency (id is an
/// EnumManager.EnumEconomicValue), 2 an item (id is its props id).
/// </summary>
public class Reward
{
	public int iType;
	public int id;
	public int iNum;
	public string strName;
	public string strIcon;
	public Texture2D texIcon;
	public string strModel;
	public int iQuality;
	public int iPlayerLevel;
	public string strDes;
	public bool isFirstFinish;	//首通奖励
	public bool IsPicked;		//邮件附件已领取
	public byte delete;			//任务需求物品提交后是否扣除
}
