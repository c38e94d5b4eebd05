/*
 * Keeps one shared cache of UI textures loaded from Resources under the "UI/" folder, held in
 * static fields that other UI code reads directly. Most texture groups are reference counted.
 * LoadX(true) adds one to a counter and calls Resources.Load only when that counter was zero.
 * LoadX(false) takes one away and releases the assets once the counter falls below one, so load
 * and unload calls must be balanced. The fight digits, minimap logos, guide art, notify background
 * and avatar frame have no counter and are reloaded on every load call. Load loads every group
 * once, and the minimap and guide loaders finish by deriving scaled sizes from
 * Utils.fightGUIScale.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;


/// <summary>
/// All members are static, so every caller shares one set of textures and counters. A field is only
/// usable after its loader has run with true, and it may be null or released after that loader has
/// run with false.
/// </summary>
public class CommonTexture2
{
    //===================================
    //ui texture collection
    //===================================


    //道具盒子
    public static Texture2D PropsBGSquare;
	/// <summary>
	/// Outstanding load count for PropsBGSquare. LoadPropsBGSquare reads and rewrites it through
	/// LoadTexture, and the texture is loaded only when the count moves from 0 to 1.
	/// </summary>
	public static int propsBGSquareCount;

    //数字背景
    public static Texture2D NumBG;
    /// <summary>
    /// Counter for NumBG, handled by LoadTexture in the same way as propsBGSquareCount.
    /// </summary>
    public static int numBGCount;

    /// <summary>
    /// Lock overlay texture from UI/ui_suo, counted by propsBGLockSquareCount through LoadTexture.
    /// </summary>
    public static Texture2D PropsBGLockSquare;
    public static int propsBGLockSquareCount;

    /// <summary>
    /// Highest VIP level that has an icon. LoadVIPIcon sizes both VIP arrays to iVipMaxLevel + 1,
    /// so levels 0 through 20 index directly. A changed value only takes effect at the next first
    /// load after a full unload.
    /// </summary>
    public static int iVipMaxLevel = 20;

    //白绿蓝紫橙金粉红黑，正方形轮廓
    public static Texture2D[] PropsColorBGSquare;
    /// <summary>
    /// Besides the nine textures, this counter also governs the MonsterColorBGSquare entries, which
    /// are added and cleared in step with it.
    /// </summary>
    public static int propsColorBGSquareCount;
    
    //白绿蓝紫橙金粉红黑，圆形轮廓
    public static Texture2D[] PropsColorBGCircle;
    /// <summary>
    /// Counter for the circular outline set and for the MonsterColorBGCircle entries built with it.
    /// </summary>
    public static int propsColorBGCircleCount;

    //深蓝色正方形光框
    public static Texture2D SelectFrameSquare;
    /// <summary>
    /// Counter for SelectFrameSquare, read and written through LoadTexture.
    /// </summary>
    public static int selectFrameSquareCount;

    //橙色圆形光框
    public static Texture2D SelectFrameCircle;
    public static int selectFrameCircleCount;

    //蓝色圆形光框
    public static Texture2D SelectFrameCircle2;
    public static int selectFrameCircleCount2;

    //天蓝色横向长方形选中框
    public static Texture2D SelectFrameWidth;
    public static int selectFrameWidthCount;

    //橘色竖向长方形选中框
    public static Texture2D SelectFrameHeight;
    public static int selectFrameHeightCount;

    //道具红色槽位蒙板 
    public static Texture2D RedCoverSquare;
    public static int redCoverSquareCount;

    //道具红色禁止标识
    public static Texture2D CannotUseSquare;
    public static int cannotUseSquareCount;

    /// <summary>
    /// Created once by the field initializer as a 1x1 RGBA32 texture without mipmaps. Load sets its
    /// single pixel to Color.clear and applies it, and LoadVIPIcon puts this one instance into
    /// every slot of _vipIcon_fake.
    /// </summary>
    public static Texture2D clear_texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
    /// <summary>
    /// Real VIP icons, indexed by VIP level. Other code reaches them only through VipIcon.
    /// </summary>
    private static Texture2D[] _vipIcon;
    /// <summary>
    /// Same length as _vipIcon, with every element pointing to clear_texture. Code that indexes
    /// VipIcon with a level therefore gets a transparent texture instead of an icon when VIP
    /// display is off, without changing how it indexes.
    /// </summary>
    private static Texture2D[] _vipIcon_fake;
	/// <summary>
	/// Load counter shared by both VIP arrays. Only the first load builds them.
	/// </summary>
	public static int vipIconCount;
    /// <summary>
    /// VIP图标
    /// </summary>
    public static Texture2D[] VipIcon
    {
        get
        {
            // The choice is made on every read, so changing FightGUI.isNeedShowVIP switches the
            // returned array at once without a reload. Both arrays are null until the first
            // LoadVIPIcon(true).
            if (FightGUI.isNeedShowVIP)
                return _vipIcon;
            else
                return _vipIcon_fake;
        }
    }

    /// <summary>
    /// 货币类型图标
    /// 0:_icon, 1:经验, 2:声望, 3:积分, 4:贡献, 5:荣誉, 6:灵气, 7:境界经验,
    /// 8,9:空, 10:体力, 11:钻石, 12:金币, 13:银币
    /// </summary>
    public static Texture2D[] EconomicIcon;
	/// <summary>
	/// Load counter for EconomicIcon. The array exists only while this is above zero.
	/// </summary>
	public static int economicIconCount;
    /// <summary>
    /// 阵营图标,0:无阵营，1、2:两方阵营
    /// </summary>
    public static Texture2D[] CampIcon;
	/// <summary>
	/// Load counter for CampIcon, named campIconGount, used exactly like the other counters.
	/// </summary>
	public static int campIconGount;

    /// <summary>
    /// 星星图标,0:白，1:绿，2:蓝，3:紫，4:橙，5:粉，6:金，7:红，8:黑
    /// </summary>
    public static Texture2D[] StarsIcon;
	/// <summary>
	/// Load counter for StarsIcon.
	/// </summary>
	public static int starsIconCount;
    /// <summary>
    /// 达成图集，白绿蓝紫橙金粉红墨紫橙绿
    /// </summary>
    public static Texture2D[] MissionComplete;
	/// <summary>
	/// Load counter for MissionComplete.
	/// </summary>
	public static int missionCompleteCount;
    /// <summary>
    /// 指向箭头框
    /// </summary>
    public static Texture2D GuidArrowFrame;
    /// <summary>
    /// Counter for GuidArrowFrame. Unlike the fields handled by LoadTexture, this texture field is
    /// set to null when the count reaches zero.
    /// </summary>
    public static int guidArrowFrameCount;
    /// <summary>
    /// 指向箭头说明框
    /// </summary>
    public static Texture2D GuideTagBgTex;
    /// <summary>
    /// Counter for GuideTagBgTex, kept by LoadGuidTagBgTexture with the same rules as
    /// guidArrowFrameCount.
    /// </summary>
    public static int guidTagBgCount;

    //红绿蓝黑
    public static Texture2D[] RGBTex;
	/// <summary>
	/// Load counter for the four single-colour textures in RGBTex.
	/// </summary>
	public static int rgbTexCount;

    //控制通知按钮
    public static Texture2D notifyBG;

    //头像通用框
    public static Texture2D frameTex;

    //白绿蓝紫橙金粉红
    public static Texture2D[] NumberStyle5;
    public static int numberStyle5Count;

    //白绿粉墨紫橙绿
    public static Texture2D[] NumberStyle6;
    public static int numberStyle6Count;

    //白色
    public static Texture2D[] NumberStyle7;
    public static int numberStyle7Count;

    //提示信息底板
    public static Texture2D TipsInfoBG;
    public static int tipsInfoBGCount;

    /// <summary>
    /// Three health bar textures rebuilt by every LoadFightTexture(true) call and dropped by
    /// LoadFightTexture(false). They have no counter.
    /// </summary>
    public static Texture2D[] militaryHpTexture;

    /// <summary>
    /// Fight number digits, where the index equals the digit. The four arrays of length 11 (Cure,
    /// SCritHit, FCritHit, CritDamage) hold an extra texture at index 10 from the matching _10
    /// file. SHit, FHit and Damage stop at index 9.
    /// </summary>
    public static Texture2D[] NumberStyleCure;
    public static Texture2D[] NumberStyleSCritHit;
    public static Texture2D[] NumberStyleSHit;
    public static Texture2D[] NumberStyleFCritHit;
    public static Texture2D[] NumberStyleFHit;
    public static Texture2D[] NumberStyleCritDamage;
    public static Texture2D[] NumberStyleDamage;

    //小地图纹理
    //个人(自己)标志
    public static Texture2D playerLogo;
    //他人标志
    public static Texture2D otherPlayerLogo;
    //队伍成员标志
    public static Texture2D teamLogo;
    //敌人标志
    public static Texture2D enemyLogo;
    //阵营标志
    public static Texture2D campLogo;
    //敌人阵营标志
    public static Texture2D enemyCampLogo;
    //NPC标志
    public static Texture2D neutralLogo;
    //普通NPC标志
    public static Texture2D normalNpcLogo;
    //功能NPC标志
    public static Texture2D functionNpcLogo;
    //任务NPC标志
    public static Texture2D[] taskNpcLogo;
    //普通怪物标志
    public static Texture2D normalMonsterLogo;
    //精英怪物标志
    public static Texture2D eliteMonsterLogo;
    //巨兽标志
    public static Texture2D bossLogo;
    //采集物标志
    public static Texture2D collectLogo;
    //转移点标志
    public static Texture2D migrateLogo;
    //世界BOSS标志
    public static Texture2D worldBossLogo;
    //爬塔NPC标志
    public static Texture2D towerLogo;
    //钓鱼点
    public static Texture2D fishingSpotLogo;
    //小地图寻路点
    public static Texture2D pathDotLogo;

    //各小地图标志长和宽
    public static float playerLogoWidth;
    /// <summary>
    /// Like playerLogoWidth above, every width and height field below is the matching logo's pixel
    /// size times Utils.fightGUIScale. Only CaclWidthHeight writes them, during
    /// LoadMapTexture(true), and they keep their last values after the logos are unloaded.
    /// </summary>
    public static float playerLogoHeight;
    public static float otherPlayerLogoWidth;
    public static float otherPlayerLogoHeight;
    public static float teamLogoWidth;
    public static float teamLogoHeight;
    public static float enemyLogoWidth;
    public static float enemyLogoHeight;
    public static float campLogoWidth;
    public static float campLogoHeight;
    public static float enemyCampLogoWidth;
    public static float enemyCampLogoHeight;
    public static float neutralLogoWidth;
    public static float neutralLogoHeight;
    public static float normalNpcLogoWidth;
    public static float normalNpcLogoHeight;
    public static float functionNpcLogoWidth;
    public static float functionNpcLogoHeight;
    /// <summary>
    /// taskNpcLogo holds two textures, so its sizes are stored separately per index, with the
    /// suffixes _0 and _1 matching array indices 0 and 1.
    /// </summary>
    public static float taskNpcLogoWidth_0;
    public static float taskNpcLogoHeight_0;
    public static float taskNpcLogoWidth_1;
    public static float taskNpcLogoHeight_1;
    public static float normalMonsterLogoWidth;
    public static float normalMonsterLogoHeight;
    public static float eliteMonsterLogoWidth;
    public static float eliteMonsterLogoHeight;
    public static float bossLogoWidth;
    public static float bossLogoHeight;
    public static float collectLogoWidth;
    public static float collectLogoHeight;
    public static float migrateLogoWidth;
    public static float migrateLogoHeight;
    public static float worldBossLogoWidth;
    public static float worldBossLogoHeight;
    public static float towerLogoWidth;
    public static float towerLogoHeight;
    /// <summary>
    /// The fishingSpot and pathDot pairs leave Logo out of their names but are computed from
    /// fishingSpotLogo and pathDotLogo like the others.
    /// </summary>
    public static float fishingSpotWidth;
    public static float fishingSpotHeight;
    public static float pathDotWidth;
    public static float pathDotHeight;

    //<怪物类型,颜色面板>
    public static Dictionary<EMonsterType ,Texture2D> MonsterColorBGSquare = new Dictionary<EMonsterType, Texture2D>();
    /// <summary>
    /// Circle counterpart of MonsterColorBGSquare, filled and cleared by LoadPropsColorBGCircle
    /// under the same rules.
    /// </summary>
    public static Dictionary<EMonsterType ,Texture2D> MonsterColorBGCircle = new Dictionary<EMonsterType, Texture2D>();

    /// <summary>
    /// Five guide textures. Index 0 comes from sys1_yindao_dikuang, and indices 1 to 4 come from
    /// the sys1_yindao_jiantou files with suffixes 6, 4, 8 and 2, in that order.
    /// </summary>
    public static Texture2D[] guideTexture;
    /// <summary>
    /// Declared as Texture, although the loader casts the Resources.Load result to Texture2D. Only
    /// width and height are read from it here.
    /// </summary>
    public static Texture moveHandTexture;

    /// <summary>
    /// Scaled sizes of guideTexture at matching indices, rebuilt by CaclGuideWidthHeight on each
    /// LoadGuideTexture(true).
    /// </summary>
    public static Vector2[] guideVects;
    /// <summary>
    /// Scaled size of moveHandTexture, set alongside guideVects.
    /// </summary>
    public static Vector2 moveHandVect;

    /// <summary>
    /// read in tex resource
    /// </summary>
    static void LoadTexture(bool load, string file, Texture2D tex1, out Texture2D tex2, int count1, out int count2)
    {
        // Out parameters must be assigned before the method returns. Callers pass the same static
        // field as tex1 and as out tex2, so this line already clears the caller's field, while
        // tex1 still holds the reference read before the call. count2 and the caller's counter
        // behave the same way.
        tex2 = null;
        count2 = 0;

        // tex1 and count1 are by-value copies, so the steps below change only these locals. The
        // caller sees the result only through the assignments at the end.
        if (load)
        {
            // Loads only on the 0-to-1 change. For example, with count1 = 2 a third caller just
            // raises it to 3 and shares the texture already held in tex1.
            if (count1<1)
            {
                // The path is the file name with UI/ prefixed, relative to a Resources folder.
                // Resources.Load returns null when no asset exists at that path, in which case the
                // field stays null and the count still rises.
                tex1 = (Texture2D)Resources.Load("UI/" + file, typeof(Texture2D));
            }
            count1 = count1 + 1;
        }
        else
        {
            // Decrement first, then release on reaching zero. An unload with the count already at
            // 0 gives -1 here, which the next branch treats as below one.
            count1 = count1 - 1;
            if (count1 < 1)
            {
                // Clamps the counter so an extra unload leaves it at 0 rather than negative. The
                // next load then starts fresh from the 0-to-1 case.
                count1 = 0;
                // tex1 keeps its reference after this call, and the assignment below writes that
                // reference back into the caller's field.
                Resources.UnloadAsset(tex1);
            }
        }

        // These two assignments are what update the caller's field and counter. Every earlier
        // change touched only tex1 and count1.
        tex2 = tex1;
        count2 = count1;
    }

    /// <summary>
    /// 绿色道具盒子
    /// </summary>
    public static void LoadPropsBGSquare(bool load)
    {
        // The field and its counter are each passed twice, once by value and once as out, so
        // LoadTexture can read the current state and write the new state back.
        LoadTexture(load, "ui_zhuangbeikuang1", PropsBGSquare, out PropsBGSquare, propsBGSquareCount, out propsBGSquareCount);
    }


    /// <summary>
    /// 数字背景框
    /// </summary>
    public static void LoadNumBG(bool load)
    {
        // Same LoadTexture pattern with the ui_number_bg file and the NumBG pair.
        LoadTexture(load, "ui_number_bg", NumBG, out NumBG, numBGCount, out numBGCount);
    }

    public static void LoadPropsBGLockSquare(bool load)
    {
        // Same LoadTexture pattern for the lock texture and its counter.
        LoadTexture(load, "ui_suo", PropsBGLockSquare, out PropsBGLockSquare, propsBGLockSquareCount, out propsBGLockSquareCount);
    }

    /// <summary>
    /// 道具的白绿蓝紫橙金粉红黑边框 9种颜色
    /// </summary>
    public static void LoadPropsColorBGSquare(bool load)
    {
        if (load)
        {
			// Only the first load builds the array and the monster mapping. Later loads just add a
			// reference to what already exists.
			if(propsColorBGSquareCount == 0)
			{
	            // Nine outlines in the order of the field comment, with white at index 0 and black
	            // at index 8.
	            PropsColorBGSquare = new Texture2D[9];
	            PropsColorBGSquare[0] = (Texture2D)Resources.Load("UI/ui_biankuang_bai", typeof(Texture2D));
	            PropsColorBGSquare[1] = (Texture2D)Resources.Load("UI/ui_biankuang_lv", typeof(Texture2D));
	            PropsColorBGSquare[2] = (Texture2D)Resources.Load("UI/ui_biankuang_lan", typeof(Texture2D));
	            PropsColorBGSquare[3] = (Texture2D)Resources.Load("UI/ui_biankuang_zi", typeof(Texture2D));
	            PropsColorBGSquare[4] = (Texture2D)Resources.Load("UI/ui_biankuang_cheng", typeof(Texture2D));
	            PropsColorBGSquare[5] = (Texture2D)Resources.Load("UI/ui_biankuang_jin", typeof(Texture2D));
	            PropsColorBGSquare[6] = (Texture2D)Resources.Load("UI/ui_biankuang_fen", typeof(Texture2D));
	            PropsColorBGSquare[7] = (Texture2D)Resources.Load("UI/ui_biankuang_hong", typeof(Texture2D));
	            PropsColorBGSquare[8] = (Texture2D)Resources.Load("UI/ui_biankuang_hei", typeof(Texture2D));

                // ENormal takes index 0 (white), EElite index 3 (purple), EBoss index 4 (orange)
                // and EWorldBoss index 5 (gold). Dictionary.Add throws on a duplicate key, which
                // is why these calls run only inside the first-load branch.
                MonsterColorBGSquare.Add(EMonsterType.ENormal, PropsColorBGSquare[0]);
                MonsterColorBGSquare.Add(EMonsterType.EElite, PropsColorBGSquare[3]);
                MonsterColorBGSquare.Add(EMonsterType.EBoss, PropsColorBGSquare[4]);
                MonsterColorBGSquare.Add(EMonsterType.EWorldBoss, PropsColorBGSquare[5]);
			}
			
			// Counts this call as a user whether or not it did the loading.
			propsColorBGSquareCount = propsColorBGSquareCount + 1;
		}
        else
        {
			// The decrement pairs with the increment above. The assets are released only when no
			// user remains.
			propsColorBGSquareCount = propsColorBGSquareCount - 1;
			if (propsColorBGSquareCount < 1)
			{
				propsColorBGSquareCount = 0;
                // Clearing here means the Add calls on the next first load never meet existing
                // keys.
                MonsterColorBGSquare.Clear();
	            // Every element is released and then the array is dropped, so PropsColorBGSquare
	            // stays null until the next load.
	            for (int i = 0; i < PropsColorBGSquare.Length; i++)
	            {
	                Resources.UnloadAsset(PropsColorBGSquare[i]);
	            }
	            PropsColorBGSquare = null;
			}
        }
    }
    /// <summary>
    /// 道具的白绿蓝紫橙金粉红黑边框 9种颜色
    /// </summary>
    public static void LoadPropsColorBGCircle(bool load)
    {
        if (load)
        {
			// Same scheme as LoadPropsColorBGSquare, using the ui_yuan files and filling
			// MonsterColorBGCircle.
			if(	propsColorBGCircleCount == 0)
			{
	            PropsColorBGCircle = new Texture2D[9];
	            PropsColorBGCircle[0] = (Texture2D)Resources.Load("UI/ui_yuan_bai", typeof(Texture2D));
	            PropsColorBGCircle[1] = (Texture2D)Resources.Load("UI/ui_yuan_lv", typeof(Texture2D));
	            PropsColorBGCircle[2] = (Texture2D)Resources.Load("UI/ui_yuan_lan", typeof(Texture2D));
	            PropsColorBGCircle[3] = (Texture2D)Resources.Load("UI/ui_yuan_zi", typeof(Texture2D));
	            PropsColorBGCircle[4] = (Texture2D)Resources.Load("UI/ui_yuan_chen", typeof(Texture2D));
	            PropsColorBGCircle[5] = (Texture2D)Resources.Load("UI/ui_yuan_jin", typeof(Texture2D));
	            PropsColorBGCircle[6] = (Texture2D)Resources.Load("UI/ui_yuan_fen", typeof(Texture2D));
	            PropsColorBGCircle[7] = (Texture2D)Resources.Load("UI/ui_yuan_hong", typeof(Texture2D));
	            PropsColorBGCircle[8] = (Texture2D)Resources.Load("UI/ui_yuan_hei", typeof(Texture2D));

                // Same type-to-index choice as the square set: ENormal 0, EElite 3, EBoss 4,
                // EWorldBoss 5.
                MonsterColorBGCircle.Add(EMonsterType.ENormal, PropsColorBGCircle[0]);
                MonsterColorBGCircle.Add(EMonsterType.EElite, PropsColorBGCircle[3]);
                MonsterColorBGCircle.Add(EMonsterType.EBoss, PropsColorBGCircle[4]);
                MonsterColorBGCircle.Add(EMonsterType.EWorldBoss, PropsColorBGCircle[5]);
			}
			
			propsColorBGCircleCount = propsColorBGCircleCount + 1;
		}
        else
        {
			propsColorBGCircleCount = propsColorBGCircleCount - 1;
			if (propsColorBGCircleCount < 1)
			{
				propsColorBGCircleCount = 0;
                // Emptied before the textures are released so the next first load can Add again
                // without duplicate keys.
                MonsterColorBGCircle.Clear();
	            for (int i = 0; i < PropsColorBGCircle.Length; i++)
	            {
	                Resources.UnloadAsset(PropsColorBGCircle[i]);
	            }
	            PropsColorBGCircle = null;
			}
        }
    }

    /// <summary>
    /// 深蓝色正方形光框
    /// </summary>
    public static void LoadSelectFrameSquare(bool load)
    {
        // Each single-texture loader below follows the same LoadTexture pattern and differs only
        // in the file name under UI/ and the field and counter pair it updates.
        LoadTexture(load, "ui_guangxiao15", SelectFrameSquare, out SelectFrameSquare, selectFrameSquareCount, out selectFrameSquareCount);
    }

    /// <summary>
    /// 橙色圆形光框
    /// </summary>
    public static void LoadSelectFrameCircle(bool load)
    {
        LoadTexture(load, "ui_guangxiao11", SelectFrameCircle, out SelectFrameCircle, selectFrameCircleCount, out selectFrameCircleCount);
    }

    /// <summary>
    /// 蓝色圆形光框
    /// </summary>
    public static void LoadSelectFrameCircle2(bool load)
    {
        LoadTexture(load, "ui_guangxiao17", SelectFrameCircle2, out SelectFrameCircle2, selectFrameCircleCount2, out selectFrameCircleCount2);
    }


    /// <summary>
    /// 天蓝色横向长方形选中框
    /// </summary>
    public static void LoadSelectFrameWidth(bool load)
    {
        LoadTexture(load, "ui_guangxiao6",SelectFrameWidth,out SelectFrameWidth, selectFrameWidthCount, out selectFrameWidthCount);
    }

    /// <summary>
    /// 橘色竖向长方形选中框
    /// </summary>
    public static void LoadSelectFrameHeight(bool load)
    {
        // The vertical frame loads ui_tafang_daojuditu_liangbian, a file name that does not follow
        // the ui_guangxiao pattern of the other frames.
        LoadTexture(load, "ui_tafang_daojuditu_liangbian",SelectFrameHeight,out SelectFrameHeight, selectFrameHeightCount, out selectFrameHeightCount);
    }

    /// <summary>
    /// 装备遮罩, 不足装备部分盖上这层,突出拥有的装备部分
    /// </summary>
    public static void LoadRedCoverSquare(bool load)
    {
        // Counted through redCoverSquareCount like the other single textures.
        LoadTexture(load, "ui_zhuangbei_mengtu",RedCoverSquare,out RedCoverSquare, redCoverSquareCount, out redCoverSquareCount);
    }

    /// <summary>
    /// 无法使用道具标识
    /// </summary>
    public static void LoadCannotUseSquare(bool load)
    {
        // Counted through cannotUseSquareCount like the other single textures.
        LoadTexture(load, "ui_wupin_bukeyong",CannotUseSquare,out CannotUseSquare, cannotUseSquareCount, out cannotUseSquareCount);
    }

    /// <summary>
    /// 货币类型图标
    /// 0:_icon, 
    /// 1:经验,
    /// 2:声望,
    /// 3:积分,
    /// 4:贡献,
    /// 5:荣誉, 
	/// 6:灵气, 
	/// 7:经验，
	/// 10:体力
	/// 11:钻石
	/// 12:金币
	/// 13:银币
    /// </summary>
    public static void LoadEconomicIcon(bool load)
    {
        if (load)
        {
			if(economicIconCount == 0)
			{
	            // Fourteen slots, so a currency index up to 13 reads directly. Slots 8 and 9 are
	            // both filled from UI/ui_null rather than left null.
	            EconomicIcon = new Texture2D[14];
	            // Index 0 loads UI/_icon, the same path CampIcon uses for its index 0.
	            EconomicIcon[0] = (Texture2D)Resources.Load("UI/_icon", typeof(Texture2D));
	            EconomicIcon[1] = (Texture2D)Resources.Load("UI/ui_huobi_exp", typeof(Texture2D));
	            EconomicIcon[2] = (Texture2D)Resources.Load("UI/ui_huobi_shengwang", typeof(Texture2D));
	            EconomicIcon[3] = (Texture2D)Resources.Load("UI/ui_huobi_jifen", typeof(Texture2D));
	            EconomicIcon[4] = (Texture2D)Resources.Load("UI/ui_huobi_gongxian", typeof(Texture2D));
	            EconomicIcon[5] = (Texture2D)Resources.Load("UI/ui_huobi_rongyu", typeof(Texture2D));
	            EconomicIcon[6] = (Texture2D)Resources.Load("UI/ui_huobi_lingqi", typeof(Texture2D));
	            EconomicIcon[7] = (Texture2D)Resources.Load("UI/ui_huobi_jingjiexp", typeof(Texture2D));
                EconomicIcon[8] = (Texture2D)Resources.Load("UI/ui_null",typeof(Texture2D));
                EconomicIcon[9] = (Texture2D)Resources.Load("UI/ui_null", typeof(Texture2D));
                EconomicIcon[10] = (Texture2D)Resources.Load("UI/ui_huobi_tili", typeof(Texture2D));
                EconomicIcon[11] = (Texture2D)Resources.Load("UI/ui_huobi_zuanshi", typeof(Texture2D));
                EconomicIcon[12] = (Texture2D)Resources.Load("UI/ui_huobi_jinbi", typeof(Texture2D));
                EconomicIcon[13] = (Texture2D)Resources.Load("UI/ui_huobi_yinbi", typeof(Texture2D));
			}
			
			// The counter rises on every load call, including calls that found the icons already
			// loaded.
			economicIconCount = economicIconCount + 1;
		}
        else
        {
			economicIconCount = economicIconCount - 1;
			if (economicIconCount < 1)
			{
				economicIconCount = 0;
	            // The loop covers all 14 slots, including both ui_null entries.
	            for (int i = 0; i < EconomicIcon.Length; i++)
	            {
	                Resources.UnloadAsset(EconomicIcon[i]);
	            }
	            EconomicIcon = null;
			}
        }
    }

    /// <summary>
    /// 阵营图标
    /// </summary>
    public static void LoadCampIcon(bool load)
    {
        if (load)
        {
			if(campIconGount == 0)
			{
	            // Index 0 is UI/_icon, the entry for no camp. Indices 1 and 2 hold the two camp
	            // icons, yingtian and jitian.
	            CampIcon = new Texture2D[3];
	            CampIcon[0] = (Texture2D)Resources.Load("UI/_icon", typeof(Texture2D));
	            CampIcon[1] = (Texture2D)Resources.Load("UI/yingtian", typeof(Texture2D));
	            CampIcon[2] = (Texture2D)Resources.Load("UI/jitian", typeof(Texture2D));
			}
			
			// This counter is campIconGount, spelled as declared.
			campIconGount = campIconGount + 1;
		}
        else
        {
			campIconGount = campIconGount - 1;
			if (campIconGount < 1)
			{
				campIconGount = 0;
	            for (int i = 0; i < CampIcon.Length; i++)
	            {
	                Resources.UnloadAsset(CampIcon[i]);
	            }
	            CampIcon = null;
			}
        }
    }

    /// <summary>
    /// 星星图标
    /// </summary>
    public static void LoadStarsIcon(bool load)
    {
        if (load)
        {
			if(starsIconCount == 0)
			{
	            // The array has 14 slots, but only indices 0 to 8 are filled, so 9 to 13 stay
	            // null. The unload loop below still visits all 14.
	            StarsIcon = new Texture2D[14];
	            StarsIcon[0] = (Texture2D)Resources.Load("UI/ui_xingxing_bai", typeof(Texture2D));
	            StarsIcon[1] = (Texture2D)Resources.Load("UI/ui_xingxing_lv", typeof(Texture2D));
	            StarsIcon[2] = (Texture2D)Resources.Load("UI/ui_xingxing_lan", typeof(Texture2D));
	            StarsIcon[3] = (Texture2D)Resources.Load("UI/ui_xingxing_zi", typeof(Texture2D));
	            StarsIcon[4] = (Texture2D)Resources.Load("UI/ui_xingxing_cheng", typeof(Texture2D));
	            // Index 5 is pink and index 6 is gold here, the reverse of the square and circle
	            // outline sets, where index 5 is gold.
	            StarsIcon[5] = (Texture2D)Resources.Load("UI/ui_xingxing_fen", typeof(Texture2D));
	            StarsIcon[6] = (Texture2D)Resources.Load("UI/ui_xingxing_jin", typeof(Texture2D));
	            StarsIcon[7] = (Texture2D)Resources.Load("UI/ui_xingxing_hong", typeof(Texture2D));
	            StarsIcon[8] = (Texture2D)Resources.Load("UI/ui_xingxing_hei", typeof(Texture2D));
			}
			
			starsIconCount = starsIconCount + 1;
		}
        else
        {
			starsIconCount = starsIconCount - 1;
			if (starsIconCount < 1)
			{
				starsIconCount = 0;
	            for (int i = 0; i < StarsIcon.Length; i++)
	            {
	                Resources.UnloadAsset(StarsIcon[i]);
	            }
	            StarsIcon = null;
			}
        }
    }


    /// <summary>
    /// 达成图集
    /// </summary>
    public static void LoadMissionComplete(bool load)
    {
        if (load)
        {
			if(missionCompleteCount == 0)
			{
	            // Index i holds ui_renwu(i+1). For example, MissionComplete[0] comes from
	            // ui_renwu1 and MissionComplete[11] from ui_renwu12.
	            MissionComplete = new Texture2D[12];
	            MissionComplete[0] = (Texture2D)Resources.Load("UI/ui_renwu1", typeof(Texture2D));
	            MissionComplete[1] = (Texture2D)Resources.Load("UI/ui_renwu2", typeof(Texture2D));
	            MissionComplete[2] = (Texture2D)Resources.Load("UI/ui_renwu3", typeof(Texture2D));
	            MissionComplete[3] = (Texture2D)Resources.Load("UI/ui_renwu4", typeof(Texture2D));
	            MissionComplete[4] = (Texture2D)Resources.Load("UI/ui_renwu5", typeof(Texture2D));
	            MissionComplete[5] = (Texture2D)Resources.Load("UI/ui_renwu6", typeof(Texture2D));
	            MissionComplete[6] = (Texture2D)Resources.Load("UI/ui_renwu7", typeof(Texture2D));
	            MissionComplete[7] = (Texture2D)Resources.Load("UI/ui_renwu8", typeof(Texture2D));
	            MissionComplete[8] = (Texture2D)Resources.Load("UI/ui_renwu9", typeof(Texture2D));
	            MissionComplete[9] = (Texture2D)Resources.Load("UI/ui_renwu10", typeof(Texture2D));
	            MissionComplete[10] = (Texture2D)Resources.Load("UI/ui_renwu11", typeof(Texture2D));
	            MissionComplete[11] = (Texture2D)Resources.Load("UI/ui_renwu12", typeof(Texture2D));
			}
			
			missionCompleteCount = missionCompleteCount + 1;
		}
        else
        {
			missionCompleteCount = missionCompleteCount - 1;
			if (missionCompleteCount < 1)
			{
				missionCompleteCount = 0;
	            for (int i = 0; i < MissionComplete.Length; i++)
	            {
	                Resources.UnloadAsset(MissionComplete[i]);
	            }
	            MissionComplete = null;
			}
        }
    }

    /// <summary>
    /// 指向箭头框
    /// </summary>
    public static void LoadGuidArrowFrame(bool load)
    {
        if (load)
        {
            // Loads on the 0-to-1 change only, the same rule LoadTexture applies, written out here
            // without the helper.
            if (guidArrowFrameCount == 0)
            {
                GuidArrowFrame = (Texture2D)Resources.Load("UI/ui_yindao_Frame", typeof(Texture2D));
            }

            guidArrowFrameCount = guidArrowFrameCount + 1;
        }
        else
        {
            guidArrowFrameCount = guidArrowFrameCount - 1;
            // On the last unload the asset is released and the field is cleared, so GuidArrowFrame
            // reads null afterwards.
            if (guidArrowFrameCount < 1)
            {
                guidArrowFrameCount = 0;
                Resources.UnloadAsset(GuidArrowFrame);
                GuidArrowFrame = null;
            }
        }
    }

    /// <summary>
    /// 指向箭头说明框
    /// </summary>
    public static void LoadGuidTagBgTexture(bool load)
    {
        if (load)
        {
            // Loads UI/ui_yingdaodikuang only for the first user. Later loads share it.
            if (guidTagBgCount == 0)
            {
                GuideTagBgTex = (Texture2D)Resources.Load("UI/ui_yingdaodikuang", typeof(Texture2D));
            }

            guidTagBgCount = guidTagBgCount + 1;
        }
        else
        {
            guidTagBgCount = guidTagBgCount - 1;
            // Same release and null-out on the last unload as LoadGuidArrowFrame.
            if (guidTagBgCount < 1)
            {
                guidTagBgCount = 0;
                Resources.UnloadAsset(GuideTagBgTex);
                GuideTagBgTex = null;
            }
        }
    }

    /// <summary>
    /// Builds the real and the transparent VIP icon arrays together under one counter, so VipIcon
    /// can switch between them by index.
    /// </summary>
    public static void LoadVIPIcon(bool load)
    {
        if (load)
        {
			if(vipIconCount == 0)
			{
	            // Both arrays get iVipMaxLevel + 1 slots, which is 21 with the default of 20,
	            // covering levels 0 through 20.
	            _vipIcon = new Texture2D[iVipMaxLevel+1];
	            _vipIcon_fake = new Texture2D[iVipMaxLevel + 1];
	            for (int i = 0; i < _vipIcon.Length; i++)
	            {
	                // string.Format builds the paths UI/ui_vip0 through UI/ui_vip20. The fake slot
	                // at the same index gets the shared clear_texture.
	                _vipIcon[i] = (Texture2D)Resources.Load(string.Format("UI/ui_vip{0}", i), typeof(Texture2D));
	                _vipIcon_fake[i] = clear_texture;
	            }
			}
			
			vipIconCount = vipIconCount + 1;
		}
        else
        {
			vipIconCount = vipIconCount - 1;
			if (vipIconCount < 1)
			{
				vipIconCount = 0;
	            // Only the real icons are released. _vipIcon_fake keeps its references to
	            // clear_texture, which was created in code rather than loaded from Resources.
	            for (int i = 0; i < _vipIcon.Length; i++)
	            {
	                Resources.UnloadAsset(_vipIcon[i]);
	            }
	            _vipIcon = null;
			}
        }
    }

    /// <summary>
    /// Counted set of four single-colour textures in red, green, blue and black order, matching the
    /// RGBTex field comment.
    /// </summary>
    public static void LoadRGBTex(bool load)
    {
        if (load)
        {
			if(rgbTexCount == 0)
			{
	            RGBTex = new Texture2D[4];
	            RGBTex[0] = (Texture2D)Resources.Load("UI/red_pixel", typeof(Texture2D));
	            RGBTex[1] = (Texture2D)Resources.Load("UI/green_pixel", typeof(Texture2D));
	            RGBTex[2] = (Texture2D)Resources.Load("UI/blue_pixel", typeof(Texture2D));
	            RGBTex[3] = (Texture2D)Resources.Load("UI/black_pixel", typeof(Texture2D));
			}
			
			rgbTexCount = rgbTexCount + 1;
		}
        else
        {
			rgbTexCount = rgbTexCount - 1;
			if (rgbTexCount < 1)
			{
				rgbTexCount = 0;
	            for (int i = 0; i < RGBTex.Length; i++)
	            {
	                Resources.UnloadAsset(RGBTex[i]);
	            }
	            RGBTex = null;
			}
        }
    }

    //控制通知按钮
    public static void LoadNotifyBG(bool load)
    {
        // There is no counter here. Each load call overwrites the field with a fresh
        // Resources.Load result, and one unload releases it for every user.
        if (load)
        {
            notifyBG = (Texture2D)Resources.Load("UI/ui_zhujiemian_jinengjiadian", typeof(Texture2D));
        }
        else
        {
            // The null check makes an unload with nothing loaded do nothing.
            if (notifyBG != null)
            {
                Resources.UnloadAsset(notifyBG);
                notifyBG = null;
            }
        }
    }


    //头像通用框
    public static void LoadFrameTex(bool load)
    {
        // Same uncounted pattern as LoadNotifyBG. Repeated loads just reassign the field.
        if (load)
        {
            frameTex = (Texture2D)Resources.Load("UI/ui_txyuan_8x8", typeof(Texture2D));
        }
        else
        {
            if (frameTex != null)
            {
                Resources.UnloadAsset(frameTex);
                frameTex = null;
            }
        }
    }

    //白绿蓝紫橙金粉红
    public static void LoadNumberStyle5(bool load)
    {
        if (load)
        {
			if(numberStyle5Count == 0)
			{
	            // Ten digit textures, with the index equal to the digit. For example,
	            // NumberStyle5[7] comes from ui_shuzi5_7.
	            NumberStyle5 = new Texture2D[10];
	            NumberStyle5[0] = (Texture2D)Resources.Load("UI/ui_shuzi5_0", typeof(Texture2D));
	            NumberStyle5[1] = (Texture2D)Resources.Load("UI/ui_shuzi5_1", typeof(Texture2D));
	            NumberStyle5[2] = (Texture2D)Resources.Load("UI/ui_shuzi5_2", typeof(Texture2D));
	            NumberStyle5[3] = (Texture2D)Resources.Load("UI/ui_shuzi5_3", typeof(Texture2D));
	            NumberStyle5[4] = (Texture2D)Resources.Load("UI/ui_shuzi5_4", typeof(Texture2D));
	            NumberStyle5[5] = (Texture2D)Resources.Load("UI/ui_shuzi5_5", typeof(Texture2D));
	            NumberStyle5[6] = (Texture2D)Resources.Load("UI/ui_shuzi5_6", typeof(Texture2D));
	            NumberStyle5[7] = (Texture2D)Resources.Load("UI/ui_shuzi5_7", typeof(Texture2D));
	            NumberStyle5[8] = (Texture2D)Resources.Load("UI/ui_shuzi5_8", typeof(Texture2D));
	            NumberStyle5[9] = (Texture2D)Resources.Load("UI/ui_shuzi5_9", typeof(Texture2D));
			}
			
			numberStyle5Count = numberStyle5Count + 1;
		}
        else
        {
			numberStyle5Count = numberStyle5Count - 1;
			if (numberStyle5Count < 1)
			{
				numberStyle5Count = 0;
	            for (int i = 0; i < NumberStyle5.Length; i++)
	            {
	                Resources.UnloadAsset(NumberStyle5[i]);
	            }
	            NumberStyle5 = null;
			}
        }
    }

    //白绿粉墨紫橙绿
    public static void LoadNumberStyle6(bool load)
    {
        if (load)
        {
			if(numberStyle6Count == 0)
			{
	            // Same layout as NumberStyle5, using the ui_shuzi6 files.
	            NumberStyle6 = new Texture2D[10];
	            NumberStyle6[0] = (Texture2D)Resources.Load("UI/ui_shuzi6_0", typeof(Texture2D));
	            NumberStyle6[1] = (Texture2D)Resources.Load("UI/ui_shuzi6_1", typeof(Texture2D));
	            NumberStyle6[2] = (Texture2D)Resources.Load("UI/ui_shuzi6_2", typeof(Texture2D));
	            NumberStyle6[3] = (Texture2D)Resources.Load("UI/ui_shuzi6_3", typeof(Texture2D));
	            NumberStyle6[4] = (Texture2D)Resources.Load("UI/ui_shuzi6_4", typeof(Texture2D));
	            NumberStyle6[5] = (Texture2D)Resources.Load("UI/ui_shuzi6_5", typeof(Texture2D));
	            NumberStyle6[6] = (Texture2D)Resources.Load("UI/ui_shuzi6_6", typeof(Texture2D));
	            NumberStyle6[7] = (Texture2D)Resources.Load("UI/ui_shuzi6_7", typeof(Texture2D));
	            NumberStyle6[8] = (Texture2D)Resources.Load("UI/ui_shuzi6_8", typeof(Texture2D));
	            NumberStyle6[9] = (Texture2D)Resources.Load("UI/ui_shuzi6_9", typeof(Texture2D));
			}
			
			numberStyle6Count = numberStyle6Count + 1;
		}
        else
        {
			numberStyle6Count = numberStyle6Count - 1;
			if (numberStyle6Count < 1)
			{
				numberStyle6Count = 0;
	            for (int i = 0; i < NumberStyle6.Length; i++)
	            {
	                Resources.UnloadAsset(NumberStyle6[i]);
	            }
	            NumberStyle6 = null;
			}
        }
    }

    //白
    public static void LoadNumberStyle7(bool load)
    {
        if (load)
        {
			if(numberStyle7Count == 0)
			{
	            // Same layout as NumberStyle5, using the ui_shuzi7 files.
	            NumberStyle7 = new Texture2D[10];
	            NumberStyle7[0] = (Texture2D)Resources.Load("UI/ui_shuzi7_0", typeof(Texture2D));
	            NumberStyle7[1] = (Texture2D)Resources.Load("UI/ui_shuzi7_1", typeof(Texture2D));
	            NumberStyle7[2] = (Texture2D)Resources.Load("UI/ui_shuzi7_2", typeof(Texture2D));
	            NumberStyle7[3] = (Texture2D)Resources.Load("UI/ui_shuzi7_3", typeof(Texture2D));
	            NumberStyle7[4] = (Texture2D)Resources.Load("UI/ui_shuzi7_4", typeof(Texture2D));
	            NumberStyle7[5] = (Texture2D)Resources.Load("UI/ui_shuzi7_5", typeof(Texture2D));
	            NumberStyle7[6] = (Texture2D)Resources.Load("UI/ui_shuzi7_6", typeof(Texture2D));
	            NumberStyle7[7] = (Texture2D)Resources.Load("UI/ui_shuzi7_7", typeof(Texture2D));
	            NumberStyle7[8] = (Texture2D)Resources.Load("UI/ui_shuzi7_8", typeof(Texture2D));
	            NumberStyle7[9] = (Texture2D)Resources.Load("UI/ui_shuzi7_9", typeof(Texture2D));
			}
			
			numberStyle7Count = numberStyle7Count + 1;
		}
        else
        {
			numberStyle7Count = numberStyle7Count - 1;
			if (numberStyle7Count < 1)
			{
				numberStyle7Count = 0;
	            for (int i = 0; i < NumberStyle7.Length; i++)
	            {
	                Resources.UnloadAsset(NumberStyle7[i]);
	            }
	            NumberStyle7 = null;
			}
        }
    }

    /// <summary>
    /// Counted single texture from UI/ui_tishiditu, handled through LoadTexture.
    /// </summary>
    public static void LoadTipsInfoBG(bool load)
    {
        LoadTexture(load, "ui_tishiditu",TipsInfoBG, out TipsInfoBG, tipsInfoBGCount, out tipsInfoBGCount);
    }

    /// <summary>
    /// Loads the fight number digits and health bar textures without a load counter, so every call
    /// allocates new arrays and replaces the previous ones.
    /// </summary>
    public static void LoadFightTexture(bool load)
    {
        if (load)
        {
            NumberStyleCure = new Texture2D[11];
            NumberStyleSCritHit = new Texture2D[11];
            NumberStyleSHit = new Texture2D[10];
            NumberStyleFCritHit = new Texture2D[11];
            NumberStyleFHit = new Texture2D[10];
            NumberStyleCritDamage = new Texture2D[11];
            NumberStyleDamage = new Texture2D[10];
            // The shared loop fills indices 0 to 9 of all seven arrays. Index 10 is filled
            // separately below, only for the four length-11 arrays, because writing index 10 of a
            // length-10 array would throw.
            for (int i = 0; i < 10; i++)
            {
                NumberStyleCure[i] = (Texture2D)Resources.Load("UI/ui_shuzi8_" + i, typeof(Texture2D));
                NumberStyleSCritHit[i] = (Texture2D)Resources.Load("UI/ui_shuzi1_" + i, typeof(Texture2D));
                NumberStyleSHit[i] = (Texture2D)Resources.Load("UI/ui_shuzi2_" + i, typeof(Texture2D));
                NumberStyleFCritHit[i] = (Texture2D)Resources.Load("UI/ui_shuzi3_" + i, typeof(Texture2D));
                NumberStyleFHit[i] = (Texture2D)Resources.Load("UI/ui_shuzi4_" + i, typeof(Texture2D));
                NumberStyleCritDamage[i] = (Texture2D)Resources.Load("UI/ui_shuzi9_" + i, typeof(Texture2D));
                NumberStyleDamage[i] = (Texture2D)Resources.Load("UI/ui_shuzi10_" + i, typeof(Texture2D));
            }
            NumberStyleCure[10] = (Texture2D)Resources.Load("UI/ui_shuzi8_10", typeof(Texture2D));
            NumberStyleSCritHit[10] = (Texture2D)Resources.Load("UI/ui_shuzi1_10", typeof(Texture2D));
            NumberStyleFCritHit[10] = (Texture2D)Resources.Load("UI/ui_shuzi3_10", typeof(Texture2D));
            NumberStyleCritDamage[10] = (Texture2D)Resources.Load("UI/ui_shuzi9_10", typeof(Texture2D));
            // Health bar art: index 0 from ui_xueliangtiao_ditu, 1 from ui_xueliangtiao and 2 from
            // ui_xueliangtiao_youjun.
            militaryHpTexture = new Texture2D[3];
            militaryHpTexture[0] = (Texture2D)Resources.Load("UI/ui_xueliangtiao_ditu", typeof(Texture2D));
            militaryHpTexture[1] = (Texture2D)Resources.Load("UI/ui_xueliangtiao", typeof(Texture2D));
            militaryHpTexture[2] = (Texture2D)Resources.Load("UI/ui_xueliangtiao_youjun", typeof(Texture2D));
        }
        else
        {
            // The unload branch touches only militaryHpTexture. It drops the array without calling
            // Resources.UnloadAsset and leaves the seven number style arrays assigned.
            for (int i = 0; i < 2; i++)
            {
                militaryHpTexture[i] = null;
            }
            militaryHpTexture = null;
            
        }
    }

    /// <summary>
    /// Loads every minimap marker without a counter and then derives their scaled sizes. One unload
    /// releases all of them.
    /// </summary>
    public static void LoadMapTexture(bool load)
    {
        if (load)
        {
            // Several fields load the same path. otherPlayerLogo, teamLogo, campLogo and
            // neutralLogo use sys_map_duiyou; enemyLogo and enemyCampLogo use sys_map_diren;
            // normalNpcLogo and functionNpcLogo use sys_map_npcdian. Their computed sizes
            // therefore match.
            playerLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_wanjia", typeof(Texture2D));
            otherPlayerLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_duiyou", typeof(Texture2D));
            teamLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_duiyou", typeof(Texture2D));
            enemyLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_diren", typeof(Texture2D));
            campLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_duiyou", typeof(Texture2D));
            enemyCampLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_diren", typeof(Texture2D));
            neutralLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_duiyou", typeof(Texture2D));
            normalNpcLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_npcdian", typeof(Texture2D));
            functionNpcLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_npcdian", typeof(Texture2D));
            // A fresh two-element array holds jt at index 0 and ht at index 1, whose sizes
            // CaclWidthHeight stores separately.
            taskNpcLogo = new Texture2D[2];
            taskNpcLogo[0] = (Texture2D)Resources.Load("UI/minimap/jt", typeof(Texture2D)); 
            taskNpcLogo[1] = (Texture2D)Resources.Load("UI/minimap/ht", typeof(Texture2D));                 
            normalMonsterLogo = (Texture2D)Resources.Load("UI/minimap/monsterlogo", typeof(Texture2D));
            eliteMonsterLogo = (Texture2D)Resources.Load("UI/minimap/elitemonsterlogo", typeof(Texture2D));
            bossLogo = (Texture2D)Resources.Load("UI/minimap/boss", typeof(Texture2D));
            collectLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_caiji", typeof(Texture2D));
            migrateLogo = (Texture2D)Resources.Load("UI/minimap/migrate", typeof(Texture2D));
            worldBossLogo = (Texture2D)Resources.Load("UI/minimap/worldboss", typeof(Texture2D));
            towerLogo = (Texture2D)Resources.Load("UI/minimap/towerlogo", typeof(Texture2D));
            fishingSpotLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_diaoyu", typeof(Texture2D));
            pathDotLogo = (Texture2D)Resources.Load("UI/minimap/sys_map_dot", typeof(Texture2D));
            // Sizes are computed only after every logo is assigned, because CaclWidthHeight reads
            // each one. A path with no asset leaves its field null and makes that read throw.
            CaclWidthHeight();
        }
        else
        {
            // Each logo is released and cleared under its own null check, so a logo already
            // cleared is skipped.
            if (playerLogo != null)
            {
                Resources.UnloadAsset(playerLogo);
                playerLogo = null;
            }
            if (otherPlayerLogo != null)
            {
                Resources.UnloadAsset(otherPlayerLogo);
                otherPlayerLogo = null;
            }
            if (teamLogo != null)
            {
                Resources.UnloadAsset(teamLogo);
                teamLogo = null;
            }
            if (enemyLogo != null)
            {
                Resources.UnloadAsset(enemyLogo);
                enemyLogo = null;
            }
            if (campLogo != null)
            {
                Resources.UnloadAsset(campLogo);
                campLogo = null;
            }
            if (enemyCampLogo != null)
            {
                Resources.UnloadAsset(enemyCampLogo);
                enemyCampLogo = null;
            }
            if (neutralLogo != null)
            {
                Resources.UnloadAsset(neutralLogo);
                neutralLogo = null;
            }
            if (normalNpcLogo != null)
            {
                Resources.UnloadAsset(normalNpcLogo);
                normalNpcLogo = null;
            }
            if (functionNpcLogo != null)
            {
                Resources.UnloadAsset(functionNpcLogo);
                functionNpcLogo = null;
            }
            // The two task markers are removed from the array without Resources.UnloadAsset before
            // the array itself is dropped.
            for (int i = 0; i < taskNpcLogo.Length; i++)
            {
                taskNpcLogo[i] = null;
            }
            taskNpcLogo = null;
            if (normalMonsterLogo != null)
            {
                Resources.UnloadAsset(normalMonsterLogo);
                normalMonsterLogo = null;
            }
            if (eliteMonsterLogo != null)
            {
                Resources.UnloadAsset(eliteMonsterLogo);
                eliteMonsterLogo = null;
            }
            if (bossLogo != null)
            {
                Resources.UnloadAsset(bossLogo);
                bossLogo = null;
            }
            if (collectLogo != null)
            {
                Resources.UnloadAsset(collectLogo);
                collectLogo = null;
            }
            if (migrateLogo != null)
            {
                Resources.UnloadAsset(migrateLogo);
                migrateLogo = null;
            }
            if (worldBossLogo != null)
            {
                Resources.UnloadAsset(worldBossLogo);
                worldBossLogo = null;
            }
            if (towerLogo != null)
            {
                Resources.UnloadAsset(towerLogo);
                towerLogo = null;
            }
            if (fishingSpotLogo != null)
            {
                Resources.UnloadAsset(fishingSpotLogo);
                fishingSpotLogo = null;
            }
            if (pathDotLogo != null)
            {
                Resources.UnloadAsset(pathDotLogo);
                pathDotLogo = null;
            }
        }
    }

    /// <summary>
    /// Uncounted. Each load reloads the five guide textures and the hand texture, then recomputes
    /// their scaled sizes.
    /// </summary>
    public static void LoadGuideTexture(bool load)
    {
        if (load)
        {
            guideTexture = new Texture2D[5];
            guideTexture[0] = (Texture2D)Resources.Load("UI/sys1_yindao_dikuang", typeof(Texture2D));
            guideTexture[1] = (Texture2D)Resources.Load("UI/sys1_yindao_jiantou_6", typeof(Texture2D));
            guideTexture[2] = (Texture2D)Resources.Load("UI/sys1_yindao_jiantou_4", typeof(Texture2D));
            guideTexture[3] = (Texture2D)Resources.Load("UI/sys1_yindao_jiantou_8", typeof(Texture2D));
            guideTexture[4] = (Texture2D)Resources.Load("UI/sys1_yindao_jiantou_2", typeof(Texture2D));
            moveHandTexture = (Texture2D)Resources.Load("UI/sys1_yindao_shouzhi", typeof(Texture2D));

            // Must follow the loads above, because it reads the width and height of every guide
            // texture and of moveHandTexture.
            CaclGuideWidthHeight();
        }
        else
        {
            // The fixed bound of 5 matches the array length created in the load branch.
            for (int i = 0; i < 5; i++)
            {
                Resources.UnloadAsset(guideTexture[i]);
            }
            Resources.UnloadAsset(moveHandTexture);
            guideTexture = null;
            moveHandTexture = null;
        }
    }

    /// <summary>
    /// Multiplies each minimap logo's pixel size by Utils.fightGUIScale. For example, a 32 by 32
    /// texture at a scale of 1.5 gives 48 by 48. It is called only from LoadMapTexture after all
    /// logos are loaded.
    /// </summary>
    private static void CaclWidthHeight()
    {
        playerLogoWidth = playerLogo.width * Utils.fightGUIScale;
        playerLogoHeight = playerLogo.height * Utils.fightGUIScale;
        otherPlayerLogoWidth = otherPlayerLogo.width * Utils.fightGUIScale;
        otherPlayerLogoHeight = otherPlayerLogo.height * Utils.fightGUIScale;
        teamLogoWidth = teamLogo.width * Utils.fightGUIScale;
        teamLogoHeight = teamLogo.height * Utils.fightGUIScale;
        enemyLogoWidth = enemyLogo.width * Utils.fightGUIScale;
        enemyLogoHeight = enemyLogo.height * Utils.fightGUIScale;
        campLogoWidth = campLogo.width * Utils.fightGUIScale;
        campLogoHeight = campLogo.height * Utils.fightGUIScale;
        enemyCampLogoWidth = enemyCampLogo.width * Utils.fightGUIScale;
        enemyCampLogoHeight = enemyCampLogo.height * Utils.fightGUIScale;
        neutralLogoWidth = neutralLogo.width * Utils.fightGUIScale;
        neutralLogoHeight = neutralLogo.height * Utils.fightGUIScale;
        normalNpcLogoWidth = normalNpcLogo.width * Utils.fightGUIScale;
        normalNpcLogoHeight = normalNpcLogo.height * Utils.fightGUIScale;
        functionNpcLogoWidth = functionNpcLogo.width * Utils.fightGUIScale;
        functionNpcLogoHeight = functionNpcLogo.height * Utils.fightGUIScale;
        // taskNpcLogo is indexed directly, so it must hold at least two entries, which
        // LoadMapTexture ensures.
        taskNpcLogoWidth_0 = taskNpcLogo[0].width * Utils.fightGUIScale;
        taskNpcLogoHeight_0 = taskNpcLogo[0].height * Utils.fightGUIScale;
        taskNpcLogoWidth_1 = taskNpcLogo[1].width * Utils.fightGUIScale;
        taskNpcLogoHeight_1 = taskNpcLogo[1].height * Utils.fightGUIScale;
        normalMonsterLogoWidth = normalMonsterLogo.width * Utils.fightGUIScale;
        normalMonsterLogoHeight = normalMonsterLogo.height * Utils.fightGUIScale;
        eliteMonsterLogoWidth = eliteMonsterLogo.width * Utils.fightGUIScale;
        eliteMonsterLogoHeight = eliteMonsterLogo.height * Utils.fightGUIScale;
        bossLogoWidth = bossLogo.width * Utils.fightGUIScale;
        bossLogoHeight = bossLogo.height * Utils.fightGUIScale;
        collectLogoWidth = collectLogo.width * Utils.fightGUIScale;
        collectLogoHeight = collectLogo.height * Utils.fightGUIScale;
        migrateLogoWidth = migrateLogo.width * Utils.fightGUIScale;
        migrateLogoHeight = migrateLogo.height * Utils.fightGUIScale;
        worldBossLogoWidth = worldBossLogo.width * Utils.fightGUIScale;
        worldBossLogoHeight = worldBossLogo.height * Utils.fightGUIScale;
        towerLogoWidth = towerLogo.width * Utils.fightGUIScale;
        towerLogoHeight = towerLogo.height * Utils.fightGUIScale;
        fishingSpotWidth = fishingSpotLogo.width * Utils.fightGUIScale;
        fishingSpotHeight = fishingSpotLogo.height * Utils.fightGUIScale;
        pathDotWidth = pathDotLogo.width * Utils.fightGUIScale;
        pathDotHeight = pathDotLogo.height * Utils.fightGUIScale;
    }

    /// <summary>
    /// Builds guideVects with the same length and order as guideTexture, so guideVects[i] is the
    /// scaled size of guideTexture[i]. Each call replaces the previous array.
    /// </summary>
    private static void CaclGuideWidthHeight()
    {
        guideVects = new Vector2[guideTexture.Length];
        for (int i = 0; i < guideTexture.Length; i++)
        {
            guideVects[i] = new Vector2(guideTexture[i].width * Utils.fightGUIScale, guideTexture[i].height * Utils.fightGUIScale);
        }
        // The hand size uses the same scale as the guide textures, so both are sized together.
        moveHandVect = new Vector2(moveHandTexture.width * Utils.fightGUIScale, moveHandTexture.height * Utils.fightGUIScale);
    }

    /// <summary>
    /// Sets up clear_texture and then loads every texture group once. Calling it again adds another
    /// reference to each counted group and reloads the uncounted ones.
    /// </summary>
    public static void Load(bool isLoad)
    {
        // SetPixel changes only the CPU-side copy. Apply uploads it so the transparent pixel is
        // what the fake VIP icons draw.
        clear_texture.SetPixel(0, 0, Color.clear);
        clear_texture.Apply();

        LoadPropsBGSquare(true);
        LoadNumBG(true);
        LoadPropsBGLockSquare(true);
        // The first load here also fills MonsterColorBGSquare, just as LoadPropsColorBGCircle
        // below fills MonsterColorBGCircle.
        LoadPropsColorBGSquare(true);
        LoadSelectFrameSquare(true);
        LoadSelectFrameCircle(true);
        LoadSelectFrameCircle2(true);
        LoadSelectFrameHeight(true);
        LoadSelectFrameWidth(true);
        LoadRedCoverSquare(true);
        LoadCannotUseSquare(true);
        LoadEconomicIcon(true);
        LoadCampIcon(true);
        LoadStarsIcon(true);
        // Builds both VIP arrays. The fake slots refer to the clear_texture instance prepared
        // above.
        LoadVIPIcon(true);
        LoadMissionComplete(true);
        LoadRGBTex(true);
        LoadNotifyBG(true);
        LoadFrameTex(true);
        LoadTipsInfoBG(true);
        LoadNumberStyle5(true);
        LoadNumberStyle6(true);
        LoadNumberStyle7(true);
        // LoadFightTexture, LoadMapTexture and LoadGuideTexture have no counter, so these calls
        // always reload.
        LoadFightTexture(true);
        LoadPropsColorBGCircle(true);
        // LoadMapTexture and LoadGuideTexture read Utils.fightGUIScale at this moment, so a later
        // scale change is not reflected until they are loaded again.
        LoadMapTexture(true);
        LoadGuideTexture(true);
        LoadGuidArrowFrame(true);
        LoadGuidTagBgTexture(true);
    }
}
