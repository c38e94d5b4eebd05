/*
 * Keeps skill, visual-effect and buff-conflict lookups and starts loading the assets they refer
 * to. Tables come from local data files: ti_visual.dat fills allVisuals, ti_zhiye_skill.dat fills
 * allPlayerSkills, and ti_jineng_chongtu.dat fills allBufRelation. Each player skill id goes to
 * LoadSkillVisual, which hands a request to JsonFileManager. FinishLoadSkillResData takes a loaded
 * Skill, records it and requests the assets of its actions. allSkills and allPlayerSkills are
 * static and shared, while the other tables belong to the component and exist only after Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using ComponentEngine;

public class SkillManager : MonoBehaviour
{
    /// <summary>
    /// 记录当前职业能力的大小
    /// </summary>
    private static List<int> allPlayerSkills;
    /// <summary>
    /// Effect bundles keyed by visual id and filled by LoadAllVisualsFromDat; for a duplicate id,
    /// the first record wins.
    /// </summary>
    private Dictionary<int, EffectBundle> allVisuals;
    /// <summary>
    /// Read by GetSkillColdTime, GetSkillData and GetSkillRange; nothing in this class adds to it.
    /// </summary>
    private Dictionary<int, SkillData> allSkillData;
    /// <summary>
    /// Static, so its entries outlive any one component and are emptied only by FreeSkillDatas.
    /// </summary>
    private static Dictionary<int, Skill> allSkills;
    /// <summary>
    /// Buff conflict results, keyed by the pair of buff ids packed into one long (see
    /// GetBufConflict).
    /// </summary>
    private Dictionary<long, byte> allBufRelation;

    /// <summary>
    /// Skill ids already passed to LoadSkillVisual, so each skill is requested once until
    /// FreeSkillDatas empties the list.
    /// </summary>
    private List<int> skillsHadLoadedVisuals;

    /// <summary>
    /// Runs once per type, so the static collections exist before any Start runs.
    /// </summary>
    static SkillManager()
    {
        allSkills = new Dictionary<int, Skill>();
        allPlayerSkills = new List<int>();
    }

    /// <summary>
    /// The instance tables are created only here, so a lookup made before Start runs meets a null
    /// dictionary and throws a NullReferenceException.
    /// </summary>
    void Start()
    {
        allVisuals = new Dictionary<int, EffectBundle>();
        allSkillData = new Dictionary<int, SkillData>();
        skillsHadLoadedVisuals = new List<int>();
        allBufRelation = new Dictionary<long, byte>();
    }

    void Update()
    {
    }

    /// <summary>
    /// 获取技能的冷却时间
    /// </summary>
    /// <param name="id">技能id</param>
    /// <returns>冷却时间</returns>
    public float GetSkillColdTime(int id)
    {
        // Returns -1 when the id has no data, so callers can tell a missing skill from a zero
        // cooldown.
        if (allSkillData.ContainsKey(id))
        {
            return allSkillData[id].fColdTime;
        }
        return -1;
    }

    /// <summary>
    /// 播放一次特效
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pos"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public string AddVisualEffect(int id, Vector3 pos, float duration = -1)
    {
        // Ids of 0 or less, and ids missing from allVisuals, return an empty string and play
        // nothing.
        if (id <= 0)
            return string.Empty;
        if (allVisuals.ContainsKey(id))
        {
            EffectBundle vis = allVisuals[id];
            // A new empty GameObject placed at pos serves as the anchor for the effect and the
            // sound.
            GameObject go = new GameObject();
            go.transform.position = pos;
            VisualManager.Instance.PlayVisualEffect(go.transform, vis.visual, 1f);
            VisualManager.Instance.PlaySoundEffect(go, vis.sound);
            VisualManager.Instance.PlayShockEffect(go.transform.position, vis.shock);
            // The return value is the visual asset name of the played bundle.
            return vis.visual.asset;
        }
        return string.Empty;
    }

    /// <summary>
    /// 播放一次特效
    /// </summary>
    /// <param name="id"></param>
    /// <param name="parent"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public string AddVisualEffect(int id, Transform parent, float duration = -1)
    {
        // A null parent is treated like an invalid id and returns an empty string.
        if (id <= 0 || parent == null)
            return string.Empty;
        if (allVisuals.ContainsKey(id))
        {
            EffectBundle vis = allVisuals[id];
            if (duration != -1)
            {
            }
            // The effect attaches to the child named by the bundle's binding, or to parent itself
            // when no such child is found.
            GameObject go = Utils.FindGameObjectInChilds(parent.gameObject, vis.visual.binding);
            if (go == null)
                go = parent.gameObject;

            VisualManager.Instance.PlayVisualEffect(go.transform, vis.visual, 1f);
            VisualManager.Instance.PlaySoundEffect(go, vis.sound);
            VisualManager.Instance.PlayShockEffect(go.transform.position, vis.shock);
            return vis.visual.asset;
        }
        return string.Empty;
    }

    /// <summary>
    /// 当切换地图时释放技能
    /// </summary>
    public void FreeSkillDatas()
    {
        // allVisuals, allSkillData and allBufRelation are kept. Clearing the loaded list means
        // LoadSkillVisual will request the same skills again.
        skillsHadLoadedVisuals.Clear();
        allSkills.Clear();
        allPlayerSkills.Clear();
    }

    #region 技能属性

    public SkillData GetSkillData(int _skillId)
    {
        if (allSkillData.ContainsKey(_skillId))
        {
            return allSkillData[_skillId];
        }
        return null;
    }

    /// <summary>
    /// The lookup uses the data's iBaseSkillId, not the data's own id.
    /// </summary>
    public Skill GetSkill(SkillData _skill)
    {
        if (allSkills.ContainsKey(_skill.iBaseSkillId))
        {
            return allSkills[_skill.iBaseSkillId];
        }

        return null;
    }

    public Skill GetSkill(int _skill)
    {
        if (allSkills.ContainsKey(_skill))
        {
            return allSkills[_skill];
        }
        return null;
    }

    /// <summary>
    /// An id found in the skill data is first mapped to its base skill id; otherwise it is used
    /// directly as a skill id. For example, an unknown id 7 with no skill 7 returns -1.
    /// </summary>
    public float GetSkillRange(int _skillId)
    {
        if (allSkillData.ContainsKey(_skillId))
        {
            _skillId = allSkillData[_skillId].iBaseSkillId;
        }

        if (allSkills.ContainsKey(_skillId))
        {
            return allSkills[_skillId].max_attack_dis;
        }

        return -1;
    }

    #endregion


    /// <summary>
    /// Order matters: (hadBuf, newBuf) and (newBuf, hadBuf) are different keys. A pair that is not
    /// in the table returns 0.
    /// </summary>
    public byte GetBufConflict(int hadBuf, int newBuf)
    {
        // hadBuf goes into the upper 32 bits and newBuf is added below it, so hadBuf 3 and newBuf
        // 5 give 3 * 4294967296 + 5 = 12884901893. This must stay the same formula that
        // LoadBufConflictFromDat uses.
        long key = ((long)hadBuf << 32) + newBuf;
        if (allBufRelation.ContainsKey(key))
        {
            return allBufRelation[key];
        }
        return 0;
    }

    /// <summary>
    /// Skill list first, then buff conflicts. Both write to the same finish string, so a later
    /// error replaces an earlier one.
    /// </summary>
    public void LoadSkillInfosFromDat()
    {
        string finish = string.Empty;
        // The error text placed in finish is discarded here.
        LoadPlayerSkillFromData(ref finish);
        LoadBufConflictFromDat(ref finish);
    }

    private void LoadPlayerSkillFromData(ref string finish)
    {
        FileIO fileIO = new FileIO("ti_zhiye_skill.dat", true);
        if (fileIO.CheckFile())
        {
            try
            {
                // Each record holds two ints, a byte, a short and a string. The last three are
                // read only to move past them, and only group_id is kept.
                int cntOfSkills = fileIO.GetShort();
                for (int i = 0; i < cntOfSkills; i++)
                {
                    int group_id = fileIO.GetInt();
                    int jineng_id = fileIO.GetInt();
                    fileIO.GetByte();
                    fileIO.GetShort();
                    fileIO.GetString();
                    // Each id is stored and requested right away, so an exception partway through
                    // keeps the ids read before it.
                    allPlayerSkills.Add(group_id);
                    LoadSkillVisual(group_id);
                }
            }
            catch (Exception e)
            {
                finish = "读取ti_jineng_xiaoguo时出错";
            }
        }
        fileIO.Close();
    }

    private void LoadBufConflictFromDat(ref string finish)
    {
        FileIO fileIO = new FileIO("ti_jineng_chongtu.dat", true);
        if (fileIO.CheckFile())
        {
            try
            {
                int cntOfId = fileIO.GetShort();
                for (int i = 0; i < cntOfId; i++)
                {
                    int _hadBuf = fileIO.GetInt();
                    int _newBuf = fileIO.GetInt();
                    byte res = fileIO.GetByte();
                    // Same packing as GetBufConflict; for duplicate pairs, the first record read
                    // is kept.
                    long key = ((long)_hadBuf << 32) + _newBuf;
                    if (!allBufRelation.ContainsKey(key))
                    {
                        allBufRelation.Add(key, res);
                    }
                }
            }
            catch (Exception e)
            {
                finish = "读取ti_jineng_chongtu时出错";
            }
        }
        fileIO.Close();
    }

    /// <summary>
    /// 从dat表中加载视觉效果
    /// 视觉效果的信息量比较小，一次性加载
    /// </summary>
    public void LoadAllVisualsFromDat()
    {
        FileIO fileIO = new FileIO("ti_visual.dat", true);
        if (fileIO.CheckFile())
        {
            // A read error ends loading without notice, and bundles added before it stay.
            try
            {
                // Fields are read in a fixed order: visual asset, binding and four floats; then
                // sound asset, probability, two floats and a loop byte; then four shock floats.
                int cnt = fileIO.GetShort();
                for (int i = 0; i < cnt; i++)
                {
                    int id = fileIO.GetInt();
                    EffectBundle vis = new EffectBundle();
                    vis.visual = new VisualEffect();
                    vis.sound = new SoundEffect();
                    vis.shock = new ShockEffect();
                    vis.visual.asset = fileIO.GetString();
                    vis.visual.binding = fileIO.GetString();
                    vis.visual.start_point = fileIO.GetFloat();
                    vis.visual.valid_time = fileIO.GetFloat();
                    vis.visual.scale = fileIO.GetFloat();
                    vis.visual.binding_time = fileIO.GetFloat();

                    vis.sound.asset = fileIO.GetString();
                    vis.fSoundProbability = fileIO.GetFloat();
                    vis.sound.start_point = fileIO.GetFloat();
                    vis.sound.valid_time = fileIO.GetFloat();
                    // Only a byte of 1 turns looping on; any other value leaves it off.
                    vis.sound.is_loop = fileIO.GetByte() == 1 ? true : false;
                    vis.shock.start_point = fileIO.GetFloat();
                    vis.shock.valid_time = fileIO.GetFloat();
                    vis.shock.shock_rate = fileIO.GetFloat();
                    vis.shock.shock_range = fileIO.GetFloat();

                    if (!allVisuals.ContainsKey(id))
                    {
                        allVisuals.Add(id, vis);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
        fileIO.Close();
    }

    /// <summary>
    /// 加载技能相关的效果
    /// </summary>
    /// <param name="skill">技能的id</param>
    public void LoadSkillVisual(int skill)
    {
        // -1 is skipped, and an id already in skillsHadLoadedVisuals is not requested again.
        if (skill == -1)
            return;
        if (skillsHadLoadedVisuals.Contains(skill))
            return;

        JsonFileManager.LoadSkillFromJson(new SkillRequest(skill.ToString()));
        // The id is marked right after the request is made, before any result arrives, so a second
        // call in between does not request it twice.
        skillsHadLoadedVisuals.Add(skill);
    }

    /// <summary>
    /// A null skill is ignored. FightManager gets every non-null skill, but allSkills keeps the
    /// first one stored for an id.
    /// </summary>
    public void FinishLoadSkillResData(int skillId, Skill sk)
    {
        if (sk == null)
            return;
        FightManager.Instance.AddSkill(skillId, sk);
        if (!allSkills.ContainsKey(skillId))
        {
            allSkills.Add(skillId, sk);
        }
        if (sk.actions != null)
        {
            // Each action's effect assets are requested through LoadActionVisual.
            foreach (Action action in sk.actions)
            {
                LoadActionVisual(action);
            }
        }
    }

    /// <summary>
    /// 加载技能某状态相关的效果
    /// </summary>
    /// <param name="action">状态id</param>
    protected void LoadActionVisual(Action action)
    {
        // vfx entries, plus the warning, visual and sound assets of each bullet, are passed by
        // name to the string overload of LoadVisual. Null suits and null bullets are skipped.
        if (action == null)
            return;
        if (action.vfx != null && action.vfx.Count > 0)
        {
            foreach (VisualEffect vf in action.vfx)
            {
                LoadVisual(vf.asset);
            }
        }

        foreach (BulletSuit suit in action.bullet_suits)
        {
            if (suit == null || suit.bullet == null)
                continue;
            if (suit.bullet.warn_effect != null)
            {
                LoadVisual(suit.bullet.warn_effect.asset);
            }
            
            if (suit.bullet.visual_effect != null)
            {
                LoadVisual(suit.bullet.visual_effect.asset);
            }
            
            if (suit.bullet.sound != null)
            {
                LoadVisual(suit.bullet.sound.asset);
            }
        }
    }

    /// <summary>
    /// 加载特效
    /// </summary>
    /// <param name="visual">特效的id</param>
    public void LoadVisual(int visual)
    {
        // -1 is skipped, and an id not in allVisuals requests nothing. Otherwise both the visual
        // and the sound asset names of the bundle are requested.
        if (visual == -1)
            return;
        if (allVisuals.ContainsKey(visual))
        {
            LoadVisual(allVisuals[visual].visual.asset);
            LoadVisual(allVisuals[visual].sound.asset);
        }
    }

    /// <summary>
    /// 加载特效
    /// </summary>
    /// <param name="visual">特效的id</param>
    protected void LoadVisual(string visual)
    {
        // Null, empty and "-1" names mean no asset, so no request is made.
        if (visual == null || visual == string.Empty || visual == "-1")
            return;
        // The request is made with a null second argument.
        Control.assetManager.LoadAsset(new VisualRequest(visual), null);
    }

    /// <summary>
    /// 获取某个id的视觉效果包
    /// </summary>
    /// <param name="id">特效id</param>
    /// <returns>视觉效果包</returns>
    public EffectBundle GetVisualEffect(int id)
    {
        // Returns null when the id is not loaded.
        if (allVisuals.ContainsKey(id))
        {
            return allVisuals[id];
        }
        return null;
    }
}
