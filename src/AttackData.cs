/*
 * Holds the inputs of one attack, such as the skill ids, caster type, target, goal position,
 * cooldown and range. It also turns an effect's formula code into a number. The instance helper
 * fills two values from one effect by calling the static formula switch twice, once for each
 * formula slot.
 */
using UnityEngine;

public class AttackData
{
    public int iSkillId;//CLIENT SIDE ID
    public int iCastId;//SERVER SIDE ID
    public EActorType castType;
    public Skill currSkill;
    public Vector3 goalPos;
    public MilitaryState targetScript;
    public int iActionIndex;
    public float click_valid_time = 0f;
    public int iEquipPos;
    public float fColdTime = 0f;
    public byte bigType = 0;
    public float fAttackRange = 0f;
    //aoyi
    public ETargetType hitType = ETargetType.eNull;
    public bool isTargetInAttackRange = false;

    public AttackData()
    {
    }

    /// <summary>
    /// A null effect leaves firvalue and secvalue as they were passed in. Otherwise both are
    /// overwritten with the results of the static switch below.
    /// </summary>
    protected void ComputeEffectValue(Effect ef, Military military,ref float firvalue, ref float secvalue)
    {
        if (ef == null)
        {
            return;
        }
        firvalue = ComputeEffectValue(ef.firFormula, ef.fFirCardinal, ef.fFirVariable, military);
        secvalue = ComputeEffectValue(ef.secFormula, ef.fSecCardinal, ef.fFirVariable, military);
    }

    //计算伤害公式
    public static float ComputeEffectValue(int formula, float bas, float change, Military militaryData)
    {
        // Each handled formula returns bas plus change times one caster stat. Formulas 0 and 14
        // use iLevel, and formulas 1 and 5 use iAttack. For example, formula 0 with bas 10, change
        // 2 and iLevel 5 gives 10 + 2*5 = 20. Formulas 8 and 9, and any unlisted code, fall
        // through to 0.
        switch (formula)
        {
            case 0://常数值
                {
                    return bas + change * militaryData.iLevel;
                }
            case 1://攻击力百分比(攻击*努力值)
            case 5:
                {
                    return bas + change * militaryData.iAttack;
                }
            case 14:
                {
                    return bas + change * militaryData.iLevel;
                }
            case 8:
                {
                    return 0f;
                }
            case 9:
                {
                    return 0f;
                }
        }

        return 0f;
    }
}
