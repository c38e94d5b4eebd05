/// <summary>
/// Runs the auction window's three tabs inside Unity's immediate-mode GUI: managing the player's
/// own listings, putting a package item up for sale, and browsing items for sale. Init builds the
/// two layout resources, the two scroll sliders and the category button list. Open marks the window
/// shown and requests the first page of the sell list, using the shared
/// BusinessManager.AuctionSerchInfo search state. Each frame, Action scrolls whichever list is
/// active and Draw renders the tab chosen by SHOW_TYPE. Most button presses go through GUIEvent,
/// which ignores them unless the window has focus and input is ready, then sends the matching
/// business, package or GUI-manager call. The class holds the pending listing (mainProps, iPrice,
/// target buyer) until ResetPutOnInfo clears it; Close frees both resources, the sliders, the
/// auction lists and the package icons.
/// </summary>
public class AuctionMainGUI : IGUI
{
    /// <summary>
    /// Event codes for GUIEvent, which switches on their integer casts and also writes the raw code
    /// to guiManager.currentGUIEventType, so the numbers must stay stable.
    /// </summary>
    private enum EnumGUIEvent
    {
        CloseGUI = 0,
        XuanXiangKa = 1,
        Quality = 2,
        OpenLevelWindow = 3,
        SelectLevel = 5,
        Search = 7,
        ViewProps = 9,
        BuyProps = 10,
        SetPrice = 14,
        PutOnShelf = 15,
        GetBackPorps = 16,
        RemoveFromShelf = 17,
        SelectBuyer = 18,
        AddDiamond = 19,
        GetMore = 21,
        ViewPackageProps = 22,
        SelectPackageProps = 23,
    }

    /// <summary>
    /// GUIEvent casts selectGridInt straight to this enum, so the order of these values must match
    /// the three labels in selStrings and the SelectionGrid rows.
    /// </summary>
    private enum EnumShowType
    {
        MY_AUCTION = 0,
        PUT_ON_SHELF = 1,
        AUCTION_VIEW = 2,
    }

    /// <summary>
    /// Main window layout; its rects and images are indexed by UIELEMENT and are relative to the
    /// window group opened in Draw.
    /// </summary>
    private GUIResource guiRes;
    /// <summary>
    /// Put-on-shelf tab layout, indexed by UIELEMENT_PUTON; it is drawn inside the same window
    /// group, so its rects are also window-relative.
    /// </summary>
    private GUIResource guiRes_PutOn;
    GuiData gdata;
    /// <summary>
    /// Grid choice returned by SelectionGrid this frame; it differs from storeGridInt only until
    /// GUIEvent applies the tab switch.
    /// </summary>
    private int selectGridInt = 2;
    /// <summary>
    /// Last tab that was applied; both fields start at 2 to match the initial SHOW_TYPE of
    /// AUCTION_VIEW.
    /// </summary>
    private int storeGridInt = 2;
    /// <summary>
    /// The embedded line breaks stack each label vertically inside the one-column grid.
    /// </summary>
    private string[] selStrings = new string[]{ "管\n理", "寄\n售", "购\n买" };

    private AuctionMainGUI.EnumShowType SHOW_TYPE = EnumShowType.AUCTION_VIEW;

    private DrawTwoLevelBtnList drawTwoLevelBtnList;
    /// <summary>
    /// Filled when the level popup opens and read to lay out one button per level.
    /// </summary>
    private System.Collections.Generic.List<int> listSerchLevels;
    /// <summary>
    /// Level picked in the popup; GUIEvent compares it with AuctionSerchInfo.iLevel before sending
    /// a new request.
    /// </summary>
    private int iCurSelectLevel;
    /// <summary>
    /// Screen-space bounds of the level popup (window origin plus layout rect); Action closes the
    /// popup on any left click outside it.
    /// </summary>
    private UnityEngine.Rect rectCloseLevelWindow;
    /// <summary>
    /// Search text bound to the text area and sent by RequestSellList; the text area caps it at 6
    /// characters.
    /// </summary>
    private string strCurSerchName;
    private SliderControl sliderControl;
    /// <summary>
    /// Vertical offset of the list content, produced by sliderControl and used as the y of the
    /// inner clip group.
    /// </summary>
    private float fSliderY;
    /// <summary>
    /// Full content height, computed as row count times the LIST_TITLE_FRAME height; it is 0 when
    /// there are no rows.
    /// </summary>
    private float fTotalHeight;
    private bool isShowLevelWindow;
    private SliderControl sliderControl_Pag;
    private float fSliderY_Pag;
    private float fTotalHeight_Pag;
    /// <summary>
    /// Allows the bottom-of-list event to fire GetMore only once; CalculateTotalHeight sets it back
    /// to true while the browse tab is shown.
    /// </summary>
    private bool isEnableGetMore = true;
    /// <summary>
    /// Row or package item last clicked; buttons only pass an event code to GUIEvent, so the target
    /// item travels through this field.
    /// </summary>
    private Props wantoSelectProps;
    /// <summary>
    /// Package item chosen for listing; null means nothing is chosen, the put-on button is drawn
    /// gray and no price is shown.
    /// </summary>
    private Props mainProps;
    /// <summary>
    /// Listing price; ResetPutOnInfo sets it to AuctionSerchInfo.iMinPrice and SetPrice overwrites
    /// it.
    /// </summary>
    private int iPrice;
    /// <summary>
    /// Empty name together with iTargetBuyer of -1 means no buyer is specified.
    /// </summary>
    private string strTargetBuyer = string.Empty;
    private int iTargetBuyer = -1;
    /// <summary>
    /// Package items offered for listing; their icons are loaded by InitPlayerSellListIcon and
    /// released by FreePlayerSellList.
    /// </summary>
    private System.Collections.Generic.List<Props> playerSellList;

    public AuctionMainGUI() { }

    /// <summary>
    /// A search name passed here is kept by Open instead of the one stored in the shared search
    /// state.
    /// </summary>
    public AuctionMainGUI(string serchName)
    {
        strCurSerchName = serchName;
    }

    /// <summary>
    /// Adds both resources to the manager's list; Init must run first or null entries are added.
    /// </summary>
    public void SetGUIResourceList() 	
	{
		Control.guiManager.guiResources.Add(guiRes);
        Control.guiManager.guiResources.Add(guiRes_PutOn);
	}
	
	/// <summary>
	/// Needs gdata from Init. Creates the shared search state if it is missing, falls back to its
	/// stored search name when none was given, and requests rows 1 to iPerGetCount.
	/// </summary>
	public void Open()
	{	
		gdata.isShow = true;

        if (BusinessManager.AuctionSerchInfo == null)
        {
            BusinessManager.AuctionSerchInfo = new BusinessManager.AuctionSerch();
        }

        if (strCurSerchName == null || strCurSerchName == string.Empty)
        {
            strCurSerchName = BusinessManager.AuctionSerchInfo.strSerchName;
        }

        RequestSellList(1, BusinessManager.AuctionSerchInfo.iPerGetCount);
    }
	
