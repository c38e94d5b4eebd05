/*
 * Holds one skill's data and its level-up needs, and judges from PlayerManager.player's level and
 * balances whether the skill can be raised; InitUpNeed prepares the first need's icon and amount,
 * and Check sets the colour fields and canLevelUp.
 */
using UnityEngine;

public class PlayerSkill
{
    public string strName;
    public string strIcon;
    public int iBaseSkill;
    public int iBaseLevel;
    public int iRealSkill;
    public int iRealLevel;
    public string strDes;
    public int iNextRealSkill;
    public string strNextDes;
    public float fColdTime;             //冷却时间
    public int iCostEnergy;             //施法消耗
    public float fReduceEnergy;         //施法消耗减少值
    public float fReduceSkillCold;      //技能冷却减少值
    public float fHarmAddRate;          //技能伤害加成值
    public int iExtraBuff;              //增益buff

    public int[] iRecoveryEnergy;  //技能攻击或被攻击完成回复能量值
    public int iCurrState;
    public int iEquipPos;

    public int iUpNeedLevel;            //升级所需玩家等级
    /// <summary>
    /// Paired with iUpNeedValue by index, so iUpNeedValue must be at least as long.
    /// </summary>
    public int[] iUpNeedType;          //升级所需经济物品类型
    public int[] iUpNeedValue;         //升级所需经济物品值
    public Texture2D texPicture;      //技能等级图标
    public int NeedLevelColor = 10;
    public int firUpNeedValue;    //第一个升级所需经济物品值
    public Texture2D firUpNeedTex;  //第一个升级所需经济物品图标
    public int firUpNeedColor = 4;
    public bool canLevelUp;           //能否学习
    public PlayerSkill()
    {

    }

    /// <summary>
    /// Reads only the first need and expects iUpNeedType to be non-null. An index outside
    /// CommonTexture2.EconomicIcon clears the icon and returns before firUpNeedValue is set, so
    /// that field keeps any earlier amount.
    /// </summary>
    public void InitUpNeed()
    {
        if (iUpNeedType.Length > 0)
        {
            int iEnumValueIndex = iUpNeedType[0];
            if (iEnumValueIndex < 0 || iEnumValueIndex >= CommonTexture2.EconomicIcon.Length)
            {
                firUpNeedTex = null;
                return;
            }
            firUpNeedTex = CommonTexture2.EconomicIcon[iEnumValueIndex];
            firUpNeedValue = iUpNeedValue[0];
        }
    }

    //检查升级条件
    public int Check()
    {
        canLevelUp = true;
        NeedLevelColor = 10;
        firUpNeedColor = 10;
        // With no next skill (iNextRealSkill of zero or less), Check returns 0 at once and leaves
        // the colours at their reset values.
        if (iNextRealSkill <= 0)
        {
            canLevelUp = false;
            return 0;
        }
        if (iUpNeedLevel > PlayerManager.player.iLevel)
        {
            NeedLevelColor = 7;
            canLevelUp = false;
        }
        if (iUpNeedType != null && iUpNeedType.Length > 0)
        {
            for (int i = 0; i < iUpNeedType.Length; i++)
            {
                int value = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iUpNeedType[i]);
                // Any unmet need sets firUpNeedColor, not only the first one. Example: needing 500
                // of a type the player holds 300 of gives 500 > 300, so the colour becomes 7 and
                // Check returns 0.
                if (iUpNeedValue[i] > value)
                {
                    firUpNeedColor = 7;
                    canLevelUp = false;
                }
            }
        }
        return canLevelUp ? 1 : 0;
    }
}
