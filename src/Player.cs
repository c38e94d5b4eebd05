/*
 * Holds one player's profile, combat attributes and economy balances as public fields, and gives
 * access to them keyed by enum. Combat values are read and written by EnumAttrType through two
 * matching switch tables, and CloneSelf copies those same thirty fields into a new Player. Economy
 * balances are changed through AddOrReduceEconomicValue, ModifyEconomicValue and RechargeDiamond,
 * and read through GetEconomicValue. These methods reach shared static state on PlayerManager,
 * VIPManager, ChatSystemManager and Control. An add or reduce caps the balance, reports a negative
 * result to the player manager, builds and shows a tip through AddOrReduceTips, and then notifies
 * the novice guide manager.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// Derives from BaseObject, which supplies the id written into the negative-balance error message.
/// </summary>
public class Player : BaseObject
{
    public int iProfessionID;
    public string strProfessionName;
    public string strName;
    public string strBaseModel;
    /// <summary>
    /// Keyed by string; the constructor creates it empty and no other method here reads or fills
    /// it.
    /// </summary>
    public Dictionary<string, CharacterElement> element;
    public string strIcon;
    public Texture2D texPhoto;
    public byte bSex;
    public byte bCamp;
    public int iTiShenLeftDay;
    public int iPlayerTotalZhanLi;        //玩家总战斗力
    public int iPlayerStoreZhanLi;        //玩家真实战斗力
    public int iEuqipScore;             //装备评分（最大）
    public int iFashionDressScore;      //时装评分（最大）

    public int iLevel;
    public int iOldLevel;
    public int iCurExp;
    /// <summary>
    /// Acts as a gate for experience: AddOrReduceEconomicValue changes iCurExp only while this is
    /// above zero, so at zero or below every JingYan change is dropped without error.
    /// </summary>
    public int iUpdateExp;

    public string strShengWangName;
    public int iShengWang;
    public int iShengWangLevel;
    /// <summary>
    /// Grows only with positive ShengWang additions and has no cap. A negative addition lowers
    /// iShengWang but leaves this alone, so adding 100 and then -40 raises iShengWang by 60 and
    /// this by 100.
    /// </summary>
    public int iCurShengWang;
    public int iUpdateShengWang;
    public Dictionary<byte,int> curShengWangAttr;
    public Dictionary<byte,int> nextShengWangAttr;
    /// <summary>
    /// A public per-instance field, not a constant. AddOrReduceEconomicValue clamps iShengWang to
    /// it from above only, and ModifyEconomicValue ignores it; each other iMax field set to the
    /// same figure works the same way for its own balance.
    /// </summary>
    public int iMaxShengWang = 2000000000;

    public int iJingJiJF;
    public int iJingJiJF_Week;
    public int iMaxJingJiJF_Week;
    public int iMaxJingJiJF = 2000000000;

    public int iGongHuiGX;
    public int iMaxGongHuiGX = 2000000000;

    public int iRongYu;
    public int iMaxRongYu = 2000000000;

    public int iLingQi;
    public int iMaxLingQi = 2000000000;

    public int iJingJiDuanWei;
    public int iCurJingJiExp;
    public int iUpdateJingJiExp;

    public int iTiLi;
    public int iBaseTiLi;
    public int iMaxTiLi = 2000000000;

    public int iDiamond;
    public int iMaxDiamond = 2000000000;

    public int iJinBi;
    public int iMaxJinBi = 2000000000;

    public int iYinBi;
    public int iMaxYinBi = 2000000000;

    public int iMaxHp;
    public int iCurrHp;
    public int iRecoveryHp;
    public int fAttackRecHp;

    public int iMaxEnergy;
    public int iCurEnergy;
    public int iRecEnergy;
    public int iAttackRecEnergy;

    public int iAttack;
    public int iDefense;
    public int iPoFang;

    public int iHit;		
    public int iDodge;			
    public int iCrit;			
    public int iTenacity;

    public int fMoveSpeed;
    public int fBaseSpeed;
    public int fSpeedAdd;
    public int fSpeedReduce;

    public int fCritHurtRate;
    public int fReduceSkillCold;
    public int fHarmAddRate;
    public int fHarmRedRate;

    public int iDodgeNeed;
    public int iCritNeed;
    public int iDefenseNeed;

    public int fBaseAttackRange;
    public int fAttackRange;
    public int fBaseAttackInterval;
    public int fAttackInterval;

    public int fZhanLiCanShu;

    /// <summary>
    /// Creates only the element dictionary. Numeric fields start at zero except the iMax caps, and
    /// every other reference field, including both ShengWang attribute dictionaries, stays null
    /// until assigned.
    /// </summary>
    public Player()
    {
        element = new Dictionary<string, CharacterElement>();
    }

    /// <summary>
    /// Writes the field named like the given EnumAttrType member. Its cases must stay in step with
    /// GetPlayerAttribute and CloneSelf; a type with no case here changes nothing and raises no
    /// error.
    /// </summary>
    public void SetPlayerAttribute(EnumManager.EnumAttrType type, int value)
    {
        switch(type)
        {
            case EnumManager.EnumAttrType.iCurrHp:
                iCurrHp = value;
                break;
            case EnumManager.EnumAttrType.iCurEnergy:
                iCurEnergy = value;
                break;
            case EnumManager.EnumAttrType.iMaxEnergy:
                iMaxEnergy = value;
                break;
            case EnumManager.EnumAttrType.iMaxHp:
                iMaxHp = value;
                break;
            case EnumManager.EnumAttrType.iAttack:
                iAttack = value;
                break;
            case EnumManager.EnumAttrType.iDefense:
                iDefense = value;
                break;
            case EnumManager.EnumAttrType.iPoFang:
                iPoFang = value;
                break;
            case EnumManager.EnumAttrType.iCrit:
                iCrit = value;
                break;
            case EnumManager.EnumAttrType.iTenacity:
                iTenacity = value;
                break;
            case EnumManager.EnumAttrType.iHit:
                iHit = value;
                break;
            case EnumManager.EnumAttrType.iDodge:
                iDodge = value;
                break;
            case EnumManager.EnumAttrType.iRecoveryHp:
                iRecoveryHp = value;
                break;
            case EnumManager.EnumAttrType.iRecEnergy:
                iRecEnergy = value;
                break;
            case EnumManager.EnumAttrType.iAttackRecEnergy:
                iAttackRecEnergy = value;
                break;
            case EnumManager.EnumAttrType.iDefenseNeed:
                iDefenseNeed = value;
                break;
            case EnumManager.EnumAttrType.iCritNeed:
                iCritNeed = value;
                break;
            case EnumManager.EnumAttrType.iDodgeNeed:
                iDodgeNeed = value;
                break;
            case EnumManager.EnumAttrType.fMoveSpeed:
                fMoveSpeed = value;
                break;
            case EnumManager.EnumAttrType.fAttackInterval:
                fAttackInterval = value;
                break;
            case EnumManager.EnumAttrType.fAttackRange:
                fAttackRange = value;
                break;
            case EnumManager.EnumAttrType.fBaseSpeed:
                fBaseSpeed = value;
                break;
            case EnumManager.EnumAttrType.fBaseAttackInterval:
                fBaseAttackInterval = value;
                break;
            case EnumManager.EnumAttrType.fBaseAttackRange:
                fBaseAttackRange = value;
                break;
            case EnumManager.EnumAttrType.fSpeedAdd:
                fSpeedAdd = value;
                break;
            case EnumManager.EnumAttrType.fSpeedReduce:
                fSpeedReduce = value;
                break;
            case EnumManager.EnumAttrType.fAttackRecHp:
                fAttackRecHp = value;
                break;
            case EnumManager.EnumAttrType.fCritHurtRate:
                fCritHurtRate = value;
                break;
            case EnumManager.EnumAttrType.fHarmAddRate:
                fHarmAddRate = value;
                break;
            case EnumManager.EnumAttrType.fHarmRedRate:
                fHarmRedRate = value;
                break;
            case EnumManager.EnumAttrType.fReduceSkillCold:
                fReduceSkillCold = value;
                break;

        }
    }
    /// <summary>
    /// Reads the field matching the EnumAttrType member. A type without a case returns 0, which
    /// cannot be told apart from a stored zero.
    /// </summary>
    public int GetPlayerAttribute(EnumManager.EnumAttrType type)
    {
        int iValue = 0;
        switch(type)
        {
            case EnumManager.EnumAttrType.iCurrHp:
                iValue =  iCurrHp ;
                break;
            case EnumManager.EnumAttrType.iCurEnergy:
                iValue = iCurEnergy ;
                break;
            case EnumManager.EnumAttrType.iMaxEnergy:
                iValue =  iMaxEnergy;
                break;
            case EnumManager.EnumAttrType.iMaxHp:
                iValue = iMaxHp ;
                break;
            case EnumManager.EnumAttrType.iAttack:
                iValue = iAttack ;
                break;
            case EnumManager.EnumAttrType.iDefense:
                iValue = iDefense ;
                break;
            case EnumManager.EnumAttrType.iPoFang:
                iValue = iPoFang ;
                break;
            case EnumManager.EnumAttrType.iCrit:
                iValue = iCrit ;
                break;
            case EnumManager.EnumAttrType.iTenacity:
                iValue = iTenacity ;
                break;
            case EnumManager.EnumAttrType.iHit:
                iValue = iHit ;
                break;
            case EnumManager.EnumAttrType.iDodge:
                iValue = iDodge ;
                break;
            case EnumManager.EnumAttrType.iRecoveryHp:
                iValue = iRecoveryHp ;
                break;
            case EnumManager.EnumAttrType.iRecEnergy:
                iValue = iRecEnergy ;
                break;
            case EnumManager.EnumAttrType.iAttackRecEnergy:
                iValue = iAttackRecEnergy ;
                break;
            case EnumManager.EnumAttrType.iDefenseNeed:
                iValue = iDefenseNeed ;
                break;
            case EnumManager.EnumAttrType.iCritNeed:
                iValue = iCritNeed ;
                break;
            case EnumManager.EnumAttrType.iDodgeNeed:
                iValue = iDodgeNeed ;
                break;
            case EnumManager.EnumAttrType.fMoveSpeed:
                iValue = fMoveSpeed ;
                break;
            case EnumManager.EnumAttrType.fAttackInterval:
                iValue = fAttackInterval ;
                break;
            case EnumManager.EnumAttrType.fAttackRange:
                iValue = fAttackRange ;
                break;
            case EnumManager.EnumAttrType.fBaseSpeed:
                iValue = fBaseSpeed ;
                break;
            case EnumManager.EnumAttrType.fBaseAttackInterval:
                iValue = fBaseAttackInterval ;
                break;
            case EnumManager.EnumAttrType.fBaseAttackRange:
                iValue = fBaseAttackRange ;
                break;
            case EnumManager.EnumAttrType.fSpeedAdd:
                iValue = fSpeedAdd ;
                break;
            case EnumManager.EnumAttrType.fSpeedReduce:
                iValue = fSpeedReduce ;
                break;
            case EnumManager.EnumAttrType.fAttackRecHp:
                iValue = fAttackRecHp ;
                break;
            case EnumManager.EnumAttrType.fCritHurtRate:
                iValue = fCritHurtRate ;
                break;
            case EnumManager.EnumAttrType.fHarmAddRate:
                iValue = fHarmAddRate ;
                break;
            case EnumManager.EnumAttrType.fHarmRedRate:
                iValue = fHarmRedRate ;
                break;
            case EnumManager.EnumAttrType.fReduceSkillCold:
                iValue = fReduceSkillCold ;
                break;
        }
        return iValue;
    }

    /// <summary>
    /// 获取经济数值
    /// </summary>
    public int GetEconomicValue(EnumManager.EnumEconomicValue type)
    {
        // Maps each EnumEconomicValue member to its balance field: JingYan reads iCurExp and
        // ShengWang reads iShengWang, not iCurShengWang. An unlisted type yields 0.
        int value = 0;
        switch(type)
        {
            case EnumManager.EnumEconomicValue.JingYan:
                value = iCurExp;
                break;
            case EnumManager.EnumEconomicValue.ShengWang:
                value = iShengWang;
                break;
            case EnumManager.EnumEconomicValue.JingJiJF:
                value = iJingJiJF;
                break;
            case EnumManager.EnumEconomicValue.JunTuanGX:
                value = iGongHuiGX;
                break;
            case EnumManager.EnumEconomicValue.RongYu:
                value = iRongYu;
                break;
            case EnumManager.EnumEconomicValue.LingQi:
                value = iLingQi;
                break;
            case EnumManager.EnumEconomicValue.JingJiExp:
                value = iCurJingJiExp;
                break;
            case EnumManager.EnumEconomicValue.TiLi:
                value = iTiLi;
                break;
            case EnumManager.EnumEconomicValue.Diamond:
                value = iDiamond;
                break;
            case EnumManager.EnumEconomicValue.JinBi:
                value = iJinBi;
                break;
            case EnumManager.EnumEconomicValue.YinBi:
                value = iYinBi;
                break;
        }
        return value;
    }

    /// <summary>
    /// Changes iDiamond by value with no cap, then acts by sign. A positive amount also raises the
    /// static VIPManager.iRechargedIngot, while a negative amount only lowers diamonds. Zero
    /// changes nothing and posts no message. Unlike AddOrReduceEconomicValue, this runs no
    /// negative-balance check and no novice guide check.
    /// </summary>
    public void RechargeDiamond(int value)
    {
        iDiamond += value;

        if (value > 0)
        {
            //充值获取钻石的计算方式
            VIPManager.iRechargedIngot = VIPManager.iRechargedIngot + value;
            //升级VIP
            if (VIPManager.iRechargedIngot >= VIPManager.iUpdateIngot)
            {
                // Example: with iRechargedIngot at 90 and iUpdateIngot at 100, a recharge of 20
                // lifts the total to 110, which passes the >= test and triggers this refresh; a
                // recharge of 5 (total 95) does not.
                Control.vipManager.RefreshVIPdata();
            }
        }

        //软提示
        if (value > 0)
        {
            ChatSystemManager.HandleLoaclMessage(string.Format("获得{0}钻石", value), ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
        }
        else if (value < 0)
        {
            // Mathf.Abs makes a loss of -30 read as 失去30钻石, with no minus sign.
            ChatSystemManager.HandleLoaclMessage(string.Format("失去{0}钻石", Mathf.Abs(value)), ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
        }
    }

    /// <summary>
    /// 增加或减少经济数值
    /// </summary>
    /// <param name="type">数值类型</param>
    /// <param name="value">数值的值（不限正负）</param>
    /// <param name="tipsType">提示的类型（0不显示，1软提示，2飘字提示，3都有）</param>
    public string AddOrReduceEconomicValue(EnumManager.EnumEconomicValue type, int value, int tipsType = 1)
    {
        string strTips = string.Empty;
        // A zero change returns the empty string at once, so no tip, negative-balance check or
        // novice guide check happens.
        if (value == 0)
        {
            return strTips;
        }
        switch (type)
        {
            case EnumManager.EnumEconomicValue.JingYan:
                // Experience moves only while iUpdateExp is above zero. Otherwise the change is
                // dropped, but the tip below is still built from the requested amount.
                if (iUpdateExp > 0)
                {
                    iCurExp += value;
                }
                break;
            case EnumManager.EnumEconomicValue.ShengWang:
                iShengWang += value;
                // Only the upper bound is enforced. Example: iShengWang 1999999990 plus 50 gives
                // 2000000040, which is cut back to 2000000000.
                if (iShengWang > iMaxShengWang)
                {
                    iShengWang = iMaxShengWang;
                }
                //声望当前值
                if (value > 0)
                {
                    iCurShengWang += value;
                }
                break;
            case EnumManager.EnumEconomicValue.JingJiJF:
                iJingJiJF += value;
                if(iJingJiJF>iMaxJingJiJF)
                {
                    iJingJiJF = iMaxJingJiJF;
                }
                break;
            case EnumManager.EnumEconomicValue.JunTuanGX:
                iGongHuiGX += value;
                if(iGongHuiGX >iMaxGongHuiGX)
                {
                    iGongHuiGX = iMaxGongHuiGX;
                }
                break;
            case EnumManager.EnumEconomicValue.RongYu:
                iRongYu += value;
                if (iRongYu > iMaxRongYu)
                {
                    iRongYu = iMaxRongYu;
                }
                break;
            case EnumManager.EnumEconomicValue.LingQi:
                iLingQi += value;
                if (iLingQi > iMaxLingQi)
                {
                    iLingQi = iMaxLingQi;
                }
                break;
            case EnumManager.EnumEconomicValue.TiLi:
                iTiLi += value;
                if (iTiLi > iMaxTiLi)
                {
                    iTiLi = iMaxTiLi;
                }
                break;
            case EnumManager.EnumEconomicValue.JingJiExp:
                // JingJiExp and Diamond are added without any cap.
                iCurJingJiExp += value;
                break;
            case EnumManager.EnumEconomicValue.Diamond:
                iDiamond += value;
                break;
            case EnumManager.EnumEconomicValue.JinBi:
                iJinBi += value;
                if (iJinBi > iMaxJinBi)
                {
                    iJinBi = iMaxJinBi;
                }
                break;
            case EnumManager.EnumEconomicValue.YinBi:
                iYinBi += value;
                if (iYinBi > iMaxYinBi)
                {
                    iYinBi = iMaxYinBi;
                }
                break;
        }

        // Checks the balance after the change through GetEconomicValue. A negative result is
        // logged with the player id, name, type and value, then reported through
        // Control.playerManager.UpdatePlayerEconomicValue with the type's integer. The field
        // itself stays negative here, and the tip and guide check still run.
        if (GetEconomicValue(type) < 0)
        {
            string strError = string.Format("玩家经济数值异常！玩家ID:{0}，名称:{1}，数值类型{2}变为{3}", this.id, this.strName, type, GetEconomicValue(type));
            Debuger.LogError(strError);
            Control.playerManager.UpdatePlayerEconomicValue(true, (int)type, null);
        }

        // A tipsType of 0 skips the tip, so the method returns the empty string; any other value
        // is passed to AddOrReduceTips, which may narrow it.
        if (tipsType != 0)
        {
            strTips = AddOrReduceTips(type, value, tipsType);
        }
        // Runs after every nonzero change, even a JingYan change that the iUpdateExp gate dropped.
        Control.noviceGuideManager.EconomicChangeChecking(type);
        return strTips;
    }

    /// <summary>
    /// 增加或减少经济数值的提示信息
    /// </summary>
    private string AddOrReduceTips(EnumManager.EnumEconomicValue type, int value, int tipsType = 1)
    {
        // In an EWild scene every request is narrowed to the chat message only, so float tips (2)
        // and the combined mode (3) are not shown there.
        if (SceneManager.sceneCore.eSceneType == ESceneType.EWild)
        {
            tipsType = 1;
        }
        string strTips = string.Empty;
        if (value > 0)
        {
            // The display name is taken from EnumManager.strEnumEconomicValue by the enum's
            // integer, so that array needs an entry for every type passed in. Example: a value of
            // 50 gives 获得：<name> x50.
            strTips = "获得：" + EnumManager.strEnumEconomicValue[(int)type] + " x" + value;
        }
        else if (value < 0)
        {
            // A loss of the type stored at EnumManager.iEnumEconomicValue[7] uses the 扣除 wording,
            // and every other loss uses 消耗. Both show the absolute amount, so -30 reads x30.
            if ((int)type == EnumManager.iEnumEconomicValue[7])
            {
                strTips = "扣除：" + EnumManager.strEnumEconomicValue[(int)type] + " x" + Mathf.Abs(value);
            }
            else
            {
                strTips = "消耗：" + EnumManager.strEnumEconomicValue[(int)type] + " x" + Mathf.Abs(value);
            }            
        }
        // A tipsType other than 1, 2 or 3 still builds and returns the text but shows nothing.
        if (value != 0)
        {
            //软提示
            if (tipsType == 1)
            {
                ChatSystemManager.HandleLoaclMessage(strTips, ChatMessageChannel.EMSGTYPE_SYSTEM, false);
            }
            //飘字提示
            else if (tipsType == 2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2F, strTips, false));
            }
            //两个都有
            else if (tipsType == 3)
            {
                ChatSystemManager.HandleLoaclMessage(strTips, ChatMessageChannel.EMSGTYPE_SYSTEM, false);
                Control.guiManager.OpenGUI(new TipsInfoGUI(2F, strTips, false));
            }

        }
        return strTips;
    }


    /// <summary>
    /// 修改经济数值
    /// </summary>
    public void ModifyEconomicValue(EnumManager.EnumEconomicValue type, int value)
    {
        // Overwrites the balance outright, with no cap, negative-balance check, tip or novice
        // guide check. Setting ShengWang leaves iCurShengWang as it is, and an unlisted type
        // changes nothing.
        switch(type)
        {
            case EnumManager.EnumEconomicValue.JingYan:
                iCurExp = value ;

                break;
            case EnumManager.EnumEconomicValue.ShengWang:
                iShengWang = value ;

                break;
            case EnumManager.EnumEconomicValue.JingJiJF:
                iJingJiJF = value ;
                break;
            case EnumManager.EnumEconomicValue.JunTuanGX:

                iGongHuiGX = value ;

                break;
            case EnumManager.EnumEconomicValue.RongYu:
                iRongYu = value ;

                break;
            case EnumManager.EnumEconomicValue.LingQi:
                iLingQi = value ;
                break;
            case EnumManager.EnumEconomicValue.JingJiExp:
                iCurJingJiExp = value ;

                break;
            case EnumManager.EnumEconomicValue.TiLi:
                iTiLi = value ;

                break;
            case EnumManager.EnumEconomicValue.Diamond:
                iDiamond = value ;

                break;
            case EnumManager.EnumEconomicValue.JinBi:
                iJinBi = value ;

                break;
            case EnumManager.EnumEconomicValue.YinBi:
                iYinBi = value ;

                break;
        }
    }

    /// <summary>
    /// Builds a new Player with the same thirty combat fields that SetPlayerAttribute and
    /// GetPlayerAttribute cover, so a field added to those switches also needs a line here. Values
    /// are read from the static PlayerManager.player, not from the instance the method is called
    /// on. Names, economy, levels and element are not copied, and element starts empty.
    /// </summary>
    public Player CloneSelf()
    {
        Player player = new Player();

        player.iCurrHp = PlayerManager.player.iCurrHp;
        player.iCurEnergy = PlayerManager.player.iCurEnergy;
        player.iMaxEnergy = PlayerManager.player.iMaxEnergy;
        player.iMaxHp = PlayerManager.player.iMaxHp;
        player.iAttack = PlayerManager.player.iAttack;
        player.iDefense = PlayerManager.player.iDefense;
        player.iPoFang = PlayerManager.player.iPoFang;
        player.iCrit = PlayerManager.player.iCrit;
        player.iTenacity = PlayerManager.player.iTenacity;
        player.iHit = PlayerManager.player.iHit;
        player.iDodge = PlayerManager.player.iDodge;
        player.fMoveSpeed = PlayerManager.player.fMoveSpeed;
        player.iRecoveryHp = PlayerManager.player.iRecoveryHp;
        player.iRecEnergy = PlayerManager.player.iRecEnergy;
        player.fAttackRecHp = PlayerManager.player.fAttackRecHp;
        player.iAttackRecEnergy = PlayerManager.player.iAttackRecEnergy;
        player.fCritHurtRate  = PlayerManager.player.fCritHurtRate;
        player.fHarmAddRate = PlayerManager.player.fHarmAddRate;
        player.fHarmRedRate = PlayerManager.player.fHarmRedRate;
        player.fReduceSkillCold = PlayerManager.player.fReduceSkillCold;

        player.fAttackInterval = PlayerManager.player.fAttackInterval;
        player.fAttackRange = PlayerManager.player.fAttackRange;
        player.iDefenseNeed = PlayerManager.player.iDefenseNeed;
        player.iCritNeed = PlayerManager.player.iCritNeed;
        player.iDodgeNeed = PlayerManager.player.iDodgeNeed;

        player.fBaseSpeed = PlayerManager.player.fBaseSpeed;
        player.fBaseAttackInterval = PlayerManager.player.fBaseAttackInterval;
        player.fBaseAttackRange = PlayerManager.player.fBaseAttackRange;
        player.fSpeedAdd = PlayerManager.player.fSpeedAdd;
        player.fSpeedReduce = PlayerManager.player.fSpeedReduce;


        return player;
    }
}