	/// <summary>
	/// All cleanup is done in Free.
	/// </summary>
	public void Close()
	{
		Free ();
	}
	
	/// <summary>
	/// Builds gdata from the main layout's origin and size, then derives screen-space rectangles by
	/// adding that origin to layout rects before handing them to the sliders and popup check.
	/// </summary>
	public void Init()
	{       
		gdata = new GuiData();
		gdata.isShow = false;

        gdata.id = GUIDef.GUI_AuctionMainGUI;
        guiRes = new GUIResource("AuctionMainGUI", true, -1, -1);       
       
        // GUI位置
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        guiRes_PutOn = new GUIResource("PutOnTheShelfGUI", true, -1, -1);

        // Example: window at (100, 50) and popup layout rect at (20, 30, 200, 150) gives (120, 80,
        // 200, 150), which is tested against ScaledScreenMousePosition in Action.
        rectCloseLevelWindow = new UnityEngine.Rect(gdata.x + guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_WINDOW].x, gdata.y + guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_WINDOW].y,
            guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_WINDOW].width, guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_WINDOW].height);

        // Runs before any tab is drawn so AuctionSerchInfo exists and iPrice already holds the
        // minimum price.
        ResetPutOnInfo();

        UnityEngine.Rect rectSlider = new UnityEngine.Rect(gdata.x + guiRes.rects[(int)UIELEMENT.LIST_AREA].x, gdata.y + guiRes.rects[(int)UIELEMENT.LIST_AREA].y
            , guiRes.rects[(int)UIELEMENT.LIST_AREA].width, guiRes.rects[(int)UIELEMENT.LIST_AREA].height);
        // The last argument is the width of the SLIDE element from the layout.
        sliderControl = new SliderControl(rectSlider, Control.inputManager, gdata, guiRes.rects[(int)UIELEMENT.SLIDE].width);

        UnityEngine.Rect rectSlider_Pag = new UnityEngine.Rect(gdata.x + guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA].x, gdata.y + guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA].y
            , guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA].width, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA].height);
        sliderControl_Pag = new SliderControl(rectSlider_Pag, Control.inputManager, gdata, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.SLIDE_PAG].width);

        // The category list from the business manager feeds the two-level buttons drawn above the
        // browse list.
        System.Collections.Generic.List<TwoLevelBtn> serchTypeList = Control.businessManager.GetAuctionSerchType();

        drawTwoLevelBtnList = new DrawTwoLevelBtnList(this, guiRes.rects[(int)UIELEMENT.SERCH], guiRes.rects[(int)UIELEMENT.TWO_LEVEL_BTN]
            , new AuctionTwoLevelBtnEvent(), serchTypeList, null, null, true);	
	}

    /// <summary>
    /// After this runs gdata is null, so Action and Draw return immediately until Init is called
    /// again.
    /// </summary>
    private void Free()
	{
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null; 
		}

        if (guiRes_PutOn != null)
        {
            guiRes_PutOn.Free();
            guiRes_PutOn = null;
        }

        gdata = null;
        sliderControl = null;
        sliderControl_Pag = null;

        if (drawTwoLevelBtnList != null)
        {
            drawTwoLevelBtnList.Free();
        }

        // Releases the auction lists held by the business manager, then this window's package
        // icons and the flying icon and text effects.
        Control.businessManager.FreeAllAuctionList(true);
        FreePlayerSellList();
        Graphics.FreeFlyIconAndString();
	}

    /// <summary>
    /// Per-frame input work, skipped when the window is gone or unfocused.
    /// </summary>
    public void Action()
	{
		if (gdata == null || !gdata.isFocus)
        {
			return;
        }

        // The main list scrolls only when the level popup is closed and the put-on tab is not
        // shown, so the popup and the package list never scroll it.
        if (sliderControl != null && !isShowLevelWindow && SHOW_TYPE != EnumShowType.PUT_ON_SHELF)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight);
        }

        // The package slider scrolls only on the put-on tab, so only one list moves at a time.
        if (sliderControl_Pag != null && SHOW_TYPE == EnumShowType.PUT_ON_SHELF)
        {
            fSliderY_Pag = sliderControl_Pag.SliderUpDown(fTotalHeight_Pag);
        }

        if (drawTwoLevelBtnList != null)
        {
            drawTwoLevelBtnList.Action();
        }

        UnityEngine.Vector2 vtMousePos = Control.inputManager.ScaledScreenMousePosition;
        // Any left click outside the popup's screen rectangle hides it.
        if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseLevelWindow.Contains(vtMousePos))
        {
            isShowLevelWindow = false;
        }
	}
	
	/// <summary>
	/// The group at the window origin makes every guiRes rect drawn inside ShowWindow relative to
	/// the window.
	/// </summary>
	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{			
			// 开始绘制一个可以绘制的区域
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			ShowWindow(gdata.id);
			
			// 结束绘制一个区域
			UnityEngine.GUI.EndGroup();
		}
    }
	
	/// <summary>
	/// Draw order is header, tab grid, diamond area, level filter, tab content, then the level
	/// popup last so it covers everything beneath it.
	/// </summary>
	private void ShowWindow(int windowID)
	{
		//绘制标题
        UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.TITLE], guiRes.images[(int)UIELEMENT.TITLE]);
        MyGUI.Label(guiRes.rects[(int)UIELEMENT.TITLE_TEXT], "寄售", CommonText.str30leftStyles[4]);

		//返回按钮
		if (UnityEngine.GUI.Button(guiRes.rects[(int)UIELEMENT.BTN_RETURN], string.Empty, CommonStyle.returnButtonStyle))
		{
			// Once the close event has run, the rest of this frame is skipped so nothing more is
			// drawn with the window's resources.
			GUIEvent((int)EnumGUIEvent.CloseGUI);
			return;
		}

        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)UIELEMENT.MENU_AREA], guiRes.images[(int)UIELEMENT.MENU_AREA], 80);
		
        // The previous enabled state is saved so it can be restored after the grid.
        bool enableBK = UnityEngine.GUI.enabled;
        if (gdata != null)
        {
            // The tab grid accepts clicks only while focused and while the input manager reports a
            // ready state.
            UnityEngine.GUI.enabled = enableBK && (gdata.isFocus && Control.inputManager.GetState());
        }

        //功能菜单
		selectGridInt = UnityEngine.GUI.SelectionGrid(guiRes.rects[(int)UIELEMENT.MENU_BTN], selectGridInt, selStrings, 1, CommonStyle.buttonStyle3);
		
		UnityEngine.GUI.enabled = enableBK;
		
		// If GUIEvent rejects the switch (no focus or input not ready), storeGridInt is unchanged
		// and the switch is tried again on the next pass.
		if (selectGridInt != storeGridInt)
		{
            GUIEvent((int)EnumGUIEvent.XuanXiangKa); //切换栏目
		}
		
		//金币信息区
        UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.GOLD_FRAME], guiRes.images[(int)UIELEMENT.QUALITY_FRAME]);
        // The diamond count goes through ValueFormatToMillion before display.
        UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.GOLD_VALUE], Utils.ValueFormatToMillion(PlayerManager.player.iDiamond), CommonText.str22middleStyles[10]);
		
		//钻石充值按钮  
		if (UnityEngine.GUI.Button(guiRes.rects[(int)UIELEMENT.ADD_GOLD], string.Empty, CommonStyle.addButtonCircleStyle))
		{
            GUIEvent((int)EnumGUIEvent.AddDiamond);
		}

        //次数提示区
        UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.COUNT_FRAME], guiRes.images[(int)UIELEMENT.ICON_COLUMN4]);
		
		// 等级检索
		bool tempE = UnityEngine.GUI.enabled;
        // The level filter is interactive only on the browse tab.
        UnityEngine.GUI.enabled = tempE && SHOW_TYPE == EnumShowType.AUCTION_VIEW;
		UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.QUALITY_FRAME], guiRes.images[(int)UIELEMENT.QUALITY_FRAME]);
		// A level of -1 means no level filter, so the "all levels" label is shown.
		if (BusinessManager.AuctionSerchInfo != null && BusinessManager.AuctionSerchInfo.iLevel != -1)
		{
            UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.QUALITY_TEXT], "等级：" + BusinessManager.AuctionSerchInfo.iLevel, CommonText.str24leftStyles[10]);
		}
		else
		{
            UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.QUALITY_TEXT], "全部等级", CommonText.str24leftStyles[10]);
		}
		
		// 等级选择箭头
        UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.QUALITY_ARROW], guiRes.images[(int)UIELEMENT.QUALITY_ARROW]);
        if (UnityEngine.GUI.Button(guiRes.rects[(int)UIELEMENT.QUALITY_BTN], string.Empty, CommonStyle.rectEmptyButtonStyle)) // 打开等级检索窗口
		{
            GUIEvent((int)EnumGUIEvent.OpenLevelWindow);
		}			
		UnityEngine.GUI.enabled = tempE;

		// While the popup is open, the content below is enabled only during Repaint events: it
		// draws normally but ignores clicks and keys.
		if (isShowLevelWindow)
		{
            UnityEngine.GUI.enabled = UnityEngine.Event.current.type == UnityEngine.EventType.Repaint;
		}


        if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
        {
            ShowAuctionList(false, BusinessManager.AuctionSellList);
        }
        else if (SHOW_TYPE == EnumShowType.MY_AUCTION)
        {
            ShowAuctionList(true, BusinessManager.MyAuctionList);
        }
        else if (SHOW_TYPE == EnumShowType.PUT_ON_SHELF)
        {
            ShowWanToAuction();
        } 
		
		// Restores the enabled state so the popup buttons below receive clicks.
		UnityEngine.GUI.enabled = tempE;
		
		if (isShowLevelWindow)
		{
            Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_WINDOW], guiRes.images[(int)UIELEMENT.LIST_FRAMEWORK], 10);
			
			// Two buttons per row: i = 0 goes to (0, 0), i = 1 to (w, 0), i = 2 to (0, h), and i =
			// 5 to (w, 2h).
			for (int i = 0; i < listSerchLevels.Count; ++i)
			{
                float PosX = (i % 2) * guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_BTN].width;
                float PosY = ((i - i % 2) / 2) * guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_BTN].height;

                if (MyGUI.Button(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_BTN].x + PosX,
                                                     guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_BTN].y + PosY,
                                                     guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_BTN].width,
                                                     guiRes.rects[(int)UIELEMENT.SERCH_LEVEL_BTN].height), 
                                                     listSerchLevels[i] + "级", CommonStyle.buttonStyle11))
				{
					// The level is stored first because GUIEvent receives only the event code.
					iCurSelectLevel = listSerchLevels[i];
					
                    GUIEvent((int)EnumGUIEvent.SelectLevel);
				}
			}			
		}		
	}

    /// <summary>
    /// Shared renderer for the browse tab (isShowSelf false, with search bar and categories) and
    /// the my-listings tab (isShowSelf true, with an info text), followed by the same column
    /// headers and rows.
    /// </summary>
    private void ShowAuctionList(bool isShowSelf, System.Collections.Generic.Dictionary<int, Props> curShowList)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)UIELEMENT.LIST_FRAMEWORK], guiRes.images[(int)UIELEMENT.LIST_FRAMEWORK], 50);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)UIELEMENT.MIDDLE_FRAME], guiRes.images[(int)UIELEMENT.LIST_FRAMEWORK], 50);	
        if (isShowSelf)
        {
            if (BusinessManager.AuctionSerchInfo != null)
            {
                // The maximum number of simultaneous listings comes from
                // AuctionSerchInfo.iMaxPutOnCount.
                MyGUI.Label(guiRes.rects[(int)UIELEMENT.INFO_TEXT], string.Format("最多可同时寄售{0}件物品；\n\n若物品在24小时内成功售出，则钻石将通过邮件自动发送，并从中收取10％的交易税（最少为1钻）。\n\n已超时物品需要重新上架，才可被其他玩家检索到。", BusinessManager.AuctionSerchInfo.iMaxPutOnCount), CommonText.str22upperleftStyles[9]);
            }
        }
        else
        {
            if (BusinessManager.AuctionSerchInfo != null)
            {
                Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)UIELEMENT.ACTION_BLACK_BACK], guiRes.images[(int)UIELEMENT.ACTION_BLACK_BACK], 10);
                bool tempE = UnityEngine.GUI.enabled;     
                // The search field is editable only while the window is focused.
                UnityEngine.GUI.enabled = tempE && (gdata.isFocus);   
                strCurSerchName = UnityEngine.GUI.TextArea(guiRes.rects[(int)UIELEMENT.ACTION_TEXT_AREA], strCurSerchName, 6, CommonText.str24middleStyles[10]);
                UnityEngine.GUI.enabled = tempE;
                // The placeholder label is drawn over the field only while the text is empty.
                if (strCurSerchName == string.Empty)
                {
                    UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.ACTION_TEXT_AREA], "请输入..", CommonText.str22middleStyles[9]);
                }

                UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.SEARCH_ICON], guiRes.images[(int)UIELEMENT.SEARCH_ICON]);
                if (UnityEngine.GUI.Button(guiRes.rects[(int)UIELEMENT.SEARCH_ICON], string.Empty, CommonStyle.rectEmptyButtonStyle)) // 模糊检索
                {
                    GUIEvent((int)EnumGUIEvent.Search);
                }

                UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.TOP_FRAME], guiRes.images[(int)UIELEMENT.TOP_FRAME]);
                if (drawTwoLevelBtnList != null)
                {
                    drawTwoLevelBtnList.Draw();
                }
            }
        }

        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)UIELEMENT.HEAD_FRAME], guiRes.images[(int)UIELEMENT.LIST_FRAMEWORK], 15);	
        UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.COLUMN1], "物品信息", CommonText.str26middleStyles[4]);
        UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.COLUMN2], "使用等级", CommonText.str26middleStyles[4]);
        UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.COLUMN4], "价格", CommonText.str26middleStyles[4]);
        UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.COLUMN5], "剩余时间", CommonText.str26middleStyles[4]);

        // An empty list shows a message only once input is ready, then returns before the scroll
        // groups, so the scroll bar, shades and count are not drawn.
        if (curShowList == null || curShowList.Count <= 0)
        {
            if (Control.inputManager.GetState())
            {
                if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
                {
                    UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.LIST_AREA], string.Format("暂时没有你想要的物品出售...(ㄒoㄒ)", selStrings[storeGridInt]), CommonText.str28middleStyles[9]);
                }
                else if (SHOW_TYPE == EnumShowType.MY_AUCTION)
                {
                    UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.LIST_AREA], string.Format("您没有寄售任何物品！\n\n快看看什么可以拿来卖吧！O(∩_∩)O~", selStrings[storeGridInt]), CommonText.str28middleStyles[9]);
                }
            }

            return;
        }

        // 列表
        UnityEngine.GUI.BeginGroup(guiRes.rects[(int)UIELEMENT.LIST_AREA]);
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0, fSliderY, guiRes.rects[(int)UIELEMENT.LIST_AREA].width, fTotalHeight));

        int iCount = 0;
        foreach (System.Collections.Generic.KeyValuePair<int, Props> temp in curShowList)
        {
            // Skipped entries do not advance iCount, so they leave no gap between rows.
            if (temp.Value == null || temp.Value.businessAttr == null)
            {
                continue;
            }

            //计算绘制信息的坐标，X坐标先叠加，Y坐标需要在下面进行叠加
            float PosX = (-guiRes.rects[(int)UIELEMENT.LIST_AREA].x);
            float PosY = (-guiRes.rects[(int)UIELEMENT.LIST_AREA].y + iCount * guiRes.rects[(int)UIELEMENT.LIST_TITLE_FRAME].height);
            ++iCount;

            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.FRAME_COLUMN1].x + PosX, guiRes.rects[(int)UIELEMENT.FRAME_COLUMN1].y + PosY,
                                                guiRes.rects[(int)UIELEMENT.FRAME_COLUMN1].width, guiRes.rects[(int)UIELEMENT.FRAME_COLUMN1].height),
                                                guiRes.images[(int)UIELEMENT.TOP_FRAME]); // icon框	

            Graphics.DrawPropsInfo(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].x + PosX, guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].y + PosY,
                                                guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].width, guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].height), temp.Value);

            if (UnityEngine.GUI.Button(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].x + PosX, guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].y + PosY,
                                                guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].width, guiRes.rects[(int)UIELEMENT.ICON_COLUMN1].height),
                                                string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                // The clicked row is kept for the ViewProps handler.
                wantoSelectProps = temp.Value;
                GUIEvent((int)EnumGUIEvent.ViewProps);
            }

            // 物品名
            UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.TEXT_NAME].x + PosX, guiRes.rects[(int)UIELEMENT.TEXT_NAME].y + PosY,
                                              guiRes.rects[(int)UIELEMENT.TEXT_NAME].width, guiRes.rects[(int)UIELEMENT.TEXT_NAME].height),
                                              temp.Value.strName, CommonText.str22leftStyles[temp.Value.iQuality]);

            // 卖家
            UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.COLUMN1_TEXT].x + PosX, guiRes.rects[(int)UIELEMENT.COLUMN1_TEXT].y + PosY,
                                              guiRes.rects[(int)UIELEMENT.COLUMN1_TEXT].width, guiRes.rects[(int)UIELEMENT.COLUMN1_TEXT].height),
                                              temp.Value.businessAttr.strSeller, CommonText.str22leftStyles[0]);

            // 使用等级
            UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.TEXT_COLUMN2].x + PosX, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN2 ].y + PosY,
                                              guiRes.rects[(int)UIELEMENT.TEXT_COLUMN2].width, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN2].height),
                                              string.Empty + temp.Value.iPlayerLevel, CommonText.str20middleStyles[0]);

            // 价格
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.ICON_COLUMN4].x + PosX, guiRes.rects[(int)UIELEMENT.ICON_COLUMN4].y + PosY,
                                                guiRes.rects[(int)UIELEMENT.ICON_COLUMN4].width, guiRes.rects[(int)UIELEMENT.ICON_COLUMN4].height),
                                                guiRes.images[(int)UIELEMENT.ICON_COLUMN4]);

            UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.TEXT_COLUMN4].x + PosX, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN4].y + PosY,
                                              guiRes.rects[(int)UIELEMENT.TEXT_COLUMN4].width, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN4].height),
                                              string.Empty + temp.Value.businessAttr.iBuyPrice, CommonText.str22leftStyles[5]);

            // 剩余时间
            if (temp.Value.businessAttr.auctionLeftTimeEvent != null)
            {
                // Remaining time is in seconds; 12 * 3600 = 43200 is the cutoff between the two
                // colour styles, so 5 hours (18000) uses style 7.
                int iLeftTime = temp.Value.businessAttr.auctionLeftTimeEvent.GetSurplusTime();
                if (iLeftTime >= 12 * 3600)
                {
                    UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].x + PosX, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].y + PosY,
                                              guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].width, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].height),
                                              Utils.TimeFormate(iLeftTime), CommonText.str20leftStyles[1]);
                }
                else
                {
                    UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].x + PosX, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].y + PosY,
                                              guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].width, guiRes.rects[(int)UIELEMENT.TEXT_COLUMN5].height),
                                              Utils.TimeFormate(iLeftTime), CommonText.str20leftStyles[7]);
                }
            }

            // 指定买家
            if (temp.Value.businessAttr.strBuyer != null && temp.Value.businessAttr.strBuyer.Length > 0 )
            {
                UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.BUYER_NAME].x + PosX, guiRes.rects[(int)UIELEMENT.BUYER_NAME].y + PosY,
                                              guiRes.rects[(int)UIELEMENT.BUYER_NAME].width, guiRes.rects[(int)UIELEMENT.BUYER_NAME].height),
                                              "指定买家：" + temp.Value.businessAttr.strBuyer, CommonText.str20leftStyles[10]);
            }

            //购买按钮
            if (temp.Value.businessAttr.strSeller != PlayerManager.player.strName)
            {
                if (MyGUI.Button(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].x + PosX, guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].y + PosY,
                                                     guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].width, guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].height), "购买", CommonStyle.buttonStyle))
                {
                    wantoSelectProps = temp.Value;
                    GUIEvent((int)EnumGUIEvent.BuyProps);
                }
            }
            else
            {
                if (MyGUI.Button(new UnityEngine.Rect(guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].x + PosX, guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].y + PosY,
                                                     guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].width, guiRes.rects[(int)UIELEMENT.COLUMN5_BTN].height), "下架", CommonStyle.buttonStyle35))
                {
                    wantoSelectProps = temp.Value;
                    GUIEvent((int)EnumGUIEvent.RemoveFromShelf);
                }
            }
        }
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();

        //设置滑动条，背影随着滑动条在移动
        if (sliderControl.IsNeedDrawBar)
        {
            UnityEngine.GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }

        //顶部遮挡
        if (sliderControl.isNeedDrawTopShade)
        {
            UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.TOP_SCREEN_SHADE], guiRes.images[(int)UIELEMENT.TOP_SCREEN_SHADE]);
        }

        //底部遮挡
        if (sliderControl.isNeedDrawEndShade)
        {
            UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.BOTTOM_SCREEN_SHADE], guiRes.images[(int)UIELEMENT.BOTTOM_SCREEN_SHADE]);
        }

        UnityEngine.GUI.DrawTexture(guiRes.rects[(int)UIELEMENT.BOTTOM_FRAME], guiRes.images[(int)UIELEMENT.BOTTOM_FRAME]);

        if (isShowSelf)
        {
            // The count label reads AuctionSerchInfo without the null check used above; the shared
            // state is created in Open and ResetPutOnInfo.
            UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.COUNT_TEXT], curShowList.Count + "/" + BusinessManager.AuctionSerchInfo.iMaxPutOnCount, CommonText.str22middleStyles[10]);   //显示显示物品数目
            // On my listings the bottom event is only cleared; no further page is requested.
            if (sliderControl.IsActiveSliderBottomEvent)
            {
                sliderControl.IsActiveSliderBottomEvent = false;
                isEnableGetMore = false;
            }
        }
        else
        {
            // Once every row reported by iTotalCount is loaded, the label is shown and no more
            // paging happens.
            if (curShowList.Count >= BusinessManager.AuctionSerchInfo.iTotalCount)
            {
                UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.COUNT_TEXT], "没有更多了", CommonText.str22middleStyles[4]);   //显示显示物品数目
            }
            else
            {
                // The bottom event and isEnableGetMore are both cleared before GetMore, so one
                // scroll to the bottom sends a single request.
                if (sliderControl.IsActiveSliderBottomEvent && isEnableGetMore)
                {
                    sliderControl.IsActiveSliderBottomEvent = false;
                    isEnableGetMore = false;
                    GUIEvent((int)EnumGUIEvent.GetMore);
                }

                // Shows loaded versus total, for example 20/57.
                UnityEngine.GUI.Label(guiRes.rects[(int)UIELEMENT.COUNT_TEXT], curShowList.Count + "/" + BusinessManager.AuctionSerchInfo.iTotalCount, CommonText.str22middleStyles[10]);   //显示显示物品数目
            }
        }
    }

    /// <summary>
    /// Draws the put-on tab: buyer picker and name, selected item, price field, put-on button, fee
    /// note, then the scrollable list of package items.
    /// </summary>
    private void ShowWanToAuction()
    {
        //物品上架  增加一个框显示指定买家
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.TOP_PUTON_AREA], guiRes_PutOn.images[(int)UIELEMENT_PUTON.TOP_PUTON_AREA], 10);
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.CENTER_PUTON_AREA], guiRes_PutOn.images[(int)UIELEMENT_PUTON.TOP_PUTON_AREA], 10);
        //指定消费者按钮
        if (MyGUI.Button(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.FRIEND_BTN], "指定买家", CommonStyle.buttonStyle35))
        {
            GUIEvent((int)EnumGUIEvent.SelectBuyer);
        }
        //指定买家显示框
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PUT_ON_INPUT_AREA], guiRes_PutOn.images[(int)UIELEMENT_PUTON.PUT_ON_INPUT_AREA], 10);
        // Shows the name set by OnSelectBuyer; it is empty when no buyer is chosen.
        UnityEngine.GUI.Label(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PUT_ON_INPUT_AREA], strTargetBuyer, CommonText.str24middleStyles[4]);

        //寄售物品的框和选中的物品显示
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PUT_ON_FRAME], guiRes_PutOn.images[(int)UIELEMENT_PUTON.TOP_PUTON_AREA], 20);
        UnityEngine.GUI.DrawTexture(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PRODUCT_PICTURE_FRAME], guiRes_PutOn.images[(int)UIELEMENT_PUTON.PRODUCT_PICTURE_FRAME]);
        if (mainProps != null)
        {
            Graphics.DrawPropsInfo(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PRODUCT_PICTURE_FRAME], mainProps);
            UnityEngine.GUI.Label(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_NAME], mainProps.strName, CommonText.str26leftStyles[mainProps.iQuality]);
           
            // Clicking the chosen item's picture clears the pending listing, and the return ends
            // this frame's drawing straight after that.
            if (UnityEngine.GUI.Button(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PRODUCT_PICTURE_FRAME], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                GUIEvent((int)EnumGUIEvent.GetBackPorps);
                return;
            }
        }

        //价格底框
        UnityEngine.GUI.DrawTexture(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PRICE_FRAME], guiRes_PutOn.images[(int)UIELEMENT_PUTON.ITEM_PRICE_FRAME]);

        //价格输入框
        Graphics.DrawTextureWithPixBorder(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PRICE_INPUT], guiRes_PutOn.images[(int)UIELEMENT_PUTON.PUT_ON_INPUT_AREA], 10);
        // The typed price is shown only once an item is chosen; before that a hint is shown
        // instead.
        if (mainProps == null)
        {
            MyGUI.Label(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PRICE_INPUT], "点击可修改价格", CommonText.str20middleStyles[10]);
        }
        else
        {
            UnityEngine.GUI.Label(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PRICE_INPUT], iPrice + string.Empty, CommonText.str24middleStyles[4]);
        }

        // The price field opens the number pad even when no item is chosen.
        if (UnityEngine.GUI.Button(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PRICE_INPUT], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)EnumGUIEvent.SetPrice);
        }

        //上架按钮
        if (mainProps == null)
        {
            // Without a chosen item the gray button only shows a red tip and does not go through
            // GUIEvent.
            if (MyGUI.Button(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PUT_ON_BTN], "上架", CommonStyle.buttonGrayStyle))
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "请在右侧选择您要寄售的物品！", CommonText.textColors[(int)TextColor.Red], false));
            }
        }
        else
        {
            if (MyGUI.Button(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PUT_ON_BTN], "上架", CommonStyle.buttonStyle))
            {
                GUIEvent((int)EnumGUIEvent.PutOnShelf);
            }
        }

        //收费标准
        if (BusinessManager.AuctionSerchInfo != null)
        {
            //收费标准为：最低：XX钻，最高XX钻
            string strStand = string.Format("寄售最低价格为{0},最高价格为{1}\n物品成功售出时，将收取10％的交易税。", BusinessManager.AuctionSerchInfo.iMinPrice, BusinessManager.AuctionSerchInfo.iMaxPrice);
            MyGUI.Label(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.SALES_PRICE_INFO], strStand, CommonText.str18upperleftStyles[10]);
        }

        //包裹物品展示
        if (playerSellList == null || playerSellList.Count <= 0)
        {
            if (Control.inputManager.GetState())
            {
                UnityEngine.GUI.Label(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA], string.Format("您没有什么可寄售的物品...(ㄒoㄒ)", selStrings[storeGridInt])
                    , CommonText.str28middleStyles[9]);
            }

            return;
        }

        // Same clipping and scroll scheme as the auction list, using the package slider's offset
        // and height.
        UnityEngine.GUI.BeginGroup(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA]);
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0, fSliderY_Pag, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA].width, fTotalHeight_Pag));

        //计算绘制信息的坐标，X坐标先叠加，Y坐标需要在下面进行叠加
        float fDrawX = (-guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA].x);
        float fDrawY = (-guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PACKAGE_PROPS_AREA].y);

        for (int i = 0; i < playerSellList.Count; ++i)
        {
            if (i != 0)
            {
                fDrawY += guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BACKGROUND].height;
            }

            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_FRAME].x + fDrawX, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_FRAME].y + fDrawY,
                                                guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_FRAME].width, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_FRAME].height),
                                                guiRes_PutOn.images[(int)UIELEMENT_PUTON.ITEM_PICTURE_FRAME]); // icon框	

            Graphics.DrawPropsInfo(new UnityEngine.Rect(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].x + fDrawX, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].y + fDrawY,
                                                guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].width, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].height), playerSellList[i]);

            if (UnityEngine.GUI.Button(new UnityEngine.Rect(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].x + fDrawX, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].y + fDrawY,
                                                guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].width, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_PICTURE_BACKGROUND].height),
                                                string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                // A press acts only when sliderControl_Pag.IsClick is true.
                if (sliderControl_Pag.IsClick)
                {
                    wantoSelectProps = playerSellList[i];
                    GUIEvent((int)EnumGUIEvent.ViewPackageProps);
                }
            }        
            // 物品名
            UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_NAME2].x + fDrawX, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_NAME2].y + fDrawY,
                                              guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_NAME2].width, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_NAME2].height),
                                              playerSellList[i].strName, CommonText.str26leftStyles[playerSellList[i].iQuality]);

            // 品质等级
            UnityEngine.GUI.Label(new UnityEngine.Rect(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_LEVEL].x + fDrawX, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_LEVEL].y + fDrawY,
                                              guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_LEVEL].width, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_LEVEL].height),
                                              "Lv" + playerSellList[i].iPropsLevel, CommonText.str26leftStyles[(int)TextColor.White]);

            // 放置按钮
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BTN].x + fDrawX, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BTN].y + fDrawY,
                                                guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BTN].width, guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BTN].height),
                                                string.Empty, UnityEngine.GUIStyle.none))
            {
                if (sliderControl_Pag.IsClick)
                {
                    wantoSelectProps = playerSellList[i];
                    GUIEvent((int)EnumGUIEvent.SelectPackageProps);
                }
            }

            // The highlight is matched by id, so a package item still counts as chosen if its list
            // is rebuilt.
            if (mainProps != null && mainProps.id == playerSellList[i].id)
            {
                Graphics.DrawTextureWithPixBorder(
                    new UnityEngine.Rect(
                        guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BACKGROUND].x + fDrawX,
                        guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BACKGROUND].y + fDrawY,
                        guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BACKGROUND].width,
                        guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BACKGROUND].height),
                    CommonTexture2.SelectFrameWidth, 10);
            }
        }

        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();

        //设置滑动条，背影随着滑动条在移动
        if (sliderControl_Pag.IsNeedDrawBar)
        {
            UnityEngine.GUI.Label(sliderControl_Pag.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }

        //顶部遮挡
        if (sliderControl_Pag.isNeedDrawTopShade)
        {
            UnityEngine.GUI.DrawTexture(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.TOP_SCREEN_SHADE], guiRes_PutOn.images[(int)UIELEMENT_PUTON.TOP_SCREEN_SHADE]);
        }

        //底部遮挡
        if (sliderControl_Pag.isNeedDrawEndShade)
        {
            UnityEngine.GUI.DrawTexture(guiRes_PutOn.rects[(int)UIELEMENT_PUTON.BOTTOM_SCREEN_SHADE], guiRes_PutOn.images[(int)UIELEMENT_PUTON.BOTTOM_SCREEN_SHADE]);
        }
    }
	
	/// <summary>
	/// Always returns 0.
	/// </summary>
	public int CurrentClickButton() 
	{
		return 0;
	}
	
    public void DrawHintBox(UnityEngine.Rect targetposition, bool showme, HintType type) { }
	
	/// <summary>
	/// Returns null after Free.
	/// </summary>
	public GuiData GetGUIData()
	{
		return gdata;
	}

    /// <summary>
    /// The event code is recorded on the GUI manager before the checks, so it is set even when the
    /// event is then ignored for lack of focus or input.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        switch (eventType)
        {
            case ((int)EnumGUIEvent.CloseGUI):
                // The pending listing is cleared before every window is closed.
                ResetPutOnInfo();
                Control.guiManager.CloseAllGUI();
                break;
            // A tab switch moves both sliders to the top, clears the pending listing, applies the
            // new SHOW_TYPE and storeGridInt, then prepares the chosen tab.
            case ((int)EnumGUIEvent.XuanXiangKa):
                Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);

                if (sliderControl != null)
                {
                    sliderControl.SlideToTop();
                }

                if (sliderControl_Pag != null)
                {
                    sliderControl_Pag.SlideToTop();
                }

                ResetPutOnInfo();
                SHOW_TYPE = (EnumShowType)selectGridInt;	
                storeGridInt = selectGridInt;

                // Browse reuses the already loaded AuctionSellList and only recomputes its height;
                // no new request is sent.
                if ((EnumShowType)selectGridInt == EnumShowType.AUCTION_VIEW)
                {
                    isEnableGetMore = true;
                    CalculateTotalHeight(BusinessManager.AuctionSellList);
                }
                else if ((EnumShowType)selectGridInt == EnumShowType.PUT_ON_SHELF)
                {
                    // Loads the package list only if it has not been loaded yet.
                    InitPlayerSellList();
                }
                else if ((EnumShowType)selectGridInt == EnumShowType.MY_AUCTION)
                {
                    RequestMyList();
                }
                break;
            case ((int)EnumGUIEvent.Quality):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
                break;
            case ((int)EnumGUIEvent.OpenLevelWindow):
                Control.audioManager.PlaySound("yx_ui_chuangkou3", 0, 0);

                // A second press on the level filter closes the popup.
                if (isShowLevelWindow)
                {
                    isShowLevelWindow = false;
                }
                else
                {
                    // The fixed arguments (1, 1, 1) are passed as they stand; an empty result
                    // shows a tip and the popup stays closed.
                    listSerchLevels = Control.businessManager.GetAuctionSerchLevels(1, 1, 1);
                    if (listSerchLevels.Count <= 0)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该类商品不可以按等级检索！", false));
                    }
                    else
                    {
                        isShowLevelWindow = true;
                    }
                }
                break;
            case ((int)EnumGUIEvent.SelectLevel):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                // A request is sent only when the level changes; it uses
                // AuctionSerchInfo.strSerchName rather than the text field and restarts from row
                // 1.
                if (iCurSelectLevel != BusinessManager.AuctionSerchInfo.iLevel)
                {
                    Control.businessManager.RequestAuctionList(true,
                        BusinessManager.AuctionSerchInfo.iBigType,
                        BusinessManager.AuctionSerchInfo.iSecondType,
                        BusinessManager.AuctionSerchInfo.iThirdType,
                        BusinessManager.AuctionSerchInfo.iQuality,
                        iCurSelectLevel,
                        BusinessManager.AuctionSerchInfo.strSerchName,
                        1,
                        BusinessManager.AuctionSerchInfo.iPerGetCount);
                }
                // The popup closes whether or not a request was sent.
                isShowLevelWindow = false;
                break;
            case ((int)EnumGUIEvent.Search):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                // An empty search field shows a tip instead of sending a request.
                if (strCurSerchName == string.Empty)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "请输入要检索的物品名称！", false));
                }
                else
                {
                    // A new search always restarts from row 1.
                    RequestSellList(1, BusinessManager.AuctionSerchInfo.iPerGetCount);
                }
                break;
            case ((int)EnumGUIEvent.ViewProps):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                // The selected item is set on the package manager first, and its iBianHao
                // identifies the listing to view.
                Control.packageManager.CurSelectProps = wantoSelectProps;
                Control.businessManager.ViewAuctionProps(true, Control.packageManager.CurSelectProps.businessAttr.iBianHao);
                break;
            case ((int)EnumGUIEvent.BuyProps):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                // The item to buy is handed over only by setting CurSelectProps, because
                // HandleBuyFromAuction takes no arguments.
                Control.packageManager.CurSelectProps = wantoSelectProps;
                Control.businessManager.HandleBuyFromAuction();
                break;
            case ((int)EnumGUIEvent.RemoveFromShelf):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                Control.packageManager.CurSelectProps = wantoSelectProps;
                // The confirmation text colours the item name by quality and adds its stack count;
                // the question object gets the listing's iBianHao.
                string strColor = Utils.ColorToHex(CommonText.textColors[Control.packageManager.CurSelectProps.iQuality]);
                string strName = Control.packageManager.CurSelectProps.strName;
                int iCount = Control.packageManager.CurSelectProps.iCurStack;
                string strValue = string.Format("确定下架商品？\n\n[<color={0}>{1}</color>]x{2}", strColor, strName, iCount);

                RemoveFromShelfQuestion xiajia = new RemoveFromShelfQuestion();
                xiajia.SetData(Control.packageManager.CurSelectProps.businessAttr.iBianHao);
                QuestionGUI questiongui = new QuestionGUI(strValue, xiajia);
                Control.guiManager.OpenGUI(questiongui);
                break;            
            case ((int)EnumGUIEvent.GetMore):  //获取更多
                {
                    // Checked again here, because the bottom event can fire while a loaded count
                    // equals the total.
                    if (BusinessManager.AuctionSellList.Count >= BusinessManager.AuctionSerchInfo.iTotalCount)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "没有更多了！", CommonText.textColors[(int)TextColor.Red], false));
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "努力加载中...O(∩_∩)O~", false));
                        // Requests the next page after the loaded rows; with 20 loaded and
                        // iPerGetCount 10 this asks for rows 21 to 30.
                        int minCount = BusinessManager.AuctionSellList.Count + 1;
                        int maxCount = BusinessManager.AuctionSellList.Count + BusinessManager.AuctionSerchInfo.iPerGetCount;
                        RequestSellList(minCount, maxCount);
                    }
                }
                break;
            case ((int)EnumGUIEvent.SetPrice):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                //弹出数字键盘
                InputOnePrice iPri = new InputOnePrice();
                // Opens a number pad with an InputOnePrice handler; SetPrice is the public way to
                // write a price back into iPrice.
                NumberPadGUI numPrice = new NumberPadGUI(iPri, "请输入寄售价格");
                Control.guiManager.OpenGUI(numPrice);                
                break;
            // Reached only from the active put-on button, which is drawn only when mainProps is
            // set.
            case ((int)EnumGUIEvent.PutOnShelf):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                {
                    //确认以指定钻石价格寄售物品
                    string ccolor1 = Utils.ColorToHex(CommonText.textColors[(int)TextColor.Orange]);
                    string ccolor2 = Utils.ColorToHex(CommonText.textColors[mainProps.iQuality]);
                    string strMessage = string.Format("是否以<color={0}>{1}</color>钻石的价格寄售物品？\n\n[<color={2}>{3}</color>]x{4}", ccolor1, iPrice, ccolor2, mainProps.strName, mainProps.iCurStack);
                    PutOnTheShelfQuestion putQuestion = new PutOnTheShelfQuestion();
                    // The question receives the item id, price, and buyer name and id, where -1
                    // and an empty name mean no buyer.
                    putQuestion.SetData(mainProps.id, iPrice, strTargetBuyer, iTargetBuyer);
                    QuestionGUI questiongui2 = new QuestionGUI(strMessage, putQuestion);
                    Control.guiManager.OpenGUI(questiongui2);
                }
                break;
            case ((int)EnumGUIEvent.GetBackPorps):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                // Clears the chosen item, resets the price to the minimum and removes the buyer.
                ResetPutOnInfo();
                break;
            case ((int)EnumGUIEvent.SelectBuyer):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                // The social picker is anchored at the buyer field's screen position;
                // OnSelectBuyer receives the choice.
                UnityEngine.Vector2 star = new UnityEngine.Vector2(gdata.x + guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PUT_ON_INPUT_AREA].x, gdata.y + guiRes_PutOn.rects[(int)UIELEMENT_PUTON.PUT_ON_INPUT_AREA].y);
                Control.guiManager.OpenGUI(new SocialMiniGUI(star, new OnSelectSocialBodyCallBack(OnSelectBuyer), SocialType.Friend, SocialType.Nearby, SocialType.Contact));	// 好友, 附近玩家, 联系人
                break;
            case ((int)EnumGUIEvent.AddDiamond):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
                Control.playerManager.HandleAddDiamond();
                break;
            case ((int)EnumGUIEvent.ViewPackageProps):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                Control.packageManager.CurSelectProps = wantoSelectProps;
                PropsInfoGUI infogui = new PropsInfoGUI(Control.packageManager.CurSelectProps);
                // Stacks larger than 1 offer the split menu; single items get no menu button.
                if (Control.packageManager.CurSelectProps.iCurStack > 1)
                {
                    infogui.SetMenuBtn(EnumMenu.SplitProps);
                }
                else
                {
                    infogui.SetMenuBtn(EnumMenu.Null);
                }
                Control.guiManager.OpenGUI(infogui);
                break;
            case ((int)EnumGUIEvent.SelectPackageProps):
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

                Control.packageManager.CurSelectProps = wantoSelectProps;
                // ResetPutOnInfo runs before the item is set, so choosing an item also resets the
                // price to the minimum and clears the buyer.
                ResetPutOnInfo();
                mainProps = wantoSelectProps;
                break;
        }
    }

    /// <summary>
    /// Passes focus on to both sliders and the category buttons so none of them reacts while the
    /// window is unfocused.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
        if (sliderControl_Pag != null)
        {
            sliderControl_Pag.SetFoucs(ok);
        }
        if (drawTwoLevelBtnList != null)
        {
            drawTwoLevelBtnList.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Stores the picked player's name and id; the name shows up in the buyer field on the next
    /// draw.
    /// </summary>
    private void OnSelectBuyer(SocialBody role, SocialType type, string social_tag_name)
    {
        strTargetBuyer = role.name;
        iTargetBuyer = role.id;
    }

    /// <summary>
    /// Creates the search state if needed and requests rows iMinCount to iMaxCount with the stored
    /// filters and the current text field value; Open and Search ask for 1 to iPerGetCount, GetMore
    /// for the next page.
    /// </summary>
    public void RequestSellList(int iMinCount, int iMaxCount)
    {
        if (BusinessManager.AuctionSerchInfo == null)
        {
            BusinessManager.AuctionSerchInfo = new BusinessManager.AuctionSerch();
        }

        Control.businessManager.RequestAuctionList(
            true,
            BusinessManager.AuctionSerchInfo.iBigType,
            BusinessManager.AuctionSerchInfo.iSecondType,
            BusinessManager.AuctionSerchInfo.iThirdType,
            BusinessManager.AuctionSerchInfo.iQuality,
            BusinessManager.AuctionSerchInfo.iLevel,
            strCurSerchName,
            iMinCount,
            iMaxCount);
    }
	
    /// <summary>
    /// Reuses a non-empty cached list of the player's listings; otherwise it empties the view and
    /// sends a request.
    /// </summary>
    public void RequestMyList()
    {
        if (BusinessManager.MyAuctionList != null && BusinessManager.MyAuctionList.Count > 0)
        {
            CalculateTotalHeight(BusinessManager.MyAuctionList);
        }
        else
        {
            fTotalHeight = 0;
            Control.businessManager.RequestMyAuctionList(true);//发送对应的协议号
        }
    }

    /// <summary>
    /// Stores the price shown in the price field and used by PutOnShelf.
    /// </summary>
    public void SetPrice(int price)
    {
        iPrice = price;
    }

    /// <summary>
    /// Re-enables paging while on the browse tab, then sets the scroll height; for example 12 rows
    /// of height 80 give 960. It gives 0 for a null or empty list, or after the layout has been
    /// freed.
    /// </summary>
    public void CalculateTotalHeight(System.Collections.Generic.Dictionary<int, Props> dic)
    {
        if (SHOW_TYPE == EnumShowType.AUCTION_VIEW)
        {
            isEnableGetMore = true;
        }

        if (dic == null || dic.Count <= 0 || guiRes == null)
        {
            fTotalHeight = 0;
            return;
        }

        fTotalHeight = dic.Count * guiRes.rects[(int)UIELEMENT.LIST_TITLE_FRAME].height;
    }

    /// <summary>
    /// Clears the chosen item and buyer, creates the search state if it is missing, and resets the
    /// price to its minimum.
    /// </summary>
    public void ResetPutOnInfo()
    {
        if (mainProps != null)
        {
            mainProps = null;
        }

        if (BusinessManager.AuctionSerchInfo == null)
        {
            BusinessManager.AuctionSerchInfo = new BusinessManager.AuctionSerch();
        }

        iPrice = BusinessManager.AuctionSerchInfo.iMinPrice;
        strTargetBuyer = string.Empty;
        iTargetBuyer = -1;
    }

    /// <summary>
    /// Without isNeedUpdate the package list is loaded once and then reused; with it, the old icons
    /// are freed and the list is fetched again. Either way the scroll height is recomputed as item
    /// count times the row height.
    /// </summary>
    public void InitPlayerSellList(bool isNeedUpdate = false)
    {
        if (!isNeedUpdate)
        {
            if (playerSellList == null)
            {
                playerSellList = Control.packageManager.GetSellAuctionPropsList();
                InitPlayerSellListIcon();
            }
        }
        else
        {
            FreePlayerSellList();
            playerSellList = Control.packageManager.GetSellAuctionPropsList();
            InitPlayerSellListIcon();
        }

        //初始化滑动条参数
        fTotalHeight_Pag = 0;
        if (playerSellList != null)
        {
            fTotalHeight_Pag = playerSellList.Count * guiRes_PutOn.rects[(int)UIELEMENT_PUTON.ITEM_CHOOSE_BACKGROUND].height;
        }
    }

    private void FreePlayerSellList()
    {
        //释放图片
        if (playerSellList != null)
        {
            // Only items whose icon was loaded are released, and their texture reference is
            // cleared.
            for (int i = 0; i < playerSellList.Count; ++i)
            {
                if (playerSellList[i].texPicture != null)
                {
                    Resource.FreeIcon(playerSellList[i].strPictureName);
                    playerSellList[i].texPicture = null;
                }
            }
            // Dropping the list makes the next InitPlayerSellList without isNeedUpdate fetch it
            // again.
            playerSellList = null;
        }
    }

    private void InitPlayerSellListIcon()
    {
        if (playerSellList == null)
        {
            return;
        }

        for (int i = 0; i < playerSellList.Count; ++i)
        {
            // Icons are loaded only for items that do not have one yet, so repeated calls do not
            // load them twice.
            if (playerSellList[i].texPicture == null)
            {
                playerSellList[i].texPicture = Resource.GetIcon(playerSellList[i].strPictureName);
            }
        }
    }
}
