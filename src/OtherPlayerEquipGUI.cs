/*
 * Builds and draws an immediate-mode Unity panel showing another player's equipment, fashion
 * items, camp, guild, level, VIP icon, combat power and a rendered character model, all read from
 * PlayerManager.targetPlayerData. Init creates the GuiData and GUIResource and precomputes every
 * slot rectangle from the resource's rect table. Open then shows the panel, looks up the
 * full-screen GUI's position and asks the asset manager for the model; SetModelToShow later wraps
 * the loaded GameObject in a ModelView. Each frame Draw paints the panel and Action updates the
 * model, and clicks flow into GUIEvent, which switches between the equipment and fashion views or
 * opens an item's details. Init has to run before Open, and again after Close, because Free drops
 * both gdata and guiRes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 其他玩家的装备界面
/// </summary>
public class OtherPlayerEquipGUI : IGUI
{
    /// <summary>
    /// Layout table for the panel: rects and images are read by fixed index or by
    /// EnumOtherPlayerEquipGUIRect value. It is created in Init and released and nulled in Free.
    /// </summary>
    GUIResource guiRes;
    /// <summary>
    /// Visibility, focus and bounds of this panel, returned by GetGUIData; it is null after Free,
    /// which is why Draw and Action test it before use.
    /// </summary>
    GuiData gdata;

    /// <summary>
    /// 界面左上角坐标
    /// </summary>
    int startX;
    /// <summary>
    /// Chosen by the constructor and used only when Init builds the GUIResource.
    /// </summary>
    int startY;

    /// <summary>
    /// Looked up lazily in Open; its GuiData position offsets the model view's rectangle in
    /// SetModelToShow.
    /// </summary>
    private FullScreenGUI fullGUI;
    private GuiData fullGuiData;

    /// <summary>
    /// Flipped by the JumpToFashion and JumpToEquip events to choose which grid ShowMainWindow
    /// draws.
    /// </summary>
    private bool isShowEquipWindow = true; //是否显示装备窗口
    private bool isAllFashionShow = true; //是否显示全部时装，否则镜像模式
    /// <summary>
    /// -1 means nothing is selected. Both grids share this index, so it is reset to -1 on every
    /// view switch; otherwise a selected equipment slot would highlight the fashion slot with the
    /// same number.
    /// </summary>
    private int iSelectIndex = -1; //当前选取的装备或时装
    /// <summary>
    /// Renders the player GameObject into a texture; FreeModelView frees the two together.
    /// </summary>
    private ModelView modelView;
    private GameObject player; //角色模型：其他玩家
	/// <summary>
	/// Props of the last clicked slot, equipment or fashion. It is assigned before GUIEvent is
	/// raised, because GUIEvent reads it to decide whether to open item details.
	/// </summary>
	private Props curSelectPrpos;

    /// <summary>
    /// With isRight the panel's origin is x 565, otherwise 0; y is 0 either way. Only the
    /// coordinates are stored here, and Init passes them to GUIResource.
    /// </summary>
    public OtherPlayerEquipGUI(bool isRight)
    {
        if (isRight)
        {
            startX = 565;
            startY = 0;
        }
        else
        {
            startX = 0;
            startY = 0;
        }
    }
    /// <summary>
    /// 设置guiRes
    /// </summary>
    public void SetGUIResourceList()
    {
        // guiRes only exists after Init, so this registration has to follow Init.
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// 打开界面
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
        // The full-screen GUI is looked up once and cached for later opens.
        if (fullGUI == null)
        {
            fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        }
        if (fullGUI != null)
        {
            // Captured before the model is requested so that SetModelToShow can offset the model
            // rect by the full-screen GUI's position.
            fullGuiData = fullGUI.GetGUIData();
        }
        InitModelView();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {
        // Setting gdata to null in Free is what stops Draw from painting after Close; isShow
        // itself is not cleared.
        Free();
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_OtherPlayerEquipGUI;
        // The GUIResource's origin and size become the panel bounds kept in gdata.
        guiRes = new GUIResource("OtherPlayerEquipGUI", true, startX, startY);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        
        // GUIStyle
        EquipBtnStyle = new GUIStyle();
        // Each button texture is loaded through Resources, and Free unloads both textures of every
        // style.
        EquipBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_renwu_zhuangbei_up", typeof(Texture2D));
        EquipBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_renwu_zhuangbei_down", typeof(Texture2D));
        FashionBtnStyle = new GUIStyle();
        FashionBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_renwu_shizhuang_up", typeof(Texture2D));
        FashionBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_renwu_shizhuang_down", typeof(Texture2D));
        AttrBtnStyle = new GUIStyle();
        AttrBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_renwu_shuxing_up", typeof(Texture2D));
        AttrBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_renwu_shuxing_down", typeof(Texture2D));

        // 装备
        EquipRects = new Rect[8];
        EquipGrayTexture = new Texture2D[8];
        EquipStonesRect = new Rect[8][];
        // Eight equipment slots form a two-column grid: column i%2, row (i - i%2)/2, stepped by
        // the size of rects[47] from the position of rects[5]. For i = 5 this is column 1, row 2,
        // an offset of (1 × width47, 2 × height47).
        for (int i = 0; i < 8; i++)
        {
            float relativeX = (i % 2) * guiRes.rects[47].width;
            float relativeY = ((i - (i % 2)) / 2) * guiRes.rects[47].height;
            EquipRects[i] = new Rect(guiRes.rects[5].x + relativeX, guiRes.rects[5].y + relativeY, guiRes.rects[5].width, guiRes.rects[5].height);

            // Each slot has four gem rects taken from rects 29, 30, 32 and 33 and shifted by that
            // slot's grid offset; ShowEquipWindow draws at most these four gems per item.
            EquipStonesRect[i] = new Rect[4];
            EquipStonesRect[i][0] = new Rect(guiRes.rects[29].x + relativeX, guiRes.rects[29].y + relativeY, guiRes.rects[29].width, guiRes.rects[29].height);
            EquipStonesRect[i][1] = new Rect(guiRes.rects[30].x + relativeX, guiRes.rects[30].y + relativeY, guiRes.rects[30].width, guiRes.rects[30].height);
            EquipStonesRect[i][2] = new Rect(guiRes.rects[32].x + relativeX, guiRes.rects[32].y + relativeY, guiRes.rects[32].width, guiRes.rects[32].height);
            EquipStonesRect[i][3] = new Rect(guiRes.rects[33].x + relativeX, guiRes.rects[33].y + relativeY, guiRes.rects[33].width, guiRes.rects[33].height);
        }
        // Placeholder textures are indexed by slot. ShowEquipWindow uses the same index i for
        // dressEquip, so this order must match the order of the player's equipment array.
        EquipGrayTexture[0] = guiRes.images[5]; // 武器
        EquipGrayTexture[1] = guiRes.images[7]; // 头盔
        EquipGrayTexture[2] = guiRes.images[8]; // 铠甲
        EquipGrayTexture[3] = guiRes.images[9]; // 护腕
        EquipGrayTexture[4] = guiRes.images[13]; // 护腿
        EquipGrayTexture[5] = guiRes.images[6]; // 项链
        EquipGrayTexture[6] = guiRes.images[10]; // 腰带
        EquipGrayTexture[7] = guiRes.images[22]; // 戒指

        // 时装
        FashionRects = new Rect[5];
        FashionGrayTexture = new Texture2D[5];
        FashionGrayTexture[0] = guiRes.images[41]; // 武器
        FashionGrayTexture[1] = guiRes.images[45]; // 头盔
        FashionGrayTexture[2] = guiRes.images[43]; // 铠甲
        FashionGrayTexture[3] = guiRes.images[42]; // 护腕
        FashionGrayTexture[4] = guiRes.images[40]; // 护腿
        // Same two-column grid for the five fashion slots, anchored at rects[41]; i = 4 lands at
        // column 0, row 2.
        for (int i = 0; i < 5; i++)
        {
            float relativeX = (i % 2) * guiRes.rects[47].width;
            float relativeY = ((i - (i % 2)) / 2) * guiRes.rects[47].height;
            FashionRects[i] = new Rect(guiRes.rects[41].x + relativeX, guiRes.rects[41].y + relativeY, guiRes.rects[41].width, guiRes.rects[41].height);
        }
    }
    /// <summary>
    /// 初始化实例模型
    /// </summary>
    private void InitModelView()
    {
        // With no target player nothing is requested, modelView stays null and Draw skips the
        // model.
        if (PlayerManager.targetPlayerData == null)
        {
            return;
        }

        // ModelViewSync describes the model to build; iInGUI tags it with this panel's GUI id.
        ModelViewSync model = new ModelViewSync();
        model.iInGUI = GUIDef.GUI_OtherPlayerEquipGUI; // 所在界面
        model.iModelId = PlayerManager.targetPlayerData.id;
        model.strModelName = PlayerManager.targetPlayerData.strBaseModle;
        Debuger.Log("model.strModelName = " + model.strModelName);
        model.strName = PlayerManager.targetPlayerData.strName;
        model.fSize = 1.0f;
        // Filled below with one CharacterElement per worn part through ModifyCharacterElement.
        model.elements = new Dictionary <string,CharacterElement> ();

        // Base head, body and weapon models are the defaults. A fashion entry for that position
        // replaces the default only when its iPropsId > 0; otherwise the base model is still
        // added.
        string strTouBuDress = PlayerManager.targetPlayerData.strBaseModle_TouBu;
        string strShenTiDress = PlayerManager.targetPlayerData.strBaseModle_ShenTi;
        string strWuQiDress = PlayerManager.targetPlayerData.strBaseModle_WuQi;
        if (PlayerManager.targetPlayerData.dressFashion != null)
        {
            // Each non-null fashion entry is matched on iPosition against the codes in
            // EnumManager.iEnumFashionDress. Head, body and weapon entries always add an element,
            // worn or not.
            for (int i = 0; i < PlayerManager.targetPlayerData.dressFashion.Length; i++)
            {
                if (PlayerManager.targetPlayerData.dressFashion[i] == null)
                {
                    continue;
                }

                // 头饰
                if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[(int)EnumFashionPosition.TouShi])
                {
                    if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0)
                    {
                        strTouBuDress = PlayerManager.targetPlayerData.dressFashion[i].strModel;
                    }
                    CharacterDownloader.ModifyCharacterElement(ref model.elements, strTouBuDress, string.Empty);
                }
                // 衣服
                if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[(int)EnumFashionPosition.YiFu])
                {
                    if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0)
                    {
                        strShenTiDress = PlayerManager.targetPlayerData.dressFashion[i].strModel;
                    }
                    CharacterDownloader.ModifyCharacterElement(ref model.elements, strShenTiDress, string.Empty);
                }
                // 武器
                if (PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[(int)EnumFashionPosition.WuQi])
                {
                    if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0)
                    {
                        strWuQiDress = PlayerManager.targetPlayerData.dressFashion[i].strModel;
                    }
                    CharacterDownloader.ModifyCharacterElement(ref model.elements, strWuQiDress, string.Empty);
                }

                // 翅膀
                if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0
                    && PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[(int)EnumFashionPosition.ChiBang])
                {
                    // Wings and partner have no base model, so an element is added only when an
                    // item is actually equipped in that position.
                    CharacterDownloader.ModifyCharacterElement(ref model.elements, PlayerManager.targetPlayerData.dressFashion[i].strModel, string.Empty);
                }
                // 伙伴
                if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId > 0 
                    && PlayerManager.targetPlayerData.dressFashion[i].iPosition == EnumManager.iEnumFashionDress[(int)EnumFashionPosition.HuoBan])
                {
                    CharacterDownloader.ModifyCharacterElement(ref model.elements, PlayerManager.targetPlayerData.dressFashion[i].strModel, string.Empty);
                }
            }
        }

        // The description is handed to the asset manager and nothing waits for a result here;
        // modelView stays null until SetModelToShow is called.
        Control.assetManager.SetActorBornAsset(model);
    }
    public void SetModelToShow(GameObject loadedModel)
    {
        player = loadedModel;
        // The component is added by its type name as a string.
        player.AddComponent("IdleSwitch");
        // The model rect is rects[11], shifted by the full-screen GUI's x and y when Open found
        // that GUI; otherwise it is used as is.
        float modelX = guiRes.rects[11].x;
        float modelY = guiRes.rects[11].y;
        if (fullGuiData != null)
        {
            modelX += fullGuiData.x;
            modelY += fullGuiData.y;
        }
        modelView = new ModelView(new Rect(modelX, modelY, guiRes.rects[11].width, guiRes.rects[11].height), player, 1.3f, ViewMode.RenderBufferMode, 0.7f, 1024, 1024);
    }
    private void FreeModelView()
    {
        // The player object is destroyed only when a ModelView was built, so a model that was
        // loaded but never wrapped is left alone here.
        if (modelView != null)
        {
            modelView.Free();
            UnityEngine.Object.Destroy(player);
        }
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    private void Free()
    {
        // gdata is cleared first; Draw and Action both return early on null.
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        // 按钮资源
        if (EquipBtnStyle != null)
        {
            // These release the textures that Init loaded for each button style.
            Resources.UnloadAsset(EquipBtnStyle.normal.background);
            Resources.UnloadAsset(EquipBtnStyle.active.background);
        }
        if (FashionBtnStyle != null)
        {
            Resources.UnloadAsset(FashionBtnStyle.normal.background);
            Resources.UnloadAsset(FashionBtnStyle.active.background);
        }
        if (AttrBtnStyle != null)
        {
            Resources.UnloadAsset(AttrBtnStyle.normal.background);
            Resources.UnloadAsset(AttrBtnStyle.active.background);
        }
        FreeModelView();

        // Releases the item and gem icons of whichever player PlayerManager.targetPlayerData
        // points to at the moment of closing.
        FreeIcons();
    }

    /// <summary>
    /// 动作
    /// </summary>
    public void Action()
    {
        // The model is animated only while this panel has focus and a ModelView exists.
        if (gdata != null && gdata.isFocus            
             && modelView != null)
        {
            modelView.Update();
        }
    }
    /// <summary>
    /// 绘图
    /// </summary>
    public void Draw()
    {
        // 主界面
        if (gdata != null && gdata.isShow)
        {
            // ShowMainWindow assumes guiRes and the slot arrays from Init are present.
            ShowMainWindow();
        }
    }

    private GUIStyle EquipBtnStyle;
    private GUIStyle FashionBtnStyle;
    private GUIStyle AttrBtnStyle;
    private Rect[] EquipRects;
    private Texture2D[] EquipGrayTexture;
    /// <summary>
    /// Indexed [slot][gem], giving 8 slots × 4 gem rects.
    /// </summary>
    private Rect[][] EquipStonesRect; //装备的宝石

    private Rect[] FashionRects;
    private Texture2D[] FashionGrayTexture;
    /// <summary>
    /// 显示主窗口
    /// </summary>
    private void ShowMainWindow()
    {
        // 底框
        GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.MainWindowBG], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.MainWindowBG]);
        // 装备&属性窗口底框
        GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.WindowBG], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.WindowBG]);
        // 主窗口装备时装切换
        GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.Text_ZuoqiOrFashion], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.Text_ZuoqiOrFashion]);

        // 绘制模型
        if (modelView != null)
        {
            // Show renders the model, then its render texture is drawn into the ModelBG rect. The
            // bool test uses UnityEngine.Object's conversion, so a missing or destroyed texture is
            // skipped.
            modelView.Show();
            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.ModelBG], modelView.RenderTarget);
            }
        }
        // 角色信息
        if (PlayerManager.targetPlayerData != null)
        {
            // 阵营
            GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.CampBG], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.GongHuiBG]);
            // The camp name is looked up in EnumManager.strEnumCamp using bCamp as the index.
            GUI.Label(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.CampText], string.Format("<color={0}>阵营：</color>{1}", CommonText.strTextColors[12], EnumManager.strEnumCamp[PlayerManager.targetPlayerData.bCamp]), CommonText.str22leftStyles[0]);
            // 公会
            GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.GongHuiBG], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.GongHuiBG]);
            // Falls back to "无" (none) when the guild name is null or empty.
            string strGonghuiText = "无";
            if (PlayerManager.targetPlayerData.strGongHuiName != null
                && PlayerManager.targetPlayerData.strGongHuiName.Length > 0)
            {
                strGonghuiText = PlayerManager.targetPlayerData.strGongHuiName;
            }
            GUI.Label(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.GongHuiText], string.Format("<color={0}>公会：</color>{1}", CommonText.strTextColors[12], strGonghuiText), CommonText.str22leftStyles[0]);
            // 名字底框
            GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.PlayerNameBG], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.PlayerNameBG]);
            // 名字
            MyGUI.Label(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.PlayerName], PlayerManager.targetPlayerData.strName, CommonText.str30middleStyles[10], 1);
            // 等级
            MyGUI.Label(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.LevelBG], "Lv." + PlayerManager.targetPlayerData.iPlayerLevel, CommonText.str24middleStyles[5], 1 );
            // vip
            if (PlayerManager.targetPlayerData.iVipLevel > 0)
            {
                // The VIP icon is drawn only for level 1 and up, indexed directly by the VIP
                // level.
                GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.VipIcon], CommonTexture2.VipIcon[PlayerManager.targetPlayerData.iVipLevel]);
            }
            // 战力文本底框
            GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.ZhanliTextBG], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.ZhanliTextBG]);
            // 战力文本
            GUI.DrawTexture(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.ZhanliBG], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.ZhanliBG]);
            // Concatenating with string.Empty turns the integer combat power into text.
            MyGUI.Label(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.ZhanliText], string.Empty+PlayerManager.targetPlayerData.iPlayerTotalZhanLi, CommonText.str28leftStyles[(int)EnumFontRes.Yellow], 1);
        }

        if (isShowEquipWindow)
        {
            ShowEquipWindow();
            // In the equipment view the toggle shows the fashion style and raises JumpToFashion.
            // The return skips the rest of this frame's drawing, since the view state has just
            // changed.
            if (GUI.Button(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.ZhuangbeiOrShizhuangButton], string.Empty, FashionBtnStyle))
            {
                GUIEvent((int)EnumMyHeroGUIEvent.JumpToFashion);
                return;
            }
        }
        else
        {
            // Mirror case: in the fashion view the toggle shows the equipment style and raises
            // JumpToEquip.
            ShowFashionWindow();
            if (GUI.Button(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.ZhuangbeiOrShizhuangButton], string.Empty, EquipBtnStyle))
            {
                GUIEvent((int)EnumMyHeroGUIEvent.JumpToEquip);
                return;
            }
        }

        // 查看属性按钮
        GUI.Button(guiRes.rects[(int)EnumOtherPlayerEquipGUIRect.ShuxingJumpButton], string.Empty, AttrBtnStyle);
    }
    /// <summary>
    /// 装备窗口
    /// </summary>
    private void ShowEquipWindow()
    {
        // 装备底框
        for (int i = 0; i < EquipRects.Length; i++)
        {
            // Borders for all eight slots are drawn even when there is no equipment data.
            GUI.DrawTexture(EquipRects[i], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.EquipBorder]); //装备底框
        }
        if (PlayerManager.targetPlayerData != null && PlayerManager.targetPlayerData.dressEquip != null)
        {
            // The dressEquip index i is also the slot index into EquipRects, EquipGrayTexture and
            // EquipStonesRect, each of which has 8 entries.
            for (int i = 0; i < PlayerManager.targetPlayerData.dressEquip.Length; i++)
            {
                if (PlayerManager.targetPlayerData.dressEquip[i] == null)
                {
                    // A null entry gets no icon, no click button and no highlight, only its
                    // border.
                    continue;
                }

                // 装备图标
                if (PlayerManager.targetPlayerData.dressEquip[i] == null
                    || PlayerManager.targetPlayerData.dressEquip[i].id <= 0)
                {
                    // An id of 0 or less marks an empty slot, which shows the gray placeholder for
                    // that slot.
                    GUI.DrawTexture(EquipRects[i], EquipGrayTexture[i]);
                }
                else
                {
                    // The quality background is indexed by iQuality and drawn under the item
                    // picture.
                    GUI.DrawTexture(EquipRects[i], CommonTexture2.PropsColorBGSquare[PlayerManager.targetPlayerData.dressEquip[i].iQuality]);
                    if (PlayerManager.targetPlayerData.dressEquip[i].texPicture != null)
                    {
                        GUI.DrawTexture(EquipRects[i], PlayerManager.targetPlayerData.dressEquip[i].texPicture);
                    }
                    // 宝石底框
                    for (int j = 0; j < EquipStonesRect[i].Length; j++)
                    {
                        // Gem borders appear only on equipped items, in all four gem positions.
                        GUI.DrawTexture(EquipStonesRect[i][j], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.EquipStonesBorder]);
                    }
                    // 绘制宝石
                    if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr != null)
                    {
                        int stoneCount = PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr.Length;
                        for (int j = 0; j < stoneCount; j++)
                        {
                            // Gems with no item are skipped, and so is any gem past the fourth
                            // rect; an item with five gems shows only the first four.
                            if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].iPropsId <= 0
                                 || j >= EquipStonesRect[i].Length)
                            {
                                continue;
                            }
                            if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].texIcon != null)
                            {
                                GUI.DrawTexture(EquipStonesRect[i][j], PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].texIcon);
                            }
                        }
                    }
                }
                // An invisible button over the slot, drawn after the icon. The selection and
                // curSelectPrpos are stored before GUIEvent runs because GUIEvent reads them.
                if (GUI.Button(EquipRects[i],string.Empty,CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectIndex = i; // 当前按钮被选中
                    curSelectPrpos = PlayerManager.targetPlayerData.dressEquip[i];
                    GUIEvent((int)EnumMyHeroGUIEvent.SelectEquip);
                }
                // The frame is drawn after the button so that it sits on top of the slot.
                if (i == iSelectIndex)
                {
                    GUI.DrawTexture(EquipRects[i], CommonTexture2.SelectFrameSquare);
                }
            }
        }
    }
    /// <summary>
    /// 显示时装窗口
    /// </summary>
    private void ShowFashionWindow()
    {
        // 时装底框
        for (int i = 0; i < FashionRects.Length; i++)
        {
            // Fashion slots reuse the equipment border image.
            GUI.DrawTexture(FashionRects[i], guiRes.images[(int)EnumOtherPlayerEquipGUIRect.EquipBorder]); //装备底框
        }
        if (PlayerManager.targetPlayerData != null && PlayerManager.targetPlayerData.dressFashion != null)
        {
            for (int i = 0; i < PlayerManager.targetPlayerData.dressFashion.Length; i++)
            {
                if (PlayerManager.targetPlayerData.dressFashion[i] == null)
                {
                    continue;
                }

                // Fashion slots test iPropsId for emptiness, whereas equipment slots test id.
                if (PlayerManager.targetPlayerData.dressFashion[i].iPropsId <= 0)
                {
                    GUI.DrawTexture(FashionRects[i], FashionGrayTexture[i]);
                }
                else
                {
                    GUI.DrawTexture(FashionRects[i], CommonTexture2.PropsColorBGSquare[PlayerManager.targetPlayerData.dressFashion[i].iQuality]);
                    if (PlayerManager.targetPlayerData.dressFashion[i].texPicture != null)
                    {
                        GUI.DrawTexture(FashionRects[i], PlayerManager.targetPlayerData.dressFashion[i].texPicture);
                    }
                }

                // Same click flow as the equipment grid, but raises SelectFashion.
                if (GUI.Button(FashionRects[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectIndex = i; // 当前按钮被选中
					curSelectPrpos = PlayerManager.targetPlayerData.dressFashion[i];
                    GUIEvent((int)EnumMyHeroGUIEvent.SelectFashion);
                }
                if (i == iSelectIndex)
                {
                    GUI.DrawTexture(FashionRects[i], CommonTexture2.SelectFrameSquare);
                }
            }
        }
    }

    /// <summary>
    /// 当前点击的按钮
    /// </summary>
    /// <returns>Button</returns>
    public int CurrentClickButton()
    {
        // Always returns 0.
        return 0;
    }
    /// <summary>
    /// 绘制浮动提示
    /// </summary>
    /// <param name="targetposition">Target position.</param>
    /// <param name="showme">If set to <c>true</c> showme.</param>
    /// <param name="type">Type.</param>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    /// <summary>
    /// 获取当前ui的Gui数据
    /// </summary>
    /// <returns>Gui data.</returns>
    public GuiData GetGUIData()
    {
        return gdata;
    }
    /// <summary>
    /// UI界面交互处理
    /// </summary>
    /// <param name="eventType">Event type.</param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded in the GUI manager before the focus and input check, so it is
        // set even for events that are then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        // Ignored unless this panel has focus and the input manager's state is true.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

		// Equipment details are opened with the item's instance id and the target player's id, and
		// only when id > 0.
		if(eventType == (int)EnumMyHeroGUIEvent.SelectEquip){
			if(curSelectPrpos.id>0){
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, curSelectPrpos.id, -1, PlayerManager.targetPlayerData.id, null, new EnumMenu[0]);
			}
			
		}else if(eventType == (int)EnumMyHeroGUIEvent.JumpToFashion){
			// Switching views clears the shared selection index.
			iSelectIndex = -1;
			isShowEquipWindow = false;
		}else if(eventType == (int)EnumMyHeroGUIEvent.SelectFashion){
			// Fashion details are opened with -1L as the instance id and the item's iPropsId, with
			// no owner id.
			if(curSelectPrpos.iPropsId>0){
				Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, curSelectPrpos.iPropsId, -1, null, new EnumMenu[0]);
			}
			
		}else if(eventType == (int)EnumMyHeroGUIEvent.JumpToEquip){
			iSelectIndex = -1;
			isShowEquipWindow = true;
		}
    }
    /// <summary>
    /// 设置焦点
    /// </summary>
    public void SetFoucs(bool ok)
    {
        // Focus gates both Action's model update and the handling of events in GUIEvent.
        gdata.isFocus = ok;
    }

    /// <summary>
    /// 卸载图标资源
    /// </summary>
    private void FreeIcons()
    {
        // With no target player there are no icons to release.
        if (PlayerManager.targetPlayerData == null)
        {
            return;
        }

        if (PlayerManager.targetPlayerData.dressEquip != null)
        {
            for (int i = 0; i < PlayerManager.targetPlayerData.dressEquip.Length; i++)
            {
                // Uses the same empty-slot test as drawing. An icon is released by strPictureName
                // only when its texture was loaded.
                if (PlayerManager.targetPlayerData.dressEquip[i] == null
                    || PlayerManager.targetPlayerData.dressEquip[i].id <= 0)
                {
                    continue;
                }

                if (PlayerManager.targetPlayerData.dressEquip[i].texPicture != null)
                {
                    Resource.FreeIcon(PlayerManager.targetPlayerData.dressEquip[i].strPictureName);
                }
                // 宝石
                if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr != null)
                {
                    int stoneCount = PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr.Length;
                    for (int j = 0; j < stoneCount; j++)
                    {
                        // Unlike drawing, this loop has no limit of four gems, so every gem with
                        // an item and a loaded icon is released by strIcon.
                        if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].iPropsId <= 0)
                        {
                            continue;
                        }
                        if (PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].texIcon != null)
                        {
                            Resource.FreeIcon(PlayerManager.targetPlayerData.dressEquip[i].aStonesAttr[j].strIcon);
                        }
                    }
                }
            }
        }

        // 时装
        if (PlayerManager.targetPlayerData.dressFashion != null)
        {
            for (int i = 0; i < PlayerManager.targetPlayerData.dressFashion.Length; i++)
            {
                // Fashion icons are released under the same rule, with iPropsId marking an
                // occupied slot.
                if (PlayerManager.targetPlayerData.dressFashion[i] == null 
                    || PlayerManager.targetPlayerData.dressFashion[i].iPropsId <= 0)
                {
                    continue;
                }
                if (PlayerManager.targetPlayerData.dressFashion[i].texPicture != null)
                {
                    Resource.FreeIcon(PlayerManager.targetPlayerData.dressFashion[i].strPictureName);
                }
            }
        }
    }
}
