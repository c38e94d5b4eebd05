/*
 * Holds the stats and spawn data of one unit as public fields. The default constructor leaves
 * everything at the field initializers. The MilitaryBornSync constructor copies identity, model,
 * scale, camp, range, spawn and skill fields from the sync object. It leaves the hp, energy,
 * combat and speed stats at their defaults.
 */
using UnityEngine;


public class Military : BaseObject
{
	public long lActorId = 0;

    public int iMaxHp = 0;					// 最大生命
    public int iCurrHp = 0;					// 当前生命
    public int iRecoveryHp;	    			// 默认回血量
    public float fAttackRecHp;				// 攻击回血比

    public int iMaxEnergy = 0; 				// 最大能量
    public int iCurEnergy = 0;				// 当前能量
    public int iRecEnergy;				// 默认回能量
    public int iAttackRecEnergy;			// 攻击回能量

    public int iAttack = 0;					// 攻击力
    public int iDefense = 0;				// 防御
    public int iPoFang = 0;					// 破防
    public int iHit = 0;					// 命中						
    public int iDodge = 0;					// 闪避
    public int iCrit = 0;					// 暴击值
    public int iTenacity = 0;				// 坚韧度
    public float fMoveSpeed = 0.0f;           //移动速度，莫亚机体用来表示真实速度
    public float fBaseSpeed;          // 基础移动速度
    public float fSpeedAdd;           // 加速率
    public float fSpeedReduce;        // 减速率
    public float fCritHurtRate;				// 暴击伤害比
    public float fReduceSkillCold;			// 技能冷却缩减
    public float fHarmAddRate;				// 伤害加成比
    public float fHarmRedRate;				// 伤害减免比
    public int iDodgeNeed = 0;				// 闪避需要等级
    public int iCritNeed = 0;				// 暴击需要等级
    public int iDefenseNeed = 0;			// 防御需要等级
    public float fBaseAttackRange;      // 基础攻击范围值
    public float fAttackRange = 0;          // 最大攻击距离
    public float fBaseAttackInterval;   // 基础攻击间隔（时间间隔）
    public float fAttackInterval = 0;       // 最大攻击间隔（时间间隔）
    
    public float fSize = 1;        //设置变换大小的系数，玩家标1，怪物需要从表中读取
    public float fFigureRadius = 0.5f;               //觉得角色模型半径用来判断是否碰到
    public float fRealScale = 1f;          //动态调整的比例，用于附加绿云比例
    public float fVisualScale = 1f;      //显示比例，用于换职业和附加绿云比例

    public ComponentEngine.EUnitType bigType;	    		// 0-角色，1-宠物，2-坐骑，3-武器
    public byte bSmallType;
    public int bProfession = 0;				// 职业
    public string strModel;					// 模型名
    public int iLevel = 0;					// 等级
    public string strName;					// 名字
    public string strIcon;					// icon
    public Texture2D texPhoto;				// 角色头像
    public string eventName;				// 事件名
    public int iBornCamp = 0;			        // 出生阵营
    public int iCamp = 0;			        // 阵营
    public bool isInSafeZone;
    public float fAlbertRange;			// 警戒范围
    public float fChaseRange;				// 追击范围
    public string strSkinTex;				// 皮肤表面
	
    public Vector3 dir;						// 出生朝向
    public Vector3 bornPos;			        // 出生点
    public Vector3[] patrols;    // 巡逻点列表
    public int[] skills;					// 技能列表

    /// <summary>
    /// Leaves every field at its initializer; arrays, strings and texPhoto stay null.
    /// </summary>
    public Military()
    {
    }

    public Military(MilitaryBornSync state)
    {
        // id is inherited from BaseObject; the other copied fields are declared here.
        id = state.id;
        strName = state.strName;
        strModel = state.strModelName;
        bigType = state.bigType;
        bSmallType = (byte)(state.smallType);
        iLevel = state.iLevel;
        bProfession = state.bProfession;
        strIcon = state.strIcon;
        eventName = state.eventName;
        // Only iCamp is taken from the sync object; iBornCamp stays 0.
        iCamp = state.iCamp;
        fAlbertRange = state.fAlbertRange;
        // fSize, fFigureRadius and the two scale factors overwrite their initializers of 1, 0.5, 1
        // and 1.
        fSize = state.fSize;
        fFigureRadius = state.fFigureRadius;
        fRealScale = state.fRealScale;
        fVisualScale = state.fVisualScale;
        fChaseRange = state.fChaseRange;
        strSkinTex = state.strSkinTex;
        dir = state.bornDir;
        bornPos = state.bornPos;
        // Both arrays are assigned by reference, so this object and the sync object share the same
        // patrols and skills arrays, and changing an element through one shows through the other.
        patrols = state.patrols;
        skills = state.skills;
    }
}
