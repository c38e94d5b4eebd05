/*
 * Shows a popup with the details of one item and, when that item is equipment that is not already
 * worn, a second column with the worn item in the same body slot for comparison. Init loads drop
 * info, fills the menu labels and calls InitData. InitData finds the worn item, turns each item's
 * attributes into parallel text and style lists, builds the action-button list once, and sizes and
 * centres the window and its scroll area. Action updates a scroll offset that both columns share
 * when Draw renders them. GUIEvent closes the window, runs a menu action on the main item, or
 * flips the total-attribute or try-on flags and rebuilds through InitData.
 */
using System.Collections.Generic;
using Debug = Debuger;
using UnityEngine;

public class PropsInfoGUI : IGUI
{
    /// <summary>
    /// Window position, size, id and show/focus flags. Free sets it to null, which is what stops
    /// Action and Draw from running after Close.
    /// </summary>
    private GuiData gdata;
    /// <summary>
    /// Layout for the worn-item column. It is only created by InitData when a worn item was found,
    /// and stays null in single-column mode.
    /// </summary>
    private GUIResource dressGuiRes;
    /// <summary>
    /// Layout for the main item's column. Each InitData call replaces it, and its rects set the row
    /// height, button size and height limit.
    /// </summary>
    private GUIResource mainGuiRes;
    /// <summary>
    /// Estimated full height of the main column: resource height plus one row per attribute line
    /// plus the description block. InitData compares it with the window limit.
    /// </summary>
    private int iMainTotalHeight = 0;
    /// <summary>
    /// Same estimate for the worn-item column. It stays 0 unless GetPropsAttrList ran for a worn
    /// item, and InitData uses that 0 to pick single-column sizing.
    /// </summary>
    private int iDressTotalHeight = 0;
    /// <summary>
    /// Window bounds in screen coordinates, matching the mouse position read in Action. A left
    /// click outside them closes the popup.
    /// </summary>
    private Rect rectCloseWindow;
    /// <summary>
    /// Screen-space strip below the last action button, rebuilt on every DrawOperateBtn pass. It
    /// starts empty, so it matches no click until the buttons have been drawn once.
    /// </summary>
    private Rect rectUnderBtns;
    /// <summary>
    /// Row height for attribute lists and description blocks, copied from main resource rect 55 in
    /// InitData.
    /// </summary>
    private Rect rectPerLine;
    private Rect rectMenuBtn;
    /// <summary>
    /// When true, GetPropsAttrList lists the combined totalAttr instead of the separate base,
    /// strengthen, star, seal and gem sections.
    /// </summary>
    private bool isShowTotalAttr = false;
    /// <summary>
    /// Try-on mode: forces attribute recalculation with the extra flag and shows the total/base
    /// toggle even for items that are not worn.
    /// </summary>
    private bool isTryDress = false;

    /// <summary>
    /// Never null after the constructor, because a null argument is replaced with an empty Props.
    /// </summary>
    private Props MainProps = null;
    private bool isMainFitProfesser = false;
    /// <summary>
    /// Worn item in the same slot as MainProps, or null. FindDressProps resets it on every
    /// InitData.
    /// </summary>
    private Props DressProps = null;
    //左侧功能菜单
    private List<EnumMenu> curOperateMenus = null;
    /// <summary>
    /// Maps every menu entry to its button caption. DrawOperateBtn indexes it directly, so every
    /// entry placed in curOperateMenus needs a key here.
    /// </summary>
    private Dictionary<EnumMenu, string> allMenus = null;

    /// <summary>
    /// Maximum window height, taken from main resource rect 27. A taller estimated height is
    /// clamped to it.
    /// </summary>
    private Rect rectLimitWindow;
    //滑动框
    private Rect rectEquipSlider;
    /// <summary>
    /// Scroll viewport used for non-equipment items.
    /// </summary>
    private Rect rectPropsSlider;
    /// <summary>
    /// Recreated by each InitData for the active viewport. Action feeds it the total content height
    /// to get the scroll offset.
    /// </summary>
    private SliderControl sliderControl = null;
    /// <summary>
    /// Vertical offset of the scrolled content. It is applied to both columns, so they scroll
    /// together.
    /// </summary>
    private float fSliderY = 0f;
    /// <summary>
    /// Height of the taller column's scrollable content plus one extra row. It is the range handed
    /// to the slider.
    /// </summary>
    private float fSliderTotalHeight = 0f;
    /// <summary>
    /// The viewport actually in use, picked from the two above by the main item's big type. Both
    /// columns clip to its height.
    /// </summary>
    private Rect rectSliderArea;

    //星等三角的位置
    private Rect[] mainStarsRect;
    private Rect[] dressStarsRect;

    //道具名称
    private string strDressNames;
    /// <summary>
    /// Title text built by GetPropsNameString, for example "Lv40" + name + "+5" for strengthened
    /// equipment.
    /// </summary>
    private string strMainNames;

    //道具属性
    private List<string> listMainAttrNames;
    private List<GUIStyle> listMainAttrStyle;

    /// <summary>
    /// Row texts and styles for the worn-item column, built the same way as the main lists.
    /// </summary>
    private List<string> listDressAttrNames;
    private List<GUIStyle> listDressAttrStyle;

    //道具描述
    private Rect rectMainDes;
    private Rect rectDressDes;
    //默认一行显示14个文字
    private int iWordCountPerRow = 14;
    /// <summary>
    /// 菜单栏是否自动弹出
    /// </summary>
    private bool isNeedAutoBuidMenu = true;

    /// <summary>
    /// Menu entry of the last clicked action button, stored just before GUIEvent runs it.
    /// </summary>
    private EnumMenu clickMenu;

    //界面事件
    private enum EnumEvent
    {
        Close = 0,
        ClickMenuButton = 1,
        ShowTotalAttr = 2,
        ShowBaseAttr = 3,
        TryDressEquip = 4,
        CancelTryDress = 5,
    }

