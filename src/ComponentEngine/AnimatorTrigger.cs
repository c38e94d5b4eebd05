/*
 * Tracks the runtime progress of one skill. SkillHelper wraps a Skill and builds one ActionHelper
 * for each entry of skill.actions, in order, giving each a stage id. It keeps a cursor,
 * current_action_pointer, which SwitchToNextAction moves forward; NextAction and NextActionNode
 * peek one step ahead without moving it. HitHelper carries a single hit with its start time and
 * optional shift endpoints. All three classes convert implicitly to bool, true for any non-null
 * reference, so callers can write if (helper).
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ComponentEngine
{
    public class HitHelper
    {
        public float start_time;
        public Hit hit;
        public Hit source_hit;
        public DomeUnitCore unit;
        public DomeUnitCore attacker;
        public BulletHelper bullet_helper;
        public bool triger_effects = false;
        
        public bool triger_shift = false;
        public UnityEngine.Vector3 shift_start;
        public UnityEngine.Vector3 shift_end;

        /// <summary>
        /// hit and source_hit start as the same reference. Both are public fields, so code outside
        /// this constructor can set either one on its own.
        /// </summary>
        public HitHelper(Hit hit, float start_time)
        {
            this.start_time = start_time;
            this.hit = hit;
            this.source_hit = hit;
        }
        /// <summary>
        /// Only checks the reference for null and reads no field, so an instance whose fields are
        /// all defaults is still true.
        /// </summary>
        public static implicit operator bool(HitHelper exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }
    /// <summary>
    /// One action of a skill. action_index is its position in skill.actions, and stage_id groups it
    /// with the Auto actions that follow it.
    /// </summary>
    public class ActionHelper
    {
        public float start_time;
        /// <summary>
        /// Stays -1 until GenActionHelperStage assigns a stage, which SkillHelper's constructor
        /// does for every action it creates.
        /// </summary>
        public int stage_id = -1;
        public int action_index;
        public SkillHelper skill_helper;
        public Action action;
        /// <summary>
        /// SkillHelper's constructor copies its own attack_id in here.
        /// </summary>
        public int iAttackNumber = -1;

        /// <summary>
        /// id becomes action_index, the position of action in skill.actions.
        /// </summary>
        public ActionHelper(Action action, SkillHelper skill_helper, int id, int attack_id = -1)
        {
            this.skill_helper = skill_helper;
            this.action_index = id;
            this.action = action;
            this.iAttackNumber = attack_id;
        }

        public static implicit operator bool(ActionHelper exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }

    public class SkillHelper
    {
        public Skill skill;
        public int skill_id = -1;
        public int attack_id = -1;

        public float start_time;
        public List<HitHelper> guard_hit_helper_list = new List<HitHelper>();

        public DomeUnitCore master;

        public LinkedList<ActionHelper> action_list = new LinkedList<ActionHelper>();

        public ActionHelper current_action_pointer = null;
        public bool has_target_pos = false;
        public UnityEngine.Vector3 target_pos;

        public SkillHelper(Skill skill, DomeUnitCore master, int id, int attack_id, bool has_target_pos, UnityEngine.Vector3 target_pos)
        {
            this.skill_id = id;
            this.attack_id = attack_id;
            this.skill = skill;
            this.master = master;
            this.has_target_pos = has_target_pos;
            this.target_pos = target_pos;

            // Seconds of UnityEngine.Time.time at the moment the helper is built.
            this.start_time = UnityEngine.Time.time;

            // The counter starts at 0, so a leading Auto action falls in stage 0 and a leading
            // non-Auto action in stage 1, because of the pre-increment.
            int stage_index = 0;
            for (int i = 0; i < skill.actions.Count; ++i)
            {
                ActionHelper action_helper = new ActionHelper(skill.actions[i], this, i, attack_id);
                GenActionHelperStage(action_helper, ref stage_index);
                action_list.AddLast(action_helper);
            }

            // The pointer is still null here, so this call selects the first action; this path
            // does not write that action's start_time. When skill.actions is empty the pointer
            // stays null.
            SwitchToNextAction();
        }

        /// <summary>
        /// An Auto action joins the current stage, and any other trigger mode opens a new one. For
        /// example, Auto, Click, Auto, Click gives stages 0, 1, 1, 2.
        /// </summary>
        public static void GenActionHelperStage(ActionHelper action_helper, ref int stage_counter)
        {
            if (action_helper.action.triger_mode == ActionTriggerMode.Auto)
            {
                action_helper.stage_id = stage_counter;
            }
            else
            {
                action_helper.stage_id = ++stage_counter;
            }
        }

        /// <summary>
        /// Returns the first action when nothing is current, otherwise the action after the current
        /// one. Returns null when the list is empty or the current action is last. Find is a linear
        /// search; ActionHelper does not override Equals, so it matches by reference.
        /// </summary>
        public ActionHelper NextAction
        {
            get
            {
                if (action_list.Count > 0)
                {
                    if (null == current_action_pointer)
                    {
                        return action_list.First.Value;
                    }
                    LinkedListNode<ActionHelper> node = action_list.Find(current_action_pointer);
                    if (node != null && null != node.Next)
                    {
                        return node.Next.Value;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Same lookup as NextAction, but returns the list node so a caller can keep walking
        /// through Next.
        /// </summary>
        public LinkedListNode<ActionHelper> NextActionNode
        {
            get
            {
                if (action_list.Count > 0)
                {
                    if (null == current_action_pointer)
                    {
                        return action_list.First;
                    }
                    LinkedListNode<ActionHelper> node = action_list.Find(current_action_pointer);
                    if (node != null && null != node.Next)
                    {
                        return node.Next;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the new current action. Moving past the last action sets the pointer to null,
        /// and the next call then starts again from the first action, since null is read as not
        /// started. Only a move onto a later action stamps its start_time.
        /// </summary>
        public ActionHelper SwitchToNextAction()
        {
            if (action_list.Count > 0)
            {
                if (null == current_action_pointer)
                {
                    current_action_pointer = action_list.First.Value;
                }
                else
                {
                    LinkedListNode<ActionHelper> node = action_list.Find(current_action_pointer);
                    if (node != null && null != node.Next)
                    {
                        current_action_pointer = node.Next.Value;
                        current_action_pointer.start_time = UnityEngine.Time.time;
                    }
                    else
                    {
                        current_action_pointer = null;
                    }
                }
            }
            return current_action_pointer;
        }
        public static implicit operator bool(SkillHelper exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }
}
