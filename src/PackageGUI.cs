/*
 * Draws a scrollable grid of package item slots, filtered by three tabs, with warehouse, sell,
 * extract and timed arrange buttons. Init builds the GuiData and layout rects and either asks the
 * package manager to load data or filters items at once. Open builds the SliderControl, Action
 * turns its drag into fSliderY, and Draw lays out the grid with that offset. Every click goes
 * through GUIEvent as an integer code, and SetProps recomputes the slot count and content height
 * that drawing and scrolling both read. Init must run before Open, Draw or SetProps, since guiRes
 * is only created there, and Free clears guiRes, gdata and the slider.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PackageGUI : IGUI
{ 
    private GUIResource guiRes;
	private GuiData gdata;
    
    /// <summary>
    /// Items currently filtered for the selected tab. Index i maps to grid slot i, and entries with
    /// id &lt;= 0 are left as empty slots.
    /// </summary>
    private Props[] curShowProps;
    private bool isShowWholePackage;                        //是否要显示包裹的所有格子
    private int iTotalFrameCount;                           //一共开几个格子显示目前的情况
    private int startpositionX = 0;
    private int startpositionY = 0;

    private int iStoreSelectGrid;                           //其他,装备,全部
    private int iGridIndex;                                 //当前选中页
    private string[] strGridNames;
    private int iPerRow = 4;
    private int iMinCol = 5;
    private Rect rectFirstFrame, rectFrameSpace;            //第一个和格子的间隔
    private Rect rectFirstNum;

    private IGUI RelationGUI;                               //与此面板关联的窗口
    private int RelationGUIID = -1;                         //关联犯愣的ID
	private int iSelectIndex = -1;
    private bool isOpenWareHouse;

    private bool isInLimitTime;
    private ArrangePackageTimeEvent arrangePackageTimeEvent;

    private SliderControl sliderControl;
    /// <summary>
    /// Vertical scroll offset of the inner drawing group, written by Action from the slider and
    /// read in ShowWindow.
    /// </summary>
    private float fSliderY = 0;
    /// <summary>
    /// Height of all slot rows plus the first slot's top offset, computed in SetProps and used as
    /// the slider range and inner group height.
    /// </summary>
    private float fTotalHeight = 0f;
    private FullScreenGUI fullGUI;

    /// <summary>
    /// isRight moves the window to x 660. iShowGrid seeds both the stored and displayed tab, so the
    /// first draw sees no tab change and raises no event 7; the default 2 is the "all" tab.
    /// </summary>
    public PackageGUI(bool isRight, Int32 iShowGrid = 2)
	{
		if (isRight) {                                      //在左右两侧的背景不同
			startpositionX = 660;
			startpositionY = 0 ;
		}
		else {
			startpositionX = 0;
			startpositionY = 0;
		}

        RelationGUIID = -1;
		iStoreSelectGrid = iShowGrid;
        iGridIndex = iShowGrid;            
	}

    /// <summary>
    /// Needs Init to have run first, because guiRes is only assigned there.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Close()
    {
        Free();
    }

    //准备为PackageGUI需要的数据
    public void Init()
    { 
        gdata = new GuiData();
		gdata.isShow = false;
        gdata.id = GUIDef.GUI_PackageGUI;
        guiRes = new GUIResource("PackageGUI", true, startpositionX, startpositionY);
        gdata.x = (Int32)guiRes.ox;
        gdata.y = (Int32)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        strGridNames = new string[] { "其\n他", "装\n备", "全\n部" };

        // rectFirstFrame and rectFirstNum place slot 0; rectFrameSpace's width and height are the
        // stride between columns and rows.
        rectFirstFrame = guiRes.rects[3];
        rectFirstNum = guiRes.rects[20];
        rectFrameSpace = guiRes.rects[11];

        // With no package data, or data marked stale, this only requests a load and shows nothing
        // yet. Otherwise the current tab is filtered right away.
        if(PackageManager.PackageProps == null || PackageManager.isNeedUpdatePackage)
            Control.packageManager.InitPackageData(true, 1, null);
        else
            GetPropsByType(iStoreSelectGrid);
    }

    public void Open()
    {
		gdata.isShow = true;
        fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);

        GuiData fullScreenData = new GuiData();
        Rect fullRect = guiRes.rects[37] ;
        // The slider hit area is rects[37] shifted by the full-screen window's position, so it is
        // in screen space. Drawing instead uses rects[37] directly inside groups.
        if (fullGUI != null && fullGUI.GetGUIData() != null)
        {
            fullScreenData = fullGUI.GetGUIData();
            if (fullScreenData != null)
            {
                fullRect = new Rect(fullScreenData.x + fullRect.x, fullScreenData.y + fullRect.y, fullRect.width, fullRect.height);
            }
        }

        sliderControl = new SliderControl(fullRect, Control.inputManager, fullScreenData, guiRes.rects[10].width, 0); 
    }

    private void Free()
    {
        RelationGUI = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

		gdata = null;
        sliderControl = null;

        FreeIcon();
    }

    /// <summary>
    /// Releases icons only for the props currently shown and only where a texture was loaded, then
    /// drops the texture reference.
    /// </summary>
    private void FreeIcon()
    {
        if(curShowProps == null)
            return;

        for (int i = 0; i < curShowProps.Length; i++)
        {
            if (curShowProps[i] != null && curShowProps[i].texPicture != null)
            {
                Resource.FreeIcon(curShowProps[i].strPictureName);
                curShowProps[i].texPicture = null;
            }
        }       
    }

    public void Action()
    {
        // Scrolling only updates while the panel has focus and after Open has created the slider.
        if (gdata == null || !gdata.isFocus || sliderControl == null)
            return;
        fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false); 
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            ShowWindow(gdata.id);
        }   
    }

    private void ShowWindow(int WindowID)
    {
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        // Until SetProps has supplied a list, only the background is drawn: no grid, buttons or
        // tabs.
        if (curShowProps == null)
            return;

        // The outer group clips to the scroll area. The inner group is moved by fSliderY and sized
        // to fTotalHeight, which scrolls the content.
        GUI.BeginGroup(guiRes.rects[37]);

        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[37].width, fTotalHeight));
        for (int i = 0; i < iTotalFrameCount; i++)
        {
            
            // Column is i % iPerRow and row is i / iPerRow; with 4 per row, slot 6 sits at column
            // 2, row 1. The rects[37] origin is subtracted so coordinates are local to the group.
            float width = (i % iPerRow) * rectFrameSpace.width;
            float height = i / iPerRow * rectFrameSpace.height;
            Rect rectFrame = new Rect(rectFirstFrame.x - guiRes.rects[37].x + width, rectFirstFrame.y - guiRes.rects[37].y + height, rectFirstFrame.width, rectFirstFrame.height);      //加浅绿色框
            Rect rectNum = new Rect(rectFirstNum.x - guiRes.rects[37].x + width, rectFirstNum.y - guiRes.rects[37].y + height, rectFirstNum.width, rectFirstNum.height);           //装备数量
            GUI.DrawTexture(rectFrame, CommonTexture2.PropsBGSquare);
        
            if (i < curShowProps.Length)    //显示物品
            {
				// Placeholder entries keep their background square but get no icon, button or
				// highlight.
				if (curShowProps[i].id <= 0)
					continue;
                //根据物品属性显示该格子的数据
                Graphics.DrawPropsInfo(rectFrame, curShowProps[i] , false);

				// A button hit opens details only when the slider also reports a click; otherwise
				// nothing happens.
				if (GUI.Button(rectFrame, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                {
					iSelectIndex = i;
                    GUIEvent(0);
				} 

                if (i == iSelectIndex)
                    GUI.DrawTexture(rectFrame, CommonTexture2.SelectFrameSquare);

            }
            else if (isShowWholePackage)
            {
                //如果全显示，把lock画出来
                GUI.DrawTexture(rectFrame, CommonTexture2.PropsBGLockSquare);
                // Unlike item slots, selecting a locked slot updates iSelectIndex even without a
                // slider click, but the expand event still needs one.
                if (GUI.Button(rectFrame, string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectIndex = i;
                    if (sliderControl.IsClick)
                        GUIEvent(1);           //拓展包裹
                }

                // Uses <=, so every locked slot up to the selected one is framed, marking the
                // whole range to unlock.
                if (i <= iSelectIndex)
                    GUI.DrawTexture(rectFrame, CommonTexture2.SelectFrameSquare);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        GUI.DrawTexture(guiRes.rects[36], guiRes.images[36]);
        if (sliderControl.IsNeedDrawBar)
            GUI.Label(sliderControl.SliderBarRect(), String.Empty, CommonStyle.sliderBarStyle);
        if (sliderControl.isNeedDrawTopShade)
            GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);                //滚动条上
        if (sliderControl.isNeedDrawEndShade)
            GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);              //滚动条下

		GUI.DrawTexture(guiRes.rects[35], guiRes.images[35]);

        // When the related window is id 102, the warehouse button is drawn gray and its click is
        // ignored.
        if (isOpenWareHouse)
        {
            MyGUI.Button(guiRes.rects[4], "仓库", CommonStyle.buttonGrayStyle);
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[4], "仓库", CommonStyle.buttonStyle))
            {
                GUIEvent(2);
            }
        }
        if (MyGUI.Button(guiRes.rects[6], "出售", CommonStyle.buttonStyle))
        {
            GUIEvent(4);
        }
        if (MyGUI.Button(guiRes.rects[25], "提炼", CommonStyle.buttonStyle))
        {
            GUIEvent(5);
        }

        // While locked, the arrange button is blank and shows the remaining time while it is above
        // zero. Only SetIsInLimitTime clears the lock.
        if (isInLimitTime)
        {
            GUI.Button(guiRes.rects[5], String.Empty, CommonStyle.buttonStyle21);
            if (arrangePackageTimeEvent != null && arrangePackageTimeEvent.GetSurplusTime() > 0)
            {
                MyGUI.Label(guiRes.rects[5], "(" + arrangePackageTimeEvent.GetSurplusTime().ToString() + ")", CommonText.str24middleStyles[1], 1f);                  //时间倒数
            }
        }
        else if (MyGUI.Button(guiRes.rects[5], "整理", CommonStyle.buttonStyle21))                //整理按钮
        {
            GUIEvent(6);
        }

        if (curShowProps != null)
        {
            // The tab grid is disabled unless the panel is focused and input is allowed;
            // GUI.enabled is restored right after so later controls are unaffected.
            bool ckEnable = GUI.enabled;
            if (gdata != null) {
                GUI.enabled = ckEnable && gdata.isFocus && Control.inputManager.GetState();
            }
            iGridIndex = MyGUI.SelectionGrid(guiRes.rects[17], iGridIndex, strGridNames, 1, CommonStyle.buttonStyle3);
            GUI.enabled = ckEnable;

            // A tab click changes only iGridIndex. The mismatch with the stored tab raises event
            // 7, and drawing stops for this frame because the list is about to be rebuilt.
            if (iGridIndex != iStoreSelectGrid)
            {
                GUIEvent(7);
                return;
            }
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme , HintType type)
    {

    }

    #region IGUI 成员

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
		// The event type is recorded on the manager before the focus, input and guide checks, so
		// it is set even when the event is dropped.
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
		if (!Control.myGuideManager.CanTriggerUiEvent())
			return;

        if (eventType == 7)
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        }
		else
		{
			Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
		}

        if (eventType == 0)
        {
            // When the full-screen window holds child GUI 153, a click quick-puts an item only if
            // it has the gem big and second type; any other item shows a hint.
            if (fullGUI != null && fullGUI.GetGUIByID(153) != null)
            { 
                //如果是宝石快捷放入
                if (curShowProps[iSelectIndex].iBigType == EnumManager.iEnumPropsBigType[2] && curShowProps[iSelectIndex].iSecondType == EnumManager.iEnumBaoShiSecondType[1])
                    Control.packageManager.HanlePropsQuickPut(curShowProps[iSelectIndex], 1);
                else
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "请点击需要合成的宝石", CommonText.textColors[7], false));
            }
            else
            {
                PropsInfoGUI propsInfo = new PropsInfoGUI(curShowProps[iSelectIndex]);                     //单击弹出窗口
                Control.guiManager.OpenGUI(propsInfo);      
            }
        }
        else if (eventType == 1)
        {
            // Passes the selected slot index plus one, e.g. locked slot 25 sends 26.
            int i = iSelectIndex + 1 ;
		    Control.packageManager.HandleExpandPackage(EnumManager.iEnumPackage[1], i);
        }
        else if (eventType == 2)
        {
            if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenWareHouse))
            {
                if (fullGUI != null)
                    fullGUI.SetLeftIGUI(new WareHouseGUI(0, 0));
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "当前场景无法打开随身仓库！", CommonText.textColors[7], false));     
            }
        }
        else if (eventType == 3)
        {
            if (fullGUI != null)
                fullGUI.SetLeftIGUI(new PlayerEquipGUI(0, 0));
        }
        else if (eventType == 4)
        {
            Control.guiManager.OpenGUI(new EquipExtractConfigGUI(false));
        }
        else if (eventType == 5)
        {
            Control.guiManager.OpenGUI(new EquipExtractConfigGUI(true));
        }
        else if (eventType == 6)                      //手动整理背包
        {
            Control.packageManager.ArrangePackage(true, 1, null);                                  //直接整理背包
            // Starts the arrange cooldown for package type 1 and locks the arrange button until it
            // is cleared.
            arrangePackageTimeEvent = new ArrangePackageTimeEvent(10, true);
            arrangePackageTimeEvent.SetPackageType(1);
            Control.eventTimerManager.Add(arrangePackageTimeEvent);
            SetIsInLimitTime(true);
        }
        else if (eventType == 7)
        {
            // Commits the displayed tab as the stored one and then rebuilds the shown list.
            iStoreSelectGrid = iGridIndex;
            GetPropsByType(iStoreSelectGrid);
        }
    }

    public void SetFoucs(bool ok)
    {
        // gdata must be non-null here, so call only between Init and Free.
        gdata.isFocus = ok;
        if (sliderControl != null)
            sliderControl.SetFoucs(ok);
    }

    #endregion

    public IGUI GetRelationGUI
    {
        get { return RelationGUI;}
    }

    public void SetRelationGUI(IGUI relation)
    {
        // A null relation is ignored. If the relation has no GuiData, the previous RelationGUIID
        // is kept and still decides isOpenWareHouse.
        if (relation == null)
            return;
        RelationGUI = relation;
        if (relation.GetGUIData() != null)
            RelationGUIID = relation.GetGUIData().id;
        if (RelationGUIID == 102)
            isOpenWareHouse = true;
        else
            isOpenWareHouse = false;
    }

    public void SetIsInLimitTime(bool isIn)
    {
        isInLimitTime = isIn;
    }

    public void SetProps(Props[] aProps)
    {
        FreeIcon();

        if (aProps != null)
            curShowProps = aProps;
        else
            curShowProps = new Props[0];

        // Locked slots appear only when the list is as long as the whole package, which is the
        // case for the "all" tab.
        isShowWholePackage = false;
        int iHadFrameSize = curShowProps.Length;
        if (PackageManager.PackageProps != null && iHadFrameSize == PackageManager.PackageProps.Length)            //显示完整的包裹
        {
            isShowWholePackage = true;
            // Pads to the next full row, and adds a whole extra row when already full: 22 items
            // give 24 slots, 24 give 28. The result is capped at PackageMaxSize.
            int iDiff = iPerRow - curShowProps.Length % iPerRow ;
            iHadFrameSize += iDiff;
            iTotalFrameCount = iHadFrameSize < PackageManager.PackageMaxSize ? iHadFrameSize : PackageManager.PackageMaxSize;
        }
        else
        {
            iTotalFrameCount = curShowProps.Length;
            // Filtered lists show at least 20 slots and round up to full rows: 7 items give 20, 23
            // give 24.
            if (iTotalFrameCount < iMinCol * iPerRow)
                iTotalFrameCount = iMinCol * iPerRow;
                    
            else if (iTotalFrameCount % iPerRow != 0)
                iTotalFrameCount += iPerRow - iTotalFrameCount % iPerRow;
        }

        int iRow = 0;
        // Rounded up to whole rows: 24 slots give 6 rows. Content height is the rows times the row
        // stride plus the first slot's offset inside the scroll area.
        iRow = (int)Mathf.Ceil(iTotalFrameCount / (float)iPerRow);
        fTotalHeight = rectFrameSpace.height * iRow + rectFirstFrame.y - guiRes.rects[37].y;
    }

    public void GetPropsByType(int iGrid)
    {
        // Tab 0 collects big types 2 to 5, tab 1 big type 1, and tab 2 the whole package. Both
        // indices are set so the tab grid raises no change event; any other value does nothing.
        if (iGrid == 0)                 //其他
        {
            iStoreSelectGrid = iGrid;
            iGridIndex = iGrid;
            List<int> aList = new List<int>();
            aList.Add(EnumManager.iEnumPropsBigType[2]);
            aList.Add(EnumManager.iEnumPropsBigType[3]);
            aList.Add(EnumManager.iEnumPropsBigType[4]);
            aList.Add(EnumManager.iEnumPropsBigType[5]);
            Props[] aP = Control.packageManager.GetPropsWithBigType(aList);
            SetProps(aP);
        }
        else if (iGrid == 1)                   //装备
        {
            iStoreSelectGrid = iGrid;
            iGridIndex = iGrid;
            List<int> aList = new List<int>();
            aList.Add(EnumManager.iEnumPropsBigType[1]);
            Props[] aP = Control.packageManager.GetPropsWithBigType(aList);
            SetProps(aP);
        }
        else if (iGrid == 2)            //全部
        {
            iStoreSelectGrid = iGrid;
            iGridIndex = iGrid;
            SetProps(PackageManager.PackageProps);
        }
        
    }

    public void UpdatePackageShow(bool isNeedUpdateWhole)       //变量标记是否刷新整个包裹
    {
        // A partial update is skipped on the "all" tab; every other case re-filters the stored
        // tab.
        if (!isNeedUpdateWhole && iStoreSelectGrid == 2)
            return;
        GetPropsByType(iStoreSelectGrid);
    }
}
