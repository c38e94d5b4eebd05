/*
 * Holds one entity's combat stats in two sets: the current values and the Base totals. Both sets
 * are written only through SetAttribute, which overwrites and raises negatives to zero, and
 * ChangeAttribute, which adds a signed amount. Only ChangeAttribute clamps current HP and energy
 * to their maximums and reports them through hpChange and energyChange. Copy moves the stat values
 * from one part to another. AttachElem starts the element effects carried by a Hit, and while the
 * part is registered with DomeComponentMeta, each Updated call ticks them with the frame's delta
 * time and drops the finished ones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
    /// <summary>
    /// Implementing DomeSceneUpdateEvent is what lets the scene call Updated on this part once
    /// Activated has registered it.
    /// </summary>
    public sealed class CombatPartComponent : DomeComponent , DomeSceneUpdateEvent
    {
        // 生命值
        public int iCurrHp;
        // 能量
        public int iCurrEnergy;

        /// <summary>
        /// ChangeAttribute clamps current HP and energy to these two maximums, and CurrHpRatio
        /// divides by iMaxHp.
        /// </summary>
        public int iMaxHp;
        public int iMaxEnergy;
        
        public int iRecoveryHp;
        public int iRecoveryEnergy;
        // 攻击力
        public int iAttack;
        // 防御力
        public int iDefense;

        // 攻击间隔
        public float fAttackInterval;

        // 移动速度
        public float fMoveSpeed;

        /// <summary>
        /// Only this default of 200 sets fChaseRange here, since SetAttribute, ChangeAttribute and
        /// Copy have no case or line for it.
        /// </summary>
        public float fChaseRange = 200.0f; //追赶距离限制

        public int iPoFang; //破防
        public int iHit;    //命中
        public int iDodge;  //闪避
        public int iCrit;   //暴击

        public float fAttackRecHp;      //攻击恢复生命值
        public int iAttackRecEnergy;    //攻击恢复能量

        public int iTenacity;   //坚韧，战力

        public float fCritHurtRate;     //暴击伤害加成
        public float fReduceSkillCold;  //减少技能冷时
        public float fHarmAddRate;      //增伤
        public float fHarmRedRate;      //减伤

        public int iDodgeNeed;          //闪避需要
        public int iCritNeed;           //暴击需要
        public int iDefenseNeed;        //防御需要

        public int iZhanliBuchang;      //战力补偿

        /// <summary>
        /// The Base fields form a separate set beside the current ones: each has its own enum
        /// member in the attribute methods, and no code here derives one set from the other.
        /// </summary>
        public int iBaseHp;         //总体生命值
        public int iBaseEnergy;     //总体能量
        public int iBaseRecoveryHp; //总体每秒生命恢复
        public int iBaseAttack;     //总体攻击力
        public int iBaseDefense;    //总体防御力

        public float fBaseAttackInterval;   //总体攻击间隔

        public int iBasePoFang; //总体破防
        public int iBaseHit;    //总体命中
        public int iBaseDodge;  //总体闪避
        public int iBaseCrit;   //总体暴击

        public int iBaseRecoveryEnergy; //总体每秒能量恢复

        /// <summary>
        /// fBaseMoveSpeed starts at 5 while fMoveSpeed starts at 0, so the two differ until
        /// something sets them.
        /// </summary>
        public float fBaseMoveSpeed = 5.0f;    //总体移动速度

        public float fBaseAttackRecHp;      //总体攻击恢复生命值
        public int iBaseAttackRecEnergy;    //总体攻击恢复能量

        public int iBaseTenacity;           //总体坚韧，评估战力

        public float fBaseCritHurtRate;     //总体暴击伤害
        public float fBaseReduceSkillCold;  //总体减少技能冷时
        public float fBaseHarmAddRate;      //总体增伤
        public float fBaseHarmRedRate;      //总体减伤

        public int iBaseZhanliBuchang;//战力补偿

        /// <summary>
        /// Returns current HP as a fraction of max, e.g. 30 of 120 gives 0.25, and gives 0 when
        /// iMaxHp is 0 so a part with no max never divides by zero.
        /// </summary>
        public float CurrHpRatio
        {
            get 
            {
                if (iMaxHp == 0)
                    return 0.0f;
                else
                    return (float)iCurrHp / iMaxHp;
            }
        }

        /// <summary>
        /// hpChange gets (iCurrHp, iMaxHp) after ChangeAttribute alters current or max HP, and
        /// energyChange gets (iCurrEnergy, iMaxEnergy) after current energy changes; when either is
        /// null the call is skipped.
        /// </summary>
        public HpChange hpChange;
        public EnergyChange energyChange;

        /// <summary>
        /// This part owns the live element implementations: AttachElem adds them already started,
        /// and Updated removes them once they report IsDone.
        /// </summary>
        private List<ElemImplement> elems = new List<ElemImplement>();

        // The scene's Updated reaches the part only while it is registered.
        public override void Activated()
        {
            // Registration comes after base activation, and Deactivated undoes the two steps in
            // reverse order, unregistering before the base teardown.
            base.Activated();
            DomeComponentMeta.RegistryObject(this);
        }

        public override void Deactivated()
        {
            DomeComponentMeta.UnRegistryObject(this);
            base.Deactivated();
        }

        /// <summary>
        /// Overwrites one attribute with an absolute value and fires neither hpChange nor
        /// energyChange; enum members with no case are ignored.
        /// </summary>
        public void SetAttribute(EnumAttrType type,int value)
        {
            // Negative input becomes 0, e.g. -5 stores 0. Current HP and energy are not clamped to
            // their maximums here, so setting iCurrHp to 150 with iMaxHp 100 stores 150.
            value = value < 0 ? 0 : value;
            switch(type)
            {
                case EnumAttrType.iCurrHp:                  iCurrHp = value; break;
                case EnumAttrType.iCurEnergy:               iCurrEnergy = value; break;
                case EnumAttrType.iMaxEnergy:               iMaxEnergy = value; break;
                case EnumAttrType.iMaxHp:                   iMaxHp = value; break;

                case EnumAttrType.iAttack:                  iAttack = value; break;
                case EnumAttrType.iDefense:                 iDefense = value; break;
                case EnumAttrType.iPoFang:                  iPoFang = value; break;
                case EnumAttrType.iCrit:                    iCrit = value; break;
                case EnumAttrType.iTenacity:                iTenacity = value; break;
                case EnumAttrType.iHit:                     iHit = value; break;
                case EnumAttrType.iDodge:                   iDodge = value; break;
                case EnumAttrType.iRecoveryHp:              iRecoveryHp = value; break;
                case EnumAttrType.iRecEnergy:               iRecoveryEnergy = value; break;
                case EnumAttrType.iAttackRecEnergy:         iAttackRecEnergy = value; break;
                case EnumAttrType.iDefenseNeed:             iDefenseNeed = value; break;
                case EnumAttrType.iCritNeed:                iCritNeed = value; break;
                case EnumAttrType.iDodgeNeed:               iDodgeNeed = value; break;
                // The float fields receive the int unchanged, so this method can store only whole
                // numbers in them, such as 1 or 2 for a rate but never 1.5.
                case EnumAttrType.fMoveSpeed:               fMoveSpeed = value; break;
                case EnumAttrType.fAttackInterval:          fAttackInterval = value; break;
                case EnumAttrType.iZhanliBuchang:           iZhanliBuchang = value; break;

                case EnumAttrType.fAttackRecHp:             fAttackRecHp = value; break;
                case EnumAttrType.fCritHurtRate:            fCritHurtRate = value;break;
                case EnumAttrType.fHarmAddRate:             fHarmAddRate = value;break;
                case EnumAttrType.fHarmRedRate:             fHarmRedRate = value;break;
                case EnumAttrType.fReduceSkillCold:         fReduceSkillCold = value;break;

                case EnumAttrType.iBaseHp:                  iBaseHp = value; break;
                case EnumAttrType.iBaseEnergy:              iBaseEnergy = value; break;
                case EnumAttrType.iBaseAttack:              iBaseAttack = value; break;
                case EnumAttrType.iBaseDefense:             iBaseDefense = value; break;

                case EnumAttrType.iBasePoFang:              iBasePoFang = value; break;
                case EnumAttrType.iBaseCrit:                iBaseCrit = value; break;
                case EnumAttrType.iBaseTenacity:            iBaseTenacity = value; break;
                case EnumAttrType.iBaseHit:                 iBaseHit = value; break;
                case EnumAttrType.iBaseDodge:               iBaseDodge = value; break;
                case EnumAttrType.iBaseRecoveryHp:          iBaseRecoveryHp = value; break;
                case EnumAttrType.iBaseRecEnergy:           iBaseRecoveryEnergy = value; break;
                case EnumAttrType.iBaseAttackRecEnergy:     iBaseAttackRecEnergy = value; break;
                case EnumAttrType.fBaseMoveSpeed:           fBaseMoveSpeed = value; break;
                case EnumAttrType.fBaseAttackInterval:      fBaseAttackInterval = value;break;

                case EnumAttrType.fBaseAttackRecHp:         fBaseAttackRecHp = value; break;
                case EnumAttrType.fBaseCritHurtRate:        fBaseCritHurtRate = value;break;
                case EnumAttrType.fBaseHarmAddRate:         fBaseHarmAddRate = value;break;
                case EnumAttrType.fBaseHarmRedRate:         fBaseHarmRedRate = value;break;
                case EnumAttrType.fBaseReduceSkillCold:     fBaseReduceSkillCold = value;break;

                case EnumAttrType.iBaseZhanliBuchang:       iBaseZhanliBuchang = value;break;
            }
        }

        /// <summary>
        /// Adds a signed delta to one attribute. Only current HP and energy are bounded; every
        /// other field can go negative.
        /// </summary>
        public void ChangeAttribute(EnumAttrType type, int value)
        {
            // iZhanliBuchang and iBaseZhanliBuchang have no case here, so a change aimed at either
            // is ignored.
            switch (type)
            {
                // The sum is clamped to 0..iMaxHp before the listener sees it, e.g. 80 + 50 with
                // max 100 gives 100, and 80 - 120 gives 0.
                case EnumAttrType.iCurrHp:
                    iCurrHp += value;
                    iCurrHp = Mathf.Clamp(iCurrHp, 0, iMaxHp);
                    if (hpChange != null)
                    {
                        hpChange(iCurrHp, iMaxHp);
                    }
                    break;
                case EnumAttrType.iCurEnergy:
                    iCurrEnergy += value;
                    // The clamp uses iMaxEnergy as it is now, so a maximum lowered earlier takes
                    // effect on current energy at the next change here.
                    iCurrEnergy = Mathf.Clamp(iCurrEnergy, 0, iMaxEnergy);
                    if(energyChange != null)
                    {
                        energyChange(iCurrEnergy, iMaxEnergy);
                    }
                    break;
                // Changing the energy maximum fires no event and leaves iCurrEnergy as it is, even
                // when it now exceeds the new maximum.
                case EnumAttrType.iMaxEnergy:  
                    iMaxEnergy += value; 
                    break;
                // The max-HP change notifies listeners but does not clamp iCurrHp: at 100/100, a
                // delta of -20 reports 100/80 and CurrHpRatio becomes 1.25 until the next iCurrHp
                // change clamps it.
                case EnumAttrType.iMaxHp:  
                    iMaxHp += value;
                    if(hpChange != null)
                    {
                        hpChange(iCurrHp, iMaxHp);
                    }
                    break;

                // Plain stat deltas have no bounds and fire no events, and float fields take the
                // int delta as a whole number.
                case EnumAttrType.iAttack: iAttack += value; break;
                case EnumAttrType.iDefense: iDefense += value; break;
                case EnumAttrType.iPoFang: iPoFang += value; break;
                case EnumAttrType.iCrit: iCrit += value; break;
                case EnumAttrType.iTenacity: iTenacity += value; break;
                case EnumAttrType.iHit: iHit += value; break;
                case EnumAttrType.iDodge: iDodge += value; break;
                case EnumAttrType.iRecoveryHp: iRecoveryHp += value; break;
                case EnumAttrType.iRecEnergy: iRecoveryEnergy += value; break;
                case EnumAttrType.iAttackRecEnergy: iAttackRecEnergy += value; break;
                case EnumAttrType.iDefenseNeed: iDefenseNeed += value; break;
                case EnumAttrType.iCritNeed: iCritNeed += value; break;
                case EnumAttrType.iDodgeNeed: iDodgeNeed += value; break;
                case EnumAttrType.fMoveSpeed: fMoveSpeed += value; break;
                case EnumAttrType.fAttackInterval: fAttackInterval += value; break;

                case EnumAttrType.fAttackRecHp: fAttackRecHp += value; break;
                case EnumAttrType.fCritHurtRate: fCritHurtRate += value; break;
                case EnumAttrType.fHarmAddRate: fHarmAddRate += value; break;
                case EnumAttrType.fHarmRedRate: fHarmRedRate += value; break;
                case EnumAttrType.fReduceSkillCold: fReduceSkillCold += value; break;

                case EnumAttrType.iBaseHp: iBaseHp += value; break;
                case EnumAttrType.iBaseEnergy: iBaseEnergy += value; break;
                case EnumAttrType.iBaseAttack: iBaseAttack += value; break;
                case EnumAttrType.iBaseDefense: iBaseDefense += value; break;

                case EnumAttrType.iBasePoFang: iBasePoFang += value; break;
                case EnumAttrType.iBaseCrit: iBaseCrit += value; break;
                case EnumAttrType.iBaseTenacity: iBaseTenacity += value; break;
                case EnumAttrType.iBaseHit: iBaseHit += value; break;
                case EnumAttrType.iBaseDodge: iBaseDodge += value; break;
                case EnumAttrType.iBaseRecoveryHp: iBaseRecoveryHp += value; break;
                case EnumAttrType.iBaseRecEnergy: iBaseRecoveryEnergy += value; break;
                case EnumAttrType.iBaseAttackRecEnergy: iBaseAttackRecEnergy += value; break;
                case EnumAttrType.fBaseMoveSpeed: fBaseMoveSpeed += value; break;
                case EnumAttrType.fBaseAttackInterval: fBaseAttackInterval += value; break;

                case EnumAttrType.fBaseAttackRecHp: fBaseAttackRecHp += value; break;
                case EnumAttrType.fBaseCritHurtRate: fBaseCritHurtRate += value; break;
                case EnumAttrType.fBaseHarmAddRate: fBaseHarmAddRate += value; break;
                case EnumAttrType.fBaseHarmRedRate: fBaseHarmRedRate += value; break;
                case EnumAttrType.fBaseReduceSkillCold: fBaseReduceSkillCold += value; break;
            }
        }

        /// <summary>
        /// Copies every stat value from combat into combatPart. Neither part's fChaseRange,
        /// hpChange, energyChange or elems is touched, and combatPart's listeners are not notified
        /// of the new HP or energy.
        /// </summary>
        public static void Copy(ref CombatPartComponent combatPart,CombatPartComponent combat)
        {
            // Fields are written directly, so the target's values are replaced without
            // SetAttribute's floor at zero and without any clamping.
            combatPart.iCurrHp = combat.iCurrHp;
            combatPart.iMaxHp = combat.iMaxHp;
            combatPart.iCurrEnergy = combat.iCurrEnergy;
            combatPart.iMaxEnergy = combat.iMaxEnergy;
            combatPart.iRecoveryHp = combat.iRecoveryHp;
            combatPart.iAttack = combat.iAttack;
            combatPart.iDefense = combat.iDefense;
            combatPart.iPoFang = combat.iPoFang;
            combatPart.iCrit = combat.iCrit;
            combatPart.iTenacity = combat.iTenacity;
            combatPart.iHit = combat.iHit;
            combatPart.iDodge = combat.iDodge;
            combatPart.fMoveSpeed = combat.fMoveSpeed;
            combatPart.iRecoveryEnergy = combat.iRecoveryEnergy;
            combatPart.fAttackRecHp = combat.fAttackRecHp;
            combatPart.iAttackRecEnergy = combat.iAttackRecEnergy;
            combatPart.fCritHurtRate = combat.fCritHurtRate;
            combatPart.fHarmAddRate = combat.fHarmAddRate;
            combatPart.fHarmRedRate = combat.fHarmRedRate;
            combatPart.fReduceSkillCold = combat.fReduceSkillCold;
            combatPart.fAttackInterval = combat.fAttackInterval;
            combatPart.iDefenseNeed = combat.iDefenseNeed;
            combatPart.iCritNeed = combat.iCritNeed;
            combatPart.iDodgeNeed = combat.iDodgeNeed;
            combatPart.iZhanliBuchang = combat.iZhanliBuchang;

            combatPart.iBaseHp = combat.iBaseHp;
            combatPart.iBaseEnergy = combat.iBaseEnergy;
            combatPart.iBaseRecoveryHp = combat.iBaseRecoveryHp;
            combatPart.iBaseAttack = combat.iBaseAttack;
            combatPart.iBaseDefense = combat.iBaseDefense;
            combatPart.iBasePoFang = combat.iBasePoFang;
            combatPart.iBaseCrit = combat.iBaseCrit;
            combatPart.iBaseTenacity = combat.iBaseTenacity;
            combatPart.iBaseHit = combat.iBaseHit;
            combatPart.iBaseDodge = combat.iBaseDodge;
            combatPart.fBaseMoveSpeed = combat.fBaseMoveSpeed;
            combatPart.iBaseRecoveryEnergy = combat.iBaseRecoveryEnergy;
            combatPart.fBaseAttackRecHp = combat.fBaseAttackRecHp;
            combatPart.iBaseAttackRecEnergy = combat.iBaseAttackRecEnergy;
            combatPart.fBaseCritHurtRate = combat.fBaseCritHurtRate;
            combatPart.fBaseHarmAddRate = combat.fBaseHarmAddRate;
            combatPart.fBaseHarmRedRate = combat.fBaseHarmRedRate;
            combatPart.fBaseReduceSkillCold = combat.fBaseReduceSkillCold;
            combatPart.fBaseAttackInterval = combat.fBaseAttackInterval;
            combatPart.iBaseZhanliBuchang = combat.iBaseZhanliBuchang;
        }

        /// <summary>
        /// Turns each element of a hit into a running implementation bound to this part's entity; a
        /// null hit does nothing.
        /// </summary>
        public void AttachElem(Hit hit) 
        {
            if (hit == null)
                return;

            for (int i = 0; i < hit.elems.Count; i++)
            {
                // Each element builds its own implementation for this part's Entity, so one hit
                // can add several effects at once.
                ElemImplement e = hit.elems[i].CreateImplemention(Entity);
                // Only an implementation that tests true is started and kept; anything else is
                // dropped without being started.
                if (e)
                {
                    // start runs before the implementation joins the list, so Updated never ticks
                    // one that has not started.
                    e.start();
                    elems.Add(e);
                }
            }
        }

        /// <summary>
        /// Ticks every attached element once with Time.deltaTime, then removes the finished ones.
        /// </summary>
        public void Updated(DomeSceneCore scene)
        {
            if (elems.Count > 0)
            {
                bool done = false;
                // The loop keeps going after an element returns true, so every element gets this
                // frame's update.
                for (int i = 0; i < elems.Count; i++)
                {
                    if (elems[i].update(Time.deltaTime))
                    {
                        done = true;
                    }
                }
                // Removal waits until the loop ends, so the list is not changed while it is being
                // indexed, and it runs only when at least one update returned true.
                if (done)
                {
                    // Removal checks IsDone rather than update's return value, so any element
                    // reporting IsDone is dropped in the same pass.
                    elems.RemoveAll((item) => item.IsDone);
                }
            }
        }
    }
}