    //Constructor,参数为要显示信息的道具
    public PropsInfoGUI(Props p)
    {
        if (p == null)
        {
            p = new Props();
        }

        MainProps = p;
    }
    //初始化功能菜单显示名称
    private void InitMenuNames()
    {
        allMenus = new Dictionary<EnumMenu, string>();

        allMenus.Add(EnumMenu.DressEquip, "装备");
        allMenus.Add(EnumMenu.TakeOffEquip, "卸下");
        allMenus.Add(EnumMenu.TiLian, "提炼");
        allMenus.Add(EnumMenu.UseBox, "开启");
        allMenus.Add(EnumMenu.UsePackage, "使用");
        allMenus.Add(EnumMenu.UseMedicines, "使用");
        allMenus.Add(EnumMenu.UsePet, "孵化");
        allMenus.Add(EnumMenu.UseMount, "召唤");
        allMenus.Add(EnumMenu.UseFashion, "激活");
        allMenus.Add(EnumMenu.UseChengHao, "使用");
        allMenus.Add(EnumMenu.UseDaiZhan, "使用");
        allMenus.Add(EnumMenu.UseJFJuan, "使用");
        allMenus.Add(EnumMenu.UseCangBaoTu, "寻宝");
        allMenus.Add(EnumMenu.UseGuildProps, "使用");
        allMenus.Add(EnumMenu.UseFashionSuiPian, "兑换");
        allMenus.Add(EnumMenu.UsePetProps, "使用");

        allMenus.Add(EnumMenu.ComposeEquip, "兑换");
        allMenus.Add(EnumMenu.SplitProps, "拆分");
        allMenus.Add(EnumMenu.ThrowProps, "销毁");

        allMenus.Add(EnumMenu.ShowProps, "展示");
        allMenus.Add(EnumMenu.PropsDrop, "获取");
        allMenus.Add(EnumMenu.SoldToNPC, "出售");

        allMenus.Add(EnumMenu.DressFashion, "装备");
        allMenus.Add(EnumMenu.TakeOffFashion, "卸下");
        allMenus.Add(EnumMenu.FashionBreak, "分解");

        allMenus.Add(EnumMenu.BuyFromNPC, "购买");
        allMenus.Add(EnumMenu.BuyFromStore, "购买");
        allMenus.Add(EnumMenu.BuyBack, "回购");
        allMenus.Add(EnumMenu.BuyFromAuction, "购买");
        allMenus.Add(EnumMenu.EmailSeller, "联系卖家");
        allMenus.Add(EnumMenu.TryDressFashion, "试穿");

        allMenus.Add(EnumMenu.ComposeStones, "合成");
        allMenus.Add(EnumMenu.ComposeStonesOneKey, "全部合成");

        allMenus.Add(EnumMenu.PutOnPackage, "取回背包");
        allMenus.Add(EnumMenu.PutOnWareHouse, "放入仓库");
    }

