/*
 * Drives one combat unit's legacy Animation playback and combat state: skills split into chained
 * actions, hit reactions with knockback shifts, death, and falling under gravity. Activated
 * indexes the unit's clips, bones and rim-light materials. After that, Updated is the per-frame
 * entry point: it advances animation freezing, the hit flash and displacement, then calls
 * whichever of UpdateAction, UpdateHit, UpdateDie or UpdateSpecifiedAnimation matches
 * current_status. PlaySkill, PlayHit, PlayShift, PlayDie and PlaySpecifiedAnimation move
 * current_status away from Free, and ResetStatus brings it back with the idle clip. Skill helpers
 * left partway through a chain are kept in cached_skill_helper, so repeating the skill inside its
 * click window resumes at the next action. Most events are raised on FightManager.Instance before
 * this instance's own delegates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

namespace ComponentEngine {
    /// <summary>
    /// Every piece of state belongs to the instance except gravity, which is static and shared by
    /// every ActionComponent.
    /// </summary>
    public sealed class ActionComponent
        : DomeComponent, DomeInterface, DomeSceneUpdateEvent {
        /// <summary>
        /// Returns the live dictionary built in Activated, not a copy, so a caller that changes it
        /// also changes the bone lookups used for effect bindings here.
        /// </summary>
        public Dictionary<string, Transform> Bones {
            get { return this.bones; }
        }
        /// <summary>
        /// Returns the live clip table, keyed by the shortened lowercase names made in Activated;
        /// every lookup in this class lowercases the requested name first.
        /// </summary>
        public Dictionary<string, AnimationState> Aniamtions {
            get { return this.animation_states; }
        }
        public const float joystick_brake = 0.7225f;
        /// <summary>
        /// Static and mutable, so changing it affects every unit. Updated adds gravity *
        /// Time.deltaTime to the fall velocity each airborne frame, which is 98 units per second
        /// squared downward.
        /// </summary>
        public static Vector3 gravity = new Vector3(0, -9.8f * 10, 0);
        /// <summary>
        /// PlayHitVisualEffect writes this colour into every recorded rim material, and Updated
        /// restores the saved colours 0.2 s later.
        /// </summary>
        public readonly Color flash_color = new Color(1f, 0.8f, 0.4f, 0.93f);
        /// <summary>
        /// Lowercased name of the last clip requested through PlayAnimation or FreezeAnimation. It
        /// is set even when no clip has that name, and UpdateHit branches on it.
        /// </summary>
        public string current_animation = null;
        /// <summary>
        /// Skill whose action chain is running. It is null when no skill runs or after the helper
        /// has been parked in cached_skill_helper.
        /// </summary>
        public SkillHelper current_skill_helper = null;
        /// <summary>
        /// Action that is currently timing. UpdateAction clears it once Time.time - start_time
        /// exceeds action.time, and the hit paths clear it so the hit state takes over.
        /// </summary>
        public ActionHelper current_action = null;
        public HitHelper current_hithelper = null;
        /// <summary>
        /// Curve displacement built by PlayAction from action.offset and advanced by UpdateMove
        /// only while no shift implementations are active.
        /// </summary>
        public CurveHelper current_movehelper = null;
        public ActorStatus current_status = ActorStatus.Free;

        private DomeUnitCore unit {
            get { return Entity; }
        }
        private Transform transform {
            get { return this.unit.Transform; }
        }
        private GameObject gameObject {
            get { return this.unit.GameObject; }
        }
        private Animation animation;
        private Dictionary<string, Transform> bones = new Dictionary<string, Transform>();
        private Dictionary<string, AnimationState> animation_states = new Dictionary<string, AnimationState>();
        /// <summary>
        /// Set by PlayDie and cleared by ResetStatus. It lets UpdateHit switch to the death clip
        /// once a hit reaction ends.
        /// </summary>
        private bool is_dying = false;
        private string death_animation = null;

        private float fSpecifiedAnimationTime = 0;
        private float fStartTime = 0;
        /// <summary>
        /// -1 means no flash is active. Otherwise it holds the Time.time at which the rim flash
        /// started.
        /// </summary>
        private float flash_time = -1;
        /// <summary>
        /// materials and colors are parallel lists: colors[i] holds the original _RimColor of
        /// materials[i], which Updated uses to undo the flash.
        /// </summary>
        private List<Material> materials = new List<Material>();
        private List<Color> colors = new List<Color>();
        /// <summary>
        /// Skill helpers set aside partway through their chain. PlaySkill and PreCheckSkillAction
        /// search this list for a helper of the same skill so a combo can resume.
        /// </summary>
        private List<SkillHelper> cached_skill_helper = new List<SkillHelper>();
        /// <summary>
        /// Active knockback shifts. While any remain, UpdateMove runs them instead of
        /// current_movehelper, and UpdateHit holds the hit state.
        /// </summary>
        public List<ShiftImplement> shift_implements = new List<ShiftImplement>();
        public Stack<Vector4> shift_stacked_positions = new Stack<Vector4>();
        /// <summary>
        /// Accumulates while the controller is airborne and is zeroed in Updated as soon as the
        /// unit is grounded or exempt.
        /// </summary>
        private Vector3 gravity_volecity = Vector3.zero;
        /// <summary>
        /// At most one shock affair is attached at a time. A new hit only attaches one when this is
        /// null, and ResetStatus finishes it and clears it.
        /// </summary>
        private ShockAffair shockAffair = null;
        /// <summary>
        /// Frame-synced action for the running skill step. It comes from PlaySkill or is created in
        /// UpdateAction, is attached to the unit, and is always returned with unit.FinishAction
        /// before being cleared.
        /// </summary>
        private CombatAction combatAction = null;
        public int last_attack_id = 0;
        public PlaySkillDelegate OnPlaySkill = null;
        public EmitBulletDelegate OnEmitBullet = null;
        public PlayActionDelegate OnPlayAction = null;
        public PlayActionEndDelegate OnPlayActionEnd = null;
        public PlaySpecifiedActionEndDelegate OnPlaySpecifiedAnimationEnd = null;
        public BulletHitDelegate OnBulletHit = null;
        public PlayHitDelegate OnPlayHit = null;
        public ShiftEndDelegate OnShiftEnd = null;
        /// <summary>
        /// FreezeAnimation sets this to 1. Each Updated call then steps it 1 to 2 to 3, and at 3
        /// Updated stops the Animation on every frame. PlayAnimation sets it back to 0.
        /// </summary>
        private int is_anim_freezing = 0; // 0 -无开启 1 冻结当前帧 2-冻结至下一帧  3-完成冻结

        /// <summary>
        /// Must run before any Play call. It locates the Animation on this object or a child, and
        /// fills animation_states, bones and the rim material lists that the other methods read.
        /// </summary>
        public override void Activated() {
            base.Activated();

            this.animation = this.gameObject.GetComponent<Animation>();
            if (!this.animation) {
                this.animation = this.gameObject.GetComponentInChildren<Animation>();
            }

            if (this.animation) {
                foreach (AnimationState state in this.animation) {
                    string clip_key = state.name;
                    // Keeps only the text after the second underscore: 'a_b_Run' gives index 3,
                    // Remove(0,4) leaves 'Run', stored as 'run'. With fewer than two underscores,
                    // second is -1 and the whole name is kept, lowercased. Two clips that reduce
                    // to the same key make Dictionary.Add throw.
                    int second = clip_key.IndexOf('_', clip_key.IndexOf('_') + 1);
                    clip_key = clip_key.Remove(0, second + 1).ToLower();
                    this.animation_states.Add(clip_key, state);
                }
            }
            // The key "无" always maps to the unit root. PlayAction's hide_bone test and the hit
            // effect binding treat that key as the root, and Utils.EnumNode then adds to the same
            // dictionary by ref.
            this.bones.Clear();
            this.bones.Add("无", this.transform);
            Utils.EnumNode(this.transform, ref this.bones);
            //Find all meshrenderer
            SkinnedMeshRenderer[] skinneds = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            // Only materials whose shader name contains "rimlight" get a replacement shader,
            // transparent or opaque by name, and are recorded together with their current
            // _RimColor for the hit flash.
            foreach (SkinnedMeshRenderer skinned in skinneds) {
                foreach (Material material in skinned.materials) {
                    if (material.shader.name.ToLower().Contains("rimlight")) {
                        if (material.shader.name.ToLower().Contains("transparent"))
                            material.shader = Shader.Find("TalraLia/Transparent/RimLight");
                        else
                            material.shader = Shader.Find("TalraLia/RimLight");
                        materials.Add(material);
                        colors.Add(material.GetColor("_RimColor"));
                    }
                }
                skinned.receiveShadows = false;
            }
            // Adds an AudioSource with a 25-unit max distance only when the object has none, so
            // later PlaySoundEffect calls have a source on this object.
            if (!this.gameObject.audio) {
                AudioSource audio = this.gameObject.AddComponent<AudioSource>();
                audio.maxDistance = 25;
            }
            this.unit.Controller.Move(Vector3.up * 0.1f);
            // This registration is paired with UnRegistryObject in Deactivated, which unregisters
            // before the base deactivation runs.
            DomeComponentMeta.RegistryObject(this);
        }
        public override void Deactivated() {
            DomeComponentMeta.UnRegistryObject(this);
            base.Deactivated();
        }

        /// <summary>
        /// Free always allows movement. During PlayAction with a current action pointer, the
        /// action's can_move is both written to actionMove and returned. In every other case the
        /// result is false and actionMove is left untouched.
        /// </summary>
        public bool CanMoveInCurrState(ref bool actionMove) {
            if (current_status == ActorStatus.Free) {
                return true;
            } else if (current_status == ActorStatus.PlayAction && current_skill_helper != null &&
                current_skill_helper.current_action_pointer != null) {
                actionMove = current_skill_helper.current_action_pointer.action.can_move;
                return actionMove;
            }
            return false;
        }

        /// <summary>
        /// Passes time -1 to PlayAnimation, and any time other than 0 selects WrapMode.Loop, so
        /// idle loops. A mounted wing node plays its own idle as well.
        /// </summary>
        public void PlayIdle(bool replay = false, float scale = 1f) {
            MountComponent wing = Entity.GetComponent<MountComponent>();
            if (wing && wing.wing_node) {
                wing.PlayIdle();
            }
            string animation = AnimationName.IDLE(DomeSceneCore.Instance.eSceneType == ESceneType.EScene,
                wing && wing.wing_node);
            PlayAnimation(animation, -1f, replay, scale);
        }

        /// <summary>
        /// Ignored while dying or while a combat action is running. Otherwise any running skill
        /// helper is parked in the cache so the same skill can still continue its combo, and the
        /// status is forced to Free.
        /// </summary>
        public void PlayMove(int actionflag = 1, float time = 0, bool replay = false, float scale = 1f) {
            if (current_status == ActorStatus.PlayDeath || is_dying) {
                return;
            }
            if (current_status == ActorStatus.PlayAction && combatAction != null) {
                return;
            }
            if (current_skill_helper != null) {
                this.cached_skill_helper.Add(current_skill_helper);
                current_skill_helper = null;
            }

            bool isScene = DomeSceneCore.Instance.eSceneType == ESceneType.EScene;
            MountComponent wing = Entity.GetComponent<MountComponent>();
            if (wing && wing.wing_node) {
                wing.PlayMove(scale);
            }
			string movename = AnimationName.MOVE(isScene,wing && wing.wing_node,gameObject.tag == "Player");
			// Any actionflag other than 1 overrides the scene and mount choice with the "xingzou"
			// clip.
			if(actionflag != 1){
				movename = "xingzou";
			}
            PlayAnimation(movename, time, replay, scale);
            current_status = ActorStatus.Free;
        }

        /// <summary>
        /// Only starts from Free and only when the clip exists. UpdateSpecifiedAnimation later
        /// calls endDelegate once the clip stops, and then resets to Free.
        /// </summary>
        public bool PlaySpecifiedAnimation(string name, float time = 0, bool replay = false,
                        float scale = 1f, PlaySpecifiedActionEndDelegate endDelegate = null) {
            if (current_status != ActorStatus.Free) {
                return false;
            }
            if (PlayAnimation(name, time, replay, scale)) {
                current_status = ActorStatus.PlaySpecifiedAnimation;
                fStartTime = Time.time;
                fSpecifiedAnimationTime = time;
                OnPlaySpecifiedAnimationEnd = endDelegate;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when there is no Animation component or the name is empty. time 0 plays
        /// once and any other time loops. scale divides playback speed: scale 2 gives speed 0.5.
        /// </summary>
        public bool PlayAnimation(string name, float time = 0, bool replay = false, float scale = 1f) {
            if (!this.animation || name == null || name.Length < 1)
                return false;
            // Asking again for the clip already recorded in current_animation is a no-op that
            // reports success, unless replay forces a restart.
            if (!replay && name == current_animation)
                return true;
            is_anim_freezing = 0;
            string legacy_name = null;
            string new_name = name.ToLower();
            current_animation = new_name;
            if (animation_states.ContainsKey(new_name)) {
                legacy_name = animation_states[new_name].clip.name;
            }
            else {
                // An unknown name stops all clips and returns false, but current_animation still
                // records that name, which UpdateHit then compares against.
                animation.Stop();
            }
            if (legacy_name != null) {
                this.animation[legacy_name].speed = 1f / scale;
                if (time == 0) {
                    this.animation.wrapMode = WrapMode.Once;
                }
                else {
                    this.animation.wrapMode = WrapMode.Loop;
                }
                if (replay)
                    this.animation.Rewind();
                // Sets the default clip and plays it. The wrap mode set above is on the Animation
                // component, not on this clip's state.
                this.animation.clip = this.animation[legacy_name].clip;
                this.animation.Play();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Holds a pose rather than playing. The named clip, or "daiji1" when it is missing, is
        /// sampled at percent of its length. With a null name, only the wing freeze and the freeze
        /// counter apply.
        /// </summary>
        public void FreezeAnimation(string name = null, float percent = 0) {
            if (!this.animation) {
                return;
            }
            MountComponent wing = Entity.GetComponent<MountComponent>();
            if (wing && wing.wing_node) {
                wing.FreezeAnimation();
            }
            if (name != null) {
                string legacy_name = null;
                string new_name = name.ToLower();
                current_animation = new_name;
                if (animation_states.ContainsKey(new_name)) {
                    legacy_name = animation_states[new_name].clip.name;
                }
                else if (animation_states.ContainsKey("daiji1")) {
                    legacy_name = animation_states["daiji1"].clip.name;
                }
                if (legacy_name != null) {
                    this.animation.clip = this.animation[legacy_name].clip;
                    this.animation.Play();
                    // percent is clamped to 0..1. For example, a 2 s clip with percent 0.5 is
                    // posed at 1 s, and percent 1.5 poses it at 2 s.
                    this.animation[legacy_name].time = this.animation.clip.length * Mathf.Clamp01(percent);
                    this.animation[legacy_name].enabled = true;
                    // Sample writes the pose once, and disabling the state afterwards stops it
                    // advancing, so the mesh stays in that pose.
                    this.animation.Sample();
                    this.animation[legacy_name].enabled = false;
                }
            }
            is_anim_freezing = 1;
        }

        /// <summary>
        /// Picks the enemy with the lowest weight, ignoring anything beyond 3x max_attack_dis on
        /// the XZ plane. The starting weight of 400 rejects any candidate weighing more than 400.
        /// </summary>
        private DomeUnitCore FindTarget(Skill skill) {
            float distance_sqr = skill.max_attack_dis * skill.max_attack_dis;
            DomeUnitCore target = null;
            LinkedListNode<DomeUnitCore> node = FightManager.Instance.Actors.First;
            float weight = 400;
            while (node != null) {
                if (!node.Value.IsDead && node.Value.CombatPart != null) {//非英雄不可觉察
                    // While this unit is in a safe zone, player units are never chosen as targets.
                    if (unit.IsInSafeZone && node.Value.uType == EUnitType.EPlayer) {
                        node = node.Next;
                        continue;
                    }
                    if (node.Value.bCamp != unit.bCamp) {
                        Vector2 offset = new Vector2(
                            node.Value.Transform.position.x - this.transform.position.x,
                            node.Value.Transform.position.z - this.transform.position.z);
                        float sqr = offset.sqrMagnitude;
                        if (sqr > skill.max_attack_dis * skill.max_attack_dis * 9) {
                            node = node.Next;
                            continue;
                        }
                        // With max_attack_dis 5 (square 25): a foe at 4 units inside the
                        // correction angle weighs 16. A foe at 8 units weighs 164 at any angle. A
                        // foe at 12 units weighs 344 if inside the angle and otherwise keeps 500,
                        // which is never chosen.
                        float cur_weigh = 500;
                        float angle = AngleWithTarget(node.Value.Transform.position);
                        if (sqr <= skill.max_attack_dis * skill.max_attack_dis * 4) {
                            if (sqr < skill.max_attack_dis * skill.max_attack_dis && angle < Config.CLOSE_ATTACK_CORRECTION_ANGLE) {
                                cur_weigh = sqr;
                            }
                            else {
                                cur_weigh = 100 + sqr;
                            }
                        }
                        else if (angle < Config.CLOSE_ATTACK_CORRECTION_ANGLE) {
                            cur_weigh = 200 + sqr;
                        }
                        // Uses >=, so on equal weights the later node in
                        // FightManager.Instance.Actors wins.
                        if (weight >= cur_weigh) {
                            target = node.Value;
                            weight = cur_weigh;
                            distance_sqr = sqr;
                        }
                    }
                }
                node = node.Next;
            }
            return target;
        }

        /// <summary>
        /// Ignores height on both vectors, so the result is the horizontal angle in degrees, from 0
        /// to 180.
        /// </summary>
        private float AngleWithTarget(Vector3 goalPos) {
            Vector3 targetDir = goalPos - transform.position;
            Vector3 curr_dir = transform.forward;
            curr_dir.y = 0;
            targetDir.y = 0;
            return Vector3.Angle(curr_dir, targetDir.normalized);
        }

        private void TurnTo(Vector3 position) {
            Vector3 new_dir = position - transform.position;
            new_dir.y = 0;
            // A target directly above or below gives a zero horizontal vector; that case is
            // skipped so LookRotation is never given a zero direction.
            if (new_dir.sqrMagnitude > 0) {
                this.transform.rotation = Quaternion.LookRotation(new_dir);
            }
        }
        /// <summary>
        /// 在出招前查找有没有可跳过的动作
        /// </summary>
        /// <param name="attack_data"></param>
        /// <returns></returns>
        public bool PreCheckSkillAction(ref AttackData attack_data) {
            // Writes fTime, canMove and canRot from the first non-skippable action that the next
            // press of this skill would play, without changing any helper. It returns false only
            // when no non-skippable action is found.
            Skill skill = attack_data.skillData;
            if (skill == null)
                return false;
            LinkedListNode<ActionHelper> match_node = null;
            // First choice is the running helper of the same skill. If every remaining action is
            // skippable, control falls through to the cached helpers.
            if (current_skill_helper != null && current_skill_helper.skill == skill &&
                current_skill_helper.current_action_pointer != null) {
                match_node = current_skill_helper.NextActionNode;
                while (match_node != null) {
                    if (match_node.Value.action.can_skip) {
                        match_node = match_node.Next;
                    }
                    else {
                        attack_data.fTime = match_node.Value.action.time;
                        attack_data.canMove = match_node.Value.action.can_move;
                        attack_data.canRot = match_node.Value.action.can_rot;
                        return true;
                    }
                }
            }
            // Stackable skills search the whole cache for their latest helper. Other skills match
            // only when they are the last cached entry.
            if (cached_skill_helper.Count > 0) {
                SkillHelper last_helper = null;
                if (skill.can_stack) {
                    last_helper = this.cached_skill_helper.FindLast(item => { return item.skill == skill; });
                }
                else {
                    last_helper = this.cached_skill_helper[cached_skill_helper.Count - 1];
                    if (last_helper.skill != skill)
                        last_helper = null;
                }
                if (last_helper != null) {
                    ActionHelper cur_pointer = last_helper.current_action_pointer;
                    Action cur_action = cur_pointer.action;
                    match_node = last_helper.NextActionNode;
                    // Click window example: current action time 0.5, next action click_valid_time
                    // 0.3, started at t=10. Up to t=10.8 the combo continues; after that, the
                    // chain starts over from the first non-skippable action.
                    if (match_node == null || Time.time - cur_pointer.start_time >
                        match_node.Value.action.click_valid_time + cur_action.time) {
                        for (int i = 0; i < skill.actions.Count; ++i) {
                            if (!skill.actions[i].can_skip) {
                                attack_data.fTime = skill.actions[i].time;
                                attack_data.canMove = skill.actions[i].can_move;
                                attack_data.canRot = skill.actions[i].can_rot;
                                return true;
                            }
                        }
                    }
                    else {
                        while (match_node != null) {
                            if (match_node.Value.action.can_skip) {
                                match_node = match_node.Next;
                            }
                            else {
                                attack_data.fTime = match_node.Value.action.time;
                                attack_data.canMove = match_node.Value.action.can_move;
                                attack_data.canRot = match_node.Value.action.can_rot;
                                return true;
                            }
                        }
                    }
                }
                else {
                    for (int i = 0; i < skill.actions.Count; ++i) {
                        if (!skill.actions[i].can_skip) {
                            attack_data.fTime = skill.actions[i].time;
                            attack_data.canMove = skill.actions[i].can_move;
                            attack_data.canRot = skill.actions[i].can_rot;
                            return true;
                        }
                    }
                }
            }
            // Fallback when no helper matches: the skill's first non-skippable action.
            if (skill.actions != null) {
                for (int i = 0; i < skill.actions.Count; ++i) {
                    if (!skill.actions[i].can_skip) {
                        attack_data.fTime = skill.actions[i].time;
                        attack_data.canMove = skill.actions[i].can_move;
                        attack_data.canRot = skill.actions[i].can_rot;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Applies a combat action by positioning a skill helper on the right action and then
        /// playing it. When no helper ends up with an action pointer, the unit is reset to Free
        /// instead.
        /// </summary>
        public void PlaySkill(CombatAction combatAction) {
            if (current_status == ActorStatus.PlayDeath) {
                return;
            }
            // Stored before any branch, so PlayAction and GetCombatActionState read this value
            // even if the call returns early below.
            this.combatAction = combatAction;
            // A baseid other than -1 names a specific action. The running helper of the same skill
            // is stepped forward until it reaches that baseid; otherwise a fresh helper is
            // positioned on it.
            if (combatAction.action_baseid != -1) {
                if (current_skill_helper != null && current_skill_helper.skill == combatAction.skill &&
                    current_skill_helper.current_action_pointer != null &&
                    current_skill_helper.current_action_pointer.action.baseid < combatAction.action_baseid) {
                    // If the baseid never appears, the loop ends with a null pointer, and the
                    // final check in this method then resets the status.
                    while (current_skill_helper.current_action_pointer != null &&
                    current_skill_helper.current_action_pointer.action.baseid != combatAction.action_baseid) {
                        current_skill_helper.SwitchToNextAction();
                    }
                }
                else {
                    this._NewSkillAndAction(combatAction.skill, combatAction.skill_id, combatAction.attack_id,
                        combatAction.action_baseid, combatAction.has_target_pos, combatAction.target_pos);
                }
            }
            else {
                // A skippable current action of the same skill is ended at once: both end events
                // fire, and the helper advances with the new attack id.
                if (current_skill_helper != null && current_skill_helper.skill == combatAction.skill &&
                    current_skill_helper.current_action_pointer != null &&
                    current_skill_helper.current_action_pointer.action.can_skip) {
                    if (FightManager.Instance.OnPlayActionEnd != null) {
                        FightManager.Instance.OnPlayActionEnd(current_skill_helper.current_action_pointer,
                            current_skill_helper.NextAction);
                    }
                    if (this.OnPlayActionEnd != null) {
                        this.OnPlayActionEnd(current_skill_helper.current_action_pointer,
                            current_skill_helper.NextAction);
                    }
                    current_skill_helper.attack_id = combatAction.attack_id;
                    current_skill_helper.SwitchToNextAction();
                }
                else {
                    if (current_status != ActorStatus.Free && current_action != null) {	// 攻击参数传递问题
                        return;
                    }
                    // On a switch to a different skill, the old helper is cached only when its
                    // skill can_stack; otherwise it is dropped.
                    if (current_skill_helper != null && current_skill_helper.skill != combatAction.skill) {
                        if (current_skill_helper.skill.can_stack) {
                            this.cached_skill_helper.Add(current_skill_helper);
                        }
                        current_skill_helper = null;

                    }
                    if (cached_skill_helper.Count > 0) {
                        SkillHelper last_helper = null;
                        if (combatAction.skill.can_stack) {
                            last_helper = this.cached_skill_helper.FindLast(item => { return item.skill == combatAction.skill; });
                        }
                        else {
                            last_helper = this.cached_skill_helper[cached_skill_helper.Count - 1];
                            if (last_helper.skill != combatAction.skill)
                                last_helper = null;
                        }
                        if (last_helper != null) {
                            ActionHelper cur_pointer = last_helper.current_action_pointer;
                            Action cur_action = cur_pointer.action;
                            ActionHelper next_pointer = last_helper.NextAction;
                            // Uses the same click-window test as PreCheckSkillAction. Outside the
                            // window the skill restarts with _NewSkill; inside it the cached
                            // helper becomes current and advances to its next action.
                            if (next_pointer == null || Time.time - cur_pointer.start_time >
                                next_pointer.action.click_valid_time + cur_action.time) {
                                this._NewSkill(combatAction.skill, combatAction.skill_id, combatAction.attack_id,
                                    combatAction.has_target_pos, combatAction.target_pos);
                            }
                            else {
                                current_skill_helper = last_helper;
                                current_skill_helper.attack_id = combatAction.attack_id;
                                current_skill_helper.SwitchToNextAction();
                            }
                            // The matched helper leaves the cache in both cases, whether resumed
                            // or replaced.
                            cached_skill_helper.Remove(last_helper);
                        }
                        else {
                            this._NewSkill(combatAction.skill, combatAction.skill_id, combatAction.attack_id,
                                combatAction.has_target_pos, combatAction.target_pos);
                        }
                    }
                    else {
                        this._NewSkill(combatAction.skill, combatAction.skill_id, combatAction.attack_id,
                            combatAction.has_target_pos, combatAction.target_pos);
                    }
                }
            }
            // The attack id is stamped on the action before PlayAction, so bullets and listeners
            // see the id of this request.
            if (current_skill_helper != null && current_skill_helper.current_action_pointer != null) {
                last_attack_id = combatAction.attack_id;
                current_skill_helper.current_action_pointer.iAttackNumber = combatAction.attack_id;
                this.PlayAction(current_skill_helper.current_action_pointer);
            }
            else {
                this.ResetStatus();
            }

        }

        /// <summary>
        /// Replaces current_skill_helper and raises OnPlaySkill, first globally and then on this
        /// instance.
        /// </summary>
        private SkillHelper _NewSkill(Skill skill, int id, int attack_id, bool has_target_pos, Vector3 target_pos) {
            this.current_skill_helper = new SkillHelper(skill, unit, id, attack_id, has_target_pos, target_pos);
            if (FightManager.Instance.OnPlaySkill != null) {
                FightManager.Instance.OnPlaySkill(current_skill_helper);
            }
            if (this.OnPlaySkill != null) {
                this.OnPlaySkill(current_skill_helper);
            }
            return current_skill_helper;
        }

        /// <summary>
        /// Unlike _NewSkill, this raises no OnPlaySkill. The first loop test reads
        /// current_action_pointer straight away, so the new helper must begin on an action.
        /// </summary>
        private SkillHelper _NewSkillAndAction(Skill skill, int id, int attack_id, int action_baseid, bool has_target_pos, Vector3 target_pos) {
            this.current_skill_helper = new SkillHelper(skill, unit, id, attack_id, has_target_pos, target_pos);
            // If the baseid is never found, current_skill_helper becomes null. PlaySkill then
            // checks it for null right after this call.
            while (current_skill_helper.current_action_pointer.action.baseid != action_baseid) {
                current_skill_helper.SwitchToNextAction();
                if (current_skill_helper.current_action_pointer == null) {
                    current_skill_helper = null;
                    break;
                }
            }
            return current_skill_helper;
        }


        /// <summary>
        /// Runs once: a second call while in PlayDeath is ignored. beginHide is cleared here so
        /// UpdateDie starts its hide step fresh.
        /// </summary>
        public void PlayDie(FrameDeathSync death) {
            if (current_status == ActorStatus.PlayDeath) {
                return;
            }
            is_dying = true;
            beginHide = false;
            // iSmallType 1 uses the crit death visual. A non-player unit that has one is removed
            // from the scene right away, without a death clip.
            if (death.iSmallType == 1) {
                if (unit.iCritDeathVisual != null) {
                    VisualManager.Instance.PlayEffectBundle(transform, this.bones,
                unit.iCritDeathVisual, unit.Controller.radius * 2);
                    if (unit.uType != EUnitType.EPlayer) {
                        DomeSceneCore.Instance.RemoveUnit(this.Entity.iRealId);
                        return;
                    }
                }
                death_animation = "siwang2";
            }
            else {
                if (unit.iNormalDeathVisual != null) {
                    VisualManager.Instance.PlayEffectBundle(transform, this.bones,
                        unit.iNormalDeathVisual, unit.Controller.radius * 2);
                }
                death_animation = "siwang1";
            }
            // During a hit reaction the death clip is deferred. is_dying makes UpdateHit call
            // PlayDieAnimation once the reaction ends.
            if (current_status != ActorStatus.PlayHit) {
                PlayDieAnimation();
            }
        }

        /// <summary>
        /// Always plays the sound of the normal death visual, whichever death clip was chosen, and
        /// locks the status to PlayDeath.
        /// </summary>
        private void PlayDieAnimation() {
            if (unit.iNormalDeathVisual != null) {
                VisualManager.Instance.PlaySoundEffect(this.gameObject, unit.iNormalDeathVisual.sound);
            }
            current_status = ActorStatus.PlayDeath;
            PlayAnimation(death_animation);
        }

        /// <summary>
        /// Starts one action of the current skill. It turns the unit, plays the clip, sets up any
        /// displacement, effects and bullets, then marks PlayAction, raises events and sets
        /// start_time last, which UpdateAction measures from.
        /// </summary>
        public void PlayAction(ActionHelper action_helper) {

            current_action = action_helper;
            Action action = current_action.action;
            DomeUnitCore target = null;
            if (current_action.skill_helper != null) {
                // The unit turns for the first action of a chain, for any action that is not
                // auto-triggered, and for auto actions that have can_turn. It faces the skill's
                // target position, or else the target found by FindTarget.
                if (current_action.action_index == 0 || action.triger_mode != ActionTriggerMode.Auto ||
                    (action.triger_mode == ActionTriggerMode.Auto && action.can_turn)) {
                    if (current_action.skill_helper.has_target_pos) {
                        TurnTo(current_action.skill_helper.target_pos);
                    }
                    else {
                        target = FindTarget(current_action.skill_helper.skill);
                        if (target != null) {
                            TurnTo(target.Transform.position);
                        }
                    }
                }
            }

            if (combatAction != null) {
                combatAction.currForward = this.Entity.Position.Forward;
                this.last_attack_id = combatAction.attack_id;
            }

            // With no clip, action.time is raised to at least offset_e so the action lasts until
            // its displacement ends. This writes into the Action itself, so the new time stays for
            // later plays.
            if (action.animation == null || action.animation.Length < 1) {
                action.time = Mathf.Max(action.offset_e, action.time);
            }

            // animation_count 1.0 plays the clip once (time 0); any other count passes
            // action.time, and a non-zero time makes the clip loop.
            if (action.animation_count == 1.0f) {
                PlayAnimation(action.animation, 0, true, action.animation_scale);
            }
            else {
                PlayAnimation(action.animation, action.time, true, action.animation_scale);
            }

            // The offset is in local space with its height removed. For example, offset (0,0,3),
            // offset_s 0.1 and offset_e 0.4 move the unit 3 units forward over 0.3 s, starting 0.1
            // s from now.
            if (action.offset != Vector3.zero && action.offset_e > action.offset_s) {
                Vector3 startPos = transform.position;
                Vector3 endPos = transform.TransformPoint(new Vector3(action.offset.x, 0, action.offset.z));
                //检查 以起始点  距离终点距离+偏：移 方向射线是否有碰撞点
                if (action.offset.y > 0)//创建偏移射线碰撞检测
                {
                    // For arcing moves, the path is tested at the arc height over the horizontal
                    // offset length, and the end point is pulled back by the controller radius
                    // from anything it hits.
                    Vector3 offsetEndPos = new Vector3(endPos.x, transform.transform.position.y + action.offset.y, endPos.z);
                    Vector3 offsetStartPos = new Vector3(transform.transform.position.x, offsetEndPos.y, transform.transform.position.z);
                    Vector3 offsetDir = (offsetEndPos - offsetStartPos).normalized;
                    RaycastHit offsetHit;
                    if (Physics.Raycast(offsetStartPos, offsetDir, out offsetHit
                        , new Vector3(action.offset.x, 0, action.offset.z).magnitude
                        , ~Layers.LAYER_MASK_DYNAMIC)) {
                        endPos = offsetHit.point - offsetDir * unit.Controller.radius;
                    }
                }
				RaycastHit hit;
				// Snaps the end point onto whatever lies within 100 units below it, ignoring
				// dynamic layers.
				if( Physics.Raycast(	endPos, Vector3.down, out hit, 100f, ~Layers.LAYER_MASK_DYNAMIC ) == true )
				{
					endPos = hit.point;
				}
                // The last argument, offset.y, is handed to CurveHelper together with the start
                // delay and the duration.
                current_movehelper = new CurveHelper(Time.time + action.offset_s, action.offset_e - action.offset_s,
                    startPos, endPos, action.offset.y);
                						
            }
            // Visual effects are skipped only for other players' units when
            // ShowOtherPlayerVisualEffect is off. Shock, sound and hide effects below always play.
            if (FightManager.ShowOtherPlayerVisualEffect || unit.uType != EUnitType.EPlayer ||//是AI或者要显示自己的技能特效
                DomeSceneCore.Instance.LocalPlayerId == this.unit.iRealId) {//是本地玩家
                for (int i = 0; i < action.vfx.Count; i++) {
                    Transform transform = this.transform;
                    // Binds each effect to the named bone, or to the root when that name is not in
                    // bones.
                    if (this.bones.ContainsKey(action.vfx[i].binding)) {
                        transform = this.bones[action.vfx[i].binding];
                    }
                    VisualManager.Instance.PlayVisualEffect(transform, action.vfx[i], 1f);
                }
            }
            VisualManager.Instance.PlayShockEffect(this.gameObject.transform.position, action.shock);
            VisualManager.Instance.PlaySoundEffect(this.gameObject, action.sfx);

            if (action.hide_bone != "无") {
                VisualManager.Instance.PlayHideEffect(this.gameObject, action);
            }

            // Aim point for bullets: the skill's target position snapped to the terrain, else the
            // found target's position, else a point max_attack_dis straight ahead.
            Vector3 target_pos = Vector3.zero;
            if (current_action.skill_helper.has_target_pos) {
                target_pos = current_action.skill_helper.target_pos;
                Utils.GetTerrainPos(ref target_pos);
            }
            else if (target != null && target.Transform) {
                target_pos = target.Transform.position;
            }
            else { // (target == null || !target.Transform)
                target_pos = current_action.skill_helper.skill.max_attack_dis * transform.forward + transform.position;
            }
            for (int i = 0; i < action.bullet_suits.Count; i++) {
                for (int j = 0; j < action.bullet_suits[i].emiters.Count; ++j) {
                    // Emitters with the BaseOnTarget_Follow origin rule are not triggered here.
                    if (action.bullet_suits[i].emiters[j].origin_rule == EmitOriginRule.BaseOnTarget_Follow) {
                        continue;
                    }
                    BulletManager.Instance.TriggerEmiter(new EmiterHelper(action.bullet_suits[i].emiters[j],
                        unit, action.bullet_suits[i].bullet, current_action), target, target_pos);
                }
            }
            current_status = ActorStatus.PlayAction;
            if (FightManager.Instance.OnPlayAction != null) {
                FightManager.Instance.OnPlayAction(current_action, target);
            }
            if (this.Entity.AttackQueue != null) {
                this.Entity.AttackQueue.OnPlayAction(current_action);
            }
            if (this.OnPlayAction != null) {
                this.OnPlayAction(current_action, target);
            }
            current_action.start_time = Time.time;
        }

        /// <summary>
        /// Shift implementations take priority: while any exist, current_movehelper is not advanced
        /// at all. Finished shifts are dropped only on frames where at least one doUpdate reported
        /// completion.
        /// </summary>
        public void UpdateMove() {
            if (shift_implements.Count > 0) {
                bool any_finish = false;
                for (int i = 0; i < shift_implements.Count; ++i) {
                    if (shift_implements[i].doUpdate(Time.deltaTime)) {
                        any_finish = true;
                    }
                }
                if (any_finish) {
                    shift_implements.RemoveAll(item => item.isDone);
                }
            }
            else {
                if (current_movehelper == null) {
                    return;
                }
                if (unit.GameObject && unit.GameObject.activeSelf) {
                    unit.Controller.Move(current_movehelper.Velocity);
                }
                // OnShiftEnd fires only when the curve finishes while the unit is in PlayHit, and
                // here the instance delegate runs before the FightManager one.
                if (current_movehelper.IsDone) {
                    if (current_status == ActorStatus.PlayHit) {
                        if (OnShiftEnd != null) {
                            OnShiftEnd(unit);
                        }
                        if (FightManager.Instance.OnShiftEnd != null) {
                            FightManager.Instance.OnShiftEnd(unit);
                        }
                    }
                    current_movehelper = null;
                }
            }
        }

        /// <summary>
        /// Only an AgileCombatAction yields a non-zero state: 1 when it may rotate but not move,
        /// and 2 when it may move but not rotate, in which case dir is set to the stored forward.
        /// Every other case returns 0.
        /// </summary>
        public int GetCombatActionState(ref Vector3 dir) {
            if (combatAction == null) { return 0; }
            if (combatAction is AgileCombatAction) {
                if (combatAction.canRot) {
                    if (combatAction.canMove) {
                        return 0;
                    }
                    else {
                        return 1;
                    }
                }
                else {
                    if (combatAction.canMove) {
                        dir = combatAction.currForward;
                        return 2;
                    }
                    else {
                        return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Does nothing until the current action's time has fully elapsed. Then it either chains
        /// into the next action, parks the helper for a later press, or ends the skill and resets.
        /// </summary>
        public void UpdateAction() {
            if (current_action != null) {
                float elapsed_time = Time.time - current_action.start_time;
                if (elapsed_time <= current_action.action.time) {
                    return;
                }
                else {
                    current_action = null;
                }
            }
            if (current_action == null) {
                if (current_skill_helper != null) {
                    ActionHelper next_action = current_skill_helper.NextAction;
                    if (FightManager.Instance.OnPlayActionEnd != null) {
                        FightManager.Instance.OnPlayActionEnd(current_skill_helper.current_action_pointer,
                            next_action);
                    }
                    if (this.OnPlayActionEnd != null) {
                        this.OnPlayActionEnd(current_skill_helper.current_action_pointer,
                            next_action);
                    }
                    if (next_action != null) {
                        // Auto-triggered next actions play straight away. Any combat action still
                        // attached is finished first.
                        if (next_action.action.triger_mode == ActionTriggerMode.Auto) {
                            if (this.combatAction != null) {
                                unit.FinishAction(this.combatAction);
                                combatAction = null;
                            }
                            // For a skippable next action, a queued attack advances the helper
                            // here and this call stops. The next frame then sees no current action
                            // again and handles the advanced helper.
                            if (next_action.action.can_skip) {
                                if (!this.CheckAttackQueue()) {
                                    return;
                                }
                            }
                            else {
                                // A non-skippable auto action gets its own frame-synced combat
                                // action, agile only when it may move or rotate.
                                if (next_action.action.can_move || next_action.action.can_rot) {
                                    this.combatAction = new AgileCombatAction(unit);
                                    combatAction.canMove = next_action.action.can_move;
                                    combatAction.canRot = next_action.action.can_rot;
                                }
                                else {
                                    this.combatAction = new CombatAction(unit);
                                }
                                // The action spans ceil(time * 10) frames from the current frame:
                                // a 0.75 s action ends 8 frames later.
                                uint startFrame = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
                                uint endFrame = (uint)(DomeSceneCore.Instance.iCurrSelfFrameNumber +
                                    Mathf.CeilToInt(next_action.action.time * 10));
                                unit.AttachAction(this.combatAction, startFrame, endFrame);
                            }
                            current_skill_helper.SwitchToNextAction();
                            current_skill_helper.current_action_pointer.iAttackNumber = last_attack_id;
                            this.PlayAction(current_skill_helper.current_action_pointer);
                        }
                        else {
                            // A next action that needs input is not played. The helper is cached
                            // so a later PlaySkill within the click window can resume it.
                            this.cached_skill_helper.Add(current_skill_helper);
                            current_skill_helper = null;
                            this.ResetStatus();
                        }
                    }
                    else {
                        // End of the chain: the queue may still advance the helper, as above.
                        // Otherwise the helper is removed from the cache and the unit goes back to
                        // Free.
                        if (this.combatAction != null) {
                            unit.FinishAction(this.combatAction);
                            combatAction = null;
                        }
                        if (!this.CheckAttackQueue()) {
                            return;
                        }
                        this.cached_skill_helper.Remove(current_skill_helper);
                        current_skill_helper = null;
                        this.ResetStatus();
                    }
                }
                else {
                    ResetStatus();
                }
            }
        }

        /// <summary>
        /// Assumes AttackQueue and current_skill_helper are set. It returns false when a queued
        /// attack made it advance the helper, and true when the chain may end.
        /// </summary>
        private bool CheckAttackQueue() {
            if (this.Entity.AttackQueue.ExistNextAttack) {
                current_skill_helper.SwitchToNextAction();
                this.Entity.AttackQueue.FinishCurrAttack(false);
                return false;
            }
            else {
                this.Entity.AttackQueue.FinishCurrAttack(false);
                return true;
            }
        }

        /// <summary>
        /// Finishes every attached combat action and shock affair, and plays idle only when the
        /// status was not already Free, so repeated calls do not restart idle.
        /// </summary>
        public void ResetStatus() {
            is_dying = false;
            if (combatAction != null) {
                unit.FinishAction(this.combatAction);
                combatAction = null;
            }
            if (this.shockAffair != null) {
                unit.FinishAffair(this.shockAffair);
                shockAffair = null;
            }
            if (this.Entity.AttackQueue != null) {
                this.Entity.AttackQueue.FinishCurrAttack(true);
            }
            if (current_status != ActorStatus.Free) {
                this.PlayIdle(false, 1);
                current_status = ActorStatus.Free;
            }
        }

        /// <summary>
        /// Starts the rim flash by overwriting every recorded material colour; Updated restores
        /// them after 0.2 s.
        /// </summary>
        public void PlayHitVisualEffect(Hit hit) {
            if (unit.iHitVisual != null) {
                VisualManager.Instance.PlayEffectBundle(transform, this.bones, unit.iHitVisual, unit.Controller.radius * 2);
            }
            for (int i = 0; i < materials.Count; ++i) {
                materials[i].SetColor("_RimColor", flash_color);
            }
            flash_time = Time.time;
            if (hit.visual_effect.asset != null && hit.visual_effect.asset != null && hit.visual_effect.asset.Length > 0) {
                Transform transform = this.transform;
                // Binding order: "无" or "不绑定" means the root, then a bone with the binding name,
                // then "Bip001 Spine1", then "Bip001 Spine", and finally the root.
                if (hit.visual_effect.binding == "无" || hit.visual_effect.binding == "不绑定") {
                    transform = this.transform;
                }
                else if (this.bones.ContainsKey(hit.visual_effect.binding)) {
                    transform = this.bones[hit.visual_effect.binding];
                }
                else if (this.bones.ContainsKey("Bip001 Spine1")) {
                    transform = this.bones["Bip001 Spine1"];
                }
                else if (this.bones.ContainsKey("Bip001 Spine")) {
                    transform = this.bones["Bip001 Spine"];
                }
                VisualManager.Instance.PlayVisualEffect(transform, hit.visual_effect, unit.Controller.radius * 2);
            }

            VisualManager.Instance.PlaySoundEffect(this.gameObject, hit.sound_effect);
            VisualManager.Instance.PlayShockEffect(this.gameObject.transform.position, hit.shock_effect);
        }

        /// <summary>
        /// Applies a hit whose shifts move toward dst_pos for attacker, without a bullet. It runs
        /// immediately even over a hit reaction, and returns whatever current_movehelper holds,
        /// which this method does not set.
        /// </summary>
        public CurveHelper PlayShift(Hit source_hit, Vector3 hit_pos, Vector3 dst_pos, DomeUnitCore attacker) {
            if (current_status == ActorStatus.PlayDeath) {
                return null;
            }

            //处理会被击打动作会覆盖掉被击位移 但位移需要立即生效
            PlayHitVisualEffect(source_hit);
            // Ends the current queued attack and removes the unit from moveManager, so no other
            // movement competes with the shifts.
            this.Entity.AttackQueue.FinishCurrAttack(true);
            DomeSceneCore.Instance.moveManager.RemoveUnit(this.Entity.iRealId);

            HitHelper backup_helper = null;
            if (current_status == ActorStatus.PlayHit && current_hithelper != null) {
                backup_helper = current_hithelper;
            }
            HitHelper new_helper = new HitHelper(source_hit, Time.time);
            new_helper.unit = unit;
            if (current_status != ActorStatus.PlayAction) { //回退中转上一次朝向，以免出现归位后错误转向
                TurnTo(dst_pos);
            }
            Hit hit = source_hit;
            float delta_time = 0;
            // delta_time becomes the longest shift time. The recovery clip lengths added below
            // extend it.
            for (int i = 0; i < hit.shifts.Count; ++i) {
                delta_time = Mathf.Max(delta_time, hit.shifts[i].time);
                ShiftImplement implemention = hit.shifts[i].CreateImplemention(unit,
                    attacker, dst_pos);
                implemention.start();
                shift_implements.Add(implemention);
            }

            switch (hit.anim) {
                // Fly adds the lengths of "daodi" and "qishen" when the unit has them. For
                // example, shift 0.5 s + daodi 0.8 s + qishen 1.0 s gives 2.3 s.
                case HitAnim.Fly:
                    this.PlayAnimation("fukong", 0, true, hit.anim_scale);
                    if (this.animation_states.ContainsKey("daodi")) {
                        delta_time += this.animation_states["daodi"].clip.length;
                    }
                    if (this.animation_states.ContainsKey("qishen")) {
                        delta_time += this.animation_states["qishen"].clip.length;
                    }
                    current_hithelper = new_helper;
                    current_action = null;
                    current_status = ActorStatus.PlayHit;
                    break;
                case HitAnim.Stiff:
                    if (!this.PlayAnimation("shouji2", 0, true, hit.anim_scale)) {
                        this.PlayAnimation("shouji1", 0, true, hit.anim_scale);
                    }
                    // Stiff tries "shouji2" and then "shouji1". current_animation then holds
                    // whichever name was asked for last, and its "_hui" clip length is added.
                    string hui_animation = current_animation + "_hui";
                    if (this.animation_states.ContainsKey(hui_animation)) {
                        delta_time += this.animation_states[hui_animation].clip.length;
                    }
                    current_hithelper = new_helper;
                    current_action = null;
                    current_status = ActorStatus.PlayHit;
                    break;
            }
            // The affair lasts ceil(delta_time * 10) frames, so 2.3 s gives 23. An affair already
            // attached keeps its original span.
            if (shockAffair == null) {
                shockAffair = new ShockAffair();
                uint start_frame = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
                uint end_frame = (uint)(start_frame + Mathf.CeilToInt(delta_time * 10));
                unit.AttachAffair(shockAffair, start_frame, end_frame);
            }
            if (FightManager.Instance.OnPlayHit != null) {
                FightManager.Instance.OnPlayHit(new_helper);
            }
            if (this.OnPlayHit != null) {
                this.OnPlayHit(new_helper);
            }
            return current_movehelper;
        }

        /// <summary>
        /// Always plays the hit visuals and raises OnPlayHit. Unit state and shifts change only
        /// when triger_shifts is set and the unit is neither a tower nor a mechanism.
        /// </summary>
        public HitHelper PlayHit(Hit hit, BulletHelper bullet, bool triger_shifts = false) {
            if (current_status == ActorStatus.PlayDeath) {
                return null;
            }

            PlayHitVisualEffect(hit);

            HitHelper new_helper = new HitHelper(hit, Time.time);
            new_helper.unit = unit;
            new_helper.attacker = bullet.master;
            new_helper.bullet_helper = bullet;
            if (triger_shifts == false || unit.uType == EUnitType.ETower || unit.uType == EUnitType.EMechansiam) {



            }
            else {
                this.unit.AttackQueue.FinishCurrAttack(true);
                DomeSceneCore.Instance.moveManager.RemoveUnit(this.unit.iRealId);

                HitHelper backup_helper = null;
                if (current_status == ActorStatus.PlayHit && current_hithelper != null) {
                    backup_helper = current_hithelper;
                }
                {
                    Vector3 offset;
                    // The unit faces the bullet's base node, or the bullet's initial base position
                    // when the node is gone. Height is ignored, and a zero offset keeps the
                    // current rotation.
                    if (bullet.base_node) {
                        offset = new Vector3(bullet.base_node.position.x - transform.position.x, 0,
                            bullet.base_node.position.z - transform.position.z);
                    }
                    else {
                        offset = new Vector3(bullet.init_base_pos.x - transform.position.x, 0,
                            bullet.init_base_pos.z - transform.position.z);
                    }
                    Quaternion rotation = transform.rotation;
                    Vector3 position = transform.position;
                    if (offset.sqrMagnitude > 0) {
                        rotation = Quaternion.LookRotation(offset);
                    }
                    // Free units turn toward the source, but units in the middle of an action keep
                    // their facing.
                    switch (current_status) {
                        case ActorStatus.Free:
                            transform.rotation = rotation;
                            break;
                        case ActorStatus.PlayAction:
                            break;
                        case ActorStatus.PlayDeath:
                            return null;
                        case ActorStatus.PlayHit:
                            // A unit still airborne from an earlier shift gets a Hit built from
                            // this one with anim forced to Fly, so it keeps tumbling. The hit
                            // parameter still supplies the shift list below.
                            if (backup_helper != null && !this.unit.Controller.isGrounded &&
                                this.shift_implements.Count > 0) {//上次有位移且未落地
                                new_helper.hit = new Hit(new_helper.hit);
                                new_helper.hit.anim = HitAnim.Fly;
                            }
                            else {
                                transform.rotation = rotation;
                            }
                            break;
                    }
                }
                // shift_start is the position before the shifts begin, and shift_end is the target
                // of the last shift implementation created.
                new_helper.triger_shift = true;
                new_helper.shift_start = this.transform.position;
                float delta_time = 0;
                for (int i = 0; i < hit.shifts.Count; ++i) {
                    delta_time = Mathf.Max(delta_time, hit.shifts[i].time);
                    ShiftImplement implemention = hit.shifts[i].CreateImplemention(this.unit, bullet.master, bullet);
                    implemention.start();
                    new_helper.shift_end = implemention.target;
                    shift_implements.Add(implemention);
                }
                // Switches on new_helper.hit.anim, which may be the forced Fly rather than
                // hit.anim. Any other value leaves the status unchanged.
                switch (new_helper.hit.anim) {
                    case HitAnim.Fly:
                        this.PlayAnimation("fukong", 0, true, new_helper.hit.anim_scale);
                        if (this.animation_states.ContainsKey("daodi")) {
                            delta_time += this.animation_states["daodi"].clip.length;
                        }
                        if (this.animation_states.ContainsKey("qishen")) {
                            delta_time += this.animation_states["qishen"].clip.length;
                        }
                        current_hithelper = new_helper;
                        current_action = null;
                        current_status = ActorStatus.PlayHit;
                        break;
                    case HitAnim.Stiff:
                        if (!this.PlayAnimation("shouji2", 0, true, new_helper.hit.anim_scale)) {
                            this.PlayAnimation("shouji1", 0, true, new_helper.hit.anim_scale);
                        }
                        string hui_animation = current_animation + "_hui";
                        if (this.animation_states.ContainsKey(hui_animation)) {
                            delta_time += this.animation_states[hui_animation].clip.length;
                        }
                        current_hithelper = new_helper;
                        current_action = null;
                        current_status = ActorStatus.PlayHit;
                        break;
                    default:
                        break;
                }
                if (shockAffair == null) {
                    shockAffair = new ShockAffair();
                    uint start_frame = (uint)DomeSceneCore.Instance.iCurrSelfFrameNumber;
                    uint end_frame = (uint)(start_frame + Mathf.CeilToInt(delta_time * 10));
                    unit.AttachAffair(shockAffair, start_frame, end_frame);
                }
            }

            if (FightManager.Instance.OnPlayHit != null) {
                FightManager.Instance.OnPlayHit(new_helper);
            }
            if (this.OnPlayHit != null) {
                this.OnPlayHit(new_helper);
            }

            return new_helper;
        }

        /// <summary>
        /// Advances the hit reaction once per frame while in PlayHit. Each anim kind walks its
        /// clips until ResetStatus, or until PlayDieAnimation when is_dying is set.
        /// </summary>
        public void UpdateHit() {
            if (current_hithelper == null || !this.animation) {
                return;
            }
            switch (current_hithelper.hit.anim) {
                case HitAnim.Fly:
                    // Fly, after the shifts end: "fukong" finishes into "daodi", "daodi" into
                    // death or "qishen", "xialuo" goes straight to "daodi", and a finished
                    // "qishen" resets.
                    if (this.shift_implements.Count < 1) {
                        switch (current_animation) {
                            case "fukong":
                                if (!animation.isPlaying) {
                                    this.PlayAnimation("daodi");
                                }
                                break;
                            case "daodi":
                                if (!animation.isPlaying) {
                                    if (is_dying) {
                                        this.PlayDieAnimation();
                                        return;
                                    }
                                    else {
                                        this.PlayAnimation("qishen");
                                    }
                                }
                                break;
                            case "xialuo":
                                this.PlayAnimation("daodi");
                                break;
                            case "qishen":
                                if (!animation.isPlaying) {
                                    ResetStatus();
                                }
                                return;
                            default:
                                if (is_dying) {
                                    this.PlayDieAnimation();
                                    return;
                                }
                                else {
                                    ResetStatus();
                                }
                                break;
                        }
                    }
                    else if (unit.Controller.isGrounded) {
                        // While shifts still run, landing switches to "daodi". PlayAnimation
                        // ignores repeats, so the clip is not restarted on every grounded frame.
                        this.PlayAnimation("daodi");
                    }
                    else if (!animation.isPlaying) {
                        // Still airborne after "fukong" ends: the unit loops "xialuo" (time -1)
                        // until it lands.
                        switch (current_animation) {
                            case "fukong":
                                this.PlayAnimation("xialuo", -1f);
                                break;
                        }
                    }
                    break;
                case HitAnim.Stiff:
                    // Stiff waits for the shifts to end and then for the "shouji" clip. Names
                    // without "hui" then try the matching "_hui" clip, and a missing "_hui" clip
                    // resets at once.
                    if (this.shift_implements.Count < 1) {
                        if (current_animation.Contains("shouji")) {
                            if (!animation.isPlaying) {
                                if (is_dying) {
                                    this.PlayDieAnimation();
                                    return;
                                }
                                else if (!current_animation.Contains("hui")) {
                                    //是硬直，没有回退
                                    if (!PlayAnimation(current_animation + "_hui")) {
                                        ResetStatus();
                                    }
                                }
                                else {
                                    ResetStatus();
                                }
                            }
                        }
                        else {
                            if (is_dying) {
                                this.PlayDieAnimation();
                                return;
                            }
                            else {
                                ResetStatus();
                            }
                        }
                    }
                    break;
                // None has no clips of its own and ends as soon as the shifts do.
                case HitAnim.None: {
                        if (this.shift_implements.Count < 1) {

                            if (is_dying) {
                                this.PlayDieAnimation();
                                return;
                            }
                            else {
                                ResetStatus();
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Set once Hide(true) has started, so UpdateDie stops calling Hide and waits for the
        /// transparency state instead.
        /// </summary>
        private bool beginHide = false;      
        /// <summary>
        /// Runs while in PlayDeath. Nothing happens until the death clip stops, and player units
        /// are never removed here.
        /// </summary>
        public void UpdateDie(DomeSceneCore scene) {
            if (this.animation == null)
                return;
            if (!animation.isPlaying) {
                if (unit.uType == EUnitType.EPlayer) {
                    return;
                }
                if (!beginHide) {
                    if (this.Entity is DomeUnitCore) {
                        if (unit.Hide(true)) {
                            beginHide = true;
                            return;
                        }
                    }
                    // Reached when Hide did not start; the unit is removed at once.
                    DomeSceneCore.Instance.RemoveUnit(this.Entity.iRealId);
                }
                // After hiding began, the unit is removed once RoleTransparent reports TransState.
                if (Entity.RoleTransparent.CurrState == (int)ETransparentType.TransState) {
                    DomeSceneCore.Instance.RemoveUnit(this.Entity.iRealId);
                }
            }
        }

        /// <summary>
        /// Does nothing while the unit has no controller. Gravity below applies only in Free, or in
        /// PlayAction when the current action has no vertical offset.
        /// </summary>
        public void Updated(DomeSceneCore scene) {
            if (!this.unit.Controller) {
                return;
            }
            switch (is_anim_freezing) {
                case 0: break;
                case 3: this.animation.Stop(); break;
                default: is_anim_freezing++; break;
            }
            // Restores the saved rim colours 0.2 s after the flash started, by index in the
            // parallel lists.
            if (flash_time != -1 && Time.time - flash_time > 0.2f) {
                for (int i = 0; i < materials.Count; ++i) {
                    materials[i].SetColor("_RimColor", colors[i]);
                }
                flash_time = -1;
            }
            // Displacement runs before the status dispatch, so shifts and curves advance in every
            // status, including death.
            this.UpdateMove();
            switch (current_status) {
                // When UpdateAction has just cleared current_action, the test below fails and the
                // block returns without applying gravity.
                case ActorStatus.PlayAction: {
                        this.UpdateAction();
                        if (current_action && current_action.action != null && current_action.action.offset.y == 0) { //默认如果有offset.y则不重力
                            break;
                        }
                    } return;
                case ActorStatus.PlayHit:
                    this.UpdateHit();
                    return;
                case ActorStatus.PlayDeath:
                    this.UpdateDie(scene);
                    return;
                case ActorStatus.PlaySpecifiedAnimation:
                    this.UpdateSpecifiedAnimation();
                    return;
                default:
                    break;
            }
            // Towers, safe zones and statues never fall. Other units accumulate velocity while not
            // grounded: after 0.5 s of falling, it is about 49 units per second downward.
            if (unit.uType != EUnitType.ETower && unit.uType != EUnitType.ESafeZone
                && unit.uType != EUnitType.EStatue &&
                unit.GameObject && unit.GameObject.activeSelf && !unit.Controller.isGrounded) {
                gravity_volecity += gravity * Time.deltaTime;
                unit.Controller.Move(gravity_volecity * Time.deltaTime);
            }
            else {
                gravity_volecity = Vector3.zero;
            }
        }

        /// <summary>
        /// Once the clip stops, the end delegate is called once and cleared, and ResetStatus then
        /// returns the unit to Free and plays idle.
        /// </summary>
        public void UpdateSpecifiedAnimation() {
            if (this.animation && !this.animation.isPlaying) {
                if (this.OnPlaySpecifiedAnimationEnd != null) {
                    this.OnPlaySpecifiedAnimationEnd();
                    this.OnPlaySpecifiedAnimationEnd = null;
                }
                this.ResetStatus();
            }
        }

    }
}
