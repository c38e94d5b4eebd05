/*
 * Plain data holders for combat effects, fashion items, field areas and friend entries, with
 * almost no behavior beyond construction and cloning. BulletEffect bundles up to three Effect
 * slots, each paired with a probability and two affect values, plus the caster's crit and
 * damage-fluctuation ranges. Effect describes one effect's two formula/property/cardinal/variable
 * sets, its mechanic and timing, and its visuals and displacement, and Effect.Clone copies it
 * field by field. FashionDress groups a Dress with a list of per-part Fashions and per-part
 * property entries keyed by int.
 */
using ComponentEngine;
using System.Collections.Generic;
using UnityEngine;

public class BulletEffect
{
    /// <summary>
    /// The three slots default to null, and each lines up by prefix with its own fields below:
    /// firEffect with fFirEffectPro and fFirEffectFir/SecAffectValue, secEffect with the fSec ones,
    /// thrEffect with the fThr ones.
    /// </summary>
    public Effect firEffect = null;
    public Effect secEffect = null;
    public Effect thrEffect = null;
    /// <summary>
    /// One probability per slot, in the same order as the three Effect fields above.
    /// </summary>
    public float fFirEffectPro;
    public float fSecEffectPro;
    public float fThrEffectPro;
    /// <summary>
    /// Two values per slot, the first and second for that slot's effect, matching the fir and sec
    /// formula sets an Effect carries.
    /// </summary>
    public float fFirEffectFirAffectValue;
    public float fFirEffectSecAffectValue;
    public float fSecEffectFirAffectValue;
    public float fSecEffectSecAffectValue;
    public float fThrEffectFirAffectValue;
    public float fThrEffectSecAffectValue;


    public EActorType castType;
    public int iCastRole = 0;   //忽略该字段
    public int iMaxHurt;

    /// <summary>
    /// The crit ratio and the crit range bounds are kept as separate values, apart from the plain
    /// damage fluctuation range below.
    /// </summary>
    public float fCastCritRatio;   //暴击比例
    public float fCastMinCritRange;    //最小暴击范围 
    public float fCastMaxCritRange;    //最大暴击范围

    //伤害波动。在最小和最大之间波动浮动。
    public float fCastMinHurtRange;     //最小范围
    public float fCastMaxHurtRange;     //最大范围
    public byte skillType;      // 技能类型 0-普通技能 1-进阶技能
}

/// <summary>
/// Fields above the divider comment describe how the effect computes, with two parallel
/// formula/property/cardinal/variable sets plus mechanic, repeat count and interval. Fields below
/// it describe presentation, displacement, actions and trigger chance.
/// </summary>
public class Effect
{
    public int iEffectId;
    public string strName;
    public EEffectType type;			// 效果类型
    public byte smallType;		// 效果小类：
    public short firFormula;		// 计算公式
    public EnumAttrType firProperty;	// 作用对象属性
    public float fFirCardinal;		// 基数
    public float fFirVariable;		// 变量
    public short secFormula;		// 计算公式
    public EnumAttrType secProperty;	// 作用对象属性
    public float fSecCardinal;		// 基数
    public float fSecVariable;		// 变量
    public byte mechanic;			// 效果机制:0-持续性效果 1-延时型效果 2-配合引导效果 3-幻化效果 4-辅助技能效果 5-支援技能效果 6-牵引推移效果 7-吸收效果 8-多元化效果
    public byte maxTimes;			// 最多作用几次
    public float fInterval;			// 作用间隔,如果为-1表示只能触发一次
    //--上为一个效果内部---上下为效果内部，效果外部-----
    public string strIcon;			// 图标
    public int iLastingVisual;     // 持续性特效
    public int iStartVisual;       // 出现特效
    public int iEndVisual;         // 消失特效
    public float fInitVelocity;    // 初始速度(m/s), 为0表示没有此效果
    public float fAcceleration;    // 加速度(m/s), 为0表示没有此效果
    public float fMaxDisplacement; // 最大位移(m), 为0表示没有此效果
    public int iContinuedAction;   // 持续动作, -1 为忽略此参数
    public int iEndAction;         // 消失动作, -1 为忽略此参数
    /// <summary>
    /// Copied by Clone like every other field, so a cloned Effect keeps the same trigger chance.
    /// </summary>
    public float fTriggerProbability;  // 触发概率
    public bool isHasSecAffect;



    /// <summary>
    /// Leaves every field at its type default, so a new Effect has a null name and icon, zeroed
    /// numbers and default enum values until a caller fills them, as Clone's initializer does.
    /// </summary>
    public Effect()
    {

    }


