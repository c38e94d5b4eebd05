/*
 * Runs one unit's combat AI. Init ties the component to a behaviour tree chosen by the unit's AI
 * script name and to the current scene, and must come before Start, which records where battle
 * began and seeds a hatred list with every enemy-camp unit. FixedUpdated runs the tree at a
 * throttled rate, and the public bool methods are the conditions and actions that
 * BTInterface.CallFunction dispatches to by node id: SetTarget picks currTargetUnit from the
 * sorted hatred list, the Check methods test it, SelectSkill and CheckDistance set fSkillRange,
 * and Pursue, Cast and the rest act on them. For the local player's own unit, actions go to the
 * scene as input; for other units they are sent as frame-sync messages.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ComponentEngine
{
    /// <summary>
    /// Pairs a candidate target with its accumulated hatred; CompareTo defines the order that
    /// List.Sort gives the hatred list in SetTarget.
    /// </summary>
    public class Hatreder : IComparable
    {
        public DomeUnitCore castUnit;
        /// <summary>
        /// Hatred total. ModifyHatred adds signed amounts to it, and entries created by Start or
        /// UnitAdded begin at 0.
        /// </summary>
        public int iHaterd;
        public Hatreder(DomeUnitCore core, int haterd)
        {
            castUnit = core;
            iHaterd = haterd;
        }

        /// <summary>
        /// A negative result means this entry sorts before obj; objects of any other type compare
        /// as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Hatreder)
            {
                Hatreder h = (Hatreder)obj;
                if (iHaterd != h.iHaterd)
                {
                    // Reversed operands give descending order: with this at 5 and h at 3,
                    // 3.CompareTo(5) is -1, so the 5 comes first.
                    return h.iHaterd.CompareTo(this.iHaterd);
                }
                else if (castUnit != null && castUnit.Position != null && h.castUnit != null && h.castUnit.Position != null)
                {
                    return castUnit.SqrDisWithLocalPlayer.CompareTo(h.castUnit.SqrDisWithLocalPlayer);
                }
                else
                {
                    // Reached only when hatred is equal, so this yields 0 and leaves the pair
                    // unordered.
                    return h.iHaterd.CompareTo(this.iHaterd);
                }
            }
            return 0;
        }
    }
    public class AIComponent : DomeComponent, DomeInterface, DomeSceneUnitAddedEvent, DomeSceneUnitRemovedEvent, DomeSceneUnitDiedEvent, DomeSceneFixedUpdateEvent, DomeUnitAddedEvent, DomeUnitRemovedEvent, DomeUnitDiedEvent
    {
        protected List<string> strFixedTarget = new List<string>();
        protected float fTargetRadius = 10f;
        protected int iTargetType = 2;
        protected long lMaster = -1;
        protected BehaviorTree bt;
        /// <summary>
        /// Real time of the last behaviour-tree run; FixedUpdated compares the clock against it to
        /// throttle runs.
        /// </summary>
        protected float fRunTime;
        /// <summary>
        /// Candidate targets with their hatred. Start rebuilds it, and ModifyHatred plus the unit
        /// added, removed and died handlers keep it current.
        /// </summary>
        protected List<Hatreder> hatreds;
        /// <summary>
        /// Target chosen by SetTarget and read by the Check, Pursue, Cast-range and
        /// WithinAttackRadius logic; null when nothing qualifies.
        /// </summary>
        protected DomeUnitCore currTargetUnit;
        protected float fChaseRadius;
        protected int iAttackNumber;
        protected DomeSceneCore scene;
        /// <summary>
        /// True outside wild scenes, and BackToBorn then aims for the nearest event position
        /// instead of the battle start point.
        /// </summary>
        protected bool moveToMonsterBornPos;
        /// <summary>
        /// Whether this component drives the local player's unit, fixed in Init; it decides between
        /// input calls and frame-sync actions.
        /// </summary>
        protected bool localPlayer;
        protected short iTargetCamp;
        protected int iTargetBuffer;
        /// <summary>
        /// Maps a skill id to the real time of its last accepted cast by the local player. A value
        /// of -1 is read as never cooling down.
        /// </summary>
        protected Dictionary<int, float> coldSkill;
        protected float fEnterBattleTime;
        protected List<long> allTargets;
        protected DomeUnitCore masterScript;
        /// <summary>
        /// Range used by WithinAttackRadius and by Pursue's goal. Both CheckDistance and
        /// SelectSkill overwrite it, so whichever ran last wins.
        /// </summary>
        protected float fSkillRange;
        protected int iLastPatrolIndex;
        protected bool isAiEnable;

        /// <summary>
        /// Skill chosen by SelectSkill. Cast reads it, so SelectSkill must succeed before Cast.
        /// </summary>
        protected SkillData selectSkill;
        protected List<SkillData> skillDatas;
        /// <summary>
        /// Position captured in Start; it is the return point for BackToBorn.
        /// </summary>
        protected Vector3 enterBattlePos;
        /// <summary>
        /// Last action handed over through SetCurrAction. Its iExpectedFrameno is compared with the
        /// scene's current frame so a pending action is not interrupted.
        /// </summary>
        protected ActionBase currAction;

        public AIComponent() : base()
        {

        }

        /// <summary>
        /// Must run before Start or any tree call, because it creates the lists they use; it also
        /// replaces the list created by strFixedTarget's field initialiser. The tree comes from the
        /// unit's strAiScript and may be null, and FixedUpdated then does nothing.
        /// </summary>
        public void Init(DomeUnitCore core,List<SkillData> skillData,float chase_radius = 15)
        {
            fChaseRadius = chase_radius;
            hatreds = new List<Hatreder>();
            coldSkill = new Dictionary<int, float>();
            allTargets = new List<long>();
            strFixedTarget = new List<string>();
            skillDatas = skillData;
            bt = DomeSceneCore.behaviorTreeManager.GetBT(core.strAiScript);
            scene = DomeSceneCore.Instance;
            // Computed once here, so later changes to the scene's local player id do not reach
            // this flag.
            localPlayer = core.iRealId == scene.LocalPlayerId;
            moveToMonsterBornPos = scene.eSceneType != ESceneType.EWild;
            DomeComponentMeta.RegistryObject(this);
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Undoes the registration made in Init.
            DomeComponentMeta.UnRegistryObject(this);
        }

        public void SetCurrAction(ActionBase action)
        {
            currAction = action;
        }
        /// <summary>
        /// Resets targeting for a new fight. It records the battle start position and copies the
        /// optional name list, so later changes to the caller's list have no effect. It then fills
        /// the hatred list with zero-hatred entries for every other DomeUnitCore whose camp differs
        /// from this unit's. With names given, only units whose strName is listed qualify; a null
        /// or empty list lets every enemy qualify.
        /// </summary>
        public void Start(List<string> target = null)
        {
            enterBattlePos = this.Entity.Position.CurrPosition;
            strFixedTarget.Clear();
            hatreds.Clear();
            if (target != null)
            {
                foreach (string se in target)
                {
                    strFixedTarget.Add(se);
                }
            }
            short assCamp = Entity.bCamp;

            Dictionary<int, DomeComponentManager>.ValueCollection all = scene.GetAllUnits();
            if (strFixedTarget.Count > 0)
            {
                foreach (DomeComponentManager unit in all)
                {
                    if (unit == this.Entity)
                    {
                        continue;
                    }
                    if (!(unit is DomeUnitCore))
                    {
                        continue;
                    }
                    if(((DomeUnitCore)unit).bCamp == assCamp)
                    {
                        continue;
                    }
                    if (!strFixedTarget.Contains(((DomeUnitCore)unit).strName))
                    {
                        continue;
                    }
                    Hatreder he = new Hatreder((DomeUnitCore)unit, 0);
                    hatreds.Add(he);
                }
            }
            else
            {
                foreach (DomeComponentManager unit in all)
                {
                    if (unit == this.Entity)
                    {
                        continue;
                    }
                    if (!(unit is DomeUnitCore))
                    {
                        continue;
                    }
                    if (((DomeUnitCore)unit).bCamp == assCamp)
                    {
                        continue;
                    }
                    Hatreder he = new Hatreder((DomeUnitCore)unit, 0);
                    hatreds.Add(he);
                }
            }
        }

        /// <summary>
        /// Adds a signed amount to the unit's entry, or appends a new entry starting at that
        /// amount. Unlike UnitAdded, this does not check camp or the name filter, so any non-null
        /// unit can enter the list.
        /// </summary>
        public void ModifyHatred(DomeUnitCore unit,int hatre)
        {
            if (unit == null)
            {
                return;
            }
            bool find = false;
            foreach (Hatreder he in hatreds)
            {
                if (he.castUnit == unit)
                {
                    he.iHaterd += hatre;
                    find = true;
                    break;
                }
            }
            if (!find)
            {
                hatreds.Add(new Hatreder(unit,hatre));
            }
        }
        /// <summary>
        /// Drops the unit's entry. Leaving the loop right after Remove stops the foreach from
        /// continuing over the changed list, which would throw.
        /// </summary>
        public void UnitRemoved(DomeUnitCore unit,DomeSceneCore unitManager)
        {
            if (unit == null)
            {
                return;
            }
            foreach(Hatreder he in hatreds)
            {
                if (he.castUnit == unit)
                {
                    hatreds.Remove(he);
                    break;
                }
            }
        }
        /// <summary>
        /// Adds a newly seen enemy-camp unit at zero hatred, unless it already has an entry or the
        /// name filter from Start excludes it.
        /// </summary>
        public void UnitAdded(DomeUnitCore unit,DomeSceneCore unitManager)
        {
            if (unit.bCamp != Entity.bCamp)
            {
                foreach(Hatreder he in hatreds)
                {
                    if (he.castUnit == unit)
                    {
                        return;
                    }
                }
                if(strFixedTarget.Count > 0)
                {
                    if (!strFixedTarget.Contains(unit.strName))
                    {
                        return;
                    }
                }
                Hatreder he1 = new Hatreder(unit, 0);
                hatreds.Add(he1);
            }
        }
        /// <summary>
        /// Empties the list, so SetTarget with camp 1 finds no target until units are added again.
        /// </summary>
        public bool ResetHarted()
        {
            hatreds.Clear();
            return true;
        }

        /// <summary>
        /// Runs the tree at most once per BehaviorTreeManager.LIMIT_TIME seconds of real time,
        /// however often it is called. The throttle uses realtimeSinceStartup, which Time.timeScale
        /// does not scale.
        /// </summary>
        public void FixedUpdated(DomeSceneCore scene)
        {
            if(bt != null)
            {
                if (Time.realtimeSinceStartup - fRunTime > BehaviorTreeManager.LIMIT_TIME)
                {
                    // The timestamp is taken before Run, so each interval is measured from the
                    // start of a run.
                    fRunTime = Time.realtimeSinceStartup;
                    bt.Run(this);
                }
            }
        }
        /// <summary>
        /// Picks currTargetUnit by camp code. Code 1 sorts the hatreds and takes the top entry
        /// (highest hatred, then nearest the local player), code 3 targets this unit itself, and
        /// every other code leaves no target. Returns false when there is no target or the target
        /// is dead.
        /// </summary>
        public bool SetTarget(byte camp = 1,short utype = 0)
        {
            currTargetUnit = null;
            switch (camp)
            {
                case 1:
                    hatreds.Sort();
                    if (hatreds.Count > 0)
                    {
                        currTargetUnit = hatreds[0].castUnit;
                    }
                    break;
                case 2:
                    break;
                case 3:
                    currTargetUnit = Entity;
                    break;
                default:
                    break;
            }
            if (currTargetUnit == null || currTargetUnit.IsDead)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Both bounds are exclusive. With max 1000, min 0.2 and max 0.5, current HP from 201 to
        /// 499 passes, while 200 and 500 fail. A max HP of 0 makes both limits 0, so the check
        /// fails.
        /// </summary>
        public bool CheckSelfHp(double min_ratio,double max_ratio)
        {
            int curr = this.Entity.CombatPart.iCurrHp;
            int max = this.Entity.CombatPart.iMaxHp;
            return curr < max * max_ratio && curr > max * min_ratio;
        }
        /// <summary>
        /// Same strict band test, applied to the current target; returns false with no target.
        /// </summary>
        public bool CheckTargetHp(double min_ratio, double max_ratio)
        {
            if (currTargetUnit == null)
            {
                return false;
            }
            int curr = currTargetUnit.CombatPart.iCurrHp;
            int max = currTargetUnit.CombatPart.iMaxHp;
            return curr < max * max_ratio && curr > max * min_ratio;
        }
        /// <summary>
        /// Strict band test on this unit's energy, worked the same way as CheckSelfHp.
        /// </summary>
        public bool CheckSelfEnergy(double min_ratio,double max_ratio)
        {
            int curr = this.Entity.CombatPart.iCurrEnergy;
            int max = this.Entity.CombatPart.iMaxEnergy;
            return curr < max * max_ratio && curr > max * min_ratio;
        }
        /// <summary>
        /// Strict band test on the target's energy; returns false with no target.
        /// </summary>
        public bool CheckTargetEnergy(double min_ratio,double max_ratio)
        {
            if (currTargetUnit == null)
            {
                return false;
            }
            int curr = currTargetUnit.CombatPart.iCurrEnergy;
            int max = currTargetUnit.CombatPart.iMaxEnergy;
            return curr < max * max_ratio && curr > max * min_ratio;
        }

        /// <summary>
        /// Tests horizontal distance to the target with inclusive bounds, and as a side effect
        /// stores max_dist as fSkillRange for WithinAttackRadius and Pursue. Example: an offset of
        /// (3, 10, 4) drops y, giving a squared distance of 25, which passes for min 2 and max 5.
        /// With no target the test passes and fSkillRange stays unchanged.
        /// </summary>
        public bool CheckDistance(double min_dist, double max_dist)
        {
            if (currTargetUnit == null)
            {
                return true;
            }
            Vector3 dis = this.Entity.Position.CurrPosition - currTargetUnit.Position.CurrPosition;
            // Height is ignored, so units at different heights can still count as in range.
            dis.y = 0;
            fSkillRange = (float)max_dist;
            return dis.sqrMagnitude >= min_dist * min_dist && dis.sqrMagnitude <= max_dist * max_dist;
        }
        /// <summary>
        /// With no target the condition passes; otherwise bProfession must equal the given value
        /// exactly.
        /// </summary>
        public bool CheckTargetPlayerClass(int pro = -1)
        {
            if (currTargetUnit == null)
            {
                return true;
            }
            return currTargetUnit.bProfession == pro;
        }
        /// <summary>
        /// Passes with no target; otherwise iSmallType must equal the given value exactly.
        /// </summary>
        public bool CheckTargetMonsterType(int pro = -1)
        {
            if (currTargetUnit == null)
            {
                return true;
            }
            return currTargetUnit.iSmallType == pro;
        }
        public bool CheckStatus(int buff = -1)
        {
            return false;
        }
        public bool CheckEnemyNear(float radius,int count)
        {
            return true;
        }

        /// <summary>
        /// Compares squared horizontal distance against fSkillRange squared. Passes when no range
        /// has been set (0 or less) or there is no target.
        /// </summary>
        public bool WithinAttackRadius(float radius = -1)
        {
            if (fSkillRange <= 0||currTargetUnit == null)
            {
                return true;
            }
            Vector3 dis = this.Entity.Position.CurrPosition - currTargetUnit.Position.CurrPosition;
            dis.y = 0;
            return dis.sqrMagnitude <= fSkillRange * fSkillRange;
        }

        /// <summary>
        /// True while a skill cast no more than coldTime seconds ago is cooling down. Example: a
        /// cast at 100 s with coldTime 3 gives true up to 103 s. Unknown ids and entries of -1 are
        /// never cooling. A negative coldTime is treated as 0.
        /// </summary>
        public bool IsSkillInCold(int id,float coldTime)
        {
            if (coldSkill.ContainsKey(id))
            {
                if(coldSkill[id] == -1)
                {
                    return false;
                }
                if (coldTime < 0)
                {
                    coldTime = 0;
                }
                return (Time.realtimeSinceStartup - coldSkill[id] <= coldTime);
            }
            return false;
        }

        /// <summary>
        /// Moves toward a spot around the current target while the target is within radius
        /// horizontally (the unit's fChaseRange when radius is -1). Returns false with no target,
        /// or once the target is at or beyond radius. While a pending action has not reached its
        /// expected frame it returns true without sending a new move.
        /// </summary>
        public bool Pursue(double radius = -1, float speed = -1, float scale = 1, int action_flag = 1)
        {
            if (radius == -1)
            {
                radius = this.Entity.CombatPart.fChaseRange;
            }
            if (currTargetUnit != null)
            {
                if (currAction != null && currAction.iExpectedFrameno > DomeSceneCore.Instance.iCurrSelfFrameNumber)
                {
                    return true;
                }
                Vector3 dis = this.Entity.Position.CurrPosition - currTargetUnit.Position.CurrPosition;
                dis.y = 0;
                if (dis.sqrMagnitude >= radius * radius)
                {
                    return false;
                }
                // The goal comes from the target's AroundPos helper using fSkillRange, so that
                // range should already be set by SelectSkill or CheckDistance.
                dis = currTargetUnit.AroundPos.GetPos(Entity, fSkillRange);
                if (localPlayer)
                {
                    DomeSceneCore.Instance.ReceiveMoveInput(dis, EMoveType.EWaypoint);
                }
                else
                {
                    // TravelMove is called without check_travel because the pending-action test
                    // above has already run.
                    TravelMove(dis, speed, scale, (byte)action_flag);
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Moves toward masterScript unless this unit is already closer than radius, measured in
        /// full 3D. Returns false when masterScript is null.
        /// </summary>
        public bool Follow(byte type, double radius = 5, float speed = -1, float scale = 1, int action_flag = 1)
        {
            if (masterScript != null)
            {
                Vector3 dis = this.Entity.Position.CurrPosition - masterScript.Position.CurrPosition;
                if (dis.sqrMagnitude < radius * radius)
                {
                    return true;
                }
                // The goal is radius away from the master, along the direction from this unit to
                // the master. Example: master at the origin, this unit at (10, 0, 0) and radius 5
                // give (-5, 0, 0).
                dis = this.masterScript.Position.CurrPosition - dis.normalized * (float)radius;
                if (localPlayer)
                {
                    DomeSceneCore.Instance.ReceiveMoveInput(dis, EMoveType.EWaypoint);
                }
                else
                {
                    TravelMove(dis, speed, scale, (byte)action_flag);
                }
                return true;
            }
            return false;
        }
        public bool FollowOrder(double radius = 10)
        {
            return true;
        }
        public bool Wander(int type = 0, double radius = 10, int time = 5, double speed = -1, double scale = 1, int action_flag = 1)
        {
            return false;
        }
        /// <summary>
        /// Shows the text only when it is non-empty, and returns true either way.
        /// </summary>
        public bool Chat(string chat,int keep_time = 3)
        {
            if(chat != null && chat != string.Empty)
            {
                Entity.Draw.UpdateMonsterChat(chat, keep_time);
            }
            return true;
        }
        /// <summary>
        /// Uses the same 3D test and goal formula as Follow, relative to masterScript. With the
        /// default radius of -1 the test compares against 1, and the goal lies one unit from the
        /// master on this unit's side. For other units it builds the travel message inline, like
        /// TravelMove but without the pending-action check.
        /// </summary>
        public bool Flee(float radius = -1, float speed = -1, float scale = 1, int action_flag = 1)
        {
            if (masterScript == null)
            {
                return false;
            }
            Vector3 dis = this.Entity.Position.CurrPosition - masterScript.Position.CurrPosition;
            if (dis.sqrMagnitude < radius*radius)
            {
                return true;
            }
            dis = this.masterScript.Position.CurrPosition - dis.normalized * radius;
            if (localPlayer)
            {
                DomeSceneCore.Instance.ReceiveMoveInput(dis, EMoveType.EWaypoint);
            }
            else
            {
                FrameTravelSync ft = new FrameTravelSync(Entity.iRealId, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber);
                ft.goalPos = dis;
                ft.fSpeed = speed;
                ft.fAnimationSpeed = scale;
                ft.actionFlag = (byte)action_flag;
                Entity.DoAction(ft, DomeSceneCore.Instance);
            }
            return true;
        }
        /// <summary>
        /// Resolves a skill number. It is first matched against iBaseSkillId, and the last match
        /// wins because the loop does not stop. Failing that, it is read as a 1-based list index,
        /// and otherwise a random skill is used. Example: with ids 101, 102 and 103, the value 102
        /// picks 102, 2 picks the second entry, and 0 or 7 picks one at random. Sets fSkillRange to
        /// the chosen skill's attack range; an empty list returns false.
        /// </summary>
        public virtual bool SelectSkill(int skill)
        {
            if(skillDatas.Count <= 0)
            {
                return false;
            }
            selectSkill = null;
            foreach (SkillData data in skillDatas)
            {
                if (data.iBaseSkillId == skill)
                {
                    selectSkill = data;
                }
            }
            if (selectSkill == null)
            {
                if(skill > 0 && skill <= skillDatas.Count)
                {
                    selectSkill = skillDatas[skill - 1];
                }
                else
                {
                    // Unity's integer Random.Range excludes the maximum, so the index stays inside
                    // the list.
                    int index = UnityEngine.Random.Range(0, skillDatas.Count);
                    selectSkill = skillDatas[index];
                }
            }
            if(selectSkill == null)
            {
                return false;
            }
            // For the local player, a skill that is still cooling down, or costs more energy than
            // the unit has, falls back to the first entry, which is not checked again.
            if (localPlayer)
            {
                if (IsSkillInCold(selectSkill.iBaseSkillId, selectSkill.fColdTime)
                || this.Entity.CombatPart.iCurrEnergy < selectSkill.iCostEnergy)
                {
                    selectSkill = skillDatas[0];
                }
            }
            fSkillRange = selectSkill.fAttackRange;
            return true;
        }
        /// <summary>
        /// Returns false while a combat action has not reached its expected frame. The local
        /// player's unit sends attack input and records the cast time for IsSkillInCold only when
        /// that input is accepted, returning true either way. Other units send a frame-sync attack
        /// for one hit with no target position and return what DoAction reports. Relies on
        /// selectSkill from an earlier SelectSkill.
        /// </summary>
        public bool Cast()
        {
            if (currAction != null&& currAction is CombatAction)
            {
                if (currAction.iExpectedFrameno > DomeSceneCore.Instance.iCurrSelfFrameNumber)
                {
                    return false;
                }
            }
            if (this.Entity.iRealId == DomeSceneCore.Instance.LocalPlayerId)
            {
                if (DomeSceneCore.Instance.ReceiveAttackInput(selectSkill.iBaseSkillId, selectSkill.iPos))
                {
                    if (!coldSkill.ContainsKey(selectSkill.iBaseSkillId))
                    {
                        coldSkill.Add(selectSkill.iBaseSkillId, Time.realtimeSinceStartup);
                    }
                    else
                    {
                        coldSkill[selectSkill.iBaseSkillId] = Time.realtimeSinceStartup;
                    }
                }
                return true;
            }
            else
            {
                FrameAttackSync fa = new FrameAttackSync(Entity.iRealId, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber);
                fa.iSkillId = selectSkill.iBaseSkillId;
                fa.iAttackNumber = 1;
                fa.iActionBaseId = -1;
                fa.hadTargetPos = false;
                fa.goalPos = Vector3.zero;
                return Entity.DoAction(fa, DomeSceneCore.Instance);
            }
        }
        public bool Forhelp(int number = 10)
        {
            return false;
        }
        public bool ForProtest(int count = 1, float speed = -1, float scale = 1, int action_flag = 1)
        {
            return false;
        }
        public bool Summon(int summonId,int flag = 0)
        {
            return true;
        }
        public bool DeadSummon(float ratio,int summonId)
        {
            return true;
        }
        public bool Dodge(float radius,float speed = -1, float scale = 1, int action_flag = 1)
        {
            if (currTargetUnit != null)
            {
            }

            return false;
        }
        public bool Dispper(int dtype = 0,int award = 0)
        {
            // The death message is stamped with the scene's current frame, like every other
            // frame-sync action here.
            FrameDeathSync deathSync = new FrameDeathSync(this.Entity.iRealId, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber);
            deathSync.iBigType = 5;
            Entity.DoAction(deathSync, DomeSceneCore.Instance);
            return true;
        }
        /// <summary>
        /// Sends the unit back toward where battle began. For the local player in a non-wild scene,
        /// GetNearestEventPos may replace that goal through its ref argument. Other units always
        /// head to enterBattlePos with speed 0, scale 1 and flag 1. No move is sent within a
        /// squared distance of 0.1 (about 0.32 units), so a unit already there does not keep
        /// sending moves. Always returns true.
        /// </summary>
        public bool BackToBorn()
        {
            Vector3 curr = this.Entity.Position.CurrPosition;
            if (localPlayer)
            {
                Vector3 pos = enterBattlePos;
                if (moveToMonsterBornPos)
                {
                    scene.GetNearestEventPos(curr, ref pos);
                }

                if (Vector3.SqrMagnitude(pos - curr) > 0.1f)
                {
                    DomeSceneCore.Instance.ReceiveMoveInput(pos, EMoveType.EWaypoint);
                }
            }
            else
            {
                if (Vector3.SqrMagnitude(enterBattlePos - curr) > 0.1f)
                {
                    TravelMove(enterBattlePos, 0, 1, 1);
                }
            }
            return true;
        }
        public bool ResetCd()
        {
            // Delegates the cooldown reset to the behaviour tree.
            bt.ResetCd();
            return true;
        }
        /// <summary>
        /// Sets current HP to max HP times ratio, truncated toward zero: max 1000 with 0.1 gives
        /// 100, and a ratio of 0.0005 gives 0.
        /// </summary>
        public bool SetHp(float ratio = 0.1f)
        {
            this.Entity.CombatPart.SetAttribute(EnumAttrType.iCurrHp, (int)(this.Entity.CombatPart.iMaxHp * ratio));
            return true;
        }

        public bool CombatStandBy(float time = 0)
        {
            // Plays the idle animation, then returns true.
            this.Entity.Action.PlayIdle(false, 1f);
            return true;
        }

        /// <summary>
        /// Same removal as UnitRemoved.
        /// </summary>
        public void UnitDied(DomeUnitCore unit, DomeSceneCore unitManager)
        {
            if (unit == null)
            {
                return;
            }
            foreach (Hatreder he in hatreds)
            {
                if (he.castUnit == unit)
                {
                    hatreds.Remove(he);
                    break;
                }
            }
        }

        /// <summary>
        /// Sends a frame-sync travel order to dis, stamped with the scene's current frame. With
        /// check_travel set, the order is skipped while the current action has not reached its
        /// expected frame.
        /// </summary>
        protected void TravelMove(Vector3 dis, float speed, float scale, byte action_flag, bool check_travel = false)
        {
            if(check_travel && currAction != null && currAction.iExpectedFrameno > DomeSceneCore.Instance.iCurrSelfFrameNumber)
            {
                return;
            }

            FrameTravelSync ft = new FrameTravelSync(Entity.iRealId, (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber);
            ft.goalPos = dis;
            ft.fSpeed = speed;
            ft.fAnimationSpeed = scale;
            ft.actionFlag = action_flag;
            Entity.DoAction(ft, DomeSceneCore.Instance);
        }
    }
}
