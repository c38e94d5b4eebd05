/*
 * Monster actor state: each frame calls Action, and InitData registers the monster's skills and
 * replaces mData.patrols with three fixed points.
 */
using UnityEngine;
/// <summary>
/// 怪物主状态
/// </summary>
public class MonsterState : MilitaryState
{
    void Start()
    {
    }

    void Update()
    {
        if (!Action()) return;
    }

    private void OnGUI()
    {
        GUI.matrix = GUIManager.gui_matrix;
    }

    public override void InitData(MilitaryBornSync data)
    {
        base.InitData(data);
        isCompleteLastRound = true;
        isAiEnable = true;

        // Each skill id is added once with a value of -1; ids already present or repeated in
        // data.skills are skipped.
        if (data.skills != null)
        {
            for (int i = 0; i < data.skills.Length; i++)
            {
                if (!coldSkill.ContainsKey(data.skills[i]))
                {
                    coldSkill.Add(data.skills[i], -1f);
                }
            }
        }

        mData.patrols = new Vector3[]
        {
            new Vector3(71.18f, -9.98f, 16.95f),
            new Vector3(81.7f, -9.8f, 18.9f),
            new Vector3(72.8f, -8.59f, 36.7f)
        };
    }
}