    /// <summary>
    /// Returns null for a null source, otherwise a new Effect with each of the class's fields
    /// assigned from the source. All fields are value types, enums or immutable strings, so the
    /// copy shares no mutable state with the original. A field added to Effect must also be added
    /// here, or clones get that field's default value.
    /// </summary>
    public static Effect Clone(Effect ef)
    {
        if (ef == null) return null;
        return new Effect()
        {
            strName = ef.strName,
            iEffectId = ef.iEffectId,
            type = ef.type,
            smallType = ef.smallType,
            firFormula = ef.firFormula,
            firProperty = ef.firProperty,
            fFirCardinal = ef.fFirCardinal,
            fFirVariable = ef.fFirVariable,
            secFormula = ef.secFormula,
            secProperty = ef.secProperty,
            fSecCardinal = ef.fSecCardinal,
            fSecVariable = ef.fSecVariable,
            mechanic = ef.mechanic,
            maxTimes = ef.maxTimes,
            fInterval = ef.fInterval,
            strIcon = ef.strIcon,
            iLastingVisual = ef.iLastingVisual,
            iStartVisual = ef.iStartVisual,
            iEndVisual = ef.iEndVisual,
            fInitVelocity = ef.fInitVelocity,
            fAcceleration = ef.fAcceleration,
            fMaxDisplacement = ef.fMaxDisplacement,
            iContinuedAction = ef.iContinuedAction,
            iEndAction = ef.iEndAction,
            fTriggerProbability = ef.fTriggerProbability,
            isHasSecAffect = ef.isHasSecAffect
        };
    }
}

public class FashionDress : BaseObject
{
    public int iPosition;
    public Dress dress;
    public List<Fashions> fashions; //各部位时装信息
    /// <summary>
    /// Defaults to -1 rather than 0 before any value is assigned.
    /// </summary>
    public int iLimitTime = -1;     //时装有效期 单位（秒）
    /// <summary>
    /// Keyed by int, one entry per part, parallel to the per-part entries in fashions.
    /// </summary>
    public Dictionary<int, FashionManager.FashoinProperty> fashoinProperty;//各部位属性信息
    public int activeLevel;
    public EnumManager.EnumFromWhere iFromWhere;  //时装来源
    public PropsLimitTimeEvent limitTimeEvent;

    public bool isCanHeCheng;   //制作配方
    public bool isCanQiangHua;  //强化
}

public class Dress
{
    public int id;
    public string icon;
    public int pinzhi;      //时装品质
    public string modelname;
    public Texture2D iconDress;

    public int qianghua_dengji;
    public int maxqianghua_dengji;
    public int needjuese_dengji;
    public int xiaohao_type;        //消耗类型
    public int xiaohao_shuliang;    //消耗数量
}

public class Fashions
{
    public int id;
    public int type;                //基于时装件数还是套路类型（1件,2件,4件）
    public int level;               //激活等级
    public string icon;
    public Texture2D icon_shizhuang;//时装图标大图标
    public Texture2D icon_graytex;  //未激活图标
    public Texture2D icon_cailiao;  //材料道具图标
    public int pinzhi;
    public string name;
    public string model_name;
    public int hecheng_falg;        //0为不能合成，1为可以合成
    public int juese_dengji;        //角色等级

    public float shengyu_time;      //剩余时间
    public FashionDressLimitTimeEvent limitTimeEvent;
    public string needshizhuang_name;  //需求时装名称

    public int cailiao_id;          //合成材料道具ID
    public int cailiao_shuliang;    //合成材料数量
    public int cailiao_zongshuliang;//材料总数量
    public string cailiao_icon;     //材料图标
    public int cailiao_pinzhi;      //材料品质
    public bool isHaveNeedSZ;     //是否拥有前置时装
}

/// <summary>
/// Describes one rectangular area in a scene as a center point plus separate x and z sizes on the
/// ground plane, with a type and a start flag.
/// </summary>
public class FieldArea
{
    public int scene_id;
    public int id;
    public AreaType type;
    public AreaStartFlag start_flag;
    public string name;
    public Vector3 center;
    public float size_x;
    public float size_z;
}

public class Friend
{
    public bool isOnline;
    public int playerID;
    public string strLevel;
    public string playerName;
    public string ScenceName;		//人物所在场景名
    public string strFighting;
    public Texture iconTexture;		//icon头像
    public int iOccupation;			//职业
    public int blessPoint;//好友祝福值 
    /// <summary>
    /// Starts empty, not null, so it can be shown directly; the numeric invite fields default to 0.
    /// </summary>
    public string strInviteNeed = string.Empty;
    public int iInviteNeedValue;
    public int iInviteNeedType;
    public bool isFeedBack;


    /// <summary>
    /// Marks a new entry as offline with playerID -1 and empty strings for level, name and scene,
    /// so these can be drawn without null checks. strFighting and iconTexture stay null until set.
    /// </summary>
    public Friend()
    {
        isOnline = false;
        playerID = -1;
        strLevel = string.Empty;
        playerName = string.Empty;
        ScenceName = string.Empty;
        iOccupation = 0;
    }
}
