/*
 * ScriptableObject describing a skill's character, charge timing, action list and attack distance
 * range.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
[Serializable]
public class Skill : ScriptableObject
{

    //角色
    public string character;
    //角色大小
    public float character_scale = 1;
    //攻击间歇时间
    public Action charge_action;
    public float charge_base = 0.2f;
    public float charge_time = -1;
    //动作列表
    public List<Action> actions = new List<Action>();
    public float min_attack_dis;
    public float max_attack_dis;
    public bool can_stack;
    /// <summary>
    /// Copies character, scale, distances and can_stack, and appends each source action to the
    /// existing list without clearing it. Cloning into a non-empty skill therefore keeps its old
    /// actions, and the charge fields are not copied.
    /// </summary>
    public void Clone(Skill source)
    {
        character = source.character;
        character_scale = source.character_scale;
        for (int i = 0; i < source.actions.Count; i++)
        {
            actions.Add(source.actions[i]);
        }
        min_attack_dis = source.min_attack_dis;
        max_attack_dis = source.max_attack_dis;
        can_stack = source.can_stack;
    }
}
