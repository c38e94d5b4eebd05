/*
 * Draws the overhead display for one unit: its name, a pet's owner line, VIP, guild and camp
 * icons, a duty line, titles, an HP bar, stacked prompt messages and a chat bubble. Init copies
 * display data from the unit and parents a head marker object to its transform. Updated runs on
 * each scene update: it decides whether the head is visible, recomputes every screen rect from the
 * marker and advances the prompts. OnGUI then draws from those rects, so drawing always uses the
 * positions from the most recent update. The Modify methods can change texts and icons at any
 * time, and the guild and title ones free icons they replace through Resource; Deactivated frees
 * the rest and unregisters.
 */
using System;
using UnityEngine;

namespace ComponentEngine
{// 绘制组件
    public sealed class DrawComponent : DomeComponent, DomeInterface, DomeSceneUpdateEvent, DomeSceneRenderUIEvent
    {
        /// <summary>
        /// A single style object is shared by every label here. ModifyNameRect and DrawName
        /// temporarily change its fontSize for the owner line and then set it back to Size22, so
        /// any new code that changes it must restore it the same way.
        /// </summary>
        private GUIStyle myNameStyle;

        private Color myNameColor = Color.cyan;            // 姓名颜色
        private Color guildNameColor = Color.cyan;         // 家族名称颜色
        private Color titleNameColor = Color.cyan;         // 头衔颜色
        private Color campNameColor = Color.cyan;          // 职业颜色

        /// <summary>
        /// Number of prompt slots in promptToShow, set to 5 by the static constructor. When every
        /// slot is taken, AddPromptMsg drops the new message.
        /// </summary>
        private static int MAX_PROMPT;                  // 最大提示数量
        /// <summary>
        /// These state values are compared with PromptMsg.Action results and PromptMsg.state: OVER
        /// frees the slot, and CREATE triggers initial positioning.
        /// </summary>
        private const int PROMPT_STATE_NONE = 0;        // 提示未开始
        private const int PROMPT_STATE_OVER = 2;        // 提示已结束
        private const int PROMPT_STATE_CREATE = 3;      // 提示已创建
        /// <summary>
        /// Minimum vertical gap, in GUI units, kept between a newly positioned prompt and the
        /// previous one.
        /// </summary>
        private const float PROMPT_OFFSET = 3f;         // 提示间距
        private bool isShowName = true;                 // 是否显示名称
        private bool isShowHp = true;                   // 是否显示血条
        /// <summary>
        /// Empty child of the unit's transform whose world position is the anchor point above the
        /// head. It stays null until Init succeeds, and Updated does nothing while it is null.
        /// </summary>
        private GameObject headCube = null;             // 头部位置 
        private bool isHeadVisibleToCamera = false;     // 角色头部是否可被摄像机看到
        private string strCampDuty = null;              // 职业称谓
        private byte bProfessorCamp = 0;                // 职业
        private bool isFriendToLocalPlayer;             // 是否是玩家的朋友
        private Rect myNameRect;                        // 名称
        private Rect myCampDutyRect;                    // 职业
        /// <summary>
        /// Horizontal center of the name group (the name plus the VIP icon when there is one). The
        /// duty, guild, title and owner lines and the HP bar are all centered on it.
        /// </summary>
        private float fCenterX;
        private string strName;                         // 名称字符
        private Rect myHpRectBg;                        // 血条背景
        private Rect myHpRect;                          // 血条
        /// <summary>
        /// Squared distance, so the checks in IsHeadVisibleToCamera compare it with squared limits
        /// such as 225 (15 units).
        /// </summary>
        private float fDistWithLocalPlayer;             // 与本地玩家距离的平方
        private float fHp = 1.0f;                       // 角色的血量
        private bool isOnlyShowName = false;
        /// <summary>
        /// Slot of the most recently positioned non-combat prompt, or -1 if there is none. A new
        /// prompt is pushed against this one.
        /// </summary>
        private int iLastPromptIndex = -1;              // 定住了把其它提示全推向上
        private PromptMsg[] promptToShow;               // 提示消息
        private MsgBubble msgBubble = null;
        private EUnitType unitType;
        /// <summary>
        /// Its size is fixed here from imageScaleX for both sides; ModifyNameRect only updates x
        /// and y.
        /// </summary>
        private Rect rectCampIcon = new Rect(0, 0, 27 * Utils.imageScaleX, 31 * Utils.imageScaleX);   // 角色职业图标
        private Texture2D vipTex;                       // vip 图标
        private Texture2D guildTex;                     // 家族图标
        private string strGuildTex = null;              // 家族 tex 字符
        private string strGuildName = null;             // 家族字符
        private Rect myGuildTexRect;                    // 家族 tex
        private Rect myGuildNameRect;                   // 家族名称
        private Rect vipRect;                           // vip
        private string strMyMaster = null;              // 谁的宠物
        private Rect myMasterNameRect;                  // 宠物主人
        private Title[] titles;                         // 头衔
        private bool isDeath = false;                   // 死亡判断 2012-11-30

