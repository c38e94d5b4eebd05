/*
 * Defines the records used for frame synchronization. Each one is stamped with a role id, a begin
 * frame and, from its subclass constructor, an EFrameSyncType, so consumers can dispatch on
 * actionType alone. Positions that arrive as integers in thousandths are scaled by 0.001, and the
 * vertical component is set to zero. FrameAttackSync can derive its end frame from the skill's
 * action times through ComputeEndFrameo. FrameHitSync groups per-target damage, displacement and
 * dodge results from one hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ComponentEngine
{
    /// <summary>
    /// The base constructor never sets the expected or end frame. Only FrameMoveSync and
    /// FrameAttackSync.ComputeEndFrameo fill iEndFameno; otherwise it stays 0 unless the caller
    /// sets it.
    /// </summary>
    public class FrameSync
    {
        public int iRole;
        public EFrameSyncType actionType;
        public uint iBeginFrameo;
        public uint iExpectedFameno;
        public uint iEndFameno;

        /// <summary>
        /// Leaves actionType at the enum's default; each subclass constructor overwrites it.
        /// </summary>
        public FrameSync(int role, uint begin)
        {
            iRole = role;
            iBeginFrameo = begin;
        }
    }

    public class FrameRoleSync : FrameSync
    {
        public List<int> unitList;

        /// <summary>
        /// Starts with an empty list, so callers can add unit ids without a null check.
        /// </summary>
        public FrameRoleSync(int role, uint begin)
            : base(role, begin)
        {
            unitList = new List<int>();
            actionType = EFrameSyncType.ERoleSync;
        }
    }
   
    public class FrameAttackSync : FrameSync
    {
        public int iAttackNumber;
        //技能动作id
        public int iSkillId;
        public byte iSkillType;
        //瞬发则是绝对位置，有目标则相对位置，无目标走向一个绝对位置
        public Vector3 goalPos;
        /// <summary>
        /// With the default -1, ComputeEndFrameo stops at the very first action. -1 is neither
        /// above nor equal to the entry counter, which starts at 1, so the end frame equals the
        /// begin frame.
        /// </summary>
        public int iActionBaseId = -1;
        public Skill skillData;
        public float fSpeed = 1;

        public bool hadTargetPos;

        public FrameAttackSync(int role, uint begin)
            : base(role, begin)
        {
            actionType = EFrameSyncType.EAttack;
        }

        public FrameAttackSync(int role, uint begin, int attackNumber, int skillId, Vector2 goal, int baseActionId)
            : base(role, begin)
        {
            actionType = EFrameSyncType.EAttack;
            iAttackNumber = attackNumber;
            iSkillId = skillId;
            // The goal arrives in thousandths on the ground plane. For example, (1500, -2000)
            // becomes (1.5, 0, -2).
            goalPos = new Vector3(goal.x * 0.001f, 0, goal.y * 0.001f);
            iActionBaseId = baseActionId;
        }

        /// <summary>
        /// Fetches the skill and sums action times for the chosen combo segment. It does nothing,
        /// leaving skillData null and iEndFameno unchanged, when the skill id is unknown.
        /// </summary>
        public void ComputeEndFrameo()
        {
            float asetLength = 0;
            int index = 1;
            skillData = FightManager.Instance.GetSkill(iSkillId);
            if (skillData == null)
            {
                return;
            }
            List<Action> actionList = skillData.actions;
            for (int i = 0; i < actionList.Count; i++)
            {
                // Entry actions are the first action and every Click-triggered one, counted from
                // 1. Entries numbered below iActionBaseId add nothing. The entry equal to it adds
                // its time, and the next higher entry ends the loop.
                if (i == 0 || actionList[i].triger_mode == ActionTriggerMode.Click)
                {
                    if (iActionBaseId > index)
                    {
                        index++;
                    }
                    else if (iActionBaseId == index)
                    {
                        asetLength += actionList[i].time;
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    // Every non-entry action reached before the loop stops adds its time unless it
                    // can be skipped.
                    if (!actionList[i].can_skip)
                    {
                        asetLength += actionList[i].time;
                    }
                }
            }

            // Action times are scaled by 10 and rounded up. Example: with iActionBaseId 1, an
            // entry of 0.5, a non-skippable follow-up of 0.25 and then a Click action, the total
            // is 0.75. The end frame is begin plus ceil(7.5), which is begin + 8.
            iEndFameno = (uint)(iBeginFrameo + Mathf.CeilToInt(asetLength * 10));
        }
    }

    /// <summary>
    /// The constructor only sets the type. hurts, shifts and dodges stay null until the caller
    /// assigns them.
    /// </summary>
    public class FrameHitSync : FrameSync
    {
        //用来判断定身魔法
        public int iAttackNumber;
        public short iEmiterBaseId;
        public short iBulletIndex;
        public Hit skill_hit;


        public int iEnergyRegain;
        public int iHpRegain;
        //伤害结算(需要广播)
        public Dictionary<int, HitDamage> hurts;
        public List<FrameShiftSync> shifts;
        public List<int> dodges;

        public class HitDamage
        {
            public int iRole;
            public int iCast;
            public int iHurt;
            public int iFactor;
        }

        public FrameHitSync(int role, uint begin)
            : base(role, begin)
        {
            actionType = EFrameSyncType.EHit;
        }
    }

    public class FrameDamageSync : FrameSync
    {
        public int iHurt;
        public int iCast;
        public int iFactor;
        //为错误检查设置
        public DomeUnitCore castUnit;

        /// <summary>
        /// Copies the damage numbers out of a HitDamage entry. With a null entry, the hurt, cast
        /// and factor values stay 0.
        /// </summary>
        public FrameDamageSync(int role, uint begin, FrameHitSync.HitDamage damage)
            :base(role, begin)
        {
            actionType = EFrameSyncType.EDamage;
            if (damage == null)
            {
                return;
            }
            iCast = damage.iCast;
            iHurt = damage.iHurt;
            iFactor = damage.iFactor;
        }
    }

    public class FrameShiftSync : FrameSync
    {
        public Hit hit;
        public Vector3 hit_pos;
        public Vector3 dst_pos;
        public DomeUnitCore attacker;

        public FrameShiftSync(int role, uint begin, Hit hit, Vector3 hit_pos, Vector3 dst_pos, DomeUnitCore attacker)
            : base(role, begin)
        {
            actionType = EFrameSyncType.EShift;
            this.hit = hit;
            this.hit_pos = hit_pos;
            this.dst_pos = dst_pos;
            this.attacker = attacker;
        }
    }

    public class FrameMoveSync : FrameSync
    {
        public EMoveType iType;
        public Vector3 goalPos;
        public Vector3 dir;
        public float fSpeed;

        public FrameMoveSync(int role, uint begin)
            : base(role, begin)
        {
            actionType = EFrameSyncType.EMove;
            // A move always lasts exactly one frame, in both constructors.
            iEndFameno = iBeginFrameo + 1;
        }

        public FrameMoveSync(int role, uint begin, Vector3 goal, EMoveType type)
            : base(role, begin)
        {
            actionType = EFrameSyncType.EMove;
            iType = type;
            iEndFameno = iBeginFrameo + 1;
            // Reads x and z and ignores goal.y, unlike the attack constructor, which reads a
            // Vector2's y as depth.
            goalPos = new Vector3(goal.x * 0.001f, 0, goal.z * 0.001f);
        }
    }

    //角色从一点移动到另一点,只会广播起始位置和目的位置,默认直线方向连接
    public class FrameTravelSync : FrameSync
    {
        public Vector3 goalPos;
        public float fSpeed;

        public bool isLocalPlayer;
        public bool isAiControl;

        public Vector3 faceDir;
        public bool needToFace;

        public float fAnimationSpeed = 1;
        public byte actionFlag = 1;

        /// <summary>
        /// Only the start and goal are broadcast. The fields below carry the speed and facing that
        /// the receiver applies along the straight line.
        /// </summary>
        public FrameTravelSync(int role, uint begin)
            : base(role, begin)
        {
            actionType = EFrameSyncType.ETravel;
        }

        public FrameTravelSync(int role, uint begin, Vector3 goal)
            : base(role, begin)
        {
            actionType = EFrameSyncType.ETravel;
            // Scales from thousandths like the move record. For example, (2000, 5, 3000) becomes
            // (2, 0, 3).
            goalPos = new Vector3(goal.x * 0.001f, 0, goal.z * 0.001f);
        }
    }

    public class FrameDeathSync : FrameSync
    {
        public int iBigType;
        public int iSmallType;
         
        public FrameDeathSync(int role, uint begin)
            : base(role, begin)
        {
            actionType = EFrameSyncType.EDeath;
        }
    }


    /// <summary>
    /// Carries a single status byte. Its meaning is left to whoever reads EStatusSync records.
    /// </summary>
    public class FrameStatusSync : FrameSync
    {
        public byte iStatus;

        public FrameStatusSync(int role, uint begin, byte status)
           : base(role, begin)
        {
            iStatus = status;
            actionType = EFrameSyncType.EStatusSync;
        }
    }

    /// <summary>
    /// An AI cue for a role: chat or standby, with a message and how long it lasts.
    /// </summary>
    public class FrameAISync : FrameSync
    {
        public AiType type;
        public string strMsg;
        public float fDuration;

        public enum AiType
        {
            EChat,
            EStandy,
        }

        public FrameAISync(int role, uint begin, AiType status)
            : base(role, begin)
        {
            type = status;
            actionType = EFrameSyncType.EAi;
        }
    }

    public class FrameReviveSync : FrameSync
    {
        //0,aoe复活，1 远程复活
        public byte type;

        /// <summary>
        /// The revive kind is in type. iCurrHp is the health the unit comes back with.
        /// </summary>
        public int iCurrHp;

        public FrameReviveSync(int role, uint begin)
             : base(role, begin)
        {
            actionType = EFrameSyncType.ERevive;
        }
    }

    /// <summary>
    /// Records a projectile emission: the emitter base id and bullet index, with its spawn position
    /// and direction.
    /// </summary>
    public class FrameEmitSync : FrameSync
    {
        public int iCastId;
        public short sEmiterBaseId;
        public short sBulletIndex;

        public Vector3 pos;
        public Vector3 dir;

        public FrameEmitSync(int role, uint begin)
         : base(role, begin)
        {
            actionType = EFrameSyncType.EEmit;
        }
    }
}