    /// <summary>
    /// Registers the current resource references with the GUI manager. Both fields are replaced
    /// whenever InitData runs again.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(dressGuiRes);
        Control.guiManager.guiResources.Add(mainGuiRes);
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3");
    }

    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Order matters here. Drop info is loaded first because BuildMenuBtn checks it, menu names
    /// come next, and gdata must exist because InitData writes its position and size.
    /// </summary>
    public void Init()
    {
        Control.packageManager.LoadPropsDropInfo(true);
        InitMenuNames();

        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_PropsInfoGUI;

        // Starts as an empty rect so that no click falls inside it before the buttons have been
        // drawn.
        rectUnderBtns = new Rect(0f, 0f, 0f, 0f);

        InitData();
    }

    private void Free()
    {
        gdata = null;

        if (dressGuiRes != null)
        {
            dressGuiRes.Free();
            dressGuiRes = null;
        }

        if (mainGuiRes != null)
        {
            mainGuiRes.Free();
            mainGuiRes = null;
        }

        if (sliderControl != null)
        {
            sliderControl.Free();
            sliderControl = null;
        }
        // Only items that are not worn lose their develop data here. Worn items keep theirs.
        if (MainProps != null && MainProps.iFromWhere != EnumManager.EnumFromWhere.Dressing)
        {
            //如果不是佩戴装备 需要销毁屏蔽数据
            MainProps.ResetDevelopData();
        }
        //释放引用图标
        if (MainProps != null)
        {
            Resource.FreeIcon(MainProps.strPictureName);
        }
        if (DressProps != null)
        {
            Resource.FreeIcon(DressProps.strPictureName);
        }

    }

    public void Action()
    {
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }

        Vector2 pos = Control.inputManager.ScaledScreenMousePosition;

        if (Control.inputManager.GetMouseButtonDown(0))
        {
            // A click outside the window, or in the empty strip below the action buttons, closes
            // the popup before the slider sees the input.
            if (!rectCloseWindow.Contains(pos) || rectUnderBtns.Contains(pos))
            {
                //点击了窗口外或按钮上
                GUIEvent((int)EnumEvent.Close);
                return;
            }
        }

        if (sliderControl != null)
        {
            // Recomputes the shared scroll offset from the total content height on every focused
            // frame.
            fSliderY = sliderControl.SliderUpDown(fSliderTotalHeight);
        }
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
        {
            return;
        }

        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        this.ShowMainWindow(gdata.id);
        GUI.EndGroup();
    }

    private void ShowMainWindow(int iwindowID)
    {
        if (DressProps != null && dressGuiRes != null)
        {
            this.DrawProps(false, DressProps, dressGuiRes, strDressNames, rectDressDes, listDressAttrNames, listDressAttrStyle);
        }

        if (MainProps != null && mainGuiRes != null)
        {
            this.DrawProps(true, MainProps, mainGuiRes, strMainNames, rectMainDes, listMainAttrNames, listMainAttrStyle);

            //按钮
            this.DrawOperateBtn();
        }
    }
    /// <summary>
    /// 绘制道具详细信息
    /// </summary>
    private void DrawProps(bool isMain, Props showProps, GUIResource guiRes, string strNames, Rect rectDes, List<string> listNames, List<GUIStyle> listStyle)
    {
        // The background is stretched to the full window height, so it follows gdata.height after
        // clamping.
        Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[2].x, guiRes.rects[2].y, guiRes.rects[2].width, gdata.height), guiRes.images[2], 80);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        MyGUI.Label(guiRes.rects[9], strNames, CommonText.str22middleStyles[showProps.iQuality], 1f);
        Rect finalRect, lastAttrRect;

        //道具大类分类
        if (showProps.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            //****装备类道具****
            for (int j = 0; j < 10; j++)
            {
                float a = j * guiRes.rects[32].width;
                GUI.DrawTexture(new Rect(guiRes.rects[4].x + a, guiRes.rects[4].y, guiRes.rects[4].width, guiRes.rects[4].height), guiRes.images[4]);
            }

            //计算星等
            int iMode = showProps.iCurStarsLevel / 10;
            int iCount = showProps.iCurStarsLevel % 10;
            for (int j = 0; j < iCount; j++)
            {
                float a = j * guiRes.rects[32].width;
                GUI.DrawTexture(new Rect(guiRes.rects[4].x + a, guiRes.rects[4].y, guiRes.rects[4].width, guiRes.rects[4].height), CommonTexture2.StarsIcon[iMode]);
            }

            if (iMode >= 1)
            {
                for (int j = iCount; j < 10; j++)
                {
                    float a = j * guiRes.rects[32].width;
                    GUI.DrawTexture(new Rect(guiRes.rects[4].x + a, guiRes.rects[4].y, guiRes.rects[4].width, guiRes.rects[4].height), CommonTexture2.StarsIcon[iMode - 1]);
                }
            }

            GUI.DrawTexture(guiRes.rects[53], CommonTexture2.PropsColorBGSquare[showProps.iQuality]);
            if (showProps.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[53], showProps.texPicture);
            }
            //绘制道具的属性
            if (showProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                GUI.Label(guiRes.rects[47], "不可出售", CommonText.str18leftStyles[7]);
            }
            else
            {
                string strYinBi1 = string.Format("出售：{0}", showProps.iYinBi);
                GUI.Label(guiRes.rects[47], strYinBi1, CommonText.str18leftStyles[15]);
                float width1 = CommonText.str18leftStyles[15].CalcSize(new GUIContent(strYinBi1)).x;
                GUI.DrawTexture(new Rect(guiRes.rects[47].x + width1, guiRes.rects[49].y, guiRes.rects[49].width, guiRes.rects[49].height), guiRes.images[37]);
            }

            // A positive refine value shows that value with its icon. Zero or less shows the
            // "cannot refine" label.
            if (showProps.iJinBi > 0)
            {
                string strYinBi = string.Format("提炼：{0}", showProps.iJinBi);
                GUI.Label(guiRes.rects[48], strYinBi, CommonText.str18leftStyles[15]);
                float width = CommonText.str18leftStyles[15].CalcSize(new GUIContent(strYinBi)).x;
                GUI.DrawTexture(new Rect(guiRes.rects[48].x + width, guiRes.rects[50].y, guiRes.rects[50].width, guiRes.rects[50].height), guiRes.images[38]);
            }
            else
            {
                GUI.Label(guiRes.rects[48], "无法提炼", CommonText.str18leftStyles[7]);
            }

            MyGUI.Label(guiRes.rects[54], EnumManager.strEnumBinDing[showProps.iBinDing], CommonText.str16middleStyles[0], 1f);
            GUI.Label(guiRes.rects[55], "类型：" + showProps.strTypeName, CommonText.str22leftStyles[16]);

            // When the required level is above the player's, the value is shown in the warning
            // colour through rich-text tags.
            if (showProps.iPlayerLevel > PlayerManager.player.iLevel)
            {
                GUI.Label(guiRes.rects[56], string.Format("<color={0}>需求等级：</color><color={1}>{2}</color>", CommonText.strTextColors[15], CommonText.strTextColors[7], showProps.iPlayerLevel), CommonText.str18leftStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[56], "需求等级：" + showProps.iPlayerLevel, CommonText.str18leftStyles[15]);
            }

            if (showProps.isFitProfessor)
            {
                GUI.Label(guiRes.rects[57], "职业：" + showProps.strProfessionNames, CommonText.str18leftStyles[15]);
            }
            else
            {
                GUI.Label(guiRes.rects[57], string.Format("<color={0}>职业：</color><color={1}>{2}</color>", CommonText.strTextColors[15], CommonText.strTextColors[7], showProps.strProfessionNames), CommonText.str18leftStyles[0]);
            }

            if (showProps.iEquipScore > 0)
            {
                GUI.Label(guiRes.rects[58], "战力评分：" + showProps.iEquipScore, CommonText.str20leftStyles[15]);
            }

            // Shown only on the main column when a worn item exists. In the first half of every
            // second the arrow is lifted by 10 scaled pixels, which makes it blink.
            if (isMain && DressProps != null)
            {
                float f = 0f;
                if (Time.time % 1f < 0.5f)
                {
                    //有闪烁效果
                    f = 10f * Utils.scaleY;
                }
                else
                {
                    f = 0f;
                }

                // One image marks a better score than the worn item, another a worse one. Equal
                // scores show neither.
                if (showProps.iEquipScore > DressProps.iEquipScore)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[18].x, guiRes.rects[18].y - f, guiRes.rects[18].width, guiRes.rects[18].height), guiRes.images[18]);
                }

                if (showProps.iEquipScore < DressProps.iEquipScore)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[19].x, guiRes.rects[19].y - f, guiRes.rects[19].width, guiRes.rects[19].height), guiRes.images[19]);
                }
            }

            // The total/base attribute toggle appears for worn items and in try-on mode. Clicking
            // it rebuilds the attribute lists through GUIEvent.
            if (showProps.iFromWhere == EnumManager.EnumFromWhere.Dressing || isTryDress)
            {
                if (isShowTotalAttr)
                {
                    if (GUI.Button(guiRes.rects[24], string.Empty, CommonStyle.reduceButtonCircleStyle))
                    {
                        GUIEvent((int)EnumEvent.ShowBaseAttr);
                        return;
                    }
                }
                else
                {
                    if (GUI.Button(guiRes.rects[24], string.Empty, CommonStyle.addButtonCircleStyle))
                    {
                        GUIEvent((int)EnumEvent.ShowTotalAttr);
                        return;
                    }
                }
            }

            if (isMain && showProps.iFromWhere != EnumManager.EnumFromWhere.Dressing)
            {
                // The try-on or cancel button is hidden once the content is scrolled more than 10
                // scaled pixels past its top.
                if (fSliderY >= -10f * Utils.scaleY)
                {
                    if (isTryDress)
                    {
                        if (MyGUI.Button(guiRes.rects[33], "取消", CommonStyle.buttonGrayStyle))
                        {
                            GUIEvent((int)EnumEvent.CancelTryDress);
                            return;
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(guiRes.rects[33], "试穿", CommonStyle.buttonStyle35))
                        {
                            GUIEvent((int)EnumEvent.TryDressEquip);
                            return;
                        }
                    }
                }
            }

            GUI.DrawTexture(guiRes.rects[22], guiRes.images[20]);
            // The scrolled list of an equipment item starts at rect 29, whose height is the row
            // height inside the list.
            finalRect = guiRes.rects[29];
            lastAttrRect = guiRes.rects[29];
        }
        else
        {
            //****其他类道具****
            GUI.DrawTexture(guiRes.rects[41], guiRes.images[41]);
            GUI.DrawTexture(guiRes.rects[41], CommonTexture2.PropsColorBGSquare[showProps.iQuality]);

            if (showProps.texPicture != null)
            {
                GUI.DrawTexture(guiRes.rects[41], showProps.texPicture);
            }

            // Items of big type 4 get their level printed over the icon.
            if (showProps.iBigType == EnumManager.iEnumPropsBigType[4])
            {
                MyGUI.Label(guiRes.rects[41], string.Format("{0}级", showProps.iPropsLevel), CommonText.str18middleStyles[0], 1f);
            }

            //绘制道具的属性
            if (showProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                GUI.Label(guiRes.rects[35], "不可出售", CommonText.str18leftStyles[7]);
            }
            else
            {
                string strYinBi = string.Format("出售：{0}", showProps.iYinBi);
                GUI.Label(guiRes.rects[35], strYinBi, CommonText.str18leftStyles[15]);
                float  width = CommonText.str18leftStyles[15].CalcSize(new GUIContent(strYinBi)).x;
                GUI.DrawTexture(new Rect(guiRes.rects[35].x + width, guiRes.rects[37].y, guiRes.rects[37].width, guiRes.rects[37].height), guiRes.images[37]);
            }

            if (showProps.iJinBi > 0)
            {
                string strYinBi = string.Format("提炼：{0}", showProps.iJinBi);
                GUI.Label(guiRes.rects[36], strYinBi, CommonText.str18leftStyles[15]);
                float width = CommonText.str18leftStyles[15].CalcSize(new GUIContent(strYinBi)).x;
                GUI.DrawTexture(new Rect(guiRes.rects[36].x + width, guiRes.rects[38].y, guiRes.rects[38].width, guiRes.rects[38].height), guiRes.images[38]);
            }
            else
            {
                GUI.Label(guiRes.rects[36], "无法提炼", CommonText.str18leftStyles[7]);
            }


            MyGUI.Label(guiRes.rects[42], EnumManager.strEnumBinDing[showProps.iBinDing], CommonText.str16middleStyles[1], 1f);
            GUI.Label(guiRes.rects[43], "类型：" + showProps.strTypeName, CommonText.str22leftStyles[16]);

            if (showProps.iPlayerLevel > PlayerManager.player.iLevel)
            {
                GUI.Label(guiRes.rects[44], string.Format("<color={0}>需求等级：</color><color={1}>{2}</color>", CommonText.strTextColors[15], CommonText.strTextColors[7], showProps.iPlayerLevel), CommonText.str18leftStyles[0]);
            }
            else
            {
                GUI.Label(guiRes.rects[44], "需求等级：" + showProps.iPlayerLevel, CommonText.str18leftStyles[15]);
            }

            if (showProps.isFitProfessor)
            {
                GUI.Label(guiRes.rects[45], "职业：" + showProps.strProfessionNames, CommonText.str18leftStyles[15]);
            }
            else
            {
                GUI.Label(guiRes.rects[45], string.Format("<color={0}>职业：</color><color={1}>{2}</color>", CommonText.strTextColors[15], CommonText.strTextColors[7], showProps.strProfessionNames), CommonText.str18leftStyles[0]);
            }

            if (showProps.iEquipScore > 0)
            {
                GUI.Label(guiRes.rects[46], "战力评分：" + showProps.iEquipScore, CommonText.str20leftStyles[15]);
            }

            GUI.DrawTexture(guiRes.rects[20], guiRes.images[20]);
            // The scrolled list of a non-equipment item starts at rect 21.
            finalRect = guiRes.rects[21];
            lastAttrRect = guiRes.rects[21];
        }

        // The outer group clips to the viewport height at the list's start, and the inner group
        // shifts the content by fSliderY. With fSliderY = -60, the content moves 60 pixels up
        // inside the clip.
        GUI.BeginGroup(new Rect(guiRes.rects[26].x, finalRect.y, guiRes.rects[26].width, rectSliderArea.height));
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[26].width, fSliderTotalHeight));

        // The list x is made relative to the clip group, which starts at rect 26's x.
        float x = finalRect.x - guiRes.rects[26].x;
        float y = 0;

        //先绘制限时道具自己
        if (showProps.iLimitTime != -1)
        {
            if (showProps.iLimitTime > 0)
            {
                GUI.Label(new Rect(x, y, finalRect.width, finalRect.height), GetLimitTimeString(showProps), CommonText.str18leftStyles[15]);
            }
            else if (showProps.iLimitTime == 0)
            {
                GUI.Label(new Rect(x, y, finalRect.width, finalRect.height), "已过期", CommonText.str18leftStyles[7]);
            }

            y = finalRect.height;
        }

        //绘制道具的描述
        if (listNames != null && listNames.Count > 0)
        {
            // Rows are stacked one row height apart, and each row's style is read by the same
            // index, which relies on the two lists having equal length.
            for (int j = 0; j < listNames.Count; j++)
            {
                float a = j * finalRect.height;
                GUI.Label(new Rect(x, y + a, finalRect.width, finalRect.height), listNames[j], listStyle[j]);
            }

            lastAttrRect = new Rect(x, y + (finalRect.height * listNames.Count), finalRect.width, finalRect.height);
        }
        else
        {
            lastAttrRect = new Rect(x, y, finalRect.width, finalRect.height);
        }

        // The description sits directly under the last attribute row, with the height estimated in
        // GetPropsAttrList.
        if (rectDes.height > 0)
        {
            GUI.Label(new Rect(lastAttrRect.x, lastAttrRect.y, lastAttrRect.width, rectDes.height), showProps.strDes, CommonText.str18upperleftStyles[15]);
        }

        GUI.EndGroup();
        GUI.EndGroup();

        // Called once per column, so in dual-column mode it runs twice per frame.
        if (sliderControl != null)
        {
            sliderControl.DrawFlashingArrow(false);
        }
    }

    /// <summary>
    /// Stacks the action buttons down the window's right edge, 8 scaled pixels in from it and
    /// starting 26 scaled pixels down. Then it records the empty strip below them in screen
    /// coordinates for Action. For example, 3 buttons of height 50 sit at y 26, 76 and 126, and the
    /// strip starts at gdata.y + 176.
    /// </summary>
    private void DrawOperateBtn()
    {
        if (curOperateMenus == null || curOperateMenus.Count <= 0)
        {
            return;
        }

        float wPadding = -8 * Utils.scaleX; //微调按钮位置
        float hPadding = 26 * Utils.scaleY;
        for (int i = 0; i < curOperateMenus.Count; i++)
        {
            float h = i * rectMenuBtn.height;
            Rect btnRect = new Rect(gdata.width - rectMenuBtn.width + wPadding, hPadding + h, rectMenuBtn.width, rectMenuBtn.height);

            // Clicking records which menu was chosen before raising the event, because GUIEvent
            // reads clickMenu.
            if (MyGUI.Button(btnRect, allMenus[curOperateMenus[i]], CommonStyle.buttonStyle40))
            {
                this.clickMenu = curOperateMenus[i];
                this.GUIEvent((int)EnumEvent.ClickMenuButton);
                return;
            }
        }

        float totalH = curOperateMenus.Count * rectMenuBtn.height;
        rectUnderBtns = new Rect(gdata.x + gdata.width - rectMenuBtn.width + wPadding, gdata.y + totalH + hPadding, rectMenuBtn.width, gdata.height - totalH - hPadding);
    }

    /// <summary>
    /// Always reports no pressed button.
    /// </summary>
    public int CurrentClickButton()
    {
        return (int)EnumPressed.None;
    }

    /// <summary>
    /// Intentionally empty; this window shows no hint box.
    /// </summary>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// The event type is always published to the GUI manager, but the popup only acts when it has
    /// focus and the input manager's GetState returns true.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus && Control.inputManager.GetState())
        {
            if (eventType == (int)EnumEvent.Close)
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_PropsInfoGUI);
            }
            else if (eventType == (int)EnumEvent.ClickMenuButton)
            {
                // The popup is closed first. The chosen action then runs through a GameMenuItem
                // with MainProps set both as the current selection and as the target.
                Control.guiManager.CloseGUI(GUIDef.GUI_PropsInfoGUI);

                GameMenuItem menuItem = new GameMenuItem();
                Control.packageManager.CurSelectProps = MainProps;
                menuItem.targetProps = MainProps;
                menuItem.Call((int)clickMenu);
            }
            else if (eventType == (int)EnumEvent.ShowTotalAttr)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                isShowTotalAttr = true;
                // Changing a display flag rebuilds the whole layout, because list contents,
                // heights and window size all depend on it.
                this.InitData();
            }
            else if (eventType == (int)EnumEvent.ShowBaseAttr)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                isShowTotalAttr = false;
                this.InitData();
            }
            else if (eventType == (int)EnumEvent.TryDressEquip)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                isTryDress = true;
                this.InitData();
            }
            else if (eventType == (int)EnumEvent.CancelTryDress)
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                isTryDress = false;
                // Leaving try-on mode also returns to the base-attribute view.
                isShowTotalAttr = false;
                this.InitData();
            }
        }
    }

    /// <summary>
    /// Focus is forwarded to the slider so it only scrolls while the popup is focused.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Rebuilds all layout state. It creates the main resource, finds the worn item, fills both
    /// attribute lists (which set the total heights), builds the menu, then derives the window
    /// height, position, width, scroll range and viewport. Steps that read heights or the worn item
    /// must follow the calls that set them.
    /// </summary>
    private void InitData()
    {
        mainGuiRes = new GUIResource("PropsInfoGUI", true, 0, 0);
        rectPerLine = mainGuiRes.rects[55];
        rectMenuBtn = mainGuiRes.rects[23];
        rectLimitWindow = mainGuiRes.rects[27];

        //这个道具是否有佩戴在身上的道具，如果有，双窗口显示
        this.FindDressProps();

        this.GetPropsAttrList(MainProps, true);
        // Does nothing when no worn item was found, which leaves iDressTotalHeight at its previous
        // value.
        this.GetPropsAttrList(DressProps, false);

        //菜单按钮
        this.BuildMenuBtn();
        int iMenuBtnTotal = 0;
        if (curOperateMenus.Count > 0)
        {
            iMenuBtnTotal = (int)rectMenuBtn.width;
        }

        int height = 0;
        // Dual-column case: the window height is the taller column's estimate, and the scroll
        // range is the taller column's rows plus its description.
        if (iDressTotalHeight > 0)
        {
            height = iMainTotalHeight > iDressTotalHeight ? iMainTotalHeight : iDressTotalHeight;

            float fListHeight1 = listMainAttrNames.Count * rectPerLine.height + rectMainDes.height;
            float fListHeight2 = listDressAttrNames.Count * rectPerLine.height + rectDressDes.height;
            fSliderTotalHeight = fListHeight1 > fListHeight2 ? fListHeight1 : fListHeight2;
        }
        else
        {
            height = iMainTotalHeight;

            fSliderTotalHeight = listMainAttrNames.Count * rectPerLine.height + rectMainDes.height;
        }
        // One row height is added on top of the tallest list.
        fSliderTotalHeight += rectPerLine.height;

        // The height is clamped to the limit rect. For example, estimates of 500 and 650 with a
        // limit of 600 give a window 600 high whose list scrolls.
        if (height > rectLimitWindow.height)
        {
            gdata.height = (int)rectLimitWindow.height;
        }
        else
        {
            gdata.height = height;
        }

        // Viewport heights run from each list's top to 30 scaled pixels above the window bottom.
        float fNewHeight = gdata.height - mainGuiRes.rects[26].y - 30 * Utils.scaleY; //限高滑动框
        float fNewHeight2 = gdata.height - mainGuiRes.rects[28].y - 30 * Utils.scaleY; //不限高滑动框
        if (DressProps == null)
        {
            // Single column: centred horizontally on the resource width alone; the button column
            // extends the width to the right.
            gdata.x = (Screen.width - mainGuiRes.width) / 2;
            gdata.y = (Screen.height - gdata.height) / 2f;
            gdata.width = mainGuiRes.width + iMenuBtnTotal;

            rectEquipSlider = new Rect(gdata.x + mainGuiRes.rects[26].x, gdata.y + mainGuiRes.rects[26].y, mainGuiRes.rects[26].width, fNewHeight);
            rectPropsSlider = new Rect(gdata.x + mainGuiRes.rects[28].x, gdata.y + mainGuiRes.rects[28].y, mainGuiRes.rects[28].width, fNewHeight2);
        }
        else
        {
            //双窗口模式先生成一次
            float nWidth = mainGuiRes.width;
            float nHeight = mainGuiRes.oy;
            mainGuiRes.Replace(false, nWidth, nHeight);

            gdata.x = (Screen.width - mainGuiRes.width * 2) / 2;
            gdata.y = (Screen.height - gdata.height) / 2f;
            gdata.width = mainGuiRes.width * 2 + iMenuBtnTotal;

            //第二次生成
            dressGuiRes = new GUIResource("PropsInfoGUI", true, 0, 0);
            rectEquipSlider = new Rect(gdata.x + dressGuiRes.rects[26].x, gdata.y + dressGuiRes.rects[26].y, dressGuiRes.rects[26].width * 2, fNewHeight);
            rectPropsSlider = new Rect(gdata.x + dressGuiRes.rects[28].x, gdata.y + dressGuiRes.rects[28].y, dressGuiRes.rects[28].width * 2, fNewHeight2);
        }

        // Close-click bounds in screen space, covering both columns and the button column.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        if (MainProps.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            rectSliderArea = rectEquipSlider;
        }
        else
        {
            rectSliderArea = rectPropsSlider;
        }
        // A new slider is created for the chosen viewport on every rebuild.
        sliderControl = new SliderControl(rectSliderArea, Control.inputManager, gdata);

    }

    private void FindDressProps()
    {
        DressProps = null;
        //是否为装备并在身上
        if (MainProps.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            if (MainProps.iFromWhere == EnumManager.EnumFromWhere.Dressing)
            {
                return;
            }

            if (EquipmentManager.DressEquip == null)
            {
                return;
            }

            foreach (Props p in EquipmentManager.DressEquip)
            {
                if (p.id > 0 && p.iPosition == MainProps.iPosition && p.id != MainProps.id)
                {
                    //找到了对应身体部位的道具
                    this.DressProps = p;
                    break;
                }
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// 构建功能按钮
    /// </summary>
    private void BuildMenuBtn()
    {
        if (!isNeedAutoBuidMenu)
        {
            return;
        }

        if (curOperateMenus == null)
        {
            curOperateMenus = new List<EnumMenu>();
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.Package)
        {
            // The warehouse button appears only when the full-screen GUI currently has its
            // warehouse sub-GUI.
            FullScreenGUI fGui = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
            if (fGui != null && fGui.GetWareHouseGUI() != null)
            {
                curOperateMenus.Add(EnumMenu.PutOnWareHouse);
            }

            //按钮
            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[1])
            {
                if (DressProps != null)
                {
                    // With a worn item in the slot, the equip caption is changed in allMenus
                    // itself, so the new text stays for this popup.
                    allMenus[EnumMenu.DressEquip] = "更换";
                }
                curOperateMenus.Add(EnumMenu.DressEquip);
            }

            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[3])
            {
                if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[5])
                {
                    //装备碎片
                    curOperateMenus.Add(EnumMenu.ComposeEquip);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[3])
                {
                    //时装碎片
                    curOperateMenus.Add(EnumMenu.UseFashionSuiPian);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumDaoJuSecondType[7])
                {
                    //宠物相关 蛋 口粮 经验药水
                    curOperateMenus.Add(EnumMenu.UsePetProps);
                }
            }

            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[5])
            {
                if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[1])
                {
                    //宝箱
                    curOperateMenus.Add(EnumMenu.UseBox);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[2])
                {
                    //药品
                    curOperateMenus.Add(EnumMenu.UseMedicines);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[3])
                {
                    //礼包
                    curOperateMenus.Add(EnumMenu.UsePackage);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[4])
                {
                    //使用将生成坐骑
                    curOperateMenus.Add(EnumMenu.UseMount);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[5])
                {
                    //使用将孵化宠物 生成蛋
                    curOperateMenus.Add(EnumMenu.UsePet);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[6])
                {
                    //使用将获取称号
                    curOperateMenus.Add(EnumMenu.UseChengHao);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[7])
                {
                    //使用将获取待战时跟随的形象
                    curOperateMenus.Add(EnumMenu.UseDaiZhan);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[8])
                {
                    //使用将获取功勋类型和数量
                    curOperateMenus.Add(EnumMenu.UseJFJuan);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[9])
                {
                    //神秘藏宝图
                    curOperateMenus.Add(EnumMenu.UseCangBaoTu);
                }
                else if (MainProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[10])
                {
                    //使用将获取军团经验
                    curOperateMenus.Add(EnumMenu.UseGuildProps);
                }
            }

            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[2])
            {
                if (MainProps.iSecondType == EnumManager.iEnumBaoShiSecondType[1])
                {
                    //紫水晶碎片
                    curOperateMenus.Add(EnumMenu.ComposeStones);

                    // Compose-all is offered only when more than one piece is stacked.
                    if (MainProps.iCurStack > 1)
                    {
                        curOperateMenus.Add(EnumMenu.ComposeStonesOneKey);
                    }
                }
            }

            if (MainProps.iCurStack > 1)
            {
                curOperateMenus.Add(EnumMenu.SplitProps);
            }

            curOperateMenus.Add(EnumMenu.ShowProps);

            if (MainProps.iBigType == EnumManager.iEnumPropsBigType[4])
            {
                curOperateMenus.Add(EnumMenu.UseFashion);
                // Breaking down is offered only for permanent fashion items, whose limit time is
                // -1.
                if (MainProps.iLimitTime == -1)
                {
                    curOperateMenus.Add(EnumMenu.FashionBreak);
                }
            }

            if (MainProps.iBinDing != EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                curOperateMenus.Add(EnumMenu.SoldToNPC);
            }

            if (MainProps.iJinBi > 0)
            {
                //可以提炼
                curOperateMenus.Add(EnumMenu.TiLian);
            }

            if (MainProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                curOperateMenus.Add(EnumMenu.ThrowProps);
            }
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
        {
            curOperateMenus.Add(EnumMenu.PutOnPackage);

            if (MainProps.iCurStack > 1)
            {
                curOperateMenus.Add(EnumMenu.SplitProps);
            }
            if (MainProps.iBinDing != EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                curOperateMenus.Add(EnumMenu.SoldToNPC);
            }

            if (MainProps.iBinDing == EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                curOperateMenus.Add(EnumMenu.ThrowProps);
            }
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.Dressing)
        {
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.NPCSellList)
        {
            curOperateMenus.Add(EnumMenu.BuyFromNPC);
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.NPCGetBack)
        {
            curOperateMenus.Add(EnumMenu.BuyBack);
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.StoreSellList)
        {
            curOperateMenus.Add(EnumMenu.BuyFromStore);
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.OtherPlayer)
        {
        }

        if (MainProps.iFromWhere == EnumManager.EnumFromWhere.AuctionList)
        {
            // Buying or mailing is offered only when an auction record exists and the seller is
            // not the player.
            if (MainProps.businessAttr != null && MainProps.businessAttr.strSeller != PlayerManager.player.strName)
            {
                curOperateMenus.Add(EnumMenu.BuyFromAuction);
                curOperateMenus.Add(EnumMenu.EmailSeller);
            }
        }

        //连接获取界面
        if (PackageManager.dicPropsDropInfo != null && PackageManager.dicPropsDropInfo.ContainsKey(MainProps.iPropsId))
        {
            curOperateMenus.Add(EnumMenu.PropsDrop);
        }

        isNeedAutoBuidMenu = false;
    }

    /// <summary>
    /// 其他Gui可以手动选择弹出右侧菜单
    /// </summary>
    public void SetMenuBtn(EnumMenu menu)
    {
        isNeedAutoBuidMenu = false;

        if (curOperateMenus == null)
        {
            curOperateMenus = new List<EnumMenu>();
        }

        if (menu == EnumMenu.PropsDrop)
        {
            //连接获取界面
            if (MainProps != null)
            {
                if (PackageManager.dicPropsDropInfo == null || !PackageManager.dicPropsDropInfo.ContainsKey(MainProps.iPropsId))
                {
                    return;
                }
            }
        }

        if (menu != EnumMenu.Null)
        {
            curOperateMenus.Add(menu);
        }
    }

    /// <summary>
    /// 得到道具显示的属性列表
    /// </summary>
    private void GetPropsAttrList(Props p, bool isMainProps)
    {
        if (p == null)
        {
            return;
        }

        List<string> listNames = new List<string>();
        List<GUIStyle> listStyle = new List<GUIStyle>();
        Rect rectDes = new Rect();

        // Items with develop data recalculate totals, with the extra flag only when worn. Try-on
        // mode always uses the extra flag. Otherwise suit data is initialised and develop data is
        // reset.
        if (p.isHaveDevelopData)
        {
            //有非模板数据
            if (p.iFromWhere == EnumManager.EnumFromWhere.Dressing)
            {
                //穿戴时装备有额外的属性
                p.CalCulateTotalAttr(true);
            }
            else
            {
                p.CalCulateTotalAttr();
            }
        }
        else if (isTryDress)
        {
            //试穿时装备有额外的属性
            p.CalCulateTotalAttr(true);
        }
        else
        {
            //没有非模板数据
            p.InitSuitAttr(false);
            p.ResetDevelopData();
        }

        if (isShowTotalAttr)
        {
            //总属性模式
            if (p.totalAttr != null && p.totalAttr.Count > 0)
            {
                listNames.Add("总属性");
                listStyle.Add(CommonText.str22leftStyles[2]);

                //装备基础属性
                foreach (KeyValuePair<int, int> _pair in p.totalAttr)
                {
                    // The attack range attribute is left out of the total view.
                    if (_pair.Key == (int)EnumManager.EnumAttrType.fAttackRange)
                    {
                        continue;
                    }

                    // Attributes for which GetAttrString returns null produce no row.
                    string _attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)_pair.Key, _pair.Value);
                    if (_attrName != null)
                    {
                        listNames.Add(_attrName);
                        listStyle.Add(CommonText.str18leftStyles[15]);
                    }
                }
            }
        }
        else
        {
            //基础属性模式
            if (p.baseAttr != null && p.baseAttr.Count > 0)
            {
                listNames.Add("基础属性");
                listStyle.Add(CommonText.str22leftStyles[2]);

                //装备基础属性
                foreach (KeyValuePair<int, int> _pair in p.baseAttr)
                {
                    string _attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)_pair.Key, _pair.Value);
                    if (_attrName != null)
                    {
                        listNames.Add(_attrName);
                        listStyle.Add(CommonText.str18leftStyles[15]);
                    }
                }
            }

            if (p.strengAttr != null && p.strengAttr.Count > 0)
            {
                listNames.Add("强化属性");
                listStyle.Add(CommonText.str22leftStyles[2]);

                //强化属性
                foreach (KeyValuePair<int, int> _pair in p.strengAttr)
                {
                    string _attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)_pair.Key, _pair.Value);
                    if (_attrName != null)
                    {
                        listNames.Add(_attrName);
                        listStyle.Add(CommonText.str18leftStyles[15]);
                    }
                }
            }
            if (p.starsAttr != null && p.starsAttr.Count > 0)
            {
                listNames.Add("星等属性");
                listStyle.Add(CommonText.str22leftStyles[2]);

                //星等属性
                foreach (KeyValuePair<int, int> _pair in p.starsAttr)
                {
                    string _attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)_pair.Key, _pair.Value);
                    if (_attrName != null)
                    {
                        listNames.Add(_attrName);
                        listStyle.Add(CommonText.str18leftStyles[15]);
                    }
                }
            }

            if (p.aFengLingAttr != null && p.aFengLingAttr.Length > 0)
            {
                //封灵属性
                bool isHaveFengLingAttr = false;
                foreach (Props.FengLingAttr _lingAttr in p.aFengLingAttr)
                {
                    if (_lingAttr == null || _lingAttr.iHole == 0)
                    {
                        continue;
                    }

                    if (_lingAttr.iType > 0)
                    {
                        isHaveFengLingAttr = true;
                        break;
                    }
                }

                if (isHaveFengLingAttr)
                {
                    listNames.Add("封灵属性");
                    listStyle.Add(CommonText.str22leftStyles[2]);

                    foreach (Props.FengLingAttr _lingAttr in p.aFengLingAttr)
                    {
                        if (_lingAttr == null || _lingAttr.iHole == 0)
                        {
                            continue;
                        }

                        string _attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)_lingAttr.iType, _lingAttr.iValue);
                        if (_attrName != null)
                        {
                            listNames.Add(_attrName + string.Format("(Lv{0})", _lingAttr.iLevel));
                            listStyle.Add(CommonText.str18leftStyles[_lingAttr.iQuality]);
                        }
                    }
                }
            }

            if (p.aStonesAttr != null && p.aStonesAttr.Length > 0)
            {
                //宝石属性
                bool isHaveStonesAttr = false;
                foreach (Props.StonesAttr stones in p.aStonesAttr)
                {
                    if (stones.iPropsId > 0)
                    {
                        isHaveStonesAttr = true;
                        break;
                    }
                }

                if (isHaveStonesAttr)
                {
                    listNames.Add("宝石属性");
                    listStyle.Add(CommonText.str22leftStyles[2]);

                    foreach (Props.StonesAttr stones in p.aStonesAttr)
                    {
                        if (stones.iPropsId <= 0 || stones.dicAttr == null || stones.dicAttr.Count <= 0)
                        {
                            continue;
                        }

                        string strName = stones.strName + "\u3000"; //全角空格符
                        string _attrName = string.Empty;
                        foreach (KeyValuePair<int, int> _pair in stones.dicAttr)
                        {
                            _attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)_pair.Key, _pair.Value);
                            listNames.Add(strName + _attrName);
                            listStyle.Add(CommonText.str18leftStyles[15]);
                        }
                    }
                }
            }

        }

        // Suit attributes are listed in both view modes. Active ones get the normal style and an
        // "activated" tag; inactive ones get the dimmed style and the number of pieces needed.
        if (p.suitAttr != null && p.suitAttr.Count > 0)
        {
            listNames.Add("套装属性");
            listStyle.Add(CommonText.str22leftStyles[2]);

            foreach (KeyValuePair<int, List<Props.SuitAttr>> _pair in p.suitAttr)
            {
                if (_pair.Value == null || _pair.Value.Count <= 0)
                {
                    continue;
                }
                else
                {
                    for (int i = 0; i < _pair.Value.Count; i++)
                    {
                        if (_pair.Value[i] == null || _pair.Value[i].iType == (int)EnumManager.EnumAttrType.fAttackRange)
                        {
                            continue;
                        }

                        string _attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)_pair.Value[i].iType, _pair.Value[i].fValue);
                        if (_attrName == null)
                        {
                            continue;
                        }

                        string strTemp = string.Empty;
                        if (_pair.Value[i].isEnable)
                        {
                            // The style is added before the text in this loop, but both are added
                            // in every pass, so the lists stay aligned.
                            listStyle.Add(CommonText.str18leftStyles[15]);
                            strTemp = string.Format("　<color={0}>(已激活)</color>", CommonText.strTextColors[1]);
                        }
                        else
                        {
                            listStyle.Add(CommonText.str18leftStyles[9]);
                            strTemp = string.Format("　({0}件激活)", _pair.Value[i].iNeedCount);
                        }
                        _attrName += strTemp;

                        listNames.Add(_attrName);
                    }
                }
            }
        }

        //计算这些属性大概需多少高度
        rectDes = new Rect();
        // A description of "~" counts as none. Otherwise the rows are estimated as length / 14
        // rounded up.
        if (p.strDes != null && p.strDes != "~" && p.strDes.Length > 0)
        {
            int iCount = (int)Mathf.Ceil(p.strDes.Length / (float)iWordCountPerRow);
            rectDes = new Rect(rectPerLine.x, rectPerLine.y, rectPerLine.width, iCount * rectPerLine.height);
        }

        if (isMainProps) //是否为主道具
        {
            listMainAttrNames = listNames;
            listMainAttrStyle = listStyle;
            rectMainDes = rectDes;
            // Both columns use the main resource's height as the fixed part of the estimate. For
            // example, 400 + 12 rows × 30 + 60 gives 820.
            iMainTotalHeight = (int)(mainGuiRes.height + listMainAttrNames.Count * rectPerLine.height + rectDes.height);

            strMainNames = GetPropsNameString(MainProps);

            // The item fits when it lists no professions, or when one entry is 0 or the player's
            // profession id. For example, [3, 0] fits any player.
            if (p.aProfessionTypes == null)
            {
                isMainFitProfesser = true;
            }
            else
            {
                bool _isFit = false;
                for (int i = 0; i < p.aProfessionTypes.Length; i++)
                {
                    if (p.aProfessionTypes[i] == 0 || p.aProfessionTypes[i] == PlayerManager.player.iProfessionID)
                    {
                        _isFit = true;
                        break;
                    }
                }

                isMainFitProfesser = _isFit;
            }
        }
        else
        {
            listDressAttrNames = listNames;
            listDressAttrStyle = listStyle;
            rectDressDes = rectDes;
            iDressTotalHeight = (int)(mainGuiRes.height + listDressAttrNames.Count * rectPerLine.height + rectDes.height);

            strDressNames = GetPropsNameString(DressProps);
        }

        // The icon loaded here is released by Free through FreeIcon.
        p.texPicture = Resource.GetIcon(p.strPictureName);
    }
    /// <summary>
    /// 得到限时道具的剩余时间
    /// </summary>
    private string GetLimitTimeString(Props p)
    {
        if (p == null || p.limitTimeEvent == null)
        {
            return "限时：error";
        }

        int iSurplus = p.limitTimeEvent.GetSurplusTime();
        int d = iSurplus / (60 * 60 * 24);
        int h = iSurplus % (60 * 60 * 24) / (60 * 60);
        int m = iSurplus % (60 * 60) / 60;
        int s = iSurplus % 60;

        return string.Format("限时：{0}天{1}小时{2}分{3}秒", d, h, m, s);
    }
    /// <summary>
    /// 得到道具的大标题
    /// </summary>
    private string GetPropsNameString(Props p)
    {
        string strName = string.Empty;
        if (p == null)
        {
            return strName;
        }

        if (p.iBigType == EnumManager.iEnumPropsBigType[1])
        {
            if (p.iCurStrengLevel > 0)
            {
                strName = "Lv" + p.iPropsLevel + p.strName + "+" + p.iCurStrengLevel;
            }
            else
            {
                strName = "Lv" + p.iPropsLevel + p.strName;
            }

            p.strTypeName = EnumManager.strEnumEquipPosition[p.iPosition];
        }
        else if (p.iBigType == EnumManager.iEnumPropsBigType[2])
        {
            strName = p.strName;
            p.strTypeName = EnumManager.strEnumBaoShiSecondType[p.iSecondType];
        }
        else if (p.iBigType == EnumManager.iEnumPropsBigType[3])
        {
            strName = p.strName;
            p.strTypeName = EnumManager.strEnumDaoJuSecondType[p.iSecondType];
        }
        else if (p.iBigType == EnumManager.iEnumPropsBigType[4])
        {
            strName = p.strName;
            p.strTypeName = EnumManager.strEnumPropsBigType[p.iBigType];
        }
        else if (p.iBigType == EnumManager.iEnumPropsBigType[5])
        {
            strName = p.strName;
            p.strTypeName = EnumManager.strEnumXiaoHaoSecondType[p.iSecondType];
        }
        else
        {
            strName = p.strName;
            p.strTypeName = "未知";
        }

        return strName;
    }
}