        public DrawComponent()
        {
            myNameStyle = new GUIStyle();
            myNameStyle.font = CommonFont.commonFont;
            myNameStyle.fontSize = CommonFont.Size22;
            myNameStyle.normal.textColor = Color.black;

            // Paired with the UnRegistryObject call in Deactivated.
            DomeComponentMeta.RegistryObject(this); 
        }

        static DrawComponent()
        {
            MAX_PROMPT = 5;
        }

        // Entity 释放
        public override void Deactivated()
        {
            // Frees the guild icon and every title's icons by name before unregistering, since the
            // textures were loaded through Resource.GetIcon.
            base.Deactivated();
            if (guildTex != null)
            {
                Resource.FreeIcon(strGuildTex);
            }
            if (titles != null)
            {
                foreach (Title it in titles)
                    it.Free();
            }
            DomeComponentMeta.UnRegistryObject(this); 
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="unit"></param>
        public void Init(DomeUnitCore unit)
        {
            // On this early return headCube stays null, so Updated returns at once and this
            // component never draws anything.
            if (unit == null || unit.Transform == null)
            {
                isHeadVisibleToCamera = false;
                return;
            }
			strName = unit.strName;
            headCube = new GameObject();
            headCube.name = "HeadCube";
            headCube.transform.parent = unit.Transform;
            // The height of 2 is used only when the unit has no Controller. Otherwise it is
            // replaced below with the controller height plus 0.8 when the unit has wings, or plus
            // 0.2 without.
            headCube.transform.localPosition = new Vector3(0, 2, 0);

            isOnlyShowName = unit.isOnlyShowName;
            myNameColor = unit.myNameColor;
            guildNameColor = unit.guildNameColor;
            titleNameColor = unit.titleNameColor;
            campNameColor = unit.campNameColor;

            bProfessorCamp = unit.bProfessionCamp;
            strCampDuty = unit.strCampDuty;

            // With no local player unit, every unit counts as friendly, so DrawHpRect uses the
            // friendly bar texture militaryHpTexture[2].
            isFriendToLocalPlayer = true;
            if (DomeSceneCore.Instance.LocalPlayerUnit != null)
                isFriendToLocalPlayer = (unit.bCamp == DomeSceneCore.Instance.LocalPlayerUnit.bCamp);
            if (unit.HasWing)
            {
                if (unit.Controller != null)
                    headCube.transform.localPosition = new Vector3(0, unit.Controller.height+0.8f, 0);
            }
            else
            {
                if (unit.Controller != null)
                    headCube.transform.localPosition = new Vector3(0, unit.Controller.height + 0.2f, 0);
            }

            unitType = unit.uType;
            // The local player's own name shows only in the EScene scene type, and its own HP bar
            // never shows. Other units show both, except that the HP bar is hidden in EScene.
            // Example: another unit in a non-EScene scene gets isShowName true and isShowHp true.
            isShowName = (unit.iRealId != DomeSceneCore.Instance.LocalPlayerId || DomeSceneCore.Instance.eSceneType == ESceneType.EScene);
            isShowHp = (unit.iRealId != DomeSceneCore.Instance.LocalPlayerId && DomeSceneCore.Instance.eSceneType != ESceneType.EScene);
            // Monsters whose iSmallType is 3 or more never get an HP bar.
            if (unitType == EUnitType.EMonster && unit.iSmallType >= 3)
                isShowHp = false;
            // AddPromptMsg, Updated and DrawPromptMsg all index this array, so they need Init to
            // have reached this line first.
            promptToShow = new PromptMsg[MAX_PROMPT];

            // The guild and title rects computed inside these calls keep only their sizes;
            // ModifyNameRect fills in their positions on each update.
            ModifyVipLevel(unit.bVipLevel);
            ModifyGuildInfo(unit.strGuildName, unit.strGuildDuty, unit.strGuildFlagIcon);
            ModifyTitleInfo(unit.strTitleName, unit.strTitleIcon);

            myHpRectBg = new Rect();
            myHpRect = new Rect();
            // Bar sizes come from texture 0 (background) and texture 1 (fill), scaled. If texture
            // 0 is missing, both rects stay at zero size.
            if (CommonTexture2.militaryHpTexture[0] != null)
            {
                myHpRectBg.width = CommonTexture2.militaryHpTexture[0].width * Utils.imageScaleX;
                myHpRectBg.height = CommonTexture2.militaryHpTexture[0].height * Utils.imageScaleY;
                myHpRect.width = CommonTexture2.militaryHpTexture[1].width * Utils.imageScaleX;
                myHpRect.height = CommonTexture2.militaryHpTexture[1].height * Utils.imageScaleY;
            }
        }

        /// <summary>
        /// 重新设置头部位置
        /// </summary>
        /// <param name="up"></param>
        public void SetWing(bool up)
        {
            // Uses the same offsets as Init: 0.8 above the controller height with wings up, 0.2
            // otherwise. Nothing changes when headCube or the Controller is missing.
            if (!up)
            {
                if (headCube != null && Entity.Controller != null)
                    headCube.transform.localPosition = new Vector3(0, Entity.Controller.height + 0.2f, 0);
            }
            else
            {
                if (headCube != null && Entity.Controller != null)
                    headCube.transform.localPosition = new Vector3(0, Entity.Controller.height + 0.8f, 0);
            }
        }

        public void ModifyName(string name)
        {
            // The name rect picks up the new text on the next Updated.
            strName = name;
        }

        public void ModifyMasterName(string name)
        {
            // A null or empty name leaves the previous owner text in place.
            if (name == null || name == string.Empty)
            {
                return;
            }

            // Only pets get an owner line. When Entity.isNormalPet is false, the second format
            // string is used instead of the first.
            if (unitType == EUnitType.EPet)
            {
                strMyMaster = string.Format("{0}的宠物", name);
                if (!Entity.isNormalPet)//是变异宠物
                {
                    strMyMaster = string.Format("{0}的变异宠物", name);
                }
            }
        }

        public void ModifyGuildInfo(string name, string duty, string icon)
        {
            // 先释放原有家族图标
            if (strGuildTex != null && strGuildTex != icon && guildTex != null)
            {
                Resource.FreeIcon(strGuildTex);
                guildTex = null;
                strGuildTex = null;
            }

            // An empty name returns after the free, so the old name is left as it was.
            if ((name == null || name == string.Empty))
                return;
            // Name and duty are joined with a space; for example, name "A" and duty "B" give "A
            // B".
            strGuildName = string.Format("{0} {1}", name, duty);
            strGuildTex = icon;
            if (icon != null && icon != string.Empty)
            {
                guildTex = Resource.GetIcon(icon, 60, 60, false, false);
                if (guildTex != null)
                {
                    // The guild icon is drawn at 57 by 57 scaled and truncated to whole pixels,
                    // even though it is requested at 60.
                    myGuildTexRect.width = (int)(57 * Utils.imageScaleX);     // 再四舍五入导致一像素偏差
                    myGuildTexRect.height = (int)(57 * Utils.imageScaleY);    // 再四舍五入导致一像素偏差
                }
            }
            // Only the width and height matter here, because Vector3.zero is projected;
            // ModifyNameRect positions the rect.
            myGuildNameRect = GetStringRect(strGuildName, Camera.main, Vector3.zero, myNameStyle);
        }

        public void ModifyProfessionCamp(byte camp, string duty)
        {
            bProfessorCamp = camp;
            strCampDuty = duty;
        }

        public void ModifyVipLevel(int level)
        {
            // A level of 0 or below keeps the previous VIP icon. Higher levels are clamped to the
            // last icon; for example, with 10 icons, level 15 uses VipIcon[9].
            if (level <= 0)
                return;
            level = Mathf.Clamp(level, 0, CommonTexture2.VipIcon.Length - 1);
            vipTex = CommonTexture2.VipIcon[level];
            if (vipTex != null)
            {
                vipRect.width = vipTex.width * Utils.imageScaleX; // 非常重要： 再四舍五入导致一像素偏差
                vipRect.height = vipTex.height * Utils.imageScaleY; // 再四舍五入导致一像素偏差
            }
        }

        public void ModifyTitleInfo(string[] names, string[] icons) 
        {
            // All existing titles are freed and dropped first, so a call with no names leaves the
            // unit with no titles.
            if (titles != null && titles.Length > 0)
            {
                foreach (Title it in titles)
                    it.Free();
                titles = null;
            }

            if (names == null || names.Length < 1)
                return;

            // 倒序
            Array.Reverse(names);
            Array.Reverse(icons);

            titles = new Title[names.Length];
            for (int i = 0; i < names.Length; ++i)
            {
                titles[i] = new Title();
                // '|' is removed from the text. In the icon string the same character separates
                // several icon names, which are drawn side by side.
                titles[i].strName = names[i].Replace("|", string.Empty);
                titles[i].rect = GetStringRect(titles[i].strName, Camera.main, Vector3.zero, myNameStyle);
                // 添加头衔图标
                if (icons.Length > i)
                {
                    string[] iconList = icons[i].Split(new char[] { '|' });
                    if (iconList == null || iconList.Length < 1)
                        continue;

                    titles[i].strIcon = new string[iconList.Length];
                    titles[i].tex = new Texture2D[iconList.Length];
                    float texW = 0.0f;
                    float texH = 0.0f;
                    for (int j = 0; j < iconList.Length; ++j)
                    {
                        titles[i].strIcon[j] = iconList[j];
                        if (titles[i].strIcon[j] != null && titles[i].strIcon[j] != string.Empty)
                        {
                            titles[i].tex[j] = Resource.GetIcon(titles[i].strIcon[j], 60, 60, false, false);
                            if (titles[i].tex[j] != null)
                            {
                                // The width is the sum of all loaded icons, and the height comes
                                // from the last loaded icon. For example, two icons 40 wide at
                                // scale 1 give a width of 80.
                                texW += titles[i].tex[j].width * Utils.imageScaleX;
                                texH = titles[i].tex[j].height * Utils.imageScaleY;     // 定宽都一样高
                            }
                        }
                    }

                    // 计算头衔的新宽高
                    if (texW > 0)
                    {
                        titles[i].rect.width = texW;
                        titles[i].rect.height = texH;
                    }
                    else
                        titles[i].tex = null;
                }
            }
        }

        public void Draw()
        {
            // isHeadVisibleToCamera is set by Updated, so nothing draws until the first update has
            // found the head visible.
            if (!isHeadVisibleToCamera)
            {
                return;
            }

            // Only the name and the HP bar are skipped for a dead unit; prompts and the chat
            // bubble still draw.
            if (!isDeath) // 已死亡角色不绘制血条
            {
                if (isShowName)
                    DrawName();

                if (isShowHp)
                    DrawHpRect();              
            }

            // 绘制提示消息
            DrawPromptMsg();

            if (msgBubble != null)
            {
                // The bubble is positioned from the current name rect.
                msgBubble.Draw(myNameRect);
            }
        }

        public bool IsDeath
        {
            // Write-only flag; it is read only by Draw.
            set { isDeath = value; }
        }

        /// <summary>
        /// 场景更新
        /// </summary>
        /// <param name="scene"></param>
        public void Updated(DomeSceneCore scene)
        {
            // The order matters: visibility first, then the name rects, then the prompts
            // (CalculateMsgInitPos reads myNameRect and myHpRectBg), and finally the HP rect.
            if (headCube == null)
                return;
            // Read before IsHeadVisibleToCamera because the distance check there uses it.
            fDistWithLocalPlayer = Entity.SqrDisWithLocalPlayer;
            IsHeadVisibleToCamera();
            if (!isHeadVisibleToCamera)
            {
                return;
            }

            // 修改名称位置
            ModifyNameRect();

            // update monster chat content
            if (msgBubble != null)
            {
                msgBubble.Action();
            }

            // 替换已处理完的消息（）
            for (int i = 0; i < MAX_PROMPT; ++i)
            {
                if (promptToShow[i] != null)
                {
                    // Action advances the prompt and returns its state. OVER empties the slot and
                    // clears iLastPromptIndex if it pointed there; CREATE positions the prompt
                    // now.
                    int state = promptToShow[i].Action();
                    if (state == PROMPT_STATE_OVER)
                    {
                        promptToShow[i] = null;
                        if (iLastPromptIndex == i)
                            iLastPromptIndex = -1;
                    }
                    else if (state == PROMPT_STATE_CREATE)
                    {
                        CalculateMsgInitPos(promptToShow[i], i);
                    }
                }
            }

            // The HP ratio and bar position are refreshed only while the head is visible, so fHp
            // can be stale when the unit comes back on screen.
            if (isShowHp)
                ModifyHpRect();
        }

        /// <summary>
        /// UICamera 绘制
        /// </summary>
        public void OnGUI(DomeSceneCore scene)
        {
            // GUI pass: draws from the rects computed in the last Updated.
            Draw();
        }

        /// <summary>
        /// 添加提示消息
        /// </summary>
        /// <param name="msg"></param>
        public void AddPromptMsg(PromptMsg msg)
        {
            // Takes the first free slot. If all MAX_PROMPT slots are full, the message is dropped
            // without notice.
            for (int i = 0; i < DrawComponent.MAX_PROMPT; ++i)
            {
                if (promptToShow[i] == null)
                {
                    promptToShow[i] = msg;                  // 第一个值赋成
                       
                    // 提示已开始则计算初始位置
                    if (promptToShow[i].state != PROMPT_STATE_NONE)
                        CalculateMsgInitPos(promptToShow[i], i);
                    break;
                }
            }
        }

        #region private functions

        /// <summary>
        /// 是否可见
        /// </summary>
        /// <param name="position"></param>
        /// <param name="camera"></param>
        /// <returns></returns>
        protected bool IsVisibleFromCamera(Vector3 position, Camera camera)
        {
            if (camera == null)
                return false;
            // Viewport x and y run from 0 to 1 across the screen, and z is the distance in front
            // of the camera. Only points strictly inside count, so a point exactly on an edge is
            // treated as not visible.
            Vector3 viewportPoint = camera.WorldToViewportPoint(position);
            return (viewportPoint.z > 0)             // 在摄象机前面
                && (viewportPoint.x > 0)
                && (viewportPoint.x < 1)
                && (viewportPoint.y > 0)
                && (viewportPoint.y < 1);
        }

        /// <summary>
        /// 获取指定字符串在屏幕中所占的矩形
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cam"></param>
        /// <param name="position"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        protected Rect GetStringRect(string name, Camera cam, Vector3 position, GUIStyle style)
        {
            // A null camera or text gives a zero rect at the origin.
            if (cam == null || name == null)
                return new Rect(0, 0, 0, 0);
            Vector2 size = style.CalcSize(new GUIContent(name));
            Vector3 point = cam.WorldToScreenPoint(position);
            point.x = point.x / GUIManager.gui_scale.x;
            // Turns the bottom-origin screen y into top-origin GUI y, with the bottom edge of the
            // text at the projected point. Example: screen height 720, point y 500, text height 30
            // and scale 1 give y = 190, so the text spans 190 to 220.
            point.y = (Screen.height - point.y - size.y) / GUIManager.gui_scale.y;
            // Horizontally centered on the projected point.
            return new Rect(point.x - size.x / 2, point.y, size.x, size.y);
        }

        /// <summary>
        /// 头部是否可被 world camera 看到
        /// </summary>
        protected void IsHeadVisibleToCamera()
        {
            // 本地玩家始终显示名字
            if (Entity.iRealId == DomeSceneCore.Instance.LocalPlayerId)
            {
                // The local player is always treated as visible, whatever the camera or distance.
                isHeadVisibleToCamera = true;
                return;
            }

            isHeadVisibleToCamera = (headCube != null) && IsVisibleFromCamera(headCube.transform.position, Camera.main);  // 头部可被摄像机看到
            if (!isHeadVisibleToCamera)                                         // 不符合条件则不显示
                return;

            // 超出一定距离的角色也不显示
            isHeadVisibleToCamera =
                ((fDistWithLocalPlayer <= 225.0f) && (fDistWithLocalPlayer <= (DomeSceneCore.HIDE_ROLE_DIS * DomeSceneCore.HIDE_ROLE_DIS)));
        }

        /// <summary>
        /// 暂时更新角色头顶文本方法 - 妖怪对白
        /// </summary>
        /// <param name="content"></param>
        /// <param name="remain_time"></param>
        public void UpdateMonsterChat(string content, float remain_time = 3.0f)
        {
            // One bubble is reused, so new content replaces the previous text; it is always shown
            // in red.
            if (msgBubble == null)
            {
                msgBubble = new MsgBubble();
            }
            msgBubble.InitAttr(content, Color.red, remain_time);
        }

        #region 名称

        protected void ModifyNameRect()
        {
            // Needs headCube, which Updated has already checked.
            myNameRect = GetStringRect(strName, Camera.main, headCube.transform.position, myNameStyle);

            // Computed before the isShowName return because ModifyHpRect centers the bar on
            // fCenterX even when names are hidden.
            fCenterX = myNameRect.x + myNameRect.width * 0.5f;
            if (!isShowName)
                return;
            if (unitType == EUnitType.EPlayer || unitType == EUnitType.EPet)
            {
                // VIP 图标
                if (vipTex)
                {
                    // The name moves right by half the VIP width and the icon sits to its left, so
                    // the pair stays centered. Example: VIP width 20, name x 100 and width 60 give
                    // name x 110, VIP x 90 and center 130, the same as before.
                    myNameRect.x += vipRect.width * 0.5f;
                    vipRect.y = myNameRect.y + (myNameRect.height - vipRect.height) * 0.5f;
                    vipRect.x = myNameRect.x - vipRect.width;
                    fCenterX = vipRect.x + (vipRect.width + myNameRect.width) * 0.5f;
                }
                if (bProfessorCamp != 0)
                {
                    rectCampIcon.y = myNameRect.y + (myNameRect.height - rectCampIcon.height) * 0.5f; // 垂直居中
                    // The camp icon is placed right after the name and is not counted in fCenterX.
                    rectCampIcon.x = myNameRect.x + myNameRect.width;        // 居右显示
                }

                // 称谓
                if (strCampDuty != null && strCampDuty != string.Empty)
                {
                    myCampDutyRect = GetStringRect(strCampDuty, Camera.main, Vector3.zero, myNameStyle);
                    myCampDutyRect.x = fCenterX - myCampDutyRect.width * 0.5f;
                    myCampDutyRect.y = myNameRect.y - myCampDutyRect.height;
                }
                else
                {
                    // With no duty, the rect has zero height, so the guild line and titles sit
                    // directly above the name.
                    myCampDutyRect = new Rect(0, 0, 0, 0);
                }

                // 家族名称
                if (strGuildName != string.Empty)
                {
                    myGuildNameRect.x = fCenterX - myGuildNameRect.width * 0.5f;
                    myGuildNameRect.y = myNameRect.y - myGuildNameRect.height - myCampDutyRect.height; // 家族高度
                    if (guildTex)
                    {
                        // The guild name moves right by half the icon width, and the icon is
                        // placed just to its left.
                        myGuildNameRect.x += myGuildTexRect.width * 0.5f;
                        myGuildTexRect.y = myGuildNameRect.y + (myGuildNameRect.height - myGuildTexRect.height) * 0.5f;
                        myGuildTexRect.x = myGuildNameRect.x - myGuildTexRect.width;
                    }
                }

                if (!isOnlyShowName && titles != null)
                {
                    // Titles stack upward from above the duty and guild lines, each one placed
                    // directly above the previous.
                    float posY = myNameRect.y - myCampDutyRect.height;       // 减去职业称谓高度
                    if (myGuildNameRect.height > 0)
                        posY -= myGuildNameRect.height;             // 减去家族高度
                    for (int i = 0; i < titles.Length; ++i)
                    {
                        titles[i].rect.x = fCenterX - titles[i].rect.width * 0.5f;
                        titles[i].rect.y = posY - titles[i].rect.height;
                        posY = titles[i].rect.y;
                    }
                }
            }

            if (strMyMaster != null && strMyMaster != string.Empty)
            {
                // The owner line uses the smaller font, and the shared style is set back to Size22
                // right after. The line sits above the name and guild lines.
                myNameStyle.fontSize = CommonFont.Size18;
                myMasterNameRect = GetStringRect(strMyMaster, Camera.main, headCube.transform.position, myNameStyle);
                myMasterNameRect.x = fCenterX - myMasterNameRect.width * 0.5f;
                myMasterNameRect.y = myNameRect.y - myGuildNameRect.height - myMasterNameRect.height;
                myNameStyle.fontSize = CommonFont.Size22;
            }
        }

        #endregion

        #region 血量

        /// <summary>
        /// 修改血条位置
        /// </summary>
        protected void ModifyHpRect()
        {
            // The background sits just below the name, centered on fCenterX, and the fill is
            // centered inside it.
            myHpRectBg.y = myNameRect.y + myNameRect.height;
            myHpRectBg.x = fCenterX - myHpRectBg.width * 0.5f;

            myHpRect.x = myHpRectBg.x + (myHpRectBg.width - myHpRect.width) * 0.5f;        // 血条
            myHpRect.y = myHpRectBg.y + (myHpRectBg.height - myHpRect.height) * 0.5f;

            if (Entity.CombatPart != null)
            {
                // The HP fraction is clamped to 0..1; for example, 30 of 120 gives 0.25.
                fHp = (float)Entity.CombatPart.iCurrHp / Entity.CombatPart.iMaxHp;
                fHp = Mathf.Clamp(fHp, 0, 1.0f);
            }
        }

        #endregion

        // 绘制角色名称
        protected void DrawName()
        {
            DrawLabel(strName, myNameRect, myNameColor, myNameStyle);
			if (strMyMaster != null && strMyMaster != string.Empty) 
			{
				myNameStyle.fontSize = CommonFont.Size18;
				// Drawn with the same temporary font size used for its rect in ModifyNameRect.
				DrawLabel(strMyMaster, myMasterNameRect, myNameColor, myNameStyle);
				myNameStyle.fontSize = CommonFont.Size22;
			}
            if (unitType == EUnitType.EPlayer || unitType == EUnitType.EPet)
            {
                if (vipTex)
                {
                    GUI.DrawTexture(vipRect, vipTex);                                                   // Vip标志
                }
                if (strCampDuty != null && strCampDuty != string.Empty)
                    DrawLabel(strCampDuty, myCampDutyRect, campNameColor, myNameStyle);

                if (strGuildName != null && strGuildName != string.Empty)
                {
                    if (guildTex)
                        GUI.DrawTexture(myGuildTexRect, guildTex);                                     // 家族图标
                    DrawLabel(strGuildName, myGuildNameRect, guildNameColor, myNameStyle);  // 家族名称
                }
                if (bProfessorCamp != 0)
                    GUI.DrawTexture(rectCampIcon, CommonTexture2.CampIcon[bProfessorCamp]);            // 角色图标

                if (!isOnlyShowName && titles != null)
                {
                    for (int i = 0; i < titles.Length; ++i)
                        titles[i].Draw(titleNameColor, myNameStyle);                                    // 头衔
                }
            }
        }


        protected void DrawHpRect()
        {
            // 背景
            GUI.DrawTexture(myHpRectBg, CommonTexture2.militaryHpTexture[0]);
            // 图
            GUI.BeginGroup(new Rect(myHpRect.x, myHpRect.y, fHp * myHpRect.width, myHpRect.height), string.Empty);
            // Friendly units use texture 2 and others texture 1.
            GUI.DrawTexture(new Rect(0, 0, myHpRect.width, myHpRect.height), isFriendToLocalPlayer ? CommonTexture2.militaryHpTexture[2] : CommonTexture2.militaryHpTexture[1]);
            GUI.EndGroup();
        }

        // 绘制消息
        protected void DrawPromptMsg()
        {
            for (int i = 0; i < MAX_PROMPT; ++i)
            {
                if (promptToShow[i] != null)
                {
                    promptToShow[i].Draw();
                }
            }
        }

        // 计算提示消息的初始位置
        protected void CalculateMsgInitPos(PromptMsg msg, int i)
        {
            // The prompt works out its own position from the name rect and the bar height. It may
            // end itself while doing so, in which case its slot is freed.
            Rect newRect = msg.CalculatePos(myNameRect, myHpRectBg.height);
            if (msg.state == PROMPT_STATE_OVER)
            {
                promptToShow[i] = null;
                return;
            }
            // Combat prompts neither push others nor become the reference prompt.
            if (msg.msgType == EMsgType.ECombat)               // 伤害数据不推
                return;

            // 固定消息向上推挤
            if (iLastPromptIndex != -1 && promptToShow[iLastPromptIndex] != null)
            {
                // dif is the gap from the previous prompt's bottom to the new top. If it is below
                // 3, the others move by 3 - dif; for example, new y 50 and previous bottom 52 give
                // dif -2 and a push of 5.
                float dif = newRect.y - promptToShow[iLastPromptIndex].Bottom;
                if (dif < PROMPT_OFFSET)                              // dif < 0; 两者重合需推开
                {
                    IncreasePromptMsg(PROMPT_OFFSET - dif, i);
                }
            }
            // This prompt becomes the reference for the next one.
            iLastPromptIndex = i;
        }

        /// <summary>
        /// 推挤提示消息
        /// </summary>
        /// <param name="dif"></param>
        protected void IncreasePromptMsg(float dif, int index)
        {
            for (int i = 0; i < MAX_PROMPT; ++i)
            {
                if (i == index || promptToShow[i] == null)
                    continue;
                // Passes the same amount to every other occupied slot through PosY; the new prompt
                // itself is left where it is.
                promptToShow[i].PosY = dif;
            }
        }

        #endregion

        #region static method
        /// <summary>
        /// 绘制带阴影的文字
        /// </summary>
        /// <param name="name"></param>
        /// <param name="rect"></param>
        public static void DrawLabel(string name, Rect rect, Color c, GUIStyle s)
        {
            // Draws a black copy one pixel down and to the right as a shadow, then the colored
            // text over it, then restores the style's original color so the caller's style is left
            // unchanged.
            Color normal = s.normal.textColor;
            s.normal.textColor = Color.black;
            GUI.Label(new Rect(rect.x + 1, rect.y + 1, rect.width, rect.height), name, s);
            s.normal.textColor = c;
            GUI.Label(new Rect(rect.x, rect.y, rect.width, rect.height), name, s);
            s.normal.textColor = normal;
        }
        #endregion

        #region other class

        /// <summary>
        /// One title line: its text, its screen rect, and optional icons that are drawn instead of
        /// the text.
        /// </summary>
        protected class Title
        {
            public Rect rect;
            public string strName;
            public Texture2D[] tex;
            public string[] strIcon;

            public Title()
            {

            }

            /// <summary>
            /// Frees each loaded icon by its name and clears the reference, so a second call frees
            /// nothing more.
            /// </summary>
            public void Free()
            {
                if (tex != null)
                {
                    for (int i = 0; i < tex.Length; ++i)
                    {
                        if (tex[i] != null)
                        {
                            tex[i] = null;
                            Resource.FreeIcon(strIcon[i]);
                        }
                    }
                }
            }

            /// <summary>
            /// When icons exist, they are drawn left to right inside the rect and the text is
            /// skipped; the group makes the positions relative to the rect.
            /// </summary>
            public void Draw(Color color, GUIStyle style)
            {
                // 用来显示头衔前面的图标
                if (tex != null && tex.Length > 0)
                {
                    GUI.BeginGroup(rect);
                    Rect rectTemp = new Rect(0, 0, 0, rect.height);
                    for (int i = 0; i < tex.Length; ++i)
                    {
                        if (tex[i] == null)
                            continue;

                        rectTemp.width = tex[i].width * Utils.imageScaleX;
                        GUI.DrawTexture(rectTemp, tex[i]);
                        rectTemp.x += rectTemp.width;
                    }
                    GUI.EndGroup();
                }
                else
                    DrawLabel(strName, rect, color, style);
            }
        }

        #endregion
	}
}
