using UnityEngine;

/// <summary>
/// Vip权限类
/// </summary>
public class VIPPermission {
	
	public EnumPermission iEnum;            //枚举值
	
	public bool isAllow;                    //该特权是否开启

    public int iTotalCount;                 //当使用次数制时用于表示总次数

    public int iLeftCount;                  //当使用次数制时用于表示剩余次数

    public float fCD;                       //当使用 冷却时间制时用于表示冷却时间

    public int iVipLevel;                   //Vip等级需求

    public int iPlayerLevel;                //玩家等级需求

    public int iCostMoney;                  //消耗货币

    /// <summary>
    /// Defaults to 1 unless set.
    /// </summary>
    public int iMoneyType = 1;              //消钱方式

}
