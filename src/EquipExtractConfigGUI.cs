/*
 * Builds a window for setting up and running a one-key extract or a one-key sell of bag items,
 * chosen by the flag passed to the constructor. Init loads the layout and reads the saved
 * profession and maximum-quality setting. SetOnKeyConfig then saves that setting back, has the
 * package manager rebuild the shared static candidate list, and totals the list's coin values.
 * Draw shows that list as a scrolling two-column grid of checkable cells, Action handles outside
 * clicks and scrolling, and every button goes through GUIEvent. Unchecked items are held by id in
 * listRemove, which is handed to the extract confirmation or the sell call, and the shown total is
 * kept in step with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipExtractConfigGUI : IGUI
{
    //GUI资源
    GUIResource guiRes;

    //界面基础数据
    GuiData gdata;

    //关闭窗口
    Rect rectCloseWindow;

    //是否是提炼窗口
    bool isExtractWindow;

    //选择勾勾图片
    Texture2D texSelect;

    //未选择勾勾图片
    Texture2D texUnselect;

    //是否打开品质下拉列表
    bool isOpenQualityWindow;

    //是否选择本职业
    bool isSelectSelf;

    //是否选择其他职业
    bool isSelectOther;

    //子控件只保存推荐选中内容类型 (见 EnumProfessionType)
    int iSelectProfessor;

    //子控件只保存推荐选中品质
    int iSelectMaxQuality;

    //控制内容不选择的列表
    List<long> listRemove = new List<long>();

    //品质名称
    string[] strQualityNames;

    //品质按钮区域
    Rect rectQualityWindow;

    //装备和宠物蛋的总金币
    int iTotalJinBi;

    //装备和宠物蛋的总银币
    int iTotalYinBi;

    //当前选中提炼值的提炼物
    Props curSelectProps;

    //滑动块
    SliderControl sliderControl;

    //滑动块高度
    float fSliderY;

    //装备和宠物蛋的所有内容高度
    float fTotalHeight;

    /// <summary>
    /// 提炼窗口
    /// </summary>
    /// <param name="isExtract">If set to <c>true</c> is extract.</param>
    public EquipExtractConfigGUI(bool isExtract)
    {
        // Fixed for the life of the window. It decides which config pair is read and written,
        // which coin total and per-item coin is shown, and which final action the main button
        // starts.
        this.isExtractWindow = isExtract;
    }

    //设置该界面的资源
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    //弹出界面
    public void Open()
    {
        // Only makes the window visible. Init must have run first, because gdata is created there.
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3");
    }

    //关闭界面
    public void Close()
    {
        // Releases the layout resources and nulls gdata and the slider. After that, Action and
        // Draw do nothing, because both check gdata first.
        Free();
    }

    //显示界面前初始化所需要的数据和资源
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GuiNameID.EquipExtractConfigGUI;
        guiRes = new GUIResource("EquipExtractConfigGUI", true);

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centres the window on screen. For example, a 1280-wide screen and a 600-wide layout give
        // x = (1280 - 600) / 2 = 340.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;
        // Despite its name, this covers the whole window. Action treats any mouse press outside it
        // as a request to close.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        // Offset by the window origin so it can be tested against the screen-space mouse position
        // in Action. A press outside it collapses the quality dropdown.
        rectQualityWindow = new Rect(gdata.x + guiRes.rects[24].x, gdata.y + guiRes.rects[24].y, guiRes.rects[24].width,
                                         guiRes.rects[24].height);

        texSelect = guiRes.images[43];
        texUnselect = guiRes.images[12];

        // Indexed both by iSelectMaxQuality and by EnumQualityType values, so the order of these
        // five labels must match those values.
        this.strQualityNames = new string[] { "白色装备", "绿色及以下装备", "蓝色及以下装备", "紫色及以下装备", "橙色及以下装备" };

        //滑动框
        Rect containerRect = new Rect(gdata.x + guiRes.rects[28].x, gdata.y + guiRes.rects[28].y,
                                     guiRes.rects[28].width, guiRes.rects[28].height);
        // The slider works over the list area in screen coordinates. Its result, fSliderY, is read
        // by Draw to shift the grid.
        sliderControl = new SliderControl(containerRect, Control.inputManager, gdata,
                                          guiRes.rects[14].width);
        //获取配置
        GetOnKeyConfig();
        //设置配置
        SetOnKeyConfig();
    }

    //释放该界面用到的资源
    private void Free()
    {

        // Free can run more than once. The null check keeps guiRes.Free from being called on a
        // resource that was already released.
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl = null;
    }

    //界面操作
    public void Action()
    {
        // Input is ignored while the window is hidden or unfocused, or after Free has nulled
        // gdata.
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }

        Vector2 point = Control.inputManager.ScaledScreenMousePosition;
        // A press anywhere outside the window closes it. Returning here skips the dropdown and
        // scroll handling for that frame.
        if (Control.inputManager.GetMouseButtonDown(0) && !this.rectCloseWindow.Contains(point))
        {
            this.GUIEvent(GuiEventType.Close);
            return;
        }

        Vector2 point1 = Control.inputManager.ScaledScreenMousePosition;
        // The dropdown test reuses the same mouse position as the close test above.
        if (Control.inputManager.GetMouseButtonDown(0) && !this.rectQualityWindow.Contains(point))
        {
            isOpenQualityWindow = false;
        }

        //滑动控制
        if (sliderControl == null) return;
        // The returned offset is kept for Draw, which uses it as the y of the inner group holding
        // the grid. fTotalHeight changes only in SetOnKeyConfig.
        fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0);
    }

    //绘制界面
    public void Draw()
    {
        // Because of this group, everything in MainWindow is drawn in window-relative coordinates.
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            this.MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    //绘制主窗口控件
    private void MainWindow(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[31], guiRes.images[31], 80);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
        if (isExtractWindow)
        {
            MyGUI.Label(guiRes.rects[30], "装备|宠物蛋提炼", CommonText.str26middleStyles[0]);
        }
        else
        {
            MyGUI.Label(guiRes.rects[30], "装备出售", CommonText.str26middleStyles[0]);
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[1], guiRes.images[1], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[39], guiRes.images[39], 20);
        if (isExtractWindow)
        {
            GUI.Label(guiRes.rects[33], "本次提炼将获得：", CommonText.str20leftStyles[10]);
        }
        else
        {
            GUI.Label(guiRes.rects[33], "本次出售将获得：", CommonText.str20leftStyles[10]);
        }

        // The extract window shows the gold total and the sell window shows the silver total, but
        // both totals are kept up to date either way.
        if (isExtractWindow)
        {
            GUI.DrawTexture(guiRes.rects[17], guiRes.images[18]);
            GUI.Label(guiRes.rects[36], "" + iTotalJinBi, CommonText.str20leftStyles[4]);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[35], guiRes.images[7]);
            GUI.Label(guiRes.rects[36], "" + iTotalYinBi, CommonText.str20leftStyles[4]);
        }

        // A null or empty shared list shows a message in place of the grid.
        if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > 0)
        {
            // The groups are nested. The outer one clips to the list area. The inner one is
            // fTotalHeight tall and is moved by fSliderY, so scrolling shifts the whole grid as
            // one piece.
            GUI.BeginGroup(guiRes.rects[28]);
            GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[28].width, fTotalHeight));
            for (int i = 0; i < PackageManager.listExtOrSellProps.Count; i++)
            {
                // Null entries and ids of zero or less are skipped but still take up their grid
                // cell, because each cell's position is computed from i.
                if (PackageManager.listExtOrSellProps[i] == null || PackageManager.listExtOrSellProps[i].id <= 0)
                {
                    continue;
                }
                // Cells are placed two per row, with rects[56] as the cell size. The template
                // rects are window-relative, so rects[28].x and .y are subtracted to position
                // cells inside the group that starts at rects[28]. For example, with a 300 by 100
                // cell and rects[28] at (20, 80), i = 3 gives an x offset of 300 - 20 = 280 and a
                // y offset of 1 * 100 - 80 = 20.
                float iOffsetX = (i % 2) * guiRes.rects[56].width - guiRes.rects[28].x;
                float iOffsetY = (((i - (i % 2)) / 2) * guiRes.rects[56].height) - guiRes.rects[28].y;
                Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[11].x + iOffsetX, guiRes.rects[11].y + iOffsetY,
                                                           guiRes.rects[11].width, guiRes.rects[11].height), guiRes.images[39], 30);

                GUI.DrawTexture(new Rect(guiRes.rects[6].x + iOffsetX, guiRes.rects[6].y + iOffsetY,
                                     guiRes.rects[6].width, guiRes.rects[6].height), guiRes.images[6]);
                // The icon is loaded lazily. The frame that loads it draws only the frame texture,
                // and the icon appears from the next frame on.
                if (PackageManager.listExtOrSellProps[i].texPicture == null)
                {
                    PackageManager.listExtOrSellProps[i].texPicture = Resource.GetIcon(PackageManager.listExtOrSellProps[i].strPictureName);
                }
                else
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[6].x + iOffsetX, guiRes.rects[6].y + iOffsetY,
                                		     guiRes.rects[6].width, guiRes.rects[6].height), PackageManager.listExtOrSellProps[i].texPicture);
                }
                MyGUI.Label(new Rect(guiRes.rects[20].x + iOffsetX, guiRes.rects[20].y + iOffsetY, guiRes.rects[20].width,
                                     guiRes.rects[20].height), "Lv" + PackageManager.listExtOrSellProps[i].iPropsLevel, CommonText.str20leftStyles[0]);
                // An id found in listRemove means the item is excluded, so the cell shows the
                // unchecked mark. Clicking it raises RemoveExtOrSell, which puts the item back.
                if (listRemove.Contains(PackageManager.listExtOrSellProps[i].id))
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[25].x + iOffsetX, guiRes.rects[25].y + iOffsetY,
                                         guiRes.rects[25].width, guiRes.rects[25].height), texUnselect);
                    if (GUI.Button(new Rect(guiRes.rects[6].x + iOffsetX, guiRes.rects[6].y
                                            + iOffsetY, guiRes.rects[6].width, guiRes.rects[6].height), string.Empty,
                                            CommonStyle.rectEmptyButtonStyle))
                    {
                        // The click counts only while the slider reports IsClick. Both groups are
                        // closed before returning, because Unity needs every BeginGroup matched by
                        // an EndGroup in the same frame. The rest of this frame's drawing is
                        // skipped.
                        if (sliderControl.IsClick)
                        {
                            this.curSelectProps = PackageManager.listExtOrSellProps[i];
                            this.GUIEvent(GuiEventType.RemoveExtOrSell);
                            GUI.EndGroup();
                            GUI.EndGroup();
                            return;
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[25].x + iOffsetX, guiRes.rects[25].y + iOffsetY,
                                         guiRes.rects[25].width, guiRes.rects[25].height), texSelect);
                    if (GUI.Button(new Rect(guiRes.rects[6].x + iOffsetX, guiRes.rects[6].y + iOffsetY, guiRes.rects[6].width, guiRes.rects[6].height),
                                       string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        // Clicking a checked item raises AddExtOrSell, which excludes the item and
                        // takes its value off the totals. The early return closes both groups for
                        // the same reason as above.
                        if (sliderControl.IsClick)
                        {
                            this.curSelectProps = PackageManager.listExtOrSellProps[i];
                            this.GUIEvent(GuiEventType.AddExtOrSell);
                            GUI.EndGroup();
                            GUI.EndGroup();
                            return;
                        }
                    }
                }

                string strName = PackageManager.listExtOrSellProps[i].strName;
                // The item's iQuality is used as an index into the text style array, so it must be
                // a valid quality index.
                MyGUI.Label(new Rect(guiRes.rects[8].x + iOffsetX, guiRes.rects[8].y + iOffsetY, guiRes.rects[8].width,
                                                 guiRes.rects[8].height), strName, CommonText.str16leftStyles[PackageManager.listExtOrSellProps[i].iQuality]);

                // Each cell shows the item's own gold value in the extract window or its silver
                // value in the sell window, matching the coin in the header total.
                if (isExtractWindow)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[18].x + iOffsetX, guiRes.rects[18].y + iOffsetY,
                                             guiRes.rects[18].width, guiRes.rects[18].height), guiRes.images[18]);
                    GUI.Label(new Rect(guiRes.rects[9].x + iOffsetX, guiRes.rects[9].y + iOffsetY, guiRes.rects[9].width,
                                                     guiRes.rects[9].height), "" + PackageManager.listExtOrSellProps[i].iJinBi, CommonText.str20leftStyles[0]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[7].x + iOffsetX, guiRes.rects[7].y + iOffsetY,
                                             guiRes.rects[7].width, guiRes.rects[7].height), guiRes.images[7]);
                    GUI.Label(new Rect(guiRes.rects[9].x + iOffsetX, guiRes.rects[9].y + iOffsetY, guiRes.rects[9].width,
                                                     guiRes.rects[9].height), "" + PackageManager.listExtOrSellProps[i].iYinBi, CommonText.str20leftStyles[0]);
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();

            GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
            // The scroll bar is drawn after both groups are closed, so its rect is in window
            // coordinates.
            if (sliderControl.IsNeedDrawBar)
            {
                GUI.Label(this.sliderControl.SliderBarRect(), string.Empty,
                      CommonStyle.sliderBarStyle);
            }
        }
        else
        {
            if (isExtractWindow)
            {
                GUI.Label(guiRes.rects[28], "当前配置下\n\n没有可提炼的装备和宠物蛋！", CommonText.str26middleStyles[9]);
            }
            else
            {
                GUI.Label(guiRes.rects[28], "当前配置下\n\n没有可出售的装备！", CommonText.str26middleStyles[9]);
            }
        }
        GUI.Label(guiRes.rects[40], "选择职业", CommonText.str20middleStyles[10]);
        GUI.DrawTexture(guiRes.rects[41], guiRes.images[41]);
        if (isSelectSelf)
        {
            GUI.DrawTexture(guiRes.rects[41], texSelect);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[41], texUnselect);
        }

        // While the quality dropdown is open, the profession buttons are disabled so that a click
        // on an overlapping dropdown entry cannot also toggle a profession. GUI.enabled is
        // restored right after, so later controls are unaffected.
        bool oldState = GUI.enabled;
        GUI.enabled = oldState && !isOpenQualityWindow;
        GUI.Label(guiRes.rects[42], "本职业", CommonText.str20leftStyles[0]);
        if (GUI.Button(new Rect(guiRes.rects[41].x, guiRes.rects[41].y, guiRes.rects[41].width + guiRes.rects[42].width,
                                guiRes.rects[41].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            this.GUIEvent(GuiEventType.SelectSelfProfessor);
        }
        GUI.enabled = oldState;

        GUI.DrawTexture(guiRes.rects[13], guiRes.images[41]);
        if (isSelectOther)
        {
            GUI.DrawTexture(guiRes.rects[13], texSelect);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[13], texUnselect);
        }

        oldState = GUI.enabled;
        GUI.enabled = oldState && !isOpenQualityWindow;
        GUI.Label(guiRes.rects[44], "其他职业", CommonText.str20leftStyles[0]);
        if (GUI.Button(new Rect(guiRes.rects[13].x, guiRes.rects[13].y, guiRes.rects[13].width + guiRes.rects[44].width,
                                guiRes.rects[13].height), string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            this.GUIEvent(GuiEventType.SelectOtherProfessor);
        }
        GUI.enabled = oldState;

        Graphics.DrawTextureWithPixBorder(guiRes.rects[45], guiRes.images[39], 10);
        GUI.Label(guiRes.rects[46], "选择品质", CommonText.str20middleStyles[10]);
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
        // iSelectMaxQuality indexes both strQualityNames and the style array, so it has to stay
        // within 0 to 4.
        GUI.Label(guiRes.rects[15], strQualityNames[iSelectMaxQuality], CommonText.str16middleStyles[iSelectMaxQuality]);
        if (GUI.Button(guiRes.rects[15], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            this.GUIEvent(GuiEventType.SelectQuality);
        }

        if (isExtractWindow)
        {
            GUI.Label(guiRes.rects[49], string.Format("说明：<color={0}>提炼后装备|宠物蛋将永久消失，无法找回。</color>",
                    CommonText.strTextColors[7]), CommonText.str20leftStyles[16]);
            // The active button style is used only while the shared list has more entries than
            // listRemove. For example, 6 entries with 6 excluded ids give the gray style.
            if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > listRemove.Count)
            {
                if (MyGUI.Button(guiRes.rects[2], "提炼", CommonStyle.buttonStyle))
                {
                    this.GUIEvent(GuiEventType.OneKeyExtract);
                    return;
                }
            }
            else
            {
                // In the extract window, the gray button raises no event.
                MyGUI.Button(guiRes.rects[2], "提炼", CommonStyle.buttonGrayStyle);
            }
        }
        else
        {
            GUI.Label(guiRes.rects[49], string.Format("说明：<color={0}>最近出售的50件装备可以从NPC商人处回购。</color>",
                     CommonText.strTextColors[7]), CommonText.str20leftStyles[16]);
            if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > listRemove.Count)
            {
                if (MyGUI.Button(guiRes.rects[2], "出售", CommonStyle.buttonStyle))
                {
                    this.GUIEvent(GuiEventType.OneKeySell);
                    return;
                }
            }
            else
            {
                if (MyGUI.Button(guiRes.rects[2], "出售", CommonStyle.buttonGrayStyle))
                {
                    this.GUIEvent(GuiEventType.OneKeySell);
                    return;
                }
            }
        }

        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        // The dropdown is drawn last so it appears above the controls drawn earlier. It offers
        // orange, purple, blue and green; white has no entry here.
        if (isOpenQualityWindow)
        {
            GUI.DrawTexture(guiRes.rects[19], guiRes.images[15]);
            GUI.Label(guiRes.rects[19], strQualityNames[(int)EnumQualityType.orange], CommonText.str16middleStyles[(int)EnumQualityType.orange]);
            if (GUI.Button(guiRes.rects[19], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                this.GUIEvent(GuiEventType.SelectOrange);
            }

            GUI.DrawTexture(guiRes.rects[23], guiRes.images[15]);
            GUI.Label(guiRes.rects[23], strQualityNames[(int)EnumQualityType.purple],
                    CommonText.str16middleStyles[(int)EnumQualityType.purple]);
            if (GUI.Button(guiRes.rects[23], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                this.GUIEvent(GuiEventType.SelectPurple);
            }

            GUI.DrawTexture(guiRes.rects[22], guiRes.images[15]);
            GUI.Label(guiRes.rects[22], strQualityNames[(int)EnumQualityType.blue],
                    CommonText.str16middleStyles[(int)EnumQualityType.blue]);
            if (GUI.Button(guiRes.rects[22], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                this.GUIEvent(GuiEventType.SelectBlue);
            }

            GUI.DrawTexture(guiRes.rects[21], guiRes.images[15]);
            GUI.Label(guiRes.rects[21], strQualityNames[(int)EnumQualityType.green],
                    CommonText.str16middleStyles[(int)EnumQualityType.green]);
            if (GUI.Button(guiRes.rects[21], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                this.GUIEvent(GuiEventType.SelectGreen);
            }
        }
    }

    //为当前可见多个界面指定一个控件被点击
    public int CurrentClickButton()
    {
        // Always returns 0, so this window reports no particular clicked control.
        return 0;
    }

    //绘制集体提示框
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    //得到界面基础参数
    public GuiData GetGUIData()
    {
        // Returns null after Free has run.
        return gdata;
    }

    /// <summary>
    /// 普通气泡响应
    /// </summary>
    /// <param name="eventType">Event type.</param>
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the manager before the focus and input checks, so it is
        // set even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        // The guide manager can block the event. The click sound plays only after both checks
        // pass.
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

        switch (eventType)
        {
            case GuiEventType.Close:
                Control.guiManager.CloseGUI(GuiNameID.EquipExtractConfigGUI);
                break;
            case GuiEventType.OneKeyExtract:
                // The config window closes before the confirmation opens. The confirmation is
                // given listRemove along with the extract type.
                Control.guiManager.CloseGUI(GuiNameID.EquipExtractConfigGUI);
                SellBuyOneKeyQuestion oneKeyQuestion = new SellBuyOneKeyQuestion();
                oneKeyQuestion.SetOperateType(EnumOneKeyType.Extract, this.listRemove);
                QuestionGUI question = new QuestionGUI("是否按配置提炼背包中的物品？\n<color=red>提炼后物品将永久消失</color>", oneKeyQuestion,
                                                       "提炼", "重新配置", false, -1f, true);
                Control.guiManager.OpenGUI(question);
                break;
            case GuiEventType.OneKeySell:
                Control.guiManager.CloseGUI(GuiNameID.EquipExtractConfigGUI);
                // Sells immediately with no confirmation step, passing listRemove to the business
                // manager.
                Control.businessManager.SoldToNPC(true, -1L, this.listRemove);
                break;
            case GuiEventType.SelectSelfProfessor:
                // The two profession flags never both end up false, because clearing Self forces
                // Other on. For example, with both set, pressing Self gives Self off, Other on,
                // value Other; pressing Self again gives Self on with Other still set, value All.
                if (isSelectSelf)
                {
                    isSelectSelf = false;
                    isSelectOther = true;
                    iSelectProfessor = (int)EnumProfessionType.Other;
                }
                else
                {
                    isSelectSelf = true;
                    if (isSelectOther)
                    {
                        iSelectProfessor = (int)EnumProfessionType.All;
                    }
                    else
                    {
                        iSelectProfessor = (int)EnumProfessionType.Self;
                    }
                }
                // Each change is saved and the list is rebuilt right away, which also resets
                // listRemove and both totals.
                this.SetOnKeyConfig();
                break;
            case GuiEventType.SelectOtherProfessor:
                // Mirrors the Self case: clearing Other forces Self on, and setting Other while
                // Self is on gives All.
                if (isSelectOther)
                {
                    isSelectOther = false;
                    isSelectSelf = true;
                    iSelectProfessor = (int)EnumProfessionType.Self;
                }
                else
                {
                    isSelectOther = true;
                    if (isSelectSelf)
                    {
                        iSelectProfessor = (int)EnumProfessionType.All;
                    }
                    else
                    {
                        iSelectProfessor = (int)EnumProfessionType.Other;
                    }
                }
                this.SetOnKeyConfig();
                break;
            case GuiEventType.SelectQuality:
                // Only opens the dropdown. The chosen value is applied by the four colour events
                // below.
                isOpenQualityWindow = true;
                break;
            case GuiEventType.SelectGreen:
                // The stored value comes from EnumManager.iEnumQuality, not from the enum itself.
                // Draw then uses it as an index into strQualityNames and the styles.
                iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQualityType.green];
                SetOnKeyConfig();
                isOpenQualityWindow = false;
                break;
            case GuiEventType.SelectBlue:
                iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQualityType.blue];
                SetOnKeyConfig();
                isOpenQualityWindow = false;
                break;
            case GuiEventType.SelectPurple:
                iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQualityType.purple];
                SetOnKeyConfig();
                isOpenQualityWindow = false;
                break;
            case GuiEventType.SelectOrange:
                iSelectMaxQuality = EnumManager.iEnumQuality[(int)EnumQualityType.orange];
                SetOnKeyConfig();
                isOpenQualityWindow = false;
                break;
            case GuiEventType.AddExtOrSell:
                // Despite its name, this event excludes the item: its id goes into listRemove and
                // its coins come off both totals, so the totals stay equal to the sum over items
                // still checked. For example, a gold total of 500 and an item worth 120 leave 380.
                listRemove.Add(this.curSelectProps.id);
                this.iTotalJinBi -= this.curSelectProps.iJinBi;
                this.iTotalYinBi -= this.curSelectProps.iYinBi;
                break;
            case GuiEventType.RemoveExtOrSell:
                // The inverse of AddExtOrSell. List.Remove drops only the first matching id.
                listRemove.Remove(this.curSelectProps.id);
                this.iTotalJinBi += this.curSelectProps.iJinBi;
                this.iTotalYinBi += this.curSelectProps.iYinBi;
                break;
        }
    }

    //设置界面获得状态
    public void SetFoucs(bool ok)
    {
        // Focus is passed on to the slider as well, when one exists.
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    //重置本界面配置
    private void SetOnKeyConfig()
    {
        // Writes the current choice to the extract or sell config, then asks the package manager
        // to rebuild the shared list for that mode.
        if (this.isExtractWindow)
        {
            Config.SetExtractConfig(iSelectProfessor, iSelectMaxQuality);
            Control.packageManager.InitExtOrSellData(true);
        }
        else
        {
            Config.SetSellConfig(iSelectProfessor, iSelectMaxQuality);
            Control.packageManager.InitExtOrSellData(false);
        }
        // Totals and exclusions are reset because the rebuilt list replaces the old items.
        // listRemove gets a new instance rather than being cleared, so a list already handed to a
        // confirmation or sale keeps its contents.
        this.iTotalJinBi = 0;
        this.iTotalYinBi = 0;
        this.listRemove = new List<long>();
        if (PackageManager.listExtOrSellProps != null && PackageManager.listExtOrSellProps.Count > 0)
        {
            foreach(Props props in PackageManager.listExtOrSellProps)
            {
                // Entries with an id of zero or less add nothing, which matches the cells Draw
                // skips.
                if (props.id <= 0)
                {
                    continue;
                }
                this.iTotalJinBi += props.iJinBi;
                this.iTotalYinBi += props.iYinBi;
            }
            // Rows are half the entry count rounded up, times the cell height. For example, 5
            // entries with a 100-high cell give Ceil(2.5) = 3 rows, or 300.
            this.fTotalHeight = Mathf.Ceil(PackageManager.listExtOrSellProps.Count * 0.5f) * guiRes.rects[56].height;
        }
    }

    //获取本界面配置
    private void GetOnKeyConfig()
    {
        int[] result;

        if (isExtractWindow)
        {
            // The config comes back as a pair: profession type first, then maximum quality.
            result = Config.GetExtractConfig();
        }
        else
        {
            result = Config.GetSellConfig();
        }
        iSelectProfessor = result[0];
        iSelectMaxQuality = result[1];
        // The profession value sets the two checkbox flags. A value matching none of the three
        // leaves both flags unchanged, which is false on a new window.
        if (iSelectProfessor == (int)EnumProfessionType.All)
        {
            isSelectSelf = true;
            isSelectOther = true;
        }
        else if (iSelectProfessor == (int)EnumProfessionType.Other)
        {
            isSelectSelf = false;
            isSelectOther = true;
        }
        else if (iSelectProfessor == (int)EnumProfessionType.Self)
        {
            isSelectSelf = true;
            isSelectOther = false;
        }
    }
}
