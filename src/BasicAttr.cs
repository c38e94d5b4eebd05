/*
 * Stores a unit's combat, recovery and movement stats, all zero by default. The message
 * constructor seeds only level, alert range and chase range from a born-sync message. Copy moves a
 * fixed subset of the stats from one instance onto another that already exists.
 */
using UnityEngine;

public class BasicAttr
{
    //正常属性
    public int iMaxHP = 0;
    public int iCurHP = 0;
    public int iRecHP = 0;
    public float fAttackRecHp = 0f;
    public int iMaxEnergy = 0;
    public int iCurEnergy = 0;
    public int iRecEnergy = 0;
    public int iAttackRecEnergy = 0;
    public int iAttack = 0;
    public int iDefense = 0;
    public int iPoFang = 0;
    public int iHit = 0;
    public int iDodge = 0;
    public int iCrit = 0;
    public int iTenacity = 0;
    //百分率
    public float fCritHurtRate = 0f;
    public float fReduceSkillCold = 0f;
    public float fHarmAddRate = 0f; //伤害加成
    public float fHarmRedRate = 0f; //伤害减免
    public int iDodgeNeed = 0;
    public int iCritNeed = 0;
    public int iDefenseNeed = 0;
    public float fAttackRange = 0;
    public float fAttackInterval = 0;

    //别的东西
    public int iLevel = 0;
    public float fAlertRange = 0f;
    public float fChaseRange = 0f;
    public float fBaseSpeed = 0f;
    public float fCurrSpeed = 0f;
    public float fSpeedAdd = 0f;
    public float fSpeedReduce = 0f;

    public BasicAttr()
    { }

    public BasicAttr(MilitaryBornSync state)
    {
        // A null message leaves every stat at its zero default.
        if (state == null)
        {
            return;
        }
        iLevel = state.iLevel;
        fAlertRange = state.fAlbertRange;
        fChaseRange = state.fChaseRange;
    }

    //拷贝

    public static void Copy(BasicAttr attr, BasicAttr at)
    {
        // Copies from at into attr and does nothing if either is null. Some fields are not copied,
        // so attr keeps its own values for them: current HP and energy, tenacity, the rate fields,
        // the on-attack recovery fields, attack range, and speed add and reduce.
        if (attr == null || at == null)
        {
            return;
        }
        attr.iLevel = at.iLevel;
        attr.iMaxHP = at.iMaxHP;
        attr.iMaxEnergy = at.iMaxEnergy;
        attr.fBaseSpeed = at.fBaseSpeed;
        attr.fCurrSpeed = at.fCurrSpeed;

        attr.iRecHP = at.iRecHP;
        attr.iRecEnergy = at.iRecEnergy;
        attr.iAttack = at.iAttack;
        attr.iDefense = at.iDefense;
        attr.fAttackInterval = at.fAttackInterval;
        attr.iPoFang = at.iPoFang;
        attr.iHit = at.iHit;
        attr.iDodge = at.iDodge;
        attr.iCrit = at.iCrit;
        attr.iDefenseNeed = at.iDefenseNeed;
        attr.iCritNeed = at.iCritNeed;
        attr.iDodgeNeed = at.iDodgeNeed;
        attr.fAlertRange = at.fAlertRange;
        attr.fChaseRange = at.fChaseRange;
    }
}
