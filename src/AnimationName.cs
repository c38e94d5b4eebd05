/// <summary>
/// Picks the animation clip name for a unit's state. Having wings overrides every other choice.
/// Otherwise IDLE chooses between the scene idle and the combat idle, and MOVE chooses a run clip.
/// </summary>
public static class AnimationName
{
    public const string ANIMATION_WALK = "xingzou";             // 走
    public const string ANIMATION_SCENE_RUN = "paobu1";         // 场景跑
    public const string ANIMATION_FUBEN_RUN = "paobu2";         // 副本死亡竞速跑
    //特效中的挂接bone也与此统一
    public const string ANIMATION_IDLE = "daiji1";              // 非战斗待机
    public const string ANIMATION_FIGHT_IDLE = "zhandoudaiji";  // 战斗待机
    public const string ANIMATION_FLY_IDLE = "cbdj";            // 飞行待机
    public const string ANIMATION_FLY_RUN = "cbpb";             // 飞行跑

    #region 单技能
    public const string ANIMATION_BORN = "chusheng";// 出生
    #endregion

    public static string IDLE(bool inscene, bool hadwing)
    {
        if (hadwing)
            return ANIMATION_FLY_IDLE;
        if (inscene)
            return ANIMATION_IDLE;
        else
            return ANIMATION_FIGHT_IDLE;
    }

    /// <summary>
    /// The scene run is used only when both inscene and player are true. A monster in a scene
    /// without wings still gets ANIMATION_FUBEN_RUN.
    /// </summary>
    public static string MOVE(bool inscene, bool hadwing, bool player)
    {
        if (hadwing)
            return ANIMATION_FLY_RUN;
        if (inscene && player)
            return ANIMATION_SCENE_RUN;
        else
            return ANIMATION_FUBEN_RUN;
    }
}
