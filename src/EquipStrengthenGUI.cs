/*
 * Draws a four-tab development panel for one equipped item: stones, FengLing, hit stars and
 * strengthen. Button presses become requests on Control.equipmentManager. Init builds the GuiData
 * and the four GUIResource layouts and must run before Open, which builds the SliderControl for
 * the stone package grid; Close releases them again. Each frame, Draw dispatches on
 * iStoreSelectGrid to one Draw* method, and those raise numbered events through GUIEvent, which
 * checks focus, input state and the guide manager before acting. The Found* methods cache table
 * costs and required levels in fields that the draw and event code read, and the public Update*
 * methods take server results, patch EquipmentManager.DressEquipDevelop and refresh those caches.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Implements IGUI, so the GUI manager drives it through Init, Open, Action, Draw, SetFoucs and
/// Close. Its public setters and Update* methods are the only way new equipment, material or
/// request results reach the cached fields below.
/// </summary>
public class EquipStrengthenGUI : IGUI
{

    /// <summary>
    /// Origin handed to every GUIResource in Init; the constructor picks it from the isRight flag.
    /// </summary>
    private int startpositionX;
    private int startpositionY;

    private GUIResource StrengRes;
    private GUIResource HitStarsRes;
    private GUIResource FengLingRes;
    private GUIResource StonesRes;

    /// <summary>
    /// Holds the tab SelectionGrid's live value, while iStoreSelectGrid holds the tab actually
    /// drawn. ShowMainWindow compares the two each frame, and any difference raises event 0, which
    /// copies this value across.
    /// </summary>
    private int iGridIndex = 3;

    //显示模式选择
    public int iStoreSelectGrid = 3;
    /// <summary>
    /// Built in Init in the same order as the tab ids used everywhere else: index 0 stones, 1
    /// FengLing, 2 hit stars, 3 strengthen. The grid's chosen index can therefore be used directly
    /// as iStoreSelectGrid.
    /// </summary>
    private string[] strGridNames;

    private GuiData gdata;
    private FullScreenGUI fullGUI;
    private int RelationGUIID;
    /// <summary>
    /// Set by SetRelationGUI only when the related GUI is the stone composite one. While true, the
    /// tab grid and red dots are hidden, the compose and insert buttons are drawn grey, and event
    /// 401 also sends a quick put of the chosen stone.
    /// </summary>
    private bool isOpenStoneCompose;

    #region [Equip Strengthen]

    private Props targetEquip;

    /// <summary>
    /// Cost and required player level for the next strengthen level, written by FoundStrengBase.
    /// Both stay 0 when the table has no row for that level.
    /// </summary>
    private int iStrengCostYinBi;
    private int iStrengNeedPlayerLevel;

    #endregion

    #region [Equip HitStars]

    private int iHitStarsCostYinBi;
    /// <summary>
    /// After SetHitStarPorps, iCurStack holds the amount the next hit-star step needs and iMaxStack
    /// the amount the package owns. The material label reads them as owned/needed.
    /// </summary>
    private Props hitStarCostProps;//专门为镶嵌显示用的.

    /// <summary>
    /// Material id and count from the hit-star table row for the next star level. A change of id
    /// makes FoundHitStarsBase ask the package manager again; otherwise the count is only copied
    /// into hitStarCostProps.iCurStack.
    /// </summary>
    private int iHitStarCostPropsId;
    private int iHitStarCostPropsNum;
    /// <summary>
    /// Both rates are fractions. DrawStars multiplies them by 100 and prints two decimals, so 0.355
    /// shows as 35.50.
    /// </summary>
    private float fHitStarAddRate;
    private float fHitStarTotalRate;
    private int iHitStarNeedPlayerLevel;

    #endregion

    #region [Equip FengLing]

    private string strCurGetLingXing;//提炼灵性时，该灵性的属性字符串，包含品质颜色
    private int iCurGetLingXingQuality;//提炼灵性时，该灵性的品质
    private int iCurGetLingXingType;//提炼灵性时，该灵性的类型
    private int iFengLingGetLingQi;//提炼灵性时，可得到的灵气数量

    /// <summary>
    /// Hole index, counted from 1, recorded by the replace, upgrade or seal button just before it
    /// raises event 302 or 303. Those events and the FengLing questions read it as the target hole.
    /// </summary>
    private int iFengLingHole;
    private int iTargetLingXingType;//封灵准备替换的灵性类型
    private string strTargetLingXing = string.Empty;
    private int iTargetLingXingQuality;//封灵假如替换的灵性品质
    /// <summary>
    /// Level of the selected hole when its upgrade button was pressed. Event 303 uses it as the key
    /// into the FengLing level tables.
    /// </summary>
    private int iFengLingCurSelectLevel;
    private int iFengLingLevelUpNeedLingQi;//聚灵时， 下一级需要灵气
    private int iFengLingLevelUpNeedLevel;

    #endregion

    #region [Equip Stones]

    /// <summary>
    /// Index used both into CommonTexture2.EconomicIcon and, cast to EnumEconomicValue, into the
    /// player's economic values. It keeps its old value when FoundRemoveStoneBase finds no row.
    /// </summary>
    private int iRemoveCostMoneyType;
    private int iRemoveStonesCost;
    /// <summary>
    /// Stones found in the package by LoadStones. Their icons are loaded by InitStonesIcon and must
    /// be released through FreeStonesIcon before the array is replaced or the panel is freed.
    /// </summary>
    private Props[] aPackageStones;

    /// <summary>
    /// Number of grid slots to draw: a whole number of rows, never fewer than iMinCol rows, so
    /// empty padding slots fill the area below the real stones.
    /// </summary>
    private int iDrawBGCount;//绘制的背景大小.
    /// <summary>
    /// Four slots per row in the package grid, and iMinCol below is the minimum number of rows, not
    /// columns.
    /// </summary>
    private int iPerLineCount = 4;
    private int iMinCol = 3;

    private SliderControl sliderControl;
    /// <summary>
    /// Vertical offset of the inner package group, refreshed by Action from the slider.
    /// fTotalHeight is the full height of all rows, which the slider needs to know how far it may
    /// scroll.
    /// </summary>
    private float fSliderY = 0.0f;
    private float fTotalHeight;//滑动控件滑动高度.

    //是否选择摘除宝石
    private bool isSelectInsert = false;
    //是否选择包裹中宝石
    private bool isSelectPackage = false;
    /// <summary>
    /// Its meaning depends on the flags above. With isSelectInsert it indexes
    /// targetEquip.aStonesAttr; with isSelectPackage it indexes aPackageStones. Events 400 and 401
    /// set exactly one of the two flags, and SetTargetEquip and UpdateStonesData clear both.
    /// </summary>
    private int iSelectStoneIndex = 0;//选中的宝石索引。保存背包物品索引。

    private string strCurShowDes;//显示宝石描述信息

    /// <summary>
    /// These three are remembered between sending a remove or insert request and UpdateStonesData,
    /// which uses them to patch the stone slot once the result arrives.
    /// </summary>
    private int iRemoveHole;//摘除宝石孔号
    private int iInsertHole;//镶嵌宝石孔号
    private Props insertStone;//镶嵌的宝石信息保留


    #endregion

    /// <summary>
    /// Places the panel at x 660 when isRight is set and at 0 otherwise, and stores the equipment;
    /// resources are built later in Init.
    /// </summary>
    public EquipStrengthenGUI(bool isRight, Props equip)
    {
        if (isRight)
        {
            startpositionX = 660;
            startpositionY = 0;
        }
        else
        {
            startpositionX = 0;
            startpositionY = 0;
        }

        targetEquip = equip;
    }

    /// <summary>
    /// Registers the four layouts created in Init with the GUI manager's resource list, so it only
    /// has meaning after Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(StrengRes);
        Control.guiManager.guiResources.Add(HitStarsRes);
        Control.guiManager.guiResources.Add(FengLingRes);
        Control.guiManager.guiResources.Add(StonesRes);
    }

    /// <summary>
    /// Makes the panel visible and builds the slider for the package grid. When a full screen GUI
    /// with data exists, the grid rect rects[26] is moved by that GUI's x and y so the slider works
    /// in screen space; otherwise the local rect and an empty GuiData are used.
    /// </summary>
    public void Open()
    {
        
        gdata.isShow = true;
        fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        GuiData fullData = new GuiData();
        Rect ractStonesChooseBG = StonesRes.rects[26];
        if (fullGUI != null && fullGUI.GetGUIData() != null)
        {
            fullData = fullGUI.GetGUIData();
            if (null != fullData)
            {
                ractStonesChooseBG = new Rect(fullData.x + StonesRes.rects[26].x, fullData.y + StonesRes.rects[26].y, StonesRes.rects[26].width, StonesRes.rects[26].height);
            }
        }

        // The width of StonesRes.rects[44] is passed to the slider together with the rect and the
        // parent data.
        sliderControl = new SliderControl(ractStonesChooseBG, Control.inputManager, fullData, StonesRes.rects[44].width);
    }

    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Creates the draw data, hidden until Open, and loads the four layouts at the same origin. The
    /// panel's bounds come from the strengthen layout only.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();//绘制控制数据
        gdata.isShow = false;
        gdata.id = (int)UiName.equipEnhance;

        StrengRes = new GUIResource("EquipStrengthenGUI", true, startpositionX, startpositionY);
        HitStarsRes = new GUIResource("EquipHitStarsGUI", true, startpositionX, startpositionY);
        FengLingRes = new GUIResource("EquipFengLingGUI", true, startpositionX, startpositionY);
        StonesRes = new GUIResource("EquipStonesGUI", true, startpositionX, startpositionY);

        gdata.x = (int)StrengRes.ox;
        gdata.y = (int)StrengRes.oy;
        gdata.width = StrengRes.width;
        gdata.height = StrengRes.height;

        strGridNames = new string[4] { "宝\n石", "封\n灵", "烙\n星", "强\n化" };

        // iStoreSelectGrid starts at 3, so the strengthen tab shows first and all three cost
        // caches are filled. InitStonesFromPackage then does nothing unless the current tab is 0.
        SetTargetEquip(targetEquip, iStoreSelectGrid);

        InitStonesFromPackage();
    }

    /// <summary>
    /// Maps the committed tab index to its title string; any index outside 0 to 3 falls through to
    /// a fixed placeholder title.
    /// </summary>
    public string GetCurTitle()
    {
        if (iStoreSelectGrid == 0)
        {
            return "宝石镶嵌";
        }
        else if (iStoreSelectGrid == 1)
        {
            return "装备封灵";
        }
        else if (iStoreSelectGrid == 2)
        {
            return "装备烙星";
        }
        else if (iStoreSelectGrid == 3)
        {
            return "装备强化";
        }

        return "标题";
    }

    /// <summary>
    /// Frees each layout once and nulls it, so a second call does nothing for them. Nulling gdata
    /// makes Draw and Action stop at their first check.
    /// </summary>
    private void Free()
    {
        if (null != StrengRes)
        {
            StrengRes.Free();
            StrengRes = null;
        }

        if (null != HitStarsRes)
        {
            HitStarsRes.Free();
            HitStarsRes = null;
        }

        if (null != FengLingRes)
        {
            FengLingRes.Free();
            FengLingRes = null;
        }

        if (null != StonesRes)
        {
            StonesRes.Free();
            StonesRes = null;
        }

        gdata = null;
        sliderControl = null;

        // aPackageStones is kept, so this still finds and releases the loaded stone icons.
        FreeStonesIcon();
    }

    /// <summary>
    /// Per-frame input step, used only for scrolling the stone package grid. It runs only while the
    /// panel has focus, the slider exists and the stones tab is shown.
    /// </summary>
    public void Action()
    {
        //步骤2：获得数据并和显示输入分离.
        if (gdata == null || !gdata.isFocus || sliderControl == null)
        {
            return;
        }

        // Other tabs have no scrolling area, so fSliderY is left unchanged while they show.
        if (iStoreSelectGrid != 0)
        {
            return;
        }

        //10.13 增加宝石包裹滑动.
        fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0f, false);
    }

    /// <summary>
    /// Draws only when gdata exists and isShow is on; GUI.enabled follows focus so that an
    /// unfocused panel draws its controls disabled.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.enabled = gdata.isFocus;
            ShowMainWindow();
        }
    }

    /// <summary>
    /// 界面绘制函数
    /// </summary>
    private void ShowMainWindow()
    {
        // The body of the active tab is drawn first; the tab grid and red dots are drawn over it
        // afterwards.
        if (iStoreSelectGrid == 0)
        {
            DrawStones();
        }
        else if (iStoreSelectGrid == 1)
        {
            DrawFengLing();
        }
        else if (iStoreSelectGrid == 2)
        {
            DrawStars();
        }
        else if (iStoreSelectGrid == 3)
        {
            DrawStrengthen();
        }

        // When the stone composite GUI is the related panel, tab switching and red dots are left
        // out, so the stones tab cannot be left while composing.
        if (!isOpenStoneCompose)
        {
            // The enabled flag is narrowed for the grid only, adding the input manager's state,
            // and then restored so later controls keep the caller's value.
            bool isNeedEnable = GUI.enabled;
            if (null != gdata)
            {
                GUI.enabled = isNeedEnable && gdata.isFocus && Control.inputManager.GetState();
            }

            //选择显示内容 .
            iGridIndex = GUI.SelectionGrid(StrengRes.rects[16], iGridIndex, strGridNames, 1, CommonStyle.buttonStyle3);

            GUI.enabled = isNeedEnable;

            // A changed grid selection raises event 0 and skips the red dots for this frame,
            // because the tab body drawn above belongs to the old tab.
            if (iGridIndex != iStoreSelectGrid)
            {
                GUIEvent(0);
                return;
            }

            //红点提示.
            if (null != targetEquip && targetEquip.id > 0 && null != EquipmentManager.DressEquipDevelop && EquipmentManager.DressEquipDevelop.Length >= targetEquip.iPosition && null != EquipmentManager.DressEquipDevelop[targetEquip.iPosition - 1])
            {
                // DressEquipDevelop is indexed by iPosition - 1 because equipment positions start
                // at 1; the check above keeps that index within the array's length. Each flag
                // draws the same dot image at the rect of its tab.
                int _iIndex = targetEquip.iPosition - 1;
                if (EquipmentManager.DressEquipDevelop[_iIndex].isCanInsertNow)//红点
                {
                    GUI.DrawTexture(StrengRes.rects[3], StrengRes.images[3]);
                }

                if (EquipmentManager.DressEquipDevelop[_iIndex].isCanFengLingNow)//红点
                {
                    GUI.DrawTexture(StrengRes.rects[43], StrengRes.images[3]);
                }

                if (EquipmentManager.DressEquipDevelop[_iIndex].isCanHitStarsNow)//红点
                {
                    GUI.DrawTexture(StrengRes.rects[39], StrengRes.images[3]);
                }

                if (EquipmentManager.DressEquipDevelop[_iIndex].isCanStrengNow)//红点
                {
                    GUI.DrawTexture(StrengRes.rects[44], StrengRes.images[3]);
                }
            }

        }
    }

    #region [Draw Strengthen]


    /// <summary>
    /// 装备强化绘制
    /// </summary>
    private void DrawStrengthen()
    {
        // Draws the strengthen tab. With no real equipment (id <= 0) it shows only a hint naming
        // the empty position and returns before any button exists.
        GUI.DrawTexture(StrengRes.rects[2], StrengRes.images[2]);
        GUI.DrawTexture(StrengRes.rects[21], StrengRes.images[21]);

        if (null == targetEquip || targetEquip.id <= 0)
        {
            GUI.Label(StrengRes.rects[20], string.Format("装备[{0}]\n\n可激活该部位的<color={1}>强化属性</color>！", EnumManager.strEnumEquipPosition[targetEquip.iPosition], CommonText.strTextColors[4]), CommonText.str30middleStyles[9]);
            return;
        }

        GUI.DrawTexture(StrengRes.rects[30], StrengRes.images[30]);
        GUI.DrawTexture(StrengRes.rects[4], StrengRes.images[4]);
        Graphics.DrawTextureWithPixBorder(StrengRes.rects[11], StrengRes.images[11], 10);

        if (null != targetEquip && targetEquip.id > 0)
        {
            if (null != targetEquip.texPicture)
            {
                GUI.DrawTexture(StrengRes.rects[4], targetEquip.texPicture);
            }

            if (GUI.Button(StrengRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent(4);
            }

            GUI.Label(StrengRes.rects[31], "Lv."+targetEquip.iPropsLevel + targetEquip.strName, CommonText.str24leftStyles[targetEquip.iQuality]);
            GUI.Label(StrengRes.rects[32], "已装备", CommonText.str24middleStyles[1]);
            GUI.Label(StrengRes.rects[45],string.Format("当前强化：{0}级",targetEquip.iCurStrengLevel), CommonText.str20leftStyles[10]);

            MyGUI.Label(StrengRes.rects[10],"详细属性",CommonText.str16middleStyles[10],1);
            GUI.DrawTexture(StrengRes.rects[12], StrengRes.images[12]);
            GUI.Label(StrengRes.rects[33],"属性提升",CommonText.str16middleStyles[10]);
            GUI.Label(StrengRes.rects[36], "等\u3000\u3000级：", CommonText.str18leftStyles[14]);
            GUI.Label(StrengRes.rects[38], "" + targetEquip.iCurStrengLevel, CommonText.str20leftStyles[9]);
            GUI.DrawTexture(StrengRes.rects[29], StrengRes.images[29]);

            // The next level is shown while it stays within iMaxStrengLevel; otherwise the
            // max-level text replaces it. For example, current 9 and max 10 shows 10, and current
            // 10 shows the max-level text.
            if (targetEquip.iCurStrengLevel + 1 <= targetEquip.iMaxStrengLevel)
            {
                GUI.Label(StrengRes.rects[46], "" + (targetEquip.iCurStrengLevel + 1), CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(StrengRes.rects[46], "已满级", CommonText.str20leftStyles[7]);
            }

            // The current bonuses are listed once the level is above 0. At max level the same
            // values are also drawn in the next-value column with an arrow, because there is no
            // next-level table.
            if (targetEquip.iCurStrengLevel > 0 && null != targetEquip.strengAttr)
            {
                int iIndex = 0;
                foreach (KeyValuePair<int, int> kvp in targetEquip.strengAttr)
                {
                    // Each attribute takes one row whose height comes from rects[15]; the third
                    // entry, for example, is drawn two row heights below the first.
                    float fDeltaY = iIndex * StrengRes.rects[15].height;
                    //属性名
                    GUI.Label(new Rect(StrengRes.rects[37].x, StrengRes.rects[37].y + fDeltaY, StrengRes.rects[37].width, StrengRes.rects[37].height),
                        EnumManager.strEnumAttrName[kvp.Key] + "：", CommonText.str18leftStyles[14]);
                    //当前提升值
                    GUI.Label(new Rect(StrengRes.rects[42].x, StrengRes.rects[42].y + fDeltaY, StrengRes.rects[42].width, StrengRes.rects[42].height),
                        EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false), CommonText.str20leftStyles[9]);

                    //满级箭头
                    if (targetEquip.iCurStrengLevel >= targetEquip.iMaxStrengLevel)
                    {
                        GUI.DrawTexture(new Rect(StrengRes.rects[18].x, StrengRes.rects[18].y + fDeltaY, StrengRes.rects[18].width, StrengRes.rects[18].height), StrengRes.images[29]);
                        GUI.Label(new Rect(StrengRes.rects[50].x, StrengRes.rects[50].y + fDeltaY, StrengRes.rects[50].width, StrengRes.rects[50].height),
                            EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false), CommonText.str20leftStyles[4]);
                    }

                    iIndex++;
                }
            }

            //下一级箭头与属性值
            if (targetEquip.iCurStrengLevel < targetEquip.iMaxStrengLevel && null != targetEquip.strengAttr_NextLevel)
            {
                // Before max level, the next-level values fill the right column. At level 0 no
                // current list was drawn, so this loop also writes the attribute names and a
                // current value of 0 into the left column.
                int iIndex = 0;
                foreach (KeyValuePair<int, int> kvp in targetEquip.strengAttr_NextLevel)
                {
                    float fDeltaY = iIndex * StrengRes.rects[15].height;

                    //如果当前强化等级为0则绘制属性名与当前值为0
                    if (targetEquip.iCurStrengLevel <= 0)
                    {
                        //属性名
                        GUI.Label(new Rect(StrengRes.rects[37].x, StrengRes.rects[37].y + fDeltaY, StrengRes.rects[37].width, StrengRes.rects[37].height),
                            EnumManager.strEnumAttrName[kvp.Key] + "：", CommonText.str18leftStyles[14]);
                        //当前提升值
                        GUI.Label(new Rect(StrengRes.rects[42].x, StrengRes.rects[42].y + fDeltaY, StrengRes.rects[42].width, StrengRes.rects[42].height),
                            "0", CommonText.str20leftStyles[9]);
                    }


                    //下一等级箭头
                    GUI.DrawTexture(new Rect(StrengRes.rects[18].x, StrengRes.rects[18].y + fDeltaY, StrengRes.rects[18].width, StrengRes.rects[18].height), StrengRes.images[29]);
                    //下一等级值
                    GUI.Label(new Rect(StrengRes.rects[50].x, StrengRes.rects[50].y + fDeltaY, StrengRes.rects[50].width, StrengRes.rects[50].height),
                        EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false), CommonText.str20leftStyles[4]);

                    iIndex++;
                }
            }
           
        }

        GUI.DrawTexture(StrengRes.rects[22], StrengRes.images[12]);
        GUI.Label(StrengRes.rects[1], "消耗材料", CommonText.str16middleStyles[10]);

        GUI.DrawTexture(StrengRes.rects[17], StrengRes.images[17]);
        GUI.DrawTexture(StrengRes.rects[28], StrengRes.images[28]);

        // The cost turns to style 7 when it is more than the player's YinBi, as a warning; event
        // 100 makes the same comparison before sending.
        if (iStrengCostYinBi > PlayerManager.player.iYinBi)
        {
            MyGUI.Label(StrengRes.rects[59], "" + iStrengCostYinBi, CommonText.str16middleStyles[7], 1);
        }
        else
        {
            MyGUI.Label(StrengRes.rects[59], "" + iStrengCostYinBi, CommonText.str16middleStyles[5], 1);
        }

        GUI.Label(StrengRes.rects[56], string.Format("说明：<color={0}>更换装备时强化等级会自动传承，不会有任何损失！</color>", CommonText.strTextColors[7]), CommonText.str16leftStyles[14]);

        // The unequip button returns at once, because targetEquip is expected to change after
        // event 3 and the strengthen button should not be handled in the same frame.
        if (null != targetEquip && targetEquip.id > 0)
        {
            if (MyGUI.Button(StrengRes.rects[6], "展示", CommonStyle.buttonStyle))
            {
                GUIEvent(2);
            }

            if (MyGUI.Button(StrengRes.rects[25], "卸下", CommonStyle.buttonStyle))
            {
                GUIEvent(3);
                return;
            }

            if (MyGUI.Button(StrengRes.rects[5], "强化", CommonStyle.buttonStyle))
            {
                GUIEvent(100);
            }
        }
    }

    #endregion

    #region [Draw Stars]

    /// <summary>
    /// 装备烙星绘制
    /// </summary>
    private void DrawStars()
    {
        // Draws the hit-star tab with the same structure as the strengthen tab: a hint for an
        // empty position, the equipment header, star rows, current and next attributes, cost, and
        // the three action buttons.
        GUI.DrawTexture(HitStarsRes.rects[2], HitStarsRes.images[2]);

        if (null == targetEquip || targetEquip.id <= 0)
        {
            GUI.Label(HitStarsRes.rects[2], string.Format("装备[{0}]\n\n可激活该部位的<color={1}>烙星属性</color>！",EnumManager.strEnumEquipPosition[targetEquip.iPosition], CommonText.strTextColors[3]), CommonText.str30middleStyles[9]);
            return;
        }
        GUI.DrawTexture(HitStarsRes.rects[3], HitStarsRes.images[3]);
        GUI.DrawTexture(HitStarsRes.rects[17], HitStarsRes.images[17]);
        GUI.DrawTexture(HitStarsRes.rects[4], HitStarsRes.images[4]);
        Graphics.DrawTextureWithPixBorder(HitStarsRes.rects[11], HitStarsRes.images[11], 10);

        if (null != targetEquip && targetEquip.id > 0)
        {
            if (null != targetEquip.texPicture)
            {
                GUI.DrawTexture(HitStarsRes.rects[4], targetEquip.texPicture);
            }

            if (GUI.Button(HitStarsRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent(4);
            }

            GUI.Label(HitStarsRes.rects[31], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str24leftStyles[targetEquip.iQuality]);
            GUI.Label(HitStarsRes.rects[32], "已装备", CommonText.str24middleStyles[1]);

            MyGUI.Label(HitStarsRes.rects[21],"详细属性",CommonText.str16middleStyles[10],1);
            // Ten empty star backgrounds are always drawn, one slot width (rects[10].width) apart,
            // and the coloured stars are painted over them.
            for (int i = 0; i < 10; i ++)
            {
                float fItemDelta = i * HitStarsRes.rects[10].width;
                GUI.DrawTexture(new Rect(HitStarsRes.rects[61].x + fItemDelta,HitStarsRes.rects[61].y,HitStarsRes.rects[61].width,HitStarsRes.rects[61].height),HitStarsRes.images[61]);
            }
            // Star level splits into a colour tier and a count within that tier. Level 23 gives
            // tier 2 and count 3, so three tier-2 stars are drawn; level 7 gives tier 0 and seven
            // tier-0 stars.
            int iStarColor = targetEquip.iCurStarsLevel/10;
            int iCurStarsLevel = targetEquip.iCurStarsLevel%10;
            for (int i = 0; i < iCurStarsLevel; i ++)
            {
                float fItemDelta = i * HitStarsRes.rects[10].width;
                GUI.DrawTexture(new Rect(HitStarsRes.rects[61].x + fItemDelta,HitStarsRes.rects[61].y,HitStarsRes.rects[61].width,HitStarsRes.rects[61].height),CommonTexture2.StarsIcon[iStarColor]);
            }
            // From tier 1 upward, the slots after the current count show the previous tier's
            // colour. Level 23 therefore draws slots 3 to 9 with tier-1 stars, so all ten slots
            // stay filled.
            if (iStarColor >= 1)
            {
                for (int i = iCurStarsLevel; i < 10; i ++)
                {
                    float fItemDelta = i * HitStarsRes.rects[10].width;
                    GUI.DrawTexture(new Rect(HitStarsRes.rects[61].x + fItemDelta, HitStarsRes.rects[61].y, HitStarsRes.rects[61].width, HitStarsRes.rects[61].height), CommonTexture2.StarsIcon[iStarColor - 1]);
                }
            }

            GUI.DrawTexture(HitStarsRes.rects[12], HitStarsRes.images[12]);
            // Once the current star level reaches iMaxStarsLevel, the heading switches to the
            // maxed text in style 7 and the next-level list below is skipped.
            if (targetEquip.iCurStarsLevel < targetEquip.iMaxStarsLevel)
            {
                GUI.Label(HitStarsRes.rects[36], "属性提升", CommonText.str16middleStyles[10]);
            }
            else
            {
                GUI.Label(HitStarsRes.rects[36], "已满星", CommonText.str16middleStyles[7]);
            }

            if (targetEquip.iCurStarsLevel > 0 && null != targetEquip.starsAttr)
            {
                int iIndex = 0;
                foreach (KeyValuePair<int, int> kvp in targetEquip.starsAttr)
                {
                    float fDeltaY = iIndex * HitStarsRes.rects[15].height;
                    //属性名
                    GUI.Label(new Rect(HitStarsRes.rects[58].x, HitStarsRes.rects[58].y + fDeltaY, HitStarsRes.rects[58].width, HitStarsRes.rects[58].height),
                        EnumManager.strEnumAttrName[kvp.Key] + "：", CommonText.str18leftStyles[14]);
                    //当前提升值
                    GUI.Label(new Rect(HitStarsRes.rects[38].x, HitStarsRes.rects[38].y + fDeltaY, HitStarsRes.rects[38].width, HitStarsRes.rects[38].height),
                        EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false), CommonText.str20leftStyles[9]);

                    //满级箭头
                    if (targetEquip.iCurStarsLevel >= targetEquip.iMaxStarsLevel)
                    {
                        GUI.DrawTexture(new Rect(HitStarsRes.rects[30].x, HitStarsRes.rects[30].y + fDeltaY, HitStarsRes.rects[30].width, HitStarsRes.rects[30].height), HitStarsRes.images[30]);
                        GUI.Label(new Rect(HitStarsRes.rects[50].x, HitStarsRes.rects[50].y + fDeltaY, HitStarsRes.rects[50].width, HitStarsRes.rects[50].height),
                            EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false), CommonText.str20leftStyles[4]);
                    }

                    iIndex++;
                }
            }

            if (targetEquip.iCurStarsLevel < targetEquip.iMaxStarsLevel && null != targetEquip.starsAttr_NextLevel)
            {
                int iIndex = 0;
                foreach (KeyValuePair<int, int> kvp in targetEquip.starsAttr_NextLevel)
                {
                    float fDeltaY = iIndex * HitStarsRes.rects[15].height;

                    //如果当前烙星等级为0则绘制属性名与当前值为0
                    if (targetEquip.iCurStarsLevel <= 0)
                    {
                        //属性名
                        GUI.Label(new Rect(HitStarsRes.rects[58].x, HitStarsRes.rects[58].y + fDeltaY, HitStarsRes.rects[58].width, HitStarsRes.rects[58].height),
                            EnumManager.strEnumAttrName[kvp.Key] + "：", CommonText.str18leftStyles[14]);
                        //当前提升值
                        GUI.Label(new Rect(HitStarsRes.rects[38].x, HitStarsRes.rects[38].y + fDeltaY, HitStarsRes.rects[38].width, HitStarsRes.rects[38].height),
                            "0", CommonText.str20leftStyles[9]);
                    }


                    //下一等级箭头
                    GUI.DrawTexture(new Rect(HitStarsRes.rects[30].x, HitStarsRes.rects[30].y + fDeltaY, HitStarsRes.rects[30].width, HitStarsRes.rects[30].height), HitStarsRes.images[30]);
                    //下一等级值
                    GUI.Label(new Rect(HitStarsRes.rects[50].x, HitStarsRes.rects[50].y + fDeltaY, HitStarsRes.rects[50].width, HitStarsRes.rects[50].height),
                       EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false), CommonText.str20leftStyles[4]);

                    iIndex++;
                }
            }

        }

        // The total rate comes from DressEquipDevelop through FoundHitStarsBase, and the added
        // rate is the table's bonus per failed attempt; both are printed as percentages with two
        // decimals.
        GUI.Label(HitStarsRes.rects[54], string.Format("成功率：<color={0}>{1}%</color>（失败一次+{2}%）", CommonText.strTextColors[6], (fHitStarTotalRate * 100).ToString("F2"), (fHitStarAddRate * 100).ToString("F2")), CommonText.str16leftStyles[13]);

        GUI.DrawTexture(HitStarsRes.rects[22], HitStarsRes.images[12]);
        GUI.Label(HitStarsRes.rects[37], "消耗材料", CommonText.str16middleStyles[10]);
        GUI.DrawTexture(HitStarsRes.rects[29], HitStarsRes.images[29]);
        GUI.DrawTexture(HitStarsRes.rects[57], HitStarsRes.images[57]);

        if (iHitStarsCostYinBi > PlayerManager.player.iYinBi)
        {
            MyGUI.Label(HitStarsRes.rects[59], "" + iHitStarsCostYinBi, CommonText.str16middleStyles[7], 1);
        }
        else
        {
            MyGUI.Label(HitStarsRes.rects[59], "" + iHitStarsCostYinBi, CommonText.str16middleStyles[4], 1);
        }

        // The material slot is shown only when a real item is cached. Its label reads
        // owned/needed, because iMaxStack holds the package count and iCurStack the required
        // count, as SetHitStarPorps sets them.
        if (null != hitStarCostProps && hitStarCostProps.iPropsId > 0)
        {
            GUI.DrawTexture(HitStarsRes.rects[39], HitStarsRes.images[29]);
            if (null != hitStarCostProps.texPicture)
            {
                GUI.DrawTexture(HitStarsRes.rects[39], hitStarCostProps.texPicture);
            }

            // The label turns to style 7 when more material is needed than the package holds.
            if (hitStarCostProps.iCurStack > hitStarCostProps.iMaxStack)
            {
                MyGUI.Label(HitStarsRes.rects[60], hitStarCostProps.iMaxStack + "/" + hitStarCostProps.iCurStack, CommonText.str16middleStyles[7], 1);
            }
            else
            {
                MyGUI.Label(HitStarsRes.rects[60], hitStarCostProps.iMaxStack + "/" + hitStarCostProps.iCurStack, CommonText.str16middleStyles[4], 1);
            }

            if (GUI.Button(HitStarsRes.rects[39], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent(201);
            }
        }
        else
        {
            // With no material item cached, an empty slot with a count of 0 is drawn and cannot be
            // clicked.
            GUI.DrawTexture(HitStarsRes.rects[39], HitStarsRes.images[29]);
            MyGUI.Label(HitStarsRes.rects[60], "0", CommonText.str16middleStyles[4], 1);
        }
        GUI.Label(HitStarsRes.rects[56], string.Format("说明：<color={0}>更换装备时星痕会自动传承，不会有任何损失！</color>", CommonText.strTextColors[7]), CommonText.str16leftStyles[14]);

        if (null != targetEquip && targetEquip.id > 0)
        {
            if (MyGUI.Button(HitStarsRes.rects[6], "展示", CommonStyle.buttonStyle))
            {
                GUIEvent(2);
            }

            if (MyGUI.Button(HitStarsRes.rects[25], "卸下", CommonStyle.buttonStyle))
            {
                GUIEvent(3);
                return;
            }

            if (MyGUI.Button(HitStarsRes.rects[5], "烙星", CommonStyle.buttonStyle))
            {
                GUIEvent(200);
            }
        }
    }
    #endregion

    #region [Draw FengLing]

    /// <summary>
    /// 装备封灵绘制
    /// </summary>
    private void DrawFengLing()
    {
        // Draws the FengLing tab. aFengLingAttr[0] holds the pending value that can be extracted
        // or placed, and indices 1 and up are the equipment's holes, one row each.
        GUI.DrawTexture(FengLingRes.rects[2], FengLingRes.images[2]);

        if (null == targetEquip || targetEquip.id <= 0)
        {
            GUI.Label(FengLingRes.rects[2], string.Format("装备[{0}]\n\n可激活该部位的<color={1}>封灵属性</color>！", EnumManager.strEnumEquipPosition[targetEquip.iPosition], CommonText.strTextColors[2]), CommonText.str30middleStyles[9]);
            return;
        }

        GUI.DrawTexture(FengLingRes.rects[60], FengLingRes.images[60]);
        GUI.DrawTexture(FengLingRes.rects[63], FengLingRes.images[63]);
        GUI.DrawTexture(FengLingRes.rects[4], FengLingRes.images[4]);

        if (null != targetEquip && targetEquip.id > 0)
        {
            if (null != targetEquip.texPicture)
            {
                GUI.DrawTexture(FengLingRes.rects[4], targetEquip.texPicture);
            }

            if (GUI.Button(FengLingRes.rects[4], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent(4);
            }

            GUI.Label(FengLingRes.rects[31], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str24leftStyles[targetEquip.iQuality]);
            GUI.Label(FengLingRes.rects[32], "已装备", CommonText.str24middleStyles[1]);
            MyGUI.Label(FengLingRes.rects[61], "详细属性", CommonText.str16middleStyles[10], 1);
        }

        // Shows the player's current LingQi, which event 303 compares against the upgrade cost.
        GUI.Label(FengLingRes.rects[36], "当前拥有灵气：" + PlayerManager.player.iLingQi, CommonText.str20leftStyles[10]);

        GUI.DrawTexture(FengLingRes.rects[11], FengLingRes.images[11]);
        //装备灵性开孔展示
        if (null != targetEquip.aFengLingAttr && targetEquip.aFengLingAttr.Length > 1)
        {
            // Hole rows start at index 1 but are laid out from row 0, so fDeltaY uses i - 1. Null
            // entries are skipped, but their row space stays reserved.
            for (int i = 1; i < targetEquip.aFengLingAttr.Length; i++)
            {
                float fDeltaY = (i - 1) * FengLingRes.rects[35].height;
                if (null == targetEquip.aFengLingAttr[i])
                {
                    continue;
                }

                // A hole whose open level is above the player's level shows only the level needed
                // and offers no button.
                if (targetEquip.aFengLingAttr[i].iOpenHoleNeedLevel > PlayerManager.player.iLevel)
                {
                    GUI.DrawTexture(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + fDeltaY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), FengLingRes.images[12]);
                    string str = string.Format("角色达到{0}级开放", targetEquip.aFengLingAttr[i].iOpenHoleNeedLevel);
                    GUI.Label(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + fDeltaY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), str, CommonText.str18middleStyles[7]);
                }
                else if (targetEquip.aFengLingAttr[i].iType > 0)
                {
                    GUI.Label(new Rect(FengLingRes.rects[38].x, FengLingRes.rects[38].y + fDeltaY, FengLingRes.rects[38].width, FengLingRes.rects[38].height), "灵性等级：", CommonText.str20leftStyles[9]);
                    int iCurLevel = targetEquip.aFengLingAttr[i].iLevel;
                    int iMaxLevel = targetEquip.aFengLingAttr[i].iMaxLevel;
                    GUI.Label(new Rect(FengLingRes.rects[42].x, FengLingRes.rects[42].y + fDeltaY, FengLingRes.rects[42].width, FengLingRes.rects[42].height), iCurLevel + "/" + iMaxLevel, CommonText.str20leftStyles[5]);

                    GUI.DrawTexture(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + fDeltaY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), FengLingRes.images[12]);

                    //获得灵性字符串.
                    string attrName = EnumManager.GetAttrString((EnumManager.EnumAttrType)targetEquip.aFengLingAttr[i].iType, targetEquip.aFengLingAttr[i].iValue, true, false);
                    int iAttrQuality = targetEquip.aFengLingAttr[i].iQuality;
                    GUI.Label(new Rect(FengLingRes.rects[46].x, FengLingRes.rects[46].y + fDeltaY, FengLingRes.rects[46].width, FengLingRes.rects[46].height), attrName, CommonText.str18leftStyles[iAttrQuality]);

                    // A filled hole offers replacement while slot 0 holds a pending value (type >
                    // 0) and upgrading otherwise. Both paths record the hole index before raising
                    // the event.
                    if (targetEquip.aFengLingAttr[0].iType > 0)
                    {
                        if (MyGUI.Button(new Rect(FengLingRes.rects[27].x, FengLingRes.rects[27].y + fDeltaY, FengLingRes.rects[27].width, FengLingRes.rects[27].height), "替换", CommonStyle.buttonStyle35))
                        {
                            iFengLingHole = i;
                            GUIEvent(302);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(new Rect(FengLingRes.rects[27].x, FengLingRes.rects[27].y + fDeltaY, FengLingRes.rects[27].width, FengLingRes.rects[27].height), "升级", CommonStyle.buttonStyle11))
                        {
                            iFengLingHole = i;
                            iFengLingCurSelectLevel = iCurLevel;
                            GUIEvent(303);
                        }
                        // The red dot reuses the strengthen layout's dot image, placed at the
                        // upgrade button's top-right corner and raised by half its own height.
                        if (targetEquip.aFengLingAttr[i].isCanLevelUp)
                        {
                            GUI.DrawTexture(new Rect(FengLingRes.rects[27].x + FengLingRes.rects[27].width - StrengRes.rects[3].width, FengLingRes.rects[27].y + fDeltaY - StrengRes.rects[3].height / 2, StrengRes.rects[3].width, StrengRes.rects[3].height), StrengRes.images[3]);
                        }
                    }
                }
                else
                {
                    // An empty open hole can only be filled, so its button appears only when slot
                    // 0 has a pending value.
                    GUI.DrawTexture(new Rect(FengLingRes.rects[12].x, FengLingRes.rects[12].y + fDeltaY, FengLingRes.rects[12].width, FengLingRes.rects[12].height), FengLingRes.images[12]);

                    if (targetEquip.aFengLingAttr[0].iType > 0)
                    {
                        if (MyGUI.Button(new Rect(FengLingRes.rects[27].x, FengLingRes.rects[27].y + fDeltaY, FengLingRes.rects[27].width, FengLingRes.rects[27].height), "封灵", CommonStyle.buttonStyle))
                        {
                            iFengLingHole = i;
                            GUIEvent(302);
                        }
                    }
                }
            }
        }

        GUI.DrawTexture(FengLingRes.rects[29], FengLingRes.images[29]);
        Graphics.DrawFlashTexture(FengLingRes.rects[47], FengLingRes.images[47]);

        GUI.DrawTexture(FengLingRes.rects[24], FengLingRes.images[12]);
        // The bottom panel follows slot 0. With a pending value it shows that value and the LingQi
        // its extraction gives; without one it shows today's JuLing count and the JinBi cost,
        // warning in style 7 when the player has too little.
        if (null != targetEquip.aFengLingAttr && targetEquip.aFengLingAttr.Length > 0 && null != targetEquip.aFengLingAttr[0])
        {
            if (targetEquip.aFengLingAttr[0].iType > 0)
            {
                GUI.Label(FengLingRes.rects[57], strCurGetLingXing, CommonText.str18middleStyles[0]);
                GUI.Label(FengLingRes.rects[58], "提炼获得灵气：", CommonText.str20leftStyles[10]);
                GUI.DrawTexture(FengLingRes.rects[10], FengLingRes.images[12]);
                GUI.DrawTexture(FengLingRes.rects[22], CommonTexture2.EconomicIcon[6]);
                GUI.Label(FengLingRes.rects[59], "" + iFengLingGetLingQi, CommonText.str20leftStyles[5]);
            }
            else
            {
                GUI.Label(FengLingRes.rects[58], string.Format("今日已聚灵<color={0}>{1}</color>次", CommonText.strTextColors[1], EquipmentManager.iJuLingCiShu), CommonText.str20leftStyles[10]);
                GUI.DrawTexture(FengLingRes.rects[10], FengLingRes.images[12]);
                GUI.DrawTexture(FengLingRes.rects[22], FengLingRes.images[22]);

                if (EquipmentManager.iJuLingJinBi > PlayerManager.player.iJinBi)
                {
                    GUI.Label(FengLingRes.rects[59], "" + EquipmentManager.iJuLingJinBi, CommonText.str20leftStyles[7]);
                }
                else
                {
                    GUI.Label(FengLingRes.rects[59], "" + EquipmentManager.iJuLingJinBi, CommonText.str20leftStyles[5]);
                }

            }
        }

        GUI.Label(FengLingRes.rects[56], string.Format("说明：属性品质分<color={0}>绿</color>.<color={1}>蓝</color>.<color={2}>紫</color>.<color={3}>橙</color>.<color={4}>金</color>5等，<color={5}>金色</color>最高。<color={6}>更换装备时封灵属性不会有任何损失！</color>",
            CommonText.strTextColors[1], CommonText.strTextColors[2], CommonText.strTextColors[3], CommonText.strTextColors[4], CommonText.strTextColors[5],
            CommonText.strTextColors[5], CommonText.strTextColors[7]), CommonText.str16leftStyles[14]);

        if (null != targetEquip && targetEquip.id > 0)
        {
            if (MyGUI.Button(FengLingRes.rects[6], "展示", CommonStyle.buttonStyle))
            {
                GUIEvent(2);
            }

            if (MyGUI.Button(FengLingRes.rects[25], "卸下", CommonStyle.buttonStyle))
            {
                GUIEvent(3);
                return;
            }

            // The main button follows the same slot 0 split. Extraction raises event 3010 for
            // quality at or above iEnumQuality[3] and event 301 below it; with no pending value,
            // the JuLing button raises event 300.
            if (null != targetEquip.aFengLingAttr && targetEquip.aFengLingAttr.Length > 0 && null != targetEquip.aFengLingAttr[0])
            {
                if (targetEquip.aFengLingAttr[0].iType > 0)
                {
                    if (targetEquip.aFengLingAttr[0].iQuality >= EnumManager.iEnumQuality[3])
                    {
                        if (MyGUI.Button(FengLingRes.rects[5], "提炼", CommonStyle.buttonStyle35))
                        {
                            GUIEvent(3010);
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(FengLingRes.rects[5], "提炼", CommonStyle.buttonStyle35))
                        {
                            GUIEvent(301);
                        }
                    }

                }
                else
                {
                    if (MyGUI.Button(FengLingRes.rects[5], "聚灵", CommonStyle.buttonStyle))
                    {
                        GUIEvent(300);
                    }
                }
            }

        }
    }

    #endregion

    #region [Draw Stones]

    /// <summary>
    /// 装备宝石绘制
    /// </summary>
    private void DrawStones()
    {
        // Draws the stones tab: the equipment header, one column for each embedded stone with its
        // attributes, the scrollable package grid, a description line and the action buttons
        // chosen by the current selection.
        GUI.DrawTexture(StonesRes.rects[2], StonesRes.images[2]);

        if (null == targetEquip || targetEquip.id <= 0)
        {
            GUI.Label(StonesRes.rects[2], string.Format("装备[{0}]\n\n可激活该部位的<color={1}>宝石属性</color>！", EnumManager.strEnumEquipPosition[targetEquip.iPosition], CommonText.strTextColors[1]), CommonText.str30middleStyles[9]);
            return;
        }
        GUI.Label(StonesRes.rects[6], "Lv." + targetEquip.iPropsLevel + targetEquip.strName, CommonText.str18leftStyles[targetEquip.iQuality]);
        GUI.DrawTexture(StonesRes.rects[31], StonesRes.images[31]);

        if (null != targetEquip.texPicture)
        {
            GUI.DrawTexture(StonesRes.rects[31], targetEquip.texPicture);
        }

        if (GUI.Button(StonesRes.rects[31], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(4);
        }

        MyGUI.Label(StonesRes.rects[35],"详细属性",CommonText.str16middleStyles[10],1);
        GUI.DrawTexture(StonesRes.rects[4], StonesRes.images[4]);
        GUI.DrawTexture(StonesRes.rects[32], StonesRes.images[32]);
        GUI.DrawTexture(StonesRes.rects[33], StonesRes.images[32]);
        GUI.DrawTexture(StonesRes.rects[34], StonesRes.images[32]);
        GUI.DrawTexture(StonesRes.rects[61], StonesRes.images[32]);

        //绘制与宝石属性.
        if (null != targetEquip.aStonesAttr)
        {
            // Each stone slot is shifted right by one rects[27] width for its index. Empty or
            // unset slots are skipped, so they have no button and cannot be selected.
            for (int i = 0; i < targetEquip.aStonesAttr.Length; i++)
            {
                float fDelta = i * StonesRes.rects[27].width;

                if (null == targetEquip.aStonesAttr[i] || targetEquip.aStonesAttr[i].iPropsId <= 0)
                {
                    continue;
                }

                if (null != targetEquip.aStonesAttr[i].texIcon)
                {
                    //宝石图标.
                    GUI.DrawTexture(new Rect(StonesRes.rects[23].x + fDelta, StonesRes.rects[23].y, StonesRes.rects[23].width, StonesRes.rects[23].height), targetEquip.aStonesAttr[i].texIcon);
                }
                // The highlight appears only while an embedded stone is selected, so an equal
                // package index does not light up an embedded slot.
                if (i == iSelectStoneIndex && isSelectInsert)
                {
                    GUI.DrawTexture(new Rect(StonesRes.rects[66].x + fDelta, StonesRes.rects[66].y, StonesRes.rects[66].width, StonesRes.rects[66].height), StonesRes.images[66]);
                }

                if (GUI.Button(new Rect(StonesRes.rects[23].x + fDelta, StonesRes.rects[23].y, StonesRes.rects[23].width, StonesRes.rects[23].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectStoneIndex = i;
                    //选择已镶嵌宝石
                    GUIEvent(400);
                }

                // Every attribute label of a stone is drawn into the same rects[28] box for that
                // column, with the name and value on two lines.
                if (null != targetEquip.aStonesAttr[i].dicAttr && targetEquip.aStonesAttr[i].dicAttr.Count > 0)
                {
                    GUI.DrawTexture(new Rect(StonesRes.rects[29].x + fDelta, StonesRes.rects[29].y, StonesRes.rects[29].width, StonesRes.rects[29].height), StonesRes.images[29]);

                    //宝石属性
                    int iTypeIndex = 0;
                    foreach (KeyValuePair<int, int> kvp in targetEquip.aStonesAttr[i].dicAttr)
                    {
                        float fZoneDelta = iTypeIndex * StonesRes.rects[28].height;
                        string strTagName = EnumManager.strEnumAttrName[kvp.Key];
                        string strAttrValue = EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false);

                        GUI.Label(new Rect(StonesRes.rects[28].x + fDelta, StonesRes.rects[28].y, StonesRes.rects[28].width, StonesRes.rects[28].height), string.Format("<color={0}>{1}</color>\n+<color={2}>{3}</color>", CommonText.strTextColors[4], strTagName, CommonText.strTextColors[1], strAttrValue), CommonText.str16middleStyles[0]);

                        iTypeIndex++;
                    }

                }
            }
        }

        Graphics.DrawTextureWithPixBorder(StonesRes.rects[11], StonesRes.images[11], 10);

        // The package grid is drawn only when stones were found; otherwise a message invites the
        // player to buy, and a click on it raises event 405.
        if (null != aPackageStones && aPackageStones.Length > 0)
        {
            GUI.BeginGroup(StonesRes.rects[26]);
            {
                // The outer group clips to rects[26], and the inner group, moved by fSliderY,
                // scrolls. Slot rects therefore subtract rects[26].x and y to become relative to
                // the group.
                GUI.BeginGroup(new Rect(0, fSliderY, StonesRes.rects[26].width, fTotalHeight));
                {
                    for (int i = 0; i < iDrawBGCount; i++)
                    {
                        // Slot position comes from its index in rows of four; integer division
                        // gives the row. Index 6 is column 2, row 1, so it sits two slot widths
                        // right and one slot height down.
                        float fDeltaX = (i % iPerLineCount) * StonesRes.rects[46].width;
                        float fDeltaY = ((i - (i % iPerLineCount)) / iPerLineCount) * StonesRes.rects[46].height;

                        Rect rectIconBG = new Rect(StonesRes.rects[10].x - StonesRes.rects[26].x + fDeltaX, StonesRes.rects[10].y - StonesRes.rects[26].y + fDeltaY, StonesRes.rects[10].width, StonesRes.rects[10].height);
                        Rect rectNum = new Rect(StonesRes.rects[22].x - StonesRes.rects[26].x + fDeltaX, StonesRes.rects[22].y - StonesRes.rects[26].y + fDeltaY, StonesRes.rects[22].width, StonesRes.rects[22].height);

                        GUI.DrawTexture(rectIconBG, StonesRes.images[10]);

                        // Slots past the last stone are padding: they get the empty background
                        // only, with no icon or button.
                        if (i >= aPackageStones.Length)
                        {
                            continue;
                        }

                        if (null == aPackageStones[i])
                        {
                            continue;
                        }

                        GUI.DrawTexture(rectIconBG, CommonTexture2.PropsColorBGSquare[aPackageStones[i].iQuality]);

                        if (null != aPackageStones[i].texPicture)
                        {
                            GUI.DrawTexture(rectIconBG, aPackageStones[i].texPicture);

                        }
                        // Stack counts above 1 are drawn three times, offset by +1 and -1 in style
                        // 8 under a style 0 copy, which gives the number an outline.
                        if (aPackageStones[i].iCurStack > 1)//绘制物品堆叠数量
                        {
                            GUI.Label(new Rect(rectNum.x + 1, rectNum.y + 1, rectNum.width, rectNum.height), "" + aPackageStones[i].iCurStack, CommonText.str20lowerrightStyles[8]);
                            GUI.Label(new Rect(rectNum.x - 1, rectNum.y - 1, rectNum.width, rectNum.height), "" + aPackageStones[i].iCurStack, CommonText.str20lowerrightStyles[8]);
                            GUI.Label(rectNum, "" + aPackageStones[i].iCurStack, CommonText.str20lowerrightStyles[0]);
                        }

                        if (!aPackageStones[i].isCanBeUse)
                        {
                            GUI.DrawTexture(rectIconBG, CommonTexture2.CannotUseSquare);
                        }

                        // A press selects the stone only when sliderControl.IsClick also holds,
                        // which ties selection to the slider's own click state as well as to the
                        // button.
                        if (GUI.Button(rectIconBG, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                        {
                            iSelectStoneIndex = i;
                            GUIEvent(401);
                        }

                        if (isSelectPackage && iSelectStoneIndex == i)
                        {
                            GUI.DrawTexture(rectIconBG, CommonTexture2.SelectFrameSquare);
                        }
                    }
                }
                GUI.EndGroup();
            }
            GUI.EndGroup();
            GUI.DrawTexture(StonesRes.rects[45], StonesRes.images[45]);
            // The scroll bar is drawn only when the slider reports it needs one, using the
            // slider's own rect.
            if (sliderControl.IsNeedDrawBar)
            {
                GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
        else
        {
            // With no stones found, the whole grid area becomes a single invisible button that
            // raises event 405.
            GUI.DrawTexture(StonesRes.rects[21], StonesRes.images[21]);
            string str = string.Format("你的背包中没有宝石\n\n<color={0}>点击前往购买</color>\n\nO(∩_∩)O", CommonText.strTextColors[1]);
            GUI.Label(StonesRes.rects[3], str, CommonText.str26middleStyles[0]);

            if (GUI.Button(StonesRes.rects[3], string.Empty, GUIStyle.none))
            {
                GUIEvent(405);
            }
        }

        // Until a stone is selected, a fixed rule line is shown; after that, strCurShowDes holds
        // the name, attributes and description built by event 400 or 401.
        if (!isSelectInsert && !isSelectPackage)
        {
            GUI.Label(StonesRes.rects[13], string.Format("说明：同种颜色的宝石只能镶嵌1颗！<color={0}>更换装备时宝石属性会自动加成给新的装备，没有任何损失！</color>", CommonText.strTextColors[7]), CommonText.str16leftStyles[14]);
        }
        else
        {
            GUI.Label(StonesRes.rects[13], strCurShowDes, CommonText.str16leftStyles[0]);
        }

        GUI.DrawTexture(StonesRes.rects[63], StonesRes.images[63]);

        if (null != targetEquip && targetEquip.id > 0)
        {
            // With an embedded stone selected, the removal cost is shown in the currency given by
            // iRemoveCostMoneyType and turns style 7 when it is above the player's value in that
            // currency.
            if (isSelectInsert)//选择已镶嵌宝石的按钮组
            {
                GUI.DrawTexture(StonesRes.rects[67], StonesRes.images[67]);
                GUI.Label(StonesRes.rects[25], "消耗：", CommonText.str22leftStyles[12]);
                GUI.DrawTexture(StonesRes.rects[57], CommonTexture2.EconomicIcon[iRemoveCostMoneyType]);

                if (iRemoveStonesCost > PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iRemoveCostMoneyType))
                {
                    GUI.Label(StonesRes.rects[58], "" + iRemoveStonesCost, CommonText.str20leftStyles[7]);
                }
                else
                {
                    GUI.Label(StonesRes.rects[58], "" + iRemoveStonesCost, CommonText.str20leftStyles[0]);
                }

                if (MyGUI.Button(StonesRes.rects[5], "摘除", CommonStyle.buttonStyle))
                {
                    GUIEvent(402);
                }

            }
            else if (isSelectPackage)//选择包裹中的宝石按钮组
            {
                // During composing, compose and insert are drawn grey and their return values are
                // ignored, so clicking them does nothing.
                if (isOpenStoneCompose)
                {

                    MyGUI.Button(StonesRes.rects[52], "合成", CommonStyle.buttonGrayStyle);
                    MyGUI.Button(StonesRes.rects[53], "镶嵌", CommonStyle.buttonGrayStyle);
                }
                else
                {
                    if (MyGUI.Button(StonesRes.rects[52], "合成", CommonStyle.buttonStyle))
                    {
                        GUIEvent(404);
                    }

                    if (MyGUI.Button(StonesRes.rects[53], "镶嵌", CommonStyle.buttonStyle))
                    {
                        GUIEvent(403);
                    }

                }
            }
            else
            {
                MyGUI.Button(StonesRes.rects[52], "合成", CommonStyle.buttonGrayStyle);
                MyGUI.Button(StonesRes.rects[53], "镶嵌", CommonStyle.buttonGrayStyle);
            }
        }
    }
    #endregion

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    #region [Event Process]


    /// <summary>
    /// Central handler for every numbered event from the draw methods. Event ids are grouped by
    /// tab: 0 tab switch, 2 to 4 shared, 100 strengthen, 200 and 201 hit stars, 300 to 303 and 3010
    /// FengLing, 400 to 405 stones.
    /// </summary>
    public void GUIEvent(int eventType)
    {//注意：每次输入事件之后更新当前的事件类型.
        // The event type is stored on the GUI manager before the focus and guide checks, so it is
        // recorded even when the event is then dropped.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        // The guide manager can block any UI event here; in that case no sound plays and no state
        // changes.
        if (!Control.myGuideManager.CanTriggerUiEvent())//添加新手UI事件控制判断
        {
            return;
        }

        // Tab switches play their own sound, and every other accepted event plays the generic
        // click sound.
        if (eventType == 0)//Tag切换声音.
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan");//
        }
        else
        {
            Control.audioManager.PlaySound("yx_ui_dianji");//
        }

        // Commits the grid's selection as the shown tab and reloads package stones, which does
        // work only when the new tab is stones.
        if (eventType == 0)
        {
            iStoreSelectGrid = iGridIndex;
            //切换显示界面.
            InitStonesFromPackage();
        }
        else if (eventType == 1)
        {
            //无数据.
        }

        #region [各个界面的共有事件]

        if (eventType == 2)//展示
        {
            // Adds the equipment's registered item info to the chat input and opens the chat
            // window.
            ChatMainGUI.Instance.InputContent += ChatSystemGUI.RegistPropInfo(targetEquip);
            Control.guiManager.OpenGUI(ChatMainGUI.Instance);
        }
        else if (eventType == 3)//卸装
        {
            // Passes -1 as the third argument to ChangeEquipment for this position.
            Control.equipmentManager.ChangeEquipment(true, targetEquip.iPosition, -1);
        }
        else if (eventType == 4)
        {//属性提示框
            Control.guiManager.OpenGUI(new PropsInfoGUI(targetEquip));
        }
        #endregion


        if (eventType == 100)//装备强化
        {
            // Required player level is checked before YinBi, so a player short of both sees only
            // the level tip; each failure opens a tip and sends nothing.
            if (iStrengNeedPlayerLevel > PlayerManager.player.iLevel)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("角色达到{0}级才能继续强化！", iStrengNeedPlayerLevel), CommonText.textColors[7]));
                return;
            }

            if (iStrengCostYinBi > PlayerManager.player.iYinBi)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "银币不足！", CommonText.textColors[7]));
                return;
            }

            Control.equipmentManager.StrengthenEquipment(true, targetEquip.iPosition);
        }
        else if (eventType == 200)//装备烙星
        {

            // Uses the same check order as strengthening, with values from the hit-star table row
            // cached by FoundHitStarsBase.
            if (iHitStarNeedPlayerLevel > PlayerManager.player.iLevel)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("角色达到{0}级才能继续烙星！", iHitStarNeedPlayerLevel), CommonText.textColors[7]));
                return;
            }

            if (iHitStarsCostYinBi > PlayerManager.player.iYinBi)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "银币不足！", CommonText.textColors[7]));
                return;
            }

            Control.equipmentManager.HitStars(true, targetEquip.iPosition);
        }
        else if (eventType == 201)//查询材料
        {
            // Opens the info window for the cached material with the props-drop menu button set.
            PropsInfoGUI gui = new PropsInfoGUI(hitStarCostProps);
            gui.SetMenuBtn(EnumMenu.PropsDrop);
            Control.guiManager.OpenGUI(gui);
        }
        else if (eventType == 300)//有灵气聚灵
        {
            //请求封灵数据.
            Control.equipmentManager.EquipJuLing(true, targetEquip.iPosition);
        }
        else if (eventType == 301)//提炼灵气
        {
            //询问是否提炼
            string strPrompt = string.Format("是否将[{0}]\n\n提炼成{1}点灵气？", strCurGetLingXing, iFengLingGetLingQi);
            // The question receives only the equipment position; the prompt text is built from the
            // cached pending value string and LingQi amount.
            FengLingTiLianQuestion question = new FengLingTiLianQuestion();//封灵提炼类
            question.SetData(targetEquip.iPosition);//传入当前装备位置信息
            QuestionGUI gui = new QuestionGUI(strPrompt, question, true, -1f, true);
            Control.guiManager.OpenGUI(gui);
        }
        else if (eventType == 3010)//提炼灵气 无确认界面
        {
            //询问是否提炼
            string strPrompt = string.Format("是否将[{0}]\n\n提炼成{1}点灵气？", strCurGetLingXing, iFengLingGetLingQi);
            FengLingTiLianQuestion question = new FengLingTiLianQuestion();//封灵提炼类
            // Unlike event 301, this first drops the question's ToString key from
            // Config.listWithOutQuestion, so the entry is gone before the confirmation dialog
            // opens.
            if (Config.listWithOutQuestion.Contains(question.ToString()))
            {
                Config.listWithOutQuestion.Remove(question.ToString());
            }
            question.SetData(targetEquip.iPosition);//传入当前装备位置信息
            QuestionGUI gui = new QuestionGUI(strPrompt, question, true, -1f, true);
            Control.guiManager.OpenGUI(gui);
        }
        else if (eventType == 302)//封灵或替换
        {
            // Refreshes the target hole's type, quality and text before deciding. An empty target
            // hole (type 0) sends the request at once without a dialog.
            FoundFengLingTargetInfo(targetEquip.iPosition, iFengLingHole);
            bool isNeedConfim = false;
            //当待封入的灵性为0时不需要显示确认框.
            if (iTargetLingXingType != 0)
            {
                // Confirmation is asked when the hole's value is a different type, or the same
                // type with higher quality than the pending one. For example, hole type 5 quality
                // 3 against pending type 5 quality 2 asks; pending quality 4 sends directly.
                if (iCurGetLingXingType != iTargetLingXingType)
                {
                    isNeedConfim = true;
                }

                if (iCurGetLingXingType == iTargetLingXingType)
                {
                    if (iCurGetLingXingQuality < iTargetLingXingQuality)
                    {
                        isNeedConfim = true;
                    }
                }
            }
            if (isNeedConfim)
            {
                string strPrompt = string.Empty;
                // The prompt names both values when the hole has a text to show, and only the
                // pending value otherwise.
                if (strTargetLingXing != string.Empty)
                {
                    strPrompt = string.Format("是否将[{0}]\n\n替换成[{1}]?", strTargetLingXing, strCurGetLingXing);
                }
                else
                {
                    strPrompt = string.Format("是否将[{0}]封入该孔中?", strCurGetLingXing);
                }

                FengLingQuestion question = new FengLingQuestion();
                question.SetData(targetEquip.iPosition, iFengLingHole);
                QuestionGUI gui = new QuestionGUI(strPrompt, question, false, -1f, true);
                Control.guiManager.OpenGUI(gui);
            }
            else
            {
                //期待接收网络数据...
                Control.equipmentManager.EquipFengLing(true, targetEquip.iPosition, iFengLingHole);
            }
        }
        else if (eventType == 303)//聚灵升级
        {
            // Costs are looked up by the hole's current level. When no LingQi row exists the cost
            // stays 0, and the request is sent with no level or LingQi checks and no dialog.
            FoundFengLingLevelInfo(iFengLingCurSelectLevel);
            if (iFengLingLevelUpNeedLingQi == 0)//灵性达到最高等级
            {
                //期待接收网络数据...
                Control.equipmentManager.LevelUpLingXing(true, targetEquip.iPosition, iFengLingHole);
            }
            else
            {
                // Player level is checked before LingQi, and each failure shows a tip and stops
                // before the confirmation dialog.
                if (PlayerManager.player.iLevel < iFengLingLevelUpNeedLevel)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("升级需求角色达到{0}级！", iFengLingLevelUpNeedLevel), CommonText.textColors[7]));
                    return;
                }

                if (PlayerManager.player.iLingQi < iFengLingLevelUpNeedLingQi)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("升级需求{0}灵气！", iFengLingLevelUpNeedLingQi), CommonText.textColors[7]));
                    return;
                }

                string strPrompt = string.Format("是否消耗<color={0}>{1}</color>灵气，提升该灵性等级?", CommonText.strTextColors[1], iFengLingLevelUpNeedLingQi);
                FengLingLevelUpQuestion question = new FengLingLevelUpQuestion();
                question.SetData(targetEquip.iPosition, iFengLingHole);
                QuestionGUI gui = new QuestionGUI(strPrompt, question, true, -1f, true);
                Control.guiManager.OpenGUI(gui);
            }
        }
        else if (eventType == 400)//选择已镶嵌宝石
        {
            //添加选择框.
            isSelectInsert = true;
            // The two selection flags are kept exclusive, so only one button group and one
            // highlight show in DrawStones.
            isSelectPackage = false;

            //保存宝石信息.
            string str = string.Empty;
            if (null != targetEquip.aStonesAttr[iSelectStoneIndex].dicAttr && targetEquip.aStonesAttr[iSelectStoneIndex].dicAttr.Count > 0)
            {
                foreach (KeyValuePair<int, int> kvp in targetEquip.aStonesAttr[iSelectStoneIndex].dicAttr)
                {
                    //字符串格式例如：生命上限+10%\n
                    string strAttr = EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false, false);
                    if (strAttr != null)
                    {
                        str += strAttr;
                    }
                }
            }
            // The description puts the stone name and its joined attribute strings on the first
            // line and the stone's description on the second.
            strCurShowDes = string.Format("<color={0}>{1}　　{2}</color>\n<color={3}>{4}</color>", CommonText.strTextColors[4],targetEquip.aStonesAttr[iSelectStoneIndex].strName,str,CommonText.strTextColors[14], targetEquip.aStonesAttr[iSelectStoneIndex].strDes);

            int iStoneLevel = targetEquip.aStonesAttr[iSelectStoneIndex].iPropsLevel;
            // Removal cost and currency are looked up by the selected stone's item level.
            FoundRemoveStoneBase(iStoneLevel);
        }
        else if (eventType == 401)//选择包裹中宝石
        {
            //添加选择框.
            isSelectInsert = false;
            // The package stone is selected the same way as an embedded one, but no cost lookup is
            // needed, because inserting is checked only by free holes.
            isSelectPackage = true;

            //保存宝石信息.
            string str = string.Empty;
            if (null != aPackageStones[iSelectStoneIndex].baseAttr && aPackageStones[iSelectStoneIndex].baseAttr.Count > 0)
            {
                foreach (KeyValuePair<int, int> kvp in aPackageStones[iSelectStoneIndex].baseAttr)
                {
                    //字符串格式例如：生命上限+10%\n
                    string strAttr = EnumManager.GetAttrString((EnumManager.EnumAttrType)kvp.Key, kvp.Value, false, false);
                    if (strAttr != null)
                    {
                        str += strAttr;
                    }
                }
            }
            strCurShowDes = string.Format("<color={0}>{1}　　{2}</color>\n<color={3}>{4}</color>", CommonText.strTextColors[4],aPackageStones[iSelectStoneIndex].strName,str,CommonText.strTextColors[14], aPackageStones[iSelectStoneIndex].strDes);
            ////发送快速更换消息(在合成界面下时发送)
            if (isOpenStoneCompose)
            {
                // While composing, the chosen stone is also passed to the package manager's quick
                // put with a count of 1.
                Control.packageManager.HanlePropsQuickPut(aPackageStones[iSelectStoneIndex], 1);
            }
        }
        else if (eventType == 402)//摘除宝石
        {
            ////待摘除的宝石编号.编号格式：1~4.
            iRemoveHole = iSelectStoneIndex + 1;
            //期待接收网络数据...
            Control.equipmentManager.StonesRemoved(true, targetEquip.iPosition, iRemoveHole);
            
        }
        else if (eventType == 403)//宝石镶嵌
        {
            //已经镶嵌孔数
            iInsertHole = 0;
            // Finds the first non-null stone slot with no item (iPropsId <= 0) and takes its
            // iHole. iInsertHole stays 0 when no such slot exists, which is how a full item is
            // detected below.
            insertStone = null;
            if (null != targetEquip.aStonesAttr)
            {
                foreach (Props.StonesAttr stone in targetEquip.aStonesAttr)
                {
                    if (null == stone || stone.iPropsId > 0)
                    {
                        continue;
                    }

                    iInsertHole = stone.iHole;
                    break;
                }
            }
            
            //已经全满.
            if (iInsertHole == 0)
            {
                // A full item shows a tip and sends nothing, leaving insertStone null, so a later
                // UpdateStonesData does not write an insert.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该装备已经镶满宝石！", CommonText.textColors[7]));
                return;
            }
            
            // The chosen package stone is kept so UpdateStonesData can copy its data into the hole
            // once the server answers; the request itself carries only its id.
            insertStone = aPackageStones[iSelectStoneIndex];
            //期待接收网络数据...
            Control.equipmentManager.InsertStones(true, targetEquip.iPosition, iInsertHole, insertStone.id);
        }
        else if (eventType == 404)//开启宝石合成界面
        {
            //左侧扩展界面，合成界面.
            FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)UiName.fullScreen);
            // Compose opens as the left panel of the full screen GUI when that GUI is found;
            // otherwise nothing happens.
            if (fullGUI != null)
            {
                fullGUI.SetLeftIGUI(new StonesComposeGUI());
            }
        }
        else if (eventType == 405)//跳转至银币抢购
        {
            // Opens the store on its Limit type.
            StoreBusinessGUI gui = new StoreBusinessGUI(BusinessManager.EnumStoreType.Limit);
            Control.guiManager.OpenGUI(gui);
        }

    }
    #endregion

    /// <summary>
    /// Passes focus on to the slider as well, so scrolling stops with the panel.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (null != sliderControl)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    #region [Data Process]

    /// <summary>
    /// Stones are loaded only on the stones tab. An existing array has its icons released first,
    /// because LoadStones replaces the array.
    /// </summary>
    public void InitStonesFromPackage()
    {
        if (iStoreSelectGrid != 0)
        {
            return;
        }

        if (null == aPackageStones || aPackageStones.Length <= 0)
        {
            LoadStones();
        }
        else
        {
            FreeStonesIcon();
            LoadStones();
        }
    }

    /// <summary>
    /// Reads every package item of big type iEnumPropsBigType[2], loads their icons, then sizes the
    /// grid from the count.
    /// </summary>
    private void LoadStones()
    {
        List<int> _bigType = new List<int>();
        _bigType.Add(EnumManager.iEnumPropsBigType[2]);
        aPackageStones = Control.packageManager.GetPropsWithBigType(_bigType);
        InitStonesIcon();

        int iLine = 0;
        iDrawBGCount = 0;//绘制的框数
        if (null != aPackageStones && aPackageStones.Length > 0)
        {
            // Rows are the stone count divided by four, rounded up, then raised to at least
            // iMinCol. Nine stones give three rows and twelve slots; fourteen give four rows,
            // sixteen slots and a height of four rects[46] heights.
            iLine = (int)Mathf.Ceil((float)aPackageStones.Length / iPerLineCount);
        }

        if (iLine < iMinCol)
        {
            iLine = iMinCol;
        }

        //计算绘制区域
        iDrawBGCount = iLine * iPerLineCount;
        fTotalHeight = iLine * StonesRes.rects[46].height;
    }

    /// <summary>
    /// 获得当前装备加成强化等级后的属性.
    /// </summary>
    /// <param name="position">在装备栏上的位置.</param>
    /// <param name="strengthenLevel">强化等级.</param>
    public void UpdateStrengthenData(int position, int strengthenLevel)
    {
        // Stores the new strengthen level in the development entry for this 1-based position when
        // the position is in range, and recalculates the equipment's total attributes.
        if (null != EquipmentManager.DressEquipDevelop &&
            position > 0 && position <= EquipmentManager.DressEquipDevelop.Length &&
            null != EquipmentManager.DressEquipDevelop[position - 1])
        {
            EquipmentManager.DressEquipDevelop[position - 1].iCurStreng = strengthenLevel;

            if (null != targetEquip)
            {
                targetEquip.CalCulateTotalAttr(true);
            }
        }
        // The next-level cost and level need are refreshed even when the position check fails.
        FoundStrengBase(strengthenLevel);
    }

    /// <summary>
    /// 获得当前装备加成星痕等级后的属性.
    /// </summary>
    /// <param name="isSuccess">是否烙星成功.</param>
    /// <param name="position">在装备栏上的位置.</param>
    /// <param name="starsLevl">星痕等级.</param>
    /// <param name="successRate">烙星总成功率.</param>
    public void UpdateHitStarsData(bool isSuccess, int position, int starsLevl, float successRate)
    {
        // Records the star level and the total success rate for the position in range. Total
        // attributes are recalculated only on success, since a failure leaves the stars unchanged.
        if (null != EquipmentManager.DressEquipDevelop &&
            position > 0 && position <= EquipmentManager.DressEquipDevelop.Length &&
            null != EquipmentManager.DressEquipDevelop[position - 1])
        {
            EquipmentManager.DressEquipDevelop[position - 1].iCurStarLevel = starsLevl;

            EquipmentManager.DressEquipDevelop[position - 1].fHitStarsRate = successRate;

            //强化成功.
            if (isSuccess && null != targetEquip)
            {
                targetEquip.CalCulateTotalAttr(true);
            }
        }
        // Takes the required count off the owned count kept in iMaxStack, so the label matches the
        // package until the material is looked up again.
        if (null != hitStarCostProps)
        {
            //烙星多次失败后,这里需要修改,确保数据正确.
            hitStarCostProps.iMaxStack -= hitStarCostProps.iCurStack;
        }

        // Refreshes costs from targetEquip's own position and star level, not from the arguments.
        FoundHitStarsBase(targetEquip.iPosition, targetEquip.iCurStarsLevel);
    }

    /// <summary>
    /// 请求如果镶嵌或摘除宝石.
    /// </summary>
    /// <param name="isInsert">是否镶嵌.</param>
    /// <param name="position">在装备栏上的位置.</param>
    public void UpdateStonesData(bool isInsert, int position)
    {
        //避免服务器异常导致的错误。
        if (null == EquipmentManager.DressEquipDevelop)
        {
            return;
        }

        // position is 1-based. The three checks stop the update when the development data or its
        // stone array is missing.
        if (null == EquipmentManager.DressEquipDevelop[position - 1])
        {
            return;
        }

        if (null == EquipmentManager.DressEquipDevelop[position - 1].aStones)
        {
            return;
        }
        
            // Any stone selection is cleared once a result arrives, so the buttons return to the
            // grey state.
            isSelectInsert = false;
            isSelectPackage = false;
            iSelectStoneIndex = 0;
        

        if (isInsert && null != insertStone)
        {
            // The hole written is iInsertHole from the last event 403, 1-based, filled with a
            // fresh entry copied from the kept package stone. Its icon is loaded again by picture
            // name, and its attribute map is the stone's baseAttr.
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1] = new Props.StonesAttr();
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].iHole = iInsertHole;
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].iPropsId = insertStone.iPropsId;
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].iPropsLevel = insertStone.iPropsLevel;
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].strName = insertStone.strName;
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].strIcon = insertStone.strPictureName;
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].texIcon = Resource.GetIcon(insertStone.strPictureName);
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].strDes = insertStone.strDes;
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iInsertHole - 1].dicAttr = insertStone.baseAttr;
        }

        // For removal, iRemoveHole from the last event 402 must be between 1 and 4; the slot is
        // replaced by an empty entry that keeps only its hole number.
        if (!isInsert && iRemoveHole > 0 && iRemoveHole <= 4)
        {
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iRemoveHole - 1] = new Props.StonesAttr();
            EquipmentManager.DressEquipDevelop[position - 1].aStones[iRemoveHole - 1].iHole = iRemoveHole;
        }
    }

    /// <summary>
    /// 设置目标装备.
    /// </summary>
    /// <param name="equip">目标装备.</param>
    /// <param name="iWanToShowIndex">想要显示的界面.</param>
    public void SetTargetEquip(Props equip, int iWanToShowIndex = -1)
    {
        // A null equipment is ignored, so the previous target and caches stay. Otherwise
        // attributes are recalculated before the caches read the equipment's levels.
        if (null == equip)
        {
            return;
        }

        //校正.
        targetEquip = equip;
        targetEquip.CalCulateTotalAttr(true);

        // The default of -1 keeps the current tab, while any other value moves both the committed
        // tab and the grid selection.
        if (iWanToShowIndex != -1)
        {
            iStoreSelectGrid = iWanToShowIndex;
            iGridIndex = iWanToShowIndex;
        }

        //宝石界面数据.
        isSelectInsert = false;
        isSelectPackage = false;
        iSelectStoneIndex = 0;

        //初始化强化相关内容.
        FoundStrengBase(targetEquip.iCurStrengLevel);

        //初始化烙星相关内容.
        FoundHitStarsBase(targetEquip.iPosition, targetEquip.iCurStarsLevel);

        //初始化封灵相关内容.
        FoundFengLingBase();
    }

    /// <summary>
    /// Looks up the row for the next star level: current 12 reads row 13. Every cached value is
    /// reset first, so a missing row leaves the YinBi cost, level need and rates at 0, but the
    /// material id and count keep their old values.
    /// </summary>
    private void FoundHitStarsBase(int iPosition, int iStarLevel)
    {
        iStarLevel++;
        iHitStarsCostYinBi = 0;
        fHitStarAddRate = 0.0f;
        fHitStarTotalRate = 0.0f;
        iHitStarNeedPlayerLevel = 0;

        // An empty placeholder is created so the later id comparison always has an object to read.
        if (null == hitStarCostProps || hitStarCostProps.iPropsId <= 0)
        {
            hitStarCostProps = new Props();
        }

        if (null != EquipmentManager.DressEquipDevelop &&
            iPosition > 0 && iPosition <= EquipmentManager.DressEquipDevelop.Length &&
            null != EquipmentManager.DressEquipDevelop[iPosition - 1])
        {
            // The total success rate comes from the development entry rather than the table, so it
            // carries the rate stored by UpdateHitStarsData.
            fHitStarTotalRate = EquipmentManager.DressEquipDevelop[iPosition - 1].fHitStarsRate;
        }


        if (null != EquipmentManager.tableHitStars && null != EquipmentManager.tableHitStars.dicStarsLevel &&
            EquipmentManager.tableHitStars.dicStarsLevel.ContainsKey(iStarLevel))
        {
            if (null == EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel])
            {
                return;
            }

            iHitStarNeedPlayerLevel = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iNeedPlayerLevel;
            iHitStarsCostYinBi = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iCostYinBi;
            fHitStarAddRate = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].fFaildAddRate;

            iHitStarCostPropsId = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iCostPropsID;
            iHitStarCostPropsNum = EquipmentManager.tableHitStars.dicStarsLevel[iStarLevel].iCostPropsNum;

            // A new material id makes the package manager look up that item. The same id only
            // updates the needed count, keeping the owned count already stored.
            if (iHitStarCostPropsId != hitStarCostProps.iPropsId)
            {
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.HitStarCost, true, -1, iHitStarCostPropsId, -1);
            }
            else
            {
                hitStarCostProps.iCurStack = iHitStarCostPropsNum;

            }
        }
    }

    /// <summary>
    /// Caches the given material, storing the required count in iCurStack and the owned package
    /// count in iMaxStack for the owned/needed label.
    /// </summary>
    public void SetHitStarPorps(Props p)
    {
        hitStarCostProps = p;

        hitStarCostProps.iCurStack = iHitStarCostPropsNum;
        hitStarCostProps.iMaxStack = Control.packageManager.GetPropsNumByID(iHitStarCostPropsId);
    }

    /// <summary>
    /// Reads the cost and level need for the next strengthen level: current 4 reads row 5. With no
    /// row, both stay 0, so event 100 passes its checks.
    /// </summary>
    private void FoundStrengBase(int iStrengLevel)
    {
        iStrengLevel++;
        iStrengCostYinBi = 0;
        iStrengNeedPlayerLevel = 0;

        if (null != EquipmentManager.tableStrengthen && null != EquipmentManager.tableStrengthen.dicStrengLevel &&
            EquipmentManager.tableStrengthen.dicStrengLevel.ContainsKey(iStrengLevel))
        {
            if (null == EquipmentManager.tableStrengthen.dicStrengLevel[iStrengLevel])
            {
                return;
            }

            iStrengCostYinBi = EquipmentManager.tableStrengthen.dicStrengLevel[iStrengLevel].iCostYinBi;
            iStrengNeedPlayerLevel = EquipmentManager.tableStrengthen.dicStrengLevel[iStrengLevel].iNeedPlayerLevel;
        }
    }

    /// <summary>
    /// Caches the pending value in slot 0: its type, its quality, and its attribute text coloured
    /// by quality. The LingQi gain is then looked up by that quality, using quality 0 when slot 0
    /// is empty.
    /// </summary>
    private void FoundFengLingBase()
    {
        iFengLingGetLingQi = 0;
        strCurGetLingXing = string.Empty;
        iCurGetLingXingType = 0;
        iCurGetLingXingQuality = 0;

        if (null != targetEquip && null != targetEquip.aFengLingAttr && targetEquip.aFengLingAttr.Length > 0 && null != targetEquip.aFengLingAttr[0])
        {
            iCurGetLingXingType = targetEquip.aFengLingAttr[0].iType;
            if (iCurGetLingXingType > 0)
            {
                iCurGetLingXingQuality = targetEquip.aFengLingAttr[0].iQuality;
                string strAttrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)iCurGetLingXingType, targetEquip.aFengLingAttr[0].iValue, true, false);
                strCurGetLingXing = string.Format("<color={0}>{1}</color>", CommonText.strTextColors[iCurGetLingXingQuality], strAttrString);
            }
        }

        if (null != EquipmentManager.tableFengLing && null != EquipmentManager.tableFengLing.dicQualityLingQi &&
            EquipmentManager.tableFengLing.dicQualityLingQi.ContainsKey(iCurGetLingXingQuality))
        {
            iFengLingGetLingQi = EquipmentManager.tableFengLing.dicQualityLingQi[iCurGetLingXingQuality];
        }

    }

    /// <summary>
    /// Both level-up costs are keyed by the hole's current level and reset to 0 first. A missing
    /// row therefore reads as 0 in event 303.
    /// </summary>
    private void FoundFengLingLevelInfo(int iCurLevel)
    {
        iFengLingLevelUpNeedLingQi = 0;
        iFengLingLevelUpNeedLevel = 0;

        if (null != EquipmentManager.tableFengLing)
        {
            if (null != EquipmentManager.tableFengLing.dicNeedLingQi && EquipmentManager.tableFengLing.dicNeedLingQi.ContainsKey(iCurLevel))
            {
                iFengLingLevelUpNeedLingQi = EquipmentManager.tableFengLing.dicNeedLingQi[iCurLevel];
            }

            if (null != EquipmentManager.tableFengLing.dicNeedLevel && EquipmentManager.tableFengLing.dicNeedLevel.ContainsKey(iCurLevel))
            {
              
                iFengLingLevelUpNeedLevel = EquipmentManager.tableFengLing.dicNeedLevel[iCurLevel];
            }
        }
    }

    /// <summary>
    /// Caches type, quality and coloured text for the chosen hole. The Length check only ensures
    /// the array is not empty, so iHole is taken as a valid index from the button that set it.
    /// </summary>
    private void FoundFengLingTargetInfo(int iPosition, int iHole)
    {
        iTargetLingXingType = 0;
        iTargetLingXingQuality = 0;
        strTargetLingXing = string.Empty;
        if (null != targetEquip && null != targetEquip.aFengLingAttr && targetEquip.aFengLingAttr.Length > 0 && null != targetEquip.aFengLingAttr[iHole])
        {
            iTargetLingXingType = targetEquip.aFengLingAttr[iHole].iType;

            if (iTargetLingXingType > 0)
            {
                iTargetLingXingQuality = targetEquip.aFengLingAttr[iHole].iQuality;

             
                string strAttrString = EnumManager.GetAttrString((EnumManager.EnumAttrType)iTargetLingXingType, targetEquip.aFengLingAttr[iHole].iValue, true, false);
                strTargetLingXing = string.Format("<color={0}>{1}</color>", CommonText.strTextColors[iTargetLingXingQuality], strAttrString);
            }
        }
    }

    /// <summary>
    /// Only the cost is reset; the money type keeps its last value when no row exists for the stone
    /// level.
    /// </summary>
    private void FoundRemoveStoneBase(int iStoneLevel)
    {
        iRemoveStonesCost = 0;

        if (null != EquipmentManager.tableRemoveStone && null != EquipmentManager.tableRemoveStone.dicRemoveCost &&
            EquipmentManager.tableRemoveStone.dicRemoveCost.ContainsKey(iStoneLevel))
        {
            if (null == EquipmentManager.tableRemoveStone.dicRemoveCost[iStoneLevel])
            {
                return;
            }

            iRemoveCostMoneyType = EquipmentManager.tableRemoveStone.dicRemoveCost[iStoneLevel].iMoneyType;
            iRemoveStonesCost = EquipmentManager.tableRemoveStone.dicRemoveCost[iStoneLevel].iCost;
        }
    }

    #endregion

    #region [Icon Process]

    /// <summary>
    /// 释放内存.
    /// </summary>
    private void FreeStonesIcon()
    {
        // Releases every loaded icon by picture name and clears the texture, so InitStonesIcon
        // loads it again for items that survive a reload.
        if (null == aPackageStones)
        {
            return;
        }

        for (int i = 0; i < aPackageStones.Length; i++)
        {
            if (null != aPackageStones[i] && null != aPackageStones[i].texPicture)
            {
                Resource.FreeIcon(aPackageStones[i].strPictureName);
                aPackageStones[i].texPicture = null;
            }
        }
    }

    /// <summary>
    /// 加载背包中宝石图片.
    /// </summary>
    private void InitStonesIcon()
    {
        // Loads icons only for real items (id > 0) that have no texture yet, then selects the
        // first package stone through event 401, which applies only when focus and the guide check
        // allow it.
        if (null == aPackageStones || aPackageStones.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < aPackageStones.Length; i++)
        {
            //放入背包后.
            if (null != aPackageStones[i] && aPackageStones[i].id > 0 && null == aPackageStones[i].texPicture)
            {
                aPackageStones[i].texPicture = Resource.GetIcon(aPackageStones[i].strPictureName);
            }
        }

        iSelectStoneIndex = 0;
        GUIEvent(401);

    }


    #endregion

    /// <summary>
    /// A null relation changes nothing. A relation without GuiData keeps the previous
    /// RelationGUIID, and the compose flag is worked out again from that id.
    /// </summary>
    public void SetRelationGUI(IGUI relation)
    {
        if(relation == null)
        {
            return;
        }
        if (relation.GetGUIData() != null)
        {
            RelationGUIID = relation.GetGUIData().id;
        }

        if (RelationGUIID == (int)UiName.stoneComposite)//宝石合成
        {
           isOpenStoneCompose = true;
        }
        else
        {
            isOpenStoneCompose = false;
        }
    }
}
