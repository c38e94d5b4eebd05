/*
 * Runs one client-side game scene. It owns the unit registry, consumes server frame syncs and
 * scene event syncs, turns local input into unit actions, and forwards combat callbacks to UI
 * delegates. AppendFrameAction queues server actions per role, and FixedUpdate drains them.
 * FixedUpdate then fires fixed-update listeners, hides units queued for removal, deletes units
 * whose delay has passed, and applies scene events that are due. Timing rests on
 * iCurrSelfFrameNumber, so ModifySelfFrameNumber must refresh it before any queued action can come
 * due. The fight, effect and bullet managers, the local player id and unit, the event-state map
 * and Instance are static, so every scene shares them and the newest constructed scene rebinds
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ComponentEngine
{
    public class DomeSceneCore : DomeComponentManager
    {
        /// <summary>
        /// These managers are static, so every scene shares them. Each constructor points the fight
        /// manager's callbacks at the newest scene.
        /// </summary>
        public static FightManager fightManager = new FightManager();
        public static VisualManager effectManager = new VisualManager();
        public static BulletManager bulletManager = new BulletManager();
        public static BehaviorTreeManager behaviorTreeManager = new BehaviorTreeManager();
		
        public const float UI_HIDE_DIS = 15f;
        public const float HIDE_ROLE_DIS_LESS = 10f;
        public const float HIDE_ROLE_DIS_NONE = 0f;
        public const float DEL_ROLE_DIS = 30f;
		
        public static float HIDE_ROLE_DIS = 25;

        /// <summary>
        /// The constructor sets this, so it points at the most recently constructed scene.
        /// </summary>
        private static DomeSceneCore instance;
        /// <summary>
        /// Holds units already hidden by RemoveUnit, each mapped to the time stamp FixedUpdate
        /// measures the deletion delay from. A unit is deleted once Time.time is at least 1.9 past
        /// its stamp.
        /// </summary>
        private Dictionary<DomeUnitCore, float> unitToDel = new Dictionary<DomeUnitCore, float>();
        /// <summary>
        /// Scratch list for FixedUpdate. Units picked for deletion are gathered here first because
        /// unitToDel cannot be changed while it is being enumerated.
        /// </summary>
        private List<DomeUnitCore> toDel = new List<DomeUnitCore>();
        /// <summary>
        /// Real ids queued by RemoveUnit(int) and hidden later by FixedUpdate. Because of this,
        /// callers walking hadUnits, such as FrameUpdateResUnitsSync, never change it mid-loop.
        /// </summary>
        private List<int> toRemove = new List<int>();
        /// <summary>
        /// Listener lists are fetched again from DomeComponentMeta at each use, so the values
        /// cached by the constructor only last until the first Update, FixedUpdate or DrawUI.
        /// </summary>
        private List<DomeComponent> sceneUpdateEvents;
        private List<DomeComponent> sceneFixedUpdateEvents;
        private List<DomeComponent> sceneRenderUIEvents;

        public uint uRefid;
        public uint uUnitRefidIncr;
        public int iBaseId;
        public long fCreateTime;
        public int iCreateServerFrameNumber;
        /// <summary>
        /// Highest begin frame seen in any queued frame action for a registered unit, including
        /// actions that are not yet due.
        /// </summary>
        public int iCurrServerFrameNumber;
        /// <summary>
        /// Local estimate of the server frame, derived from elapsed time by ModifySelfFrameNumber.
        /// Frame actions and scene events whose frame is at or below it count as due.
        /// </summary>
        public int iCurrSelfFrameNumber;
        public Colobj localcastColobj;
        public float fUpdateTime;
        public int iStartPartition;
        public string strName;
        public int iReliveCount;

        /// <summary>
        /// The local player id and unit are static and outlive a scene. The constructor resets the
        /// id to 0 but leaves the unit reference as it was.
        /// </summary>
        private static int iLocalPlayerId;
        private static DomeUnitCore localPlayerUnit;
        /// <summary>
        /// When set, this avatar's transform takes the place of the local unit's transform in
        /// LocalPlayerTrans.
        /// </summary>
        private GameObject localPlayerAvatar = null;

        //table 
        public ESceneType eSceneType;
        public byte bSmallType;
        public string strResources;//弃用
        public string strScript;//弃用
        public string strBgMusic;
        public string strSpMusic;
        public byte bMusicMode;
        public float fMusicInterval;
        public float fAbsoluteHeight;
        public float fCameraAngle;
        public float fCameraDis;
        public int iWidth;//弃用
        public int iHeight;//弃用，使用地图最大Terrain宽高
        public Vector3 bornPos;
        public Vector3 bornDir;
        public float fLimitTime = 0;//限定时间 服务端用

        //输入逻辑
        public InputCache previousInput;
        public InputCache currInput;
        /// <summary>
        /// Pending server actions keyed by role id; role -1 carries role-list syncs. FixedUpdate
        /// removes actions as they are handled and drops a key once its list is empty.
        /// </summary>
        public Dictionary<int, List<FrameSync>> allFramEvents = new Dictionary<int, List<FrameSync>>();
        public List<int> toRemoveFrameEvent = new List<int>();

        /// <summary>
        /// Hits landed by the local player, grouped by the real id of the unit that was hit. In
        /// this class only PlayHitDelegate writes here.
        /// </summary>
        public Dictionary<int, List<HitHelper>> hits = new Dictionary<int, List<HitHelper>>();

        //委托
        public LocalPlayerHitDelegate localPlayHitDelegate;
        public LocalPlayerDeathDelegate localPlayDeathDelegate;
        public LocalPlayerHpDelegate localPlayHpDelegate;
        public LocalPlayerAttackDelegate localPlayAttackDelegate;
        public NotFoundRoleDelegate notFoundRoleDelegate;
        public UnitRemoveDelegate unitRemoveDelegate;
        public EnterBossAreaDelegate enterBossAreaDelegate;
        public SceneEventSyncDelegate eventSyncDelegate;

        private CombatManagerComponent combatManager = null;
        public MoveManagerComponent moveManager = null;
        private InputCacheComponent inputCacheManager = null;

        /// <summary>
        /// Scene walls keyed by the id that SetSceneBlockModel uses. Each wall names an enabling
        /// event and a finishing event, which ModifySceneEvent matches against incoming syncs.
        /// </summary>
        public Dictionary<int, SceneWall> sceneWallData;
        /// <summary>
        /// Scene event batches keyed by the frame at which they take effect. UpdateEventSync
        /// applies a batch and drops it once the self frame reaches its key.
        /// </summary>
        public Dictionary<int, List<EventSync>> eventSycns;
        /// <summary>
        /// Static map from event id to the EventState component created for that event. Every
        /// constructor replaces it with a new map.
        /// </summary>
        public static Dictionary<int, EventState> sceneEventState;
        private Dictionary<int, DomeComponentManager> hadUnits;
        /// <summary>
        /// Maps a player's base id to its real id, so callers can address players by base id. Only
        /// players with a positive base id get an entry.
        /// </summary>
        private Dictionary<int, int> keyIdUnits;
        private List<DomeComponent> unitRemovedEvent;
        private List<DomeComponent> unitAddedEvent;

        /// <summary>
        /// Caches the listener lists, points the shared fight manager's callbacks at this scene and
        /// resets the static local player id. It then adds the combat, movement and input-cache
        /// components and publishes this object through Instance. Because sceneEventState is
        /// static, building a second scene discards the event states of the first.
        /// </summary>
        public DomeSceneCore()
        {
            sceneUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUpdateEvent), 0);
            sceneFixedUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneFixedUpdateEvent), 0);
            sceneRenderUIEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneRenderUIEvent), 0);

            fightManager.OnPlayAction = new PlayActionDelegate(PlayActionDelgate);
            fightManager.OnPlayHit = new PlayHitDelegate(this.PlayHitDelegate);
            fightManager.OnPlaySkill = new PlaySkillDelegate(this.PlaySkillDelegate);
            fightManager.OnEmitBullet = new EmitBulletDelegate(this.EmitBulletDelegate);
            fightManager.OnShiftEnd = new ShiftEndDelegate(this.ShiftEndDelegate);
            iLocalPlayerId = 0;

            combatManager = this.AddComponent<CombatManagerComponent>();
            moveManager = this.AddComponent<MoveManagerComponent>();
            inputCacheManager = this.AddComponent<InputCacheComponent>();

            instance = this;

            hadUnits = new Dictionary<int, DomeComponentManager>();
            keyIdUnits = new Dictionary<int, int>();

            sceneWallData = new Dictionary<int, SceneWall>();
            eventSycns = new Dictionary<int, List<EventSync>>();
            sceneEventState = new Dictionary<int, EventState>();

        }

        public static DomeSceneCore Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Tears the scene down in place. Pending actions are dropped, and each component of the
        /// scene and of every unit is deactivated before it is removed. The shared actor list and
        /// the bullet and effect managers are emptied, and both unit maps are cleared. Of the
        /// removed components, the InputCache property re-adds the input cache on its next access.
        /// </summary>
        public void FreeData()
        {
            allFramEvents.Clear();
            List<DomeComponent> allComponets = GetAllComponents();
            foreach (DomeComponent com in allComponets)
            {
                com.Deactivated();
                RemoveComponent(com.GetType());
            }

            fightManager.Actors.Clear();
            bulletManager.Free();
            effectManager.Free();
            if (sceneUpdateEvents != null)
            {
                sceneUpdateEvents.Clear();
            }
            if (sceneFixedUpdateEvents != null)
            {
                sceneFixedUpdateEvents.Clear();
            }
            if (sceneRenderUIEvents != null)
            {
                sceneRenderUIEvents.Clear();
            }

            foreach (DomeUnitCore unit in hadUnits.Values)
            {
                List<DomeComponent> collist = unit.GetAllComponents();
                foreach (DomeComponent com in collist)
                {
                    com.Deactivated();
                    unit.RemoveComponent(com.GetType());
                }
            }

            hadUnits.Clear();
            keyIdUnits.Clear();
        }

        /// <summary>
        /// Counts whole steps of 100 time units elapsed since fCreateTime and adds the server frame
        /// recorded at creation. The cast applies before the division, so the result truncates
        /// toward zero. Example: creation frame 1000 and elapsed 2550 give 25, so 1025. An elapsed
        /// value of -250 gives -2, which clamps to 0, so 1000.
        /// </summary>
        public void ModifySelfFrameNumber(long currTime)
        {
            this.iCurrSelfFrameNumber = Mathf.Max(0, (int)(currTime - this.fCreateTime) / 100) + this.iCreateServerFrameNumber;
        }

        public int LocalPlayerId
        {
            get { return iLocalPlayerId; }
            set
            {
                iLocalPlayerId = value;
            }
        }

        public DomeUnitCore LocalPlayerUnit
        {
            get { return localPlayerUnit; }
        }

        /// <summary>
        /// Returns null when there is no local unit. Otherwise a set avatar's transform wins over
        /// the unit's own transform.
        /// </summary>
        public Transform LocalPlayerTrans
        {
            get
            {
                if (localPlayerUnit == null)
                {
                    return null;
                }

                if (localPlayerAvatar != null)
                {
                    return localPlayerAvatar.transform;
                }

                return localPlayerUnit.Transform;
            }
        }

        /// <summary>
        /// LocalPlayerUnit must already be set, because its Transform is read first. Only a change
        /// of avatar has any effect. It then tells every registered unit's position part to refresh
        /// its link to the local player transform, skipping null entries.
        /// </summary>
        public void SetLocalPlayerAvatar(GameObject avatar)
        {
            if (localPlayerAvatar != avatar)
            {
                Transform trans = LocalPlayerUnit.Transform;
                if (avatar != null)
                {
                    trans = avatar.transform;
                }
                localPlayerAvatar = avatar;

                //设置所有实体的父节点
                foreach (DomeComponentManager entity in hadUnits.Values)
                {
                    if (entity == null)
                    {
                        continue;
                    }

                    entity.Position.SetLocalPlayerTrans();
                }
            }
        }

        /// <summary>
        /// Boss monster currently nearest to the local player, maintained by ModifyNearestBoss.
        /// </summary>
        private DomeUnitCore nearestBoss;
        public DomeUnitCore NearestBoss
        {
            get { return nearestBoss; }
        }

        /// <summary>
        /// Tracks the closest boss and fires enterBossAreaDelegate on each change; non-monsters are
        /// ignored both ways. Leaving clears the slot only if that unit holds it. On entering,
        /// units with iSmallType below 3 are skipped. An empty slot is taken at once; otherwise the
        /// newcomer replaces the holder if its squared distance to the local player is equal or
        /// smaller. Example: with the holder at 16, a newcomer at 9 takes over and fires true,
        /// while one at 25 is ignored.
        /// </summary>
        public void ModifyNearestBoss(DomeUnitCore unit, bool isOut)
        {
            if (unit.uType != EUnitType.EMonster)
            {
                return;
            }

            if (isOut)
            {
                //先出
                if (nearestBoss == unit)
                {
                    nearestBoss = null;
                    if (enterBossAreaDelegate != null)
                    {
                        enterBossAreaDelegate(false);
                    }
                }
            }
            else
            {
                if (unit.iSmallType < 3)//不是boss怪
                {
                    return;
                }
                if (unit == nearestBoss)
                {
                    //已经是nearestBoss了
                    return;
                }

                if (nearestBoss == null)
                {
                    //当前怎么没boss怪？
                    nearestBoss = unit;
                }
                else
                {
                    if (unit.SqrDisWithLocalPlayer > nearestBoss.SqrDisWithLocalPlayer)
                    {
                        return;
                    }
                    nearestBoss = unit;
                }

                if (enterBossAreaDelegate != null)
                {
                    enterBossAreaDelegate(true);
                }
            }
        }

        /// <summary>
        /// The id is first tried as a real id. Failing that, it is treated as a player base id and
        /// mapped through keyIdUnits. An id that matches neither does nothing.
        /// </summary>
        public void ModifyWingStatus(int real, bool up, GameObject ob)
        {
            if (hadUnits.ContainsKey(real))
            {
                ((DomeUnitCore)(hadUnits[real])).SetWingStatus(ob);
                return;
            }

            if (keyIdUnits.ContainsKey(real))
            {
                real = keyIdUnits[real];
                if (hadUnits.ContainsKey(real))
                {
                    ((DomeUnitCore)(hadUnits[real])).SetWingStatus(ob);
                    return;
                }
            }
        }

        public void Fork(DomeTinyBacon bacon)
        {
        }

        public int ForkAfter(uint forward, DomeTinyBacon bacon)
        {
            return 1;
        }

        public void RemoveFork(int forkId)
        {
        }

        public bool HadExistKeyId(int keyId)
        {
            return keyIdUnits.ContainsKey(keyId);
        }

        public bool HadExistRealId(int realId)
        {
            return hadUnits.ContainsKey(realId);
        }

        public int GetUnitCount()
        {
            return this.hadUnits.Count;
        }

        public int GetKeyedCount()
        {
            return keyIdUnits.Count;
        }

        /// <summary>
        /// Registers a unit once per real id; a second unit with the same real id is ignored.
        /// Players with a positive base id are also indexed by it, and a later player with the same
        /// base id takes over the entry. A unit whose real id equals LocalPlayerId becomes the
        /// local player and gets the low-health hook, so that id must be set before the unit is
        /// added. Addition listeners are looked up fresh and told last.
        /// </summary>
        public void AddUnit(DomeUnitCore unit)
        {
            if (unit == null)
            {
                return;
            }
            if (hadUnits.ContainsKey(unit.iRealId))
            {
                return;
            }

            hadUnits.Add(unit.iRealId, unit);
            if (unit.uType == EUnitType.EPlayer)
            {
                int keyid = unit.iBaseId;
                if (keyid > 0)
                {
                    if (keyIdUnits.ContainsKey(keyid))
                    {
                        keyIdUnits[keyid] = unit.iRealId;
                    }
                    else
                    {
                        keyIdUnits.Add(keyid, unit.iRealId);
                    }
                }
            }

            if (unit.iRealId == iLocalPlayerId)
            {
                localPlayerUnit = unit;
                localPlayerUnit.CombatPart.hpChange = new HpChange(LocalPlayerHpChange);
            }

            unitAddedEvent = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUnitAddedEvent), 0);
            if (unitAddedEvent == null)
            {
                return;
            }
            for (int i = 0; i < unitAddedEvent.Count; i++)
            {
                ((DomeSceneUnitAddedEvent)(unitAddedEvent[i])).UnitAdded(unit, this);
            }
        }

        /// <summary>
        /// Only queues the id. The unit stays registered and visible until the next FixedUpdate
        /// processes toRemove. Unknown ids and ids already queued are ignored.
        /// </summary>
        public void RemoveUnit(int realid)
        {
            if (!hadUnits.ContainsKey(realid))
            {
                return;
            }

            if (!toRemove.Contains(realid))
            {
                toRemove.Add(realid);
            }
        }

        /// <summary>
        /// Resolves the base id through keyIdUnits and hands the real id to the queued removal.
        /// </summary>
        public void RemoveUnitByKeyId(int keyId)
        {
            if (!keyIdUnits.ContainsKey(keyId))
            {
                return;
            }

            RemoveUnit(keyIdUnits[keyId]); ;
        }

        /// <summary>
        /// Final deletion, run from FixedUpdate once the delay has passed. Each component is
        /// deactivated and removed, then the unit itself is destroyed.
        /// </summary>
        void DelUnit(DomeComponentManager unit)
        {
            List<DomeComponent> collist = unit.GetAllComponents();
            foreach (DomeComponent com in collist)
            {
                com.Deactivated();
                unit.RemoveComponent(com.GetType());
            }
            ((DomeUnitCore)(unit)).Destroy();
        }

        /// <summary>
        /// Hides a unit and unregisters it, keeping it for delayed deletion. Its GameObject is
        /// deactivated and its draw part is marked dead at once. In EScene scenes the deletion
        /// stamp is Time.time minus 1.9, so the next FixedUpdate deletes the unit; elsewhere the
        /// stamp is plain Time.time, giving a 1.9 second delay. unitRemoveDelegate fires only the
        /// first time a unit is stamped.
        /// </summary>
        private void RemoveUnit(DomeComponentManager unit)
        {

            if (unit == null)
            {
                return;
            }
            DomeUnitCore targetUnit = ((DomeUnitCore)(unit));
            if (unit == null)
            {
                return;
            }

            targetUnit.GameObject.SetActive(false);
            if (targetUnit.Draw)
            {
                targetUnit.Draw.IsDeath = true;
            }

            if (!unitToDel.ContainsKey(targetUnit))
            {
                unitToDel.Add(targetUnit, Time.time + (eSceneType == ESceneType.EScene ? -1.9f : 0));
                if (unitRemoveDelegate != null)
                {
                    unitRemoveDelegate(targetUnit.iRealId);
                }
            }

            unitRemovedEvent = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUnitRemovedEvent), 0);
            if (unitRemovedEvent != null && unitRemovedEvent.Count > 0)
            {
                for (int i = 0; i < unitRemovedEvent.Count; i++)
                {
                    ((DomeUnitRemovedEvent)(unitRemovedEvent[i])).UnitRemoved(((DomeUnitCore)(unit)), this);
                }
            }

            fightManager.Actors.Remove(((DomeUnitCore)(unit)));

            hadUnits.Remove(unit.iRealId);
            // The loop stops at the first match. Removing from a dictionary during foreach would
            // make the next enumeration step throw.
            foreach (KeyValuePair<int, int> ite in keyIdUnits)
            {
                if (ite.Value == unit.iRealId)
                {
                    keyIdUnits.Remove(ite.Key);
                    break;
                }
            }
        }

        public void AppendMessage(float recvTime, object msg)
        {
        }

        /// <summary>
        /// Appends each action to its role's queue in arrival order, creating the queue on first
        /// use. FixedUpdate later drains these queues.
        /// </summary>
        public void AppendFrameAction(List<FrameSync> actions)
        {
            foreach (FrameSync frameAction in actions)
            {
                if (!allFramEvents.ContainsKey(frameAction.iRole))
                {
                    allFramEvents.Add(frameAction.iRole, new List<FrameSync>());
                }

                allFramEvents[frameAction.iRole].Add(frameAction);
            }
        }

        /// <summary>
        /// Reconciles the registry with the full list of real ids that the server sends in a role
        /// sync. Ids missing locally are reported through notFoundRoleDelegate. Registered units
        /// absent from the list are queued for removal, except the local player. RemoveUnit only
        /// queues ids, so walking hadUnits.Keys here is not disturbed. Clearing the list at the end
        /// empties the sync's own list.
        /// </summary>
        private void FrameUpdateResUnitsSync(List<int> list)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }
            for (int i = 0; i < list.Count; ++i)
            {
                int refid = list[i];
                if (!hadUnits.ContainsKey(refid))
                {
                    if (notFoundRoleDelegate != null)
                    {
                        notFoundRoleDelegate(refid);

                    }
                }
            }
            Dictionary<int, DomeComponentManager>.KeyCollection keyCol = hadUnits.Keys;
            for (int i = 0; i < keyCol.Count; ++i)
            {
                int serverRefid = keyCol.ElementAt(i);
                if (!list.Contains(serverRefid))
                {
                    if (serverRefid == iLocalPlayerId)
                    {
                        continue;
                    }

                    RemoveUnit(serverRefid);
                }
            }

            list.Clear();
        }

        public DomeUnitCore GetUnit(int refid)
        {
            if (hadUnits.ContainsKey(refid))
            {
                return (DomeUnitCore)(hadUnits[refid]);
            }
            return null;
        }

        public DomeUnitCore GetUnitByKeyid(int keyId)
        {
            if (keyIdUnits.ContainsKey(keyId))
            {
                int refid = keyIdUnits[keyId];
                return GetUnit(refid);
            }

            return null;
        }

        /// <summary>
        /// Returns the live value collection, so later additions and removals show through it.
        /// </summary>
        public Dictionary<int, DomeComponentManager>.ValueCollection GetAllUnits()
        {
            return hadUnits.Values;
        }

        /// <summary>
        /// Every stored value is cast to DomeUnitCore before the predicate sees it. The result is a
        /// new list that the caller may change freely.
        /// </summary>
        public List<DomeUnitCore> GetUnits(Predicate<DomeUnitCore> match)
        {
            List<DomeUnitCore> retUnits = new List<DomeUnitCore>();
            foreach (DomeUnitCore unit in hadUnits.Values)
            {
                if (match.Invoke(unit))
                {
                    retUnits.Add(unit);
                }
            }

            return retUnits;
        }

        /// <summary>
        /// 获取附近的事件点
        /// </summary>
        /// <param name="curr_pos"></param>
        /// <param name="target_pos"></param>
        /// <returns></returns>
        public bool GetNearestEventPos(Vector3 curr_pos, ref Vector3 target_pos)
        {
            // Picks the event state closest to curr_pos by squared distance. Deleted events are
            // skipped, as are those without a spawned monster or without a GameObject. target_pos
            // is written only when a candidate is found; when the method returns false, the
            // caller's value is left as it was.
            if (sceneEventState.Count <= 0)
            {
                return false;
            }

            float nearest_value = float.MaxValue;
            bool have_pos = false;
            foreach (KeyValuePair<int, EventState> ite in sceneEventState)
            {
                if (ite.Value.iState == EEventStatus.EDel)
                {
                    continue;
                }
                if (!ite.Value.isBornMonster || ite.Value.gameObject == null)
                {
                    continue;
                }

                Vector3 event_pos = ite.Value.currPosition;

                float value = (event_pos - curr_pos).sqrMagnitude;
                if (value < nearest_value)
                {
                    have_pos = true;
                    nearest_value = value;
                    target_pos = event_pos;
                }
            }

            return have_pos;
        }

		public void UpdateAwake()
        {
        }

        /// <summary>
        /// Runs one logic step in a fixed order: due frame actions per role, then fixed-update
        /// listeners, then hiding of queued removals, then deletion of units whose delay has
        /// passed, and finally due scene events. Removals queued by a role sync in the first stage
        /// are therefore hidden in this same step.
        /// </summary>
        public void FixedUpdate()
        {
            // Each role's handled actions come back in actions and are removed afterwards. Emptied
            // roles are only noted here, because removing keys while enumerating Keys would throw.
            foreach (int id in allFramEvents.Keys)
            {
                List<FrameSync> actions = new List<FrameSync>();
                this.HandleRoleFrameSync(id, allFramEvents[id], ref actions);
                foreach (FrameSync fr in actions)
                {
                    allFramEvents[id].Remove(fr);
                }
                if (allFramEvents[id].Count <= 0)
                {
                    toRemoveFrameEvent.Add(id);
                }
            }
            // toRemoveFrameEvent can also hold roles with no registered unit, added by
            // HandleRoleFrameSync. Their whole queue is dropped here, whether or not it was due.
            foreach (int id in toRemoveFrameEvent)
            {
                allFramEvents.Remove(id);
            }
            toRemoveFrameEvent.Clear();

            // Fixed-update listeners are looked up again on every step.
            sceneFixedUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneFixedUpdateEvent), 0);
            if (sceneFixedUpdateEvents.Count > 0)
            {
                for (int i = 0; i < sceneFixedUpdateEvents.Count; i++)
                {
                    ((DomeSceneFixedUpdateEvent)(sceneFixedUpdateEvents[i])).FixedUpdated(this);
                }
            }

            // Queued removals are applied here rather than in RemoveUnit(int), so units leave
            // hadUnits only outside enumerations of it.
            if (toRemove.Count > 0)
            {
                foreach (int realId in toRemove)
                {
                    if (!hadUnits.ContainsKey(realId))
                    {
                        return;
                    }
                    RemoveUnit(hadUnits[realId]);
                }

                toRemove.Clear();
            }

            // Example outside EScene: a unit stamped at 10.0 is still kept at 11.8 and is deleted
            // on the first pass at or after 11.9.
            if (unitToDel.Count > 0)
            {
                foreach (KeyValuePair<DomeUnitCore, float> pair in unitToDel)
                {
                    if (Time.time - pair.Value >= 1.9f)
                        toDel.Add(pair.Key);
                }

                foreach (DomeUnitCore unit in toDel)
                {
                    unitToDel.Remove(unit);
                    DelUnit(unit);
                }

                toDel.Clear();
            }

            // Scene events run last, after this step's unit changes.
            UpdateEventSync();
        }

        /// <summary>
        /// 对单个角色的状态同步处理
        /// </summary>
        /// <param name="toRemove"></param>
        private void HandleRoleFrameSync(int role_id, List<FrameSync> frameSyncs, ref List<FrameSync> toRemove)
        {

            // Role -1 carries role-list syncs. Every action queued under it is consumed whether
            // due or not. Only the FrameRoleSync with the highest begin frame is applied; a sync
            // with begin frame 0 is never chosen because the comparison against 0 is strict.
            if (role_id == -1)
            {
                uint beignFrame = 0;
                FrameRoleSync tmp_frameRoleSync = null;
                foreach (FrameSync action in frameSyncs)
                {
                    toRemove.Add(action);
                    if (action is FrameRoleSync)
                    {
                        if (beignFrame < action.iBeginFrameo)
                        {
                            beignFrame = action.iBeginFrameo;
                            tmp_frameRoleSync = (FrameRoleSync)action;
                        }
                    }
                }
                if (tmp_frameRoleSync != null)
                {
                    HandleFrameSync(null, tmp_frameRoleSync);
                }
                return;
            }
            // Actions for an unknown role are not consumed one by one. Noting the role in
            // toRemoveFrameEvent makes FixedUpdate drop its whole queue.
            DomeUnitCore unit = GetUnit(role_id);
            if (unit == null)
            {
                toRemoveFrameEvent.Add(role_id);
                if (notFoundRoleDelegate != null)
                {
                    notFoundRoleDelegate(role_id);
                }
                return;
            }

            uint currFrame = (uint)iCurrSelfFrameNumber;

            Vector3 lastMovePos = Vector3.zero;
            FrameAttackSync last_FrameAttackSync = null;
            FrameTravelSync last_FrameMoveSync = null;
            // Only actions due at the current self frame are handled and consumed; later ones stay
            // queued. Due attacks and moves do not run immediately. They are folded into at most
            // one pending attack and one pending travel, which HandleRoleMoveAndAttackSync settles
            // afterwards.
            foreach (FrameSync action in frameSyncs)
            {
                if (action.iBeginFrameo <= this.iCurrSelfFrameNumber)
                {
                    switch (action.actionType)
                    {
                        // Only the latest due attack is kept, and the earlier attack it supersedes
                        // goes to the unit's attack cache. An attack at the same frame as the kept
                        // one, or earlier, is consumed without being cached.
                        case EFrameSyncType.EAttack:
                            {
                                if (last_FrameAttackSync == null)
                                {
                                    last_FrameAttackSync = (FrameAttackSync)action;
                                }
                                else if (last_FrameAttackSync.iBeginFrameo < action.iBeginFrameo)
                                {
                                    unit.AddAttackCache(last_FrameAttackSync);
                                    last_FrameAttackSync = (FrameAttackSync)action;
                                }
                            }
                            break;
                        // Tell moves are consumed without effect, and a jump runs at once. A jump
                        // arriving while a travel is pending discards that travel, so later moves
                        // start a fresh one. Other moves become a travel, or extend the pending
                        // one, ending one frame after the move's begin frame and facing the move's
                        // direction. Speed comes only from the first move merged, and moves not
                        // later than the pending travel are ignored.
                        case EFrameSyncType.EMove:
                            {
                                FrameMoveSync m = ((FrameMoveSync)action);
                                if (m.iType == EMoveType.ETell)
                                {
                                    break;
                                }

                                if (last_FrameMoveSync == null)
                                {
                                    if (m.iType == EMoveType.EJump)
                                    {
                                        HandleFrameSync(unit, m);
                                        break;
                                    }
                                    last_FrameMoveSync = new FrameTravelSync(m.iRole, m.iBeginFrameo);
                                    last_FrameMoveSync.iEndFameno = m.iBeginFrameo + 1;
                                    last_FrameMoveSync.goalPos = m.goalPos;
                                    last_FrameMoveSync.fSpeed = m.fSpeed;

                                    last_FrameMoveSync.needToFace = true;
                                    last_FrameMoveSync.faceDir = m.dir;
                                }
                                else if (last_FrameMoveSync.iBeginFrameo < m.iBeginFrameo)
                                {
                                    if (m.iType == EMoveType.EJump)
                                    {
                                        HandleFrameSync(unit, m);
                                        last_FrameMoveSync = null;
                                        break;
                                    }
                                    last_FrameMoveSync.iEndFameno = m.iBeginFrameo + 1;
                                    last_FrameMoveSync.goalPos = m.goalPos;

                                    last_FrameMoveSync.needToFace = true;
                                    last_FrameMoveSync.faceDir = m.dir;
                                }
                            }
                            break;
                        // The first due travel is adopted as the pending object itself; later ones
                        // overwrite its end frame, goal and speed. Travels clear needToFace, so
                        // the unit turns to a direction only when the last merged step was a move.
                        case EFrameSyncType.ETravel:
                            {
                                if (last_FrameMoveSync == null)
                                {
                                    last_FrameMoveSync = (FrameTravelSync)action;
                                    last_FrameMoveSync.needToFace = false;
                                }
                                else if (last_FrameMoveSync.iBeginFrameo < action.iBeginFrameo)
                                {
                                    FrameTravelSync tc = ((FrameTravelSync)action);
                                    last_FrameMoveSync.iEndFameno = tc.iEndFameno;
                                    last_FrameMoveSync.goalPos = tc.goalPos;
                                    last_FrameMoveSync.fSpeed = tc.fSpeed;

                                    last_FrameMoveSync.needToFace = false;
                                }
                            }
                            break;
                        // Any other action type, hits included, is applied immediately.
                        default:
                            {
                                HandleFrameSync(unit, action);
                            }
                            break;
                    }
                    toRemove.Add(action);
                }
                // This runs for every queued action, due or not, so the server frame tracks the
                // furthest frame received.
                if (iCurrServerFrameNumber < action.iBeginFrameo)
                {
                    iCurrServerFrameNumber = (int)action.iBeginFrameo;
                }
            }

            // 攻击和移动需要合并处理
            this.HandleRoleMoveAndAttackSync(unit, last_FrameMoveSync, last_FrameAttackSync);
        }

        /// <summary>
        /// Settles the merged attack and travel for one role. With both present, the one that ends
        /// strictly later wins. If the attack ends later, it runs, possibly preceded by a jump to
        /// the travel's goal. Otherwise the attack is cached and the travel runs. Either one alone
        /// runs by itself.
        /// </summary>
        private void HandleRoleMoveAndAttackSync(DomeUnitCore unitCore, FrameTravelSync last_move, FrameAttackSync last_attack)
        {
            bool normal_move = false;
            bool start_attack = false;
            
            if (last_attack != null)
            {
                last_attack.ComputeEndFrameo();    // 对攻击终点帧编号赋值
                if (last_move != null)
                {
                    // 如果攻击在移动的前面， 攻击执行
                    if (last_attack.iEndFameno > last_move.iEndFameno)
                    {
                        Vector3 dis = unitCore.Position.CurrPosition - last_move.goalPos;
                        dis.y = 0;
                        // A squared value of 9 is a horizontal distance of 3. Example: an offset
                        // of (2, 5, 2) flattens to (2, 0, 2), squared 8, so no jump is made.
                        // Without the jump, the attack would start far from where the travel was
                        // headed.
                        if (dis.sqrMagnitude >= 9)
                        {
                            // The goal is snapped to terrain height, and the jump is built to land
                            // at the travel's end frame.
                            Utils.GetTerrainPos(ref last_move.goalPos);
                            FrameMoveSync jump = new FrameMoveSync(unitCore.iRealId, last_move.iEndFameno);      // 抛物线去下一个移动点
                            jump.goalPos = last_move.goalPos;
                            jump.iType = EMoveType.EJump;
                            HandleFrameSync(unitCore, jump);
                        }
                        start_attack = true;
                    }
                    else
                    {
                        // 移动在攻击的前面，攻击延时，移动执行
                        unitCore.AddAttackCache(last_attack);
                        normal_move = true;
                    }
                }
                else
                {
                    start_attack = true;
                }
            }
            else if (last_move != null)
            {
                normal_move = true;
            }

            // 正常移动时间调节
            if (normal_move)
            {
                // An end frame already reached is pushed one frame ahead. This also keeps the
                // speed divisor below positive.
                if (last_move.iEndFameno <= iCurrSelfFrameNumber)
                {
                        last_move.iEndFameno = (uint)iCurrSelfFrameNumber + 1;
                }

                // When the travel began more than 2 frames ago, speed is recomputed so the
                // remaining horizontal distance is covered by the end frame, at 0.1 per frame.
                // Example: 6 units left, end frame 110 and current frame 105 give 6 / 0.5 = 12.
                // The begin frame is then moved to now.
                if (iCurrSelfFrameNumber - last_move.iBeginFrameo > 2)
                {
                    Vector3 dif = last_move.goalPos - unitCore.Position.CurrPosition;
                    dif.y = 0;
                    last_move.fSpeed = dif.magnitude / ((last_move.iEndFameno - iCurrSelfFrameNumber) * 0.1f);
                }
                last_move.iBeginFrameo = (uint)iCurrSelfFrameNumber;
                HandleFrameSync(unitCore, last_move);
            }
            else if (start_attack)
            {
                
                // An attack whose end frame has already passed is cached instead of started.
                if (last_attack.iEndFameno > iCurrSelfFrameNumber)
                {
                    // A late start scales fSpeed by the share of the attack still ahead. Example:
                    // begin 100, end 110 and current 105 give 5 / 10 = 0.5.
                    if (iCurrSelfFrameNumber - last_attack.iBeginFrameo > 2)
                    {
                            float diff = last_attack.iEndFameno - iCurrSelfFrameNumber;
                            float total = last_attack.iEndFameno - last_attack.iBeginFrameo;
                            last_attack.fSpeed = diff / total;
                    }
                    last_attack.iBeginFrameo = (uint)iCurrSelfFrameNumber;
                    HandleFrameSync(unitCore, last_attack);
                }
                else
                {
                    unitCore.AddAttackCache(last_attack);
                }
            }
        }

        /// <summary>
        /// 处理单个角色上的每一个状态同步
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="action"></param>
        private void HandleFrameSync(DomeUnitCore unit, FrameSync action)
        {
            // Role syncs carry no unit and reconcile the registry; every other action needs a
            // non-null unit. For a hit, the caster runs it first. Each damage entry then becomes a
            // FrameDamageSync on its target, shift entries run on their targets, and dodging
            // targets get a prompt attributed to the caster. Targets that are not registered are
            // skipped.
            if(action.actionType == EFrameSyncType.ERoleSync)
            {
                this.FrameUpdateResUnitsSync(((FrameRoleSync)action).unitList);
                return;
            }
            unit.DoAction(action,this);
            if (action.actionType == EFrameSyncType.EHit)
            {
                FrameHitSync fn = (FrameHitSync)action;
                if (fn != null)
                {
                    foreach (FrameHitSync.HitDamage hit in fn.hurts.Values)
                    {
                        FrameDamageSync hf = new FrameDamageSync(hit.iRole, action.iBeginFrameo, hit);
                        hf.castUnit = unit;
                        DomeUnitCore tarUnit = GetUnit(hf.iRole);
                        if (tarUnit != null)
                        {
                            tarUnit.DoAction(hf, this);
                        }
                    }

                    if (fn.shifts != null)
                    {
                        for (int i = 0; i < fn.shifts.Count; i++)
                        {
                            DomeUnitCore tarUnit = GetUnit(fn.shifts[i].iRole);
                            if (tarUnit != null)
                            {
                                tarUnit.DoAction(fn.shifts[i], this);
                            }
                        }
                    }

                    if (fn.dodges != null)
                    {
                        foreach (int did in fn.dodges)
                        {
                            DomeUnitCore tarUnit = GetUnit(did);
                            if (tarUnit != null)
                                tarUnit.Draw.AddPromptMsg(new CombatPromptMsg(unit, -1, true, false, true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Batches are applied in dictionary order, and events within a batch in list order. Due
        /// keys are collected first because the dictionary cannot change while it is being
        /// enumerated.
        /// </summary>
        private void UpdateEventSync()
        {
            if (eventSycns.Count <= 0)
            {
                return;
            }

            List<int> toDels = new List<int>();
            foreach (KeyValuePair<int, List<EventSync>> ite in eventSycns)
            {
                if (ite.Key <= this.iCurrSelfFrameNumber)
                {
                    foreach (EventSync sync in ite.Value)
                    {
                        this.ModifySceneEvent(sync);
                    }
                    toDels.Add(ite.Key);
                }
            }
            foreach (int k in toDels)
            {
                eventSycns.Remove(k);
            }
            toDels.Clear();
        }

        /// <summary>
        /// The first time an event id is seen, creates a GameObject with an EventState at the
        /// event's born position. It then applies the new state and notifies eventSyncDelegate
        /// before updating the walls.
        /// </summary>
        private void ModifySceneEvent(EventSync sync)
        {
            if (sync == null)
            {
                return;
            }

            if (!sceneEventState.ContainsKey(sync.iEventId))
            {
                GameObject ob = new GameObject(string.Format("SceneEvent:{0}", sync.iEventId));
                ob.transform.position = sync.bornPos;
                EventState statu = ob.AddComponent<EventState>();
                statu.InitData(sync);
                sceneEventState.Add(sync.iEventId, statu);
            }

            sceneEventState[sync.iEventId].SetStatus(sync.iState, sync.iActiveTime);

            if (eventSyncDelegate != null)
            {
                eventSyncDelegate(sync);
            }

            switch (sync.iState)
            {
                // Walls enabled by this event get the active state. A wall with no model yet gets
                // an asset load request carrying the event's state and active frame instead of a
                // direct status change.
                case EEventStatus.EActive:
                    {
                        foreach (KeyValuePair<int, SceneWall> ite in sceneWallData)
                        {
                            if (ite.Value.iEnableEvent == sync.iEventId)
                            {
                                if (ite.Value.model == null)
                                {
                                    EventBornSync loader = new EventBornSync(ite.Value.strModel);
                                    loader.iEventId = ite.Value.iEventId;
                                    loader.iActiveFrame = sync.iActiveTime;
                                    loader.state = sync.iState;
                                    loader.bornDir = ite.Value.dir;
                                    loader.bornPos = ite.Value.bornPos;
                                    loader.scale = ite.Value.scale;
                                    loader.strModelName = ite.Value.strModel;

                                    AssetManager.Instance.LoadAsset(loader, Resource.S_DIR + "ef/sk/");
                                }
                                else
                                {
                                    ite.Value.SetStatus(sync.iState, sync.iActiveTime);
                                }
                            }
                        }
                    }
                    break;
                // Walls finished by this event change state only if their model already exists; no
                // load is requested.
                case EEventStatus.EDel:
                    {
                        foreach (KeyValuePair<int, SceneWall> ite in sceneWallData)
                        {
                            if (ite.Value.iFinishEvent == sync.iEventId)
                            {
                                if (ite.Value.model != null)
                                {
                                    ite.Value.SetStatus(sync.iState, sync.iActiveTime);
                                }
                            }
                        }
                    }
                    break;
                // Walls tied to the event either way take this state, and their model is loaded
                // first when missing.
                case EEventStatus.EUnActive:
                    {
                        //不激活的状态移除障碍物体
                        foreach (KeyValuePair<int, SceneWall> ite in sceneWallData)
                        {
                            if (ite.Value.iEnableEvent == sync.iEventId || ite.Value.iFinishEvent == sync.iEventId)
                            {
                                if (ite.Value.model == null)
                                {
                                    EventBornSync loader = new EventBornSync(ite.Value.strModel);
                                    loader.iEventId = ite.Value.iEventId;
                                    loader.iActiveFrame = sync.iActiveTime;
                                    loader.state = sync.iState;
                                    loader.bornDir = ite.Value.dir;
                                    loader.bornPos = ite.Value.bornPos;
                                    loader.scale = ite.Value.scale;
                                    loader.strModelName = ite.Value.strModel;

                                    AssetManager.Instance.LoadAsset(loader, Resource.S_DIR + "ef/sk/");
                                }
                                else
                                {
                                    ite.Value.SetStatus(sync.iState, sync.iActiveTime);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 设置场景障碍模型
        /// </summary>
        /// <param name="refid"></param>
        /// <param name="ob"></param>
        /// <param name="state"></param>
        /// <param name="activeFrame"></param>
        public void SetSceneBlockModel(int refid, GameObject ob, EEventStatus state, int activeFrame)
        {
            // Unknown refids are ignored. The model is attached before the state is applied, so
            // the state acts on it.
            if (sceneWallData.ContainsKey(refid))
            {
                sceneWallData[refid].SetModel(ob);
                sceneWallData[refid].SetStatus(state, activeFrame);
            }
        }

        public void Update()
        {
            // Listeners are looked up again each frame and run before the effect manager updates.
            sceneUpdateEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneUpdateEvent), 0);
            if (sceneUpdateEvents.Count > 0)
            {
                for (int i = 0; i < sceneUpdateEvents.Count; i++)
                {
                    ((DomeSceneUpdateEvent)(sceneUpdateEvents[i])).Updated(this);
                }
            }

            effectManager.Update();
        }

        public void LateUpdate()
        {
            effectManager.LateUpdate();
            bulletManager.LateUpdate();
        }

        /// <summary>
        /// Time of the last listener sort, which limits DrawUI's sort to once per 0.5 seconds.
        /// </summary>
        private float last_sort_time = 0;
        public void DrawUI()
        {
            // The list is fetched fresh. With no listeners, the method returns early, which also
            // skips the death warning flash.
            sceneRenderUIEvents = DomeComponentMeta.GetListenComponent(typeof(DomeSceneRenderUIEvent), 0);
            if (sceneRenderUIEvents == null || sceneRenderUIEvents.Count <= 0)
            {
                return;
            }

            if (Time.time - last_sort_time > 0.5f && Camera.main)
            {

                // The comparer puts listeners whose entity is farther from the main camera first,
                // so nearer ones draw later and appear on top.
                sceneRenderUIEvents.Sort
                (
                  (l, r) =>
                  {
                      Vector3 disl = r.Entity.Position.CurrPosition - Camera.main.transform.position;
                      float sqr_dis_l = disl.sqrMagnitude;
                      return sqr_dis_l.CompareTo((l.Entity.Position.CurrPosition - Camera.main.transform.position).sqrMagnitude);
                  }
                );

                last_sort_time = Time.time;
            }


            for (int i = 0; i < sceneRenderUIEvents.Count; i++)
            {
                ((DomeSceneRenderUIEvent)(sceneRenderUIEvents[i])).OnGUI(this);
            }

            if (isCloseToDeath)
            {
                // The warning flashes: it is drawn only while the millisecond part of Time.time is
                // below 300, which is 0.3 seconds out of every second.
                if (deathWarning != null && (int)(Time.time * 1000) % 1000 < 300)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), deathWarning);
                }
            }
        }

        /// <summary>
        /// Loaded once by the static initializer. If it comes back null, DrawUI skips the flash.
        /// </summary>
        private static Texture2D deathWarning = (Texture2D)Resources.Load("UI/ui_fuben_jiaobao", typeof(Texture2D));
        private bool isCloseToDeath;
        /// <summary>
        /// Low-health check that AddUnit hooks onto the local unit. It does nothing in EScene
        /// scenes or when maxhp is 0. The warning turns on below 20 percent and turns off at 0 hp.
        /// Example: 19 of 100 turns it on, while 20 of 100 turns it off.
        /// </summary>
        public void LocalPlayerHpChange(int currhp, int maxhp)
        {
            if (eSceneType == ESceneType.EScene)
            {
                return;
            }

            if (maxhp == 0)
            {
                return;
            }

            if (currhp == 0)
            {
                isCloseToDeath = false;
                return;
            }

            if (currhp / (float)maxhp < 0.2f)
            {
                isCloseToDeath = true;
            }
            else
            {
                isCloseToDeath = false;
            }
        }

        #region LocalInput
        /// <summary>
        /// Sequence number for the next local attack. It starts at 1 and advances only when the
        /// local unit accepts an attack.
        /// </summary>
        private int iAttackNumber = 1;

        /// <summary>
        /// Builds an attack for the local player at the current self frame, with no target
        /// position, and offers it to the local unit. Returns false when there is no local unit or
        /// the unit refuses.
        /// </summary>
        public bool ReceiveAttackInput(int skillId, int skillType)
        {
            FrameAttackSync skill = new FrameAttackSync(iLocalPlayerId, (uint)(iCurrSelfFrameNumber));

            skill.iSkillId = skillId;
            skill.goalPos = Vector3.one;
            skill.iAttackNumber = iAttackNumber;
            skill.iSkillType = (byte)skillType;
            skill.hadTargetPos = false;
            if (localPlayerUnit != null && localPlayerUnit.DoAction(skill, this))
            {
                iAttackNumber++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Last joystick axes written by JoystickInput.
        /// </summary>
        public Vector2 JoystickMove;
        public void JoystickInput(float x, float y)
        {
            JoystickMove.x = x;
            JoystickMove.y = y;
        }

		/// <summary>
		/// Last local move input, recorded by ReceiveMoveInput, SyncWaypoint or ShiftEndDelegate.
		/// </summary>
		public InputCache localPlayerMove;
        /// <summary>
        /// Finishes any current attack of the local unit first. Waypoint moves become a travel
        /// flagged as local. Other types become a move whose goal has x and z multiplied by 1000,
        /// while the cached input keeps the raw values. Heights are set to 0. The input is recorded
        /// and enqueued only if the unit accepts the action.
        /// </summary>
        public void ReceiveMoveInput(Vector3 pos, EMoveType type = EMoveType.EWalk)
		{
			InputCache moveInput = new InputCache();
			moveInput.iRole = iLocalPlayerId;
			moveInput.iCurrFrameNumber = iCurrSelfFrameNumber;
			moveInput.goalPos = new Vector3 (pos.x, 0, pos.z);
			moveInput.iMoveType = type;
			if (localPlayerUnit != null)
			{
				localPlayerUnit.AttackQueue.FinishCurrAttack(true);
			}

			if (type != EMoveType.EWaypoint)
			{
				FrameMoveSync move = new FrameMoveSync(LocalPlayerId, (uint)(iCurrSelfFrameNumber), new Vector3(pos.x * 1000f, 0, pos.z * 1000f), type);
				if (localPlayerUnit != null && localPlayerUnit.DoAction(move, this))
				{
					localPlayerMove = moveInput;
					this.InputCache.Enqueue(moveInput);
				}
			}
			else
			{
				FrameTravelSync keyboard_move = new FrameTravelSync(LocalPlayerId, (uint)(iCurrSelfFrameNumber));
				keyboard_move.goalPos = new Vector3(pos.x, 0, pos.z);
                keyboard_move.isLocalPlayer = true;
                if (localPlayerUnit != null && localPlayerUnit.DoAction(keyboard_move, this))
				{
					localPlayerMove = moveInput;
					this.InputCache.Enqueue(moveInput);
				}
			}
			return;
		}

		/// <summary>
		/// Applies only to the local player. It records a fresh move input starting at the unit's
		/// flattened position, without enqueuing it.
		/// </summary>
		public void SyncWaypoint(DomeUnitCore enity)
		{
			if (enity == null || enity.iRealId != iLocalPlayerId)
			{
				return;
			}

			InputCache moveInput = new InputCache();
			moveInput.iRole = iLocalPlayerId;
			moveInput.iCurrFrameNumber = iCurrSelfFrameNumber;
			moveInput.startMovePos = new Vector3(enity.Position.CurrPosition.x, 0, enity.Position.CurrPosition.z);
			localPlayerMove = moveInput;
		}

        /// <summary>
        /// FreeData removes every component, so this getter re-adds the input cache when it is
        /// missing.
        /// </summary>
        public InputCacheComponent InputCache
        {
            get
            {
                if (this.GetComponent<InputCacheComponent>() == null)
                {
                    this.AddComponent<InputCacheComponent>();
                }

                return this.GetComponent<InputCacheComponent>();
            }
        }

        #endregion LocalInput

        public void UnitDeath(int refid, int templeteId)
        {
            if (localPlayDeathDelegate != null)
            {
                localPlayDeathDelegate.Invoke(refid, templeteId);
            }
        }

        /// <summary>
        /// Overload taking a ratio. It forwards the ratio to localPlayHpDelegate only for the local
        /// player's id.
        /// </summary>
        public void LocalPlayerHpChange(int refid, float ratio)
        {
            if (refid == iLocalPlayerId)
            {
                if (localPlayHpDelegate != null)
                {
                    localPlayHpDelegate(ratio);
                }
            }
        }


        /// <summary>
        /// Last local-player action and its target, as remembered by PlayActionDelgate.
        /// </summary>
        public ActionHelper localPlayerAttack = null;
        public DomeUnitCore current_target = null;

        /// <summary>
        /// Registered with the shared fight manager. Only actions of skills whose master is the
        /// local player count. The first action of a skill, or any action not triggered
        /// automatically, is remembered along with its target.
        /// </summary>
        private void PlayActionDelgate(ActionHelper action_helper, DomeUnitCore current_target)
        {
            if (action_helper == null || action_helper.skill_helper == null)
            {
                return;
            }
            if (action_helper.skill_helper.master == null)
            {
                return;
            }
            if (action_helper.skill_helper.master.iRealId != iLocalPlayerId)
            {
                return;
            }

            if (action_helper.action_index == 0 || action_helper.action.triger_mode != ActionTriggerMode.Auto)
            {
                this.localPlayerAttack = action_helper;
                this.current_target = current_target;
            }
        }

        private void PlaySkillDelegate(SkillHelper skill_helper)
        {
        }

        private void EmitBulletDelegate(BulletHelper bullet_helper)
        {
        }

        /// <summary>
        /// Registered with the shared fight manager. A hit counts only when the local player is the
        /// attacker, a bullet is attached and the hit unit is set. Each counted hit is stored under
        /// the hit unit's real id and reported with a value of 1.
        /// </summary>
        private void PlayHitDelegate(HitHelper hit_helper)
        {
            if (hit_helper == null || hit_helper.bullet_helper == null || hit_helper.attacker.iRealId != iLocalPlayerId || hit_helper.unit == null)
            {
                return;
            }

            if (!hits.ContainsKey(hit_helper.unit.iRealId))
            {
                hits.Add(hit_helper.unit.iRealId, new List<HitHelper>());
            }
            hits[hit_helper.unit.iRealId].Add(hit_helper);

            if (this.localPlayHitDelegate != null)
            {
                localPlayHitDelegate(1);
            }

        }

        /// <summary>
        /// Registered with the shared fight manager. When a shift ends, records a tell-type move
        /// input under the local player's id, starting at the passed unit's flattened position.
        /// </summary>
        private void ShiftEndDelegate(DomeUnitCore unit)
        {
            if (null == unit || null == unit.Transform)
                return;

            InputCache moveInput = new InputCache();
            moveInput.iRole = iLocalPlayerId;
            moveInput.iCurrFrameNumber = iCurrSelfFrameNumber;
            moveInput.startMovePos = new Vector3(unit.Transform.position.x, 0, unit.Transform.position.z);
            moveInput.iMoveType = EMoveType.ETell;
            localPlayerMove = moveInput;
        }

        public delegate void LocalPlayerHitDelegate(int value);
        public delegate void LocalPlayerDeathDelegate(int refid, int templeteid);
        public delegate void LocalPlayerHpDelegate(float ratio);
        public delegate void LocalPlayerAttackDelegate(int skill_id, float cold_time, int type = 0);
        public delegate void NotFoundRoleDelegate(int refid);
        public delegate void UnitRemoveDelegate(int refid);
        public delegate void EnterBossAreaDelegate(bool is_in);

        public delegate void SceneEventSyncDelegate(EventSync sync);
    }
}
