/*
 * Runs a store window drawn with Unity's immediate-mode GUI. It has three vertical tabs: a store
 * split into five categories, a limited-sale list, and a lucky store whose drawing and input are
 * handed to a LuckyStoreGUI instance. Item lists are read from the static
 * BusinessManager.StoreSellList dictionary, keyed by store type. CheckSellList either asks the
 * business manager for a missing list or passes the cached one to SetSellList, which resets
 * selection, scroll and grid height. Draw calls ShowWindow, and every button there routes through
 * GUIEvent, which switches tabs and categories, changes the buy count, shows tips and sends
 * purchase requests. Init must run before Open and Draw, Close clears what Init built, and
 * RemoveAndFlyString applies purchase results and starts the icon flight and the bag-button flash
 * that Action advances each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商城商场GUI
/// </summary>
public partial class StoreBusinessGUI : IGUI
{
    /// <summary>
    /// Layout resource for this window, built in Init from the class name; every rect and image
    /// used in drawing is looked up in it by RectName or ImageName index. Free releases it and sets
    /// it to null.
    /// </summary>
    private GUIResource guiRes;
    /// <summary>
    /// Window state: position and size are copied from guiRes in Init, isShow gates Draw and
    /// isFocus gates Action and GUIEvent. Free sets it to null, which makes Draw and Action skip
    /// all work until Init runs again.
    /// </summary>
    private GuiData gdata;
    /// <summary>
    /// Created in both constructors, so the lucky-store tab has a handler before Init. Init, Open,
    /// Close, Action and SetFoucs are forwarded to it on every tab, but its Draw runs only while
    /// the LuckyStore tab is shown.
    /// </summary>
    public LuckyStoreGUI luckyStoreGUI;

    /// <summary>
    /// Two frames each for the sell-state badges; DrawList switches between index 0 and 1 every
    /// quarter second to make the badge blink.
    /// </summary>
    private Texture2D[] texNew;
    private Texture2D[] texHot;
    /// <summary>
    /// Overlay drawn on any grid cell whose iLeftBuyCount is zero or more.
    /// </summary>
    private Texture2D texLimitBuy;

    /// <summary>
    /// Columns per grid row. DrawList divides cell indexes by it and SetSellList divides the item
    /// count by it for the content height, so both stay consistent if it changes.
    /// </summary>
    private int iPerRowCount = 3;

    /// <summary>
    /// Labels of the vertical tab grid. The grid's selected index is compared with EnumStoreTab
    /// values cast to int, so this order has to follow that enum's order.
    /// </summary>
    private string[] selStrings = {"商\n城", "限\n购", "宝\n库"};
    /// <summary>
    /// Category names used only in the empty-list message of DrawList. The Limit type has no entry,
    /// so an empty Limit list draws no message.
    /// </summary>
    private Dictionary<int, string> dicSellTypes;

    /// <summary>
    /// The selected item, the grid index it came from (-1 means none) and the number of units to
    /// buy; DrawSelectInfo multiplies that count into quantity and cost.
    /// </summary>
    private Props curSelectProps;
    private int iCurSelectIndex = -1;
    private int iBuyFenShu = 1;

    /// <summary>
    /// Pending selection written by a cell click in DrawList and committed to curSelectProps only
    /// in the WillToSelect branch of GUIEvent.
    /// </summary>
    private int iWTSelectIndex;
    private Props wTSelectProps;

    /// <summary>
    /// ViewTicket stores the ticket id here because GUIEvent takes only an event type.
    /// iTicketTotalHave is read from the package manager in SetSelectInfo and lowered locally by
    /// UpdateSelectInfo after a purchase.
    /// </summary>
    private int iCurSelectTicketID;
    private int iTicketTotalHave;

    /// <summary>
    /// Start and end of the bought-item icon flight. The end comes from rect78 in Init; the start
    /// is the clicked cell or, after SetSellList, the first cell.
    /// </summary>
    private Rect rectIconFlyS;
    private Rect rectIconFlyT;

    /// <summary>
    /// Bag button style. FlashTheBtnName swaps its normal background between the active and
    /// onNormal textures; all three backgrounds loaded in Init are unloaded in Free.
    /// </summary>
    private GUIStyle packageBtStyle;

    /// <summary>
    /// Set by SetSelectInfo from the level check. When isEnableBuy is false, DrawSelectInfo shows
    /// the two level strings in place of the buy button.
    /// </summary>
    private bool isEnableBuy;
    private string strNeedLevelInfo;
    private string strPlayerLevelInfo;

    /// <summary>
    /// curStoreTab is written only by the constructors. curStoreType chooses which StoreSellList
    /// entry is drawn and requested.
    /// </summary>
    private BusinessManager.EnumStoreTab curStoreTab;
    private BusinessManager.EnumStoreType curStoreType;

    /// <summary>
    /// selectGridInt holds the tab grid's value for the current frame and storeGridInt the tab
    /// actually shown. When they differ ShowWindow fires Change, which copies selectGridInt into
    /// storeGridInt.
    /// </summary>
    private int selectGridInt;
    private int storeGridInt;

    /// <summary>
    /// Vertical scroll for the item grid. fSliderY is the offset returned by SliderUpDown and
    /// fTotalHeight is the content height computed in SetSellList.
    /// </summary>
    private SliderControl sliderControl;
    private float fSliderY;
    private float fTotalHeight;

    /// <summary>
    /// Bag-button flash timing in seconds: five phases of fFlashSpace (0.15) fill one fFlashTime
    /// (0.75), after which the flash stops.
    /// </summary>
    private bool isFlashing;
    private float fStartFlashTime;
    private float fFlashTime = 0.75f;
    private float fFlashSpace = 0.15f;

    /// <summary>
    /// Opens on the given tab and always starts with the DaoJu category, whatever the tab; Open
    /// then loads that category's list unless the tab is LuckyStore.
    /// </summary>
    public StoreBusinessGUI(BusinessManager.EnumStoreTab tab = BusinessManager.EnumStoreTab.Normal)
    {
        curStoreTab = tab;
        storeGridInt = (int)tab;
        selectGridInt = (int)tab;
        curStoreType = BusinessManager.EnumStoreType.DaoJu;
        luckyStoreGUI = new LuckyStoreGUI();
    }

    /// <summary>
    /// Chooses the tab from a store type: Limit maps to the Limit tab and every other type to the
    /// Normal tab, so this constructor never opens the lucky store. The given type is kept as the
    /// category to load in Open.
    /// </summary>
    public StoreBusinessGUI(BusinessManager.EnumStoreType type)
    {
        if (type == BusinessManager.EnumStoreType.Limit)
        {
            curStoreTab = BusinessManager.EnumStoreTab.Limit;
        }
        else
        {
            curStoreTab = BusinessManager.EnumStoreTab.Normal;
        }
        storeGridInt = (int)curStoreTab;
        selectGridInt = (int)curStoreTab;

        curStoreType = type;
        luckyStoreGUI = new LuckyStoreGUI();
    }

    /// <summary>
    /// guiRes is assigned in Init and set to null in Free, so this adds whatever it holds at the
    /// time of the call.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Builds everything the window needs to draw: hidden gdata, the layout resource, the bag
    /// button style, badge textures, category names and the slider. Open, Draw and Action all read
    /// these fields.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_StoreBusinessGUI;

        // The second argument is passed as given; the window's position and size below are taken
        // from this resource.
        guiRes = new GUIResource(this.GetType().Name, true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Textures loaded with Resources.Load here are released with Resources.UnloadAsset in
        // Free, so the two methods must stay in step.
        packageBtStyle = new GUIStyle();
        packageBtStyle.normal.textColor = CommonText.textColors[(int)EnumManager.EnumTextBgColor.Orange];
        packageBtStyle.normal.background = (Texture2D)Resources.Load("UI/ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.active.textColor = CommonText.textColors[(int)EnumManager.EnumTextBgColor.White];
        packageBtStyle.active.background = (Texture2D)Resources.Load("UI/ui_anniu23_down", typeof(Texture2D));
        packageBtStyle.onNormal.textColor = CommonText.textColors[(int)EnumManager.EnumTextBgColor.White];
        packageBtStyle.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.alignment = TextAnchor.MiddleCenter;
        packageBtStyle.font = CommonFont.commonFont;
        packageBtStyle.fontSize = CommonFont.Size20;

        // The fly target is fixed for the window's lifetime; only the fly start changes per
        // selection.
        rectIconFlyT = guiRes.rects[(int)RectName.rect78];

        // The lucky store is initialised together with this window even when another tab is shown.
        if (luckyStoreGUI != null)
        {
            luckyStoreGUI.Init();
        }

        texLimitBuy = (Texture2D)Resources.Load("UI/ui_shangcheng_xian", typeof(Texture2D));

        texNew = new Texture2D[2];
        texNew[0] = (Texture2D)Resources.Load("UI/ui_new_001", typeof(Texture2D));
        texNew[1] = (Texture2D)Resources.Load("UI/ui_new_002", typeof(Texture2D));
        texHot = new Texture2D[2];
        texHot[0] = (Texture2D)Resources.Load("UI/ui_hot_001", typeof(Texture2D));
        texHot[1] = (Texture2D)Resources.Load("UI/ui_hot_002", typeof(Texture2D));

        // Holds the five category types drawn by DrawTypeBtnList; Limit is left out, so Limit
        // lists show no empty-list text.
        dicSellTypes = new Dictionary<int, string>();
        dicSellTypes.Add((int)BusinessManager.EnumStoreType.DaoJu, "新鲜货");
        dicSellTypes.Add((int)BusinessManager.EnumStoreType.BaoShi, "宝石");
        dicSellTypes.Add((int)BusinessManager.EnumStoreType.ChongWu, "宠物");
        dicSellTypes.Add((int)BusinessManager.EnumStoreType.ZuoJi, "坐骑");
        dicSellTypes.Add((int)BusinessManager.EnumStoreType.ShiZhuang, "时装");

        // Slider area in window-offset coordinates: the window origin plus the list area rect3, so
        // the slider works in the same space the window is drawn in. The width of rect27 is passed
        // as a further slider argument.
        Rect rect = new Rect(gdata.x + guiRes.rects[(int)RectName.rect3].x, gdata.y + guiRes.rects[(int)RectName.rect3].y, guiRes.rects[(int)RectName.rect3].width, guiRes.rects[(int)RectName.rect3].height);
        sliderControl = new SliderControl(rect, Control.inputManager, gdata, guiRes.rects[(int)RectName.rect27].width, 0);
    }

    /// <summary>
    /// Releases what Init created. Setting gdata to null makes Draw and Action return early, and
    /// the store data held by the business manager is freed too. The unload loop walks texNew's
    /// length and also indexes texHot, so both arrays must keep the same size (two each, from
    /// Init).
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        sliderControl = null;
        Control.businessManager.FreeStoreSellData();
        Resources.UnloadAsset(texLimitBuy);
        for (int i = 0; i < texNew.Length; i++)
        {
            Resources.UnloadAsset(texNew[i]);
            Resources.UnloadAsset(texHot[i]);
        }
        Resources.UnloadAsset(packageBtStyle.normal.background);
        Resources.UnloadAsset(packageBtStyle.active.background);
        Resources.UnloadAsset(packageBtStyle.onNormal.background);
        packageBtStyle = null;
        // Clears any icon flights still queued, since their start and end rects belong to this
        // window.
        Graphics.FreeFlyIconAndString();
    }

    /// <summary>
    /// Shows the window and loads data for the current tab: lucky-store data for LuckyStore,
    /// otherwise the list of curStoreType, either cached or requested.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;

        if (storeGridInt == (int)BusinessManager.EnumStoreTab.LuckyStore)
        {
            InitLuckyStoreDdata();
        }
        else
        {
            CheckSellList(curStoreType);
        }

        // luckyStoreGUI.Open runs on every tab, not only when the lucky store is shown.
        if (luckyStoreGUI != null)
        {
            luckyStoreGUI.Open();
        }
    }

    /// <summary>
    /// Free runs first, leaving gdata null; reopening therefore needs Init again before Open.
    /// </summary>
    public void Close()
    {
        Free();

        if (luckyStoreGUI != null)
        {
            luckyStoreGUI.Close();
        }
    }

    /// <summary>
    /// The flash advances before the focus check, so a bag-button flash started by a purchase keeps
    /// running while the window is unfocused.
    /// </summary>
    public void Action()
    {
        FlashTheBtnName(1);

        if (gdata == null || !gdata.isFocus)
        {
            return;
        }

        // Scroll input is read only while focused; fSliderY keeps its last value otherwise.
        if (sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0);
        }

        if (luckyStoreGUI != null)
        {
            luckyStoreGUI.Action();
        }
    }

    /// <summary>
    /// The group makes every rect in ShowWindow relative to the window origin held in gdata.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws one frame of the window in this order: close button, title, shared panels, the current
    /// tab's content, the tab grid and the flying icons on top.
    /// </summary>
    private void ShowWindow(int iWindowID)
    {
        // Returning right after Close matters because Close runs Free, which clears guiRes and
        // gdata that the rest of this method reads.
        if (GUI.Button(guiRes.rects[(int)RectName.rect2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent((int)GUIEventType.Close);
            return;
        }

        if (storeGridInt == (int)BusinessManager.EnumStoreTab.Normal)
        {
            MyGUI.Label(guiRes.rects[(int)RectName.rect6], "商城", CommonText.str30leftStyles[4], 1);
        }
        else if (storeGridInt == (int)BusinessManager.EnumStoreTab.Limit)
        {
            MyGUI.Label(guiRes.rects[(int)RectName.rect6], "限时折扣", CommonText.str30leftStyles[4], 1);
        }
        else if (storeGridInt == (int)BusinessManager.EnumStoreTab.LuckyStore)
        {
            MyGUI.Label(guiRes.rects[(int)RectName.rect6], "星界宝库", CommonText.str30leftStyles[4], 1);
        }

        // The panels and the bag button belong to the Normal and Limit tabs only; the lucky store
        // draws its own content.
        if (storeGridInt == (int)BusinessManager.EnumStoreTab.Normal
        || storeGridInt == (int)BusinessManager.EnumStoreTab.Limit)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect19], guiRes.images[(int)ImageName.image19]);
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect18], guiRes.images[(int)ImageName.image18]);
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect84], guiRes.images[(int)ImageName.image84]);
            if (MyGUI.Button(guiRes.rects[(int)RectName.rect61], "\u3000背包", packageBtStyle))
            {
                GUIEvent((int)GUIEventType.Package);
            }
        }

        // The Normal tab draws category buttons and then the list of curStoreType. If that list is
        // not yet in StoreSellList, nothing but the buttons is drawn until it arrives.
        if (storeGridInt == (int)BusinessManager.EnumStoreTab.Normal)
        {
            DrawTypeBtnList();
            if (BusinessManager.StoreSellList != null && BusinessManager.StoreSellList.ContainsKey(curStoreType))
            {
                if (BusinessManager.StoreSellList.ContainsKey(curStoreType))
                {
                    DrawList(BusinessManager.StoreSellList[curStoreType]);
                }
                DrawSelectInfo();
            }
        }
        else if (storeGridInt == (int)BusinessManager.EnumStoreTab.Limit)
        {
            // The Limit tab draws only when curStoreType is Limit, which the Change event and the
            // type constructor set.
            if (curStoreType == BusinessManager.EnumStoreType.Limit && BusinessManager.StoreSellList != null && BusinessManager.StoreSellList.ContainsKey(curStoreType))
            {
                if (BusinessManager.StoreSellList.ContainsKey(curStoreType))
                {
                    DrawList(BusinessManager.StoreSellList[curStoreType]);
                }
                DrawSelectInfo();
            }
        }
        else if (storeGridInt == (int)BusinessManager.EnumStoreTab.LuckyStore && luckyStoreGUI != null)
        {
            luckyStoreGUI.Draw();
        }

        // The tab grid is disabled while the window is unfocused; GUI.enabled is restored at once
        // so controls drawn after it are unaffected.
        bool enableCache = GUI.enabled;
        if (gdata != null)
        {
            GUI.enabled = enableCache && gdata.isFocus;
        }
        selectGridInt = GUI.SelectionGrid(guiRes.rects[(int)RectName.rect28], selectGridInt, selStrings, 1, CommonStyle.buttonStyle3);
        GUI.enabled = enableCache;
        // A tab click changes selectGridInt only; GUIEvent(Change) makes it the shown tab and
        // loads that tab's data.
        if (selectGridInt != storeGridInt)
        {
            GUIEvent((int)GUIEventType.Change);
        }

        // Drawn last so that flying icons appear above the whole window.
        Graphics.DrawFlyIcon();
    }

    /// <summary>
    /// Draws the item grid inside a clipped, scrolled area. For each item it draws a cell with
    /// icon, badges, name, price layout, stock and timer, and it turns a click into a WillToSelect
    /// event. An empty or null list shows a text for named categories only, and only while
    /// Control.inputManager.GetState() returns true.
    /// </summary>
    private void DrawList(List<Props> showList)
    {
        if (showList == null || showList.Count <= 0)
        {
            if (dicSellTypes.ContainsKey((int)curStoreType) && Control.inputManager.GetState())
            {
                GUI.Label(guiRes.rects[(int)RectName.rect3], string.Format("暂时没有{0}出售...(ㄒoㄒ)", dicSellTypes[(int)curStoreType]), CommonText.str28middleStyles[9]);
            }
            return;
        }

        // The outer group clips to the list area rect3. The inner group is shifted by fSliderY and
        // is fTotalHeight tall, so scrolling moves every cell together.
        GUI.BeginGroup(guiRes.rects[(int)RectName.rect3]);
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[(int)RectName.rect3].width, fTotalHeight));

        for (int i = 0; i < showList.Count; i++)
        {
            // Cell origin from the index: column i % iPerRowCount times cell width, row (i -
            // column) / iPerRowCount times cell height. The rect3 offset is subtracted because
            // cell rects are in window coordinates while drawing here is inside rect3's group.
            // With three columns, i = 4, a 200×150 cell and rect3 at (40, 100), cellX = 200 − 40 =
            // 160 and cellY = 150 − 100 = 50.
            float cellX = i % iPerRowCount * guiRes.rects[(int)RectName.rect26].width - guiRes.rects[(int)RectName.rect3].x;
            float cellY = (i - i % iPerRowCount) / iPerRowCount * guiRes.rects[(int)RectName.rect26].height - guiRes.rects[(int)RectName.rect3].y;

            // A null entry, or one without businessAttr, is skipped but still takes its grid slot,
            // because cellX and cellY are computed from i before this check.
            if (showList[i] == null || showList[i].businessAttr == null)
            {
                continue;
            }

            // Cell background and frame, then a quality-coloured square picked by iQuality, then
            // the item's own icon if InitIcons has loaded it.
            GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect13].x + cellX, guiRes.rects[(int)RectName.rect13].y + cellY, guiRes.rects[(int)RectName.rect13].width, guiRes.rects[(int)RectName.rect13].height), guiRes.images[(int)ImageName.image13]);
            GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect1].x + cellX, guiRes.rects[(int)RectName.rect1].y + cellY, guiRes.rects[(int)RectName.rect1].width, guiRes.rects[(int)RectName.rect1].height), guiRes.images[(int)ImageName.image1]);

            GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), guiRes.images[(int)ImageName.image17]);
            GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), CommonTexture2.PropsColorBGSquare[showList[i].iQuality]);
            if (showList[i].texPicture != null)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), showList[i].texPicture);
            }
            // The limited-purchase overlay shows whenever iLeftBuyCount is zero or more; negative
            // values draw nothing, and GUIEvent's buy-count checks likewise act only on zero or
            // positive values.
            if (showList[i].businessAttr.iLeftBuyCount >= 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), texLimitBuy);
            }
            // Sell state 1 uses the texNew frames and state 2 the texHot frames; any other state
            // draws no badge.
            if (showList[i].businessAttr.iSellState == 1)
            {
                // Time.time % 0.5 picks a frame per quarter second: at t = 1.1 the remainder 0.1
                // shows frame 0, at t = 1.3 the remainder 0.3 shows frame 1.
                if (Time.time % 0.5 < 0.25)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), texNew[0]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), texNew[1]);
                }
            }
            else if (showList[i].businessAttr.iSellState == 2)
            {
                if (Time.time % 0.5 < 0.25)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), texHot[0]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect17].x + cellX, guiRes.rects[(int)RectName.rect17].y + cellY, guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height), texHot[1]);
                }
            }
            // Name followed by "x" and the units per purchase, styled by item quality.
            MyGUI.Label(new Rect(guiRes.rects[(int)RectName.rect23].x + cellX, guiRes.rects[(int)RectName.rect23].y + cellY,
                                  guiRes.rects[(int)RectName.rect23].width, guiRes.rects[(int)RectName.rect23].height),
                                  showList[i].strName + "x" + showList[i].businessAttr.iPerNum, CommonText.str20middleStyles[showList[i].iQuality], 1);


            // The three price layouts are chosen by iMoneyType and iTicketID: both positive shows
            // money price plus ticket price, money only shows one price or a discount, ticket only
            // shows the ticket price. Money types outside the EconomicIcon range draw no icon but
            // still draw the price.
            if (showList[i].businessAttr.iMoneyType > 0 && showList[i].businessAttr.iTicketID > 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect83].x + cellX, guiRes.rects[(int)RectName.rect83].y + cellY, guiRes.rects[(int)RectName.rect83].width, guiRes.rects[(int)RectName.rect83].height), guiRes.images[(int)ImageName.image83]);
                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect85].x + cellX, guiRes.rects[(int)RectName.rect85].y + cellY, guiRes.rects[(int)RectName.rect85].width, guiRes.rects[(int)RectName.rect85].height), guiRes.images[(int)ImageName.image85]);

                int eValue = showList[i].businessAttr.iMoneyType;
                if (eValue > 0 && eValue < CommonTexture2.EconomicIcon.Length)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect21].x + cellX, guiRes.rects[(int)RectName.rect21].y + cellY, guiRes.rects[(int)RectName.rect21].width, guiRes.rects[(int)RectName.rect21].height), CommonTexture2.EconomicIcon[eValue]);
                }
                // Concatenating with string.Empty turns the integer price into label text.
                GUI.Label(new Rect(guiRes.rects[(int)RectName.rect24].x + cellX, guiRes.rects[(int)RectName.rect24].y + cellY, guiRes.rects[(int)RectName.rect24].width, guiRes.rects[(int)RectName.rect24].height), string.Empty + showList[i].businessAttr.iBuyPrice, CommonText.str24leftStyles[4]);

                GUI.Label(new Rect(guiRes.rects[(int)RectName.rect33].x + cellX, guiRes.rects[(int)RectName.rect33].y + cellY, guiRes.rects[(int)RectName.rect33].width, guiRes.rects[(int)RectName.rect33].height), "和", CommonText.str18leftStyles[9]);

                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect22].x + cellX, guiRes.rects[(int)RectName.rect22].y + cellY, guiRes.rects[(int)RectName.rect22].width, guiRes.rects[(int)RectName.rect22].height), CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
                if (showList[i].businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect22].x + cellX, guiRes.rects[(int)RectName.rect22].y + cellY, guiRes.rects[(int)RectName.rect22].width, guiRes.rects[(int)RectName.rect22].height), showList[i].businessAttr.texTicketIcon);
                }
                GUI.Label(new Rect(guiRes.rects[(int)RectName.rect25].x + cellX, guiRes.rects[(int)RectName.rect25].y + cellY, guiRes.rects[(int)RectName.rect25].width, guiRes.rects[(int)RectName.rect25].height), string.Empty + showList[i].businessAttr.iTicketPrice, CommonText.str20leftStyles[4]);
            }
            if (showList[i].businessAttr.iMoneyType > 0 && showList[i].businessAttr.iTicketID <= 0)
            {
                int eValue = showList[i].businessAttr.iMoneyType;
                // When the old and current prices match, a single price is drawn. Otherwise the
                // old price is drawn under a "——" label in the same rect, and the current price
                // goes into the second price slot with its own money icon.
                if (showList[i].businessAttr.iOldPrice == showList[i].businessAttr.iBuyPrice)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect83].x + cellX, guiRes.rects[(int)RectName.rect83].y + cellY, guiRes.rects[(int)RectName.rect83].width, guiRes.rects[(int)RectName.rect83].height), guiRes.images[(int)ImageName.image83]);
                    if (eValue > 0 && eValue < CommonTexture2.EconomicIcon.Length)
                    {
                        GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect21].x + cellX, guiRes.rects[(int)RectName.rect21].y + cellY, guiRes.rects[(int)RectName.rect21].width, guiRes.rects[(int)RectName.rect21].height), CommonTexture2.EconomicIcon[eValue]);
                    }

                    GUI.Label(new Rect(guiRes.rects[(int)RectName.rect24].x + cellX, guiRes.rects[(int)RectName.rect24].y + cellY, guiRes.rects[(int)RectName.rect24].width, guiRes.rects[(int)RectName.rect24].height), string.Empty + showList[i].businessAttr.iBuyPrice, CommonText.str24leftStyles[4]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect83].x + cellX, guiRes.rects[(int)RectName.rect83].y + cellY, guiRes.rects[(int)RectName.rect83].width, guiRes.rects[(int)RectName.rect83].height), guiRes.images[(int)ImageName.image83]);
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect85].x + cellX, guiRes.rects[(int)RectName.rect85].y + cellY, guiRes.rects[(int)RectName.rect85].width, guiRes.rects[(int)RectName.rect85].height), guiRes.images[(int)ImageName.image85]);

                    GUI.Label(new Rect(guiRes.rects[(int)RectName.rect33].x + cellX, guiRes.rects[(int)RectName.rect33].y + cellY, guiRes.rects[(int)RectName.rect33].width, guiRes.rects[(int)RectName.rect33].height), "折后", CommonText.str16leftStyles[9]);

                    if (eValue > 0 && eValue < CommonTexture2.EconomicIcon.Length)
                    {
                        GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect21].x + cellX, guiRes.rects[(int)RectName.rect21].y + cellY, guiRes.rects[(int)RectName.rect21].width, guiRes.rects[(int)RectName.rect21].height), CommonTexture2.EconomicIcon[eValue]);
                    }
                    GUI.Label(new Rect(guiRes.rects[(int)RectName.rect24].x + cellX, guiRes.rects[(int)RectName.rect24].y + cellY, guiRes.rects[(int)RectName.rect24].width, guiRes.rects[(int)RectName.rect24].height), string.Empty + showList[i].businessAttr.iOldPrice, CommonText.str24leftStyles[4]);

                    GUI.Label(new Rect(guiRes.rects[(int)RectName.rect24].x + cellX, guiRes.rects[(int)RectName.rect24].y + cellY, guiRes.rects[(int)RectName.rect24].width, guiRes.rects[(int)RectName.rect24].height), "——", CommonText.str24leftStyles[7]);

                    if (eValue > 0 && eValue < CommonTexture2.EconomicIcon.Length)
                    {
                        GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect22].x + cellX, guiRes.rects[(int)RectName.rect22].y + cellY, guiRes.rects[(int)RectName.rect22].width, guiRes.rects[(int)RectName.rect22].height), CommonTexture2.EconomicIcon[eValue]);
                    }
                    GUI.Label(new Rect(guiRes.rects[(int)RectName.rect25].x + cellX, guiRes.rects[(int)RectName.rect25].y + cellY, guiRes.rects[(int)RectName.rect25].width, guiRes.rects[(int)RectName.rect25].height), string.Empty + showList[i].businessAttr.iBuyPrice, CommonText.str20leftStyles[4]);
                }
            }
            // Ticket-only items put the ticket's quality square and icon in the slot the money
            // icon uses elsewhere.
            if (showList[i].businessAttr.iMoneyType <= 0 && showList[i].businessAttr.iTicketID > 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect83].x + cellX, guiRes.rects[(int)RectName.rect83].y + cellY, guiRes.rects[(int)RectName.rect83].width, guiRes.rects[(int)RectName.rect83].height), guiRes.images[(int)ImageName.image83]);

                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect21].x + cellX, guiRes.rects[(int)RectName.rect21].y + cellY, guiRes.rects[(int)RectName.rect21].width, guiRes.rects[(int)RectName.rect21].height), CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
                if (showList[i].businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect21].x + cellX, guiRes.rects[(int)RectName.rect21].y + cellY, guiRes.rects[(int)RectName.rect21].width, guiRes.rects[(int)RectName.rect21].height), showList[i].businessAttr.texTicketIcon);
                }
                GUI.Label(new Rect(guiRes.rects[(int)RectName.rect24].x + cellX, guiRes.rects[(int)RectName.rect24].y + cellY, guiRes.rects[(int)RectName.rect24].width, guiRes.rects[(int)RectName.rect24].height), string.Empty + showList[i].businessAttr.iTicketPrice, CommonText.str24leftStyles[4]);
            }
            // Stock is shown only for iLeftNum zero or more: zero draws the sold-out text, a
            // positive value draws the remaining count, negative values hide the stock row.
            if (showList[i].businessAttr.iLeftNum >= 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect70].x + cellX, guiRes.rects[(int)RectName.rect70].y + cellY, guiRes.rects[(int)RectName.rect70].width, guiRes.rects[(int)RectName.rect70].height), guiRes.images[(int)ImageName.image70]);
                if (showList[i].businessAttr.iLeftNum == 0)
                {
                    MyGUI.Label(new Rect(guiRes.rects[(int)RectName.rect71].x + cellX, guiRes.rects[(int)RectName.rect71].y + cellY, guiRes.rects[(int)RectName.rect71].width, guiRes.rects[(int)RectName.rect71].height), "已售完", CommonText.str16leftStyles[7], 1);
                }
                else
                {
                    MyGUI.Label(new Rect(guiRes.rects[(int)RectName.rect71].x + cellX, guiRes.rects[(int)RectName.rect71].y + cellY, guiRes.rects[(int)RectName.rect71].width, guiRes.rects[(int)RectName.rect71].height), string.Format("剩余:{0}份", showList[i].businessAttr.iLeftNum), CommonText.str16leftStyles[12], 1);
                }
            }
            // The timer row needs both a positive iLeftTime and a time event. Once GetSurplusTime
            // reaches zero or below, the expired text replaces the countdown.
            if (showList[i].businessAttr.iLeftTime > 0 && showList[i].businessAttr.businessLeftTimeEvent != null)
            {
                int time = showList[i].businessAttr.businessLeftTimeEvent.GetSurplusTime();
                if (time > 0)
                {
                    GUI.Label(new Rect(guiRes.rects[(int)RectName.rect72].x + cellX, guiRes.rects[(int)RectName.rect72].y + cellY, guiRes.rects[(int)RectName.rect72].width, guiRes.rects[(int)RectName.rect72].height), Utils.GetTime2(time), CommonText.str16leftStyles[8]);
                }
                else
                {
                    GUI.Label(new Rect(guiRes.rects[(int)RectName.rect72].x + cellX, guiRes.rects[(int)RectName.rect72].y + cellY, guiRes.rects[(int)RectName.rect72].width, guiRes.rects[(int)RectName.rect72].height), "已过期", CommonText.str16leftStyles[7]);
                }
            }

            // An invisible button covers the whole cell. The click counts only when the slider
            // also reports IsClick.
            if (GUI.Button(new Rect(guiRes.rects[(int)RectName.rect13].x + cellX, guiRes.rects[(int)RectName.rect13].y + cellY,
                    guiRes.rects[(int)RectName.rect13].width, guiRes.rects[(int)RectName.rect13].height), string.Empty, GUIStyle.none) && sliderControl.IsClick)
            {
                iWTSelectIndex = i;
                wTSelectProps = showList[i];
                // The fly start is taken back from group coordinates to window coordinates by
                // adding rect3's offset and the current scroll fSliderY, so the flight begins
                // where the icon is drawn on screen.
                rectIconFlyS = new Rect(guiRes.rects[(int)RectName.rect17].x + cellX + guiRes.rects[(int)RectName.rect3].x,
                                        guiRes.rects[(int)RectName.rect17].y + cellY + guiRes.rects[(int)RectName.rect3].y + fSliderY,
                                        guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height);
                GUIEvent((int)GUIEventType.WillToSelect);
            }

            // The selection highlight is drawn after the button, over the cell at iCurSelectIndex.
            if (i == iCurSelectIndex)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[(int)RectName.rect13].x + cellX, guiRes.rects[(int)RectName.rect13].y + cellY, guiRes.rects[(int)RectName.rect13].width, guiRes.rects[(int)RectName.rect13].height), guiRes.images[(int)ImageName.image4]);
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();

        // Scroll bar and shades are drawn after both groups close, so they stay fixed while the
        // list scrolls.
        if (sliderControl.IsNeedDrawBar)
        {
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }
        if (sliderControl.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect29], guiRes.images[(int)ImageName.image29]);
        }
        if (sliderControl.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect82], guiRes.images[(int)ImageName.image82]);
        }
    }

    /// <summary>
    /// Draws the five category buttons of the Normal tab. Each button only raises its event, and
    /// GUIEvent sets curStoreType and loads that list. The marker image is drawn in a different
    /// rect per category, and the labels go on top of the buttons.
    /// </summary>
    private void DrawTypeBtnList()
    {
        if (GUI.Button(guiRes.rects[(int)RectName.rect56], string.Empty, CommonStyle.buttonStyle11))
        {
            GUIEvent((int)GUIEventType.NewFreshBtn);
        }
        if (curStoreType == BusinessManager.EnumStoreType.DaoJu)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect63], guiRes.images[(int)ImageName.image63]);
        }
        MyGUI.Label(guiRes.rects[(int)RectName.rect56], "新鲜货", CommonText.str20middleStyles[0], 1);

        if (GUI.Button(guiRes.rects[(int)RectName.rect57], string.Empty, CommonStyle.buttonStyle11))
        {
            GUIEvent((int)GUIEventType.StoneBtn);
        }
        if (curStoreType == BusinessManager.EnumStoreType.BaoShi)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect51], guiRes.images[(int)ImageName.image63]);
        }
        MyGUI.Label(guiRes.rects[(int)RectName.rect57], "宝石", CommonText.str20middleStyles[0], 1);

        if (GUI.Button(guiRes.rects[(int)RectName.rect58], string.Empty, CommonStyle.buttonStyle11))
        {
            GUIEvent((int)GUIEventType.PetBtn);
        }
        if (curStoreType == BusinessManager.EnumStoreType.ChongWu)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect88], guiRes.images[(int)ImageName.image63]);
        }
        MyGUI.Label(guiRes.rects[(int)RectName.rect58], "宠物", CommonText.str20middleStyles[0], 1);

        if (GUI.Button(guiRes.rects[(int)RectName.rect59], string.Empty, CommonStyle.buttonStyle11))
        {
            GUIEvent((int)GUIEventType.RideBtn);
        }
        if (curStoreType == BusinessManager.EnumStoreType.ZuoJi)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect89], guiRes.images[(int)ImageName.image63]);
        }
        MyGUI.Label(guiRes.rects[(int)RectName.rect59], "坐骑", CommonText.str20middleStyles[0], 1);

        if (GUI.Button(guiRes.rects[(int)RectName.rect60], string.Empty, CommonStyle.buttonStyle11))
        {
            GUIEvent((int)GUIEventType.DressBtn);
        }
        if (curStoreType == BusinessManager.EnumStoreType.ShiZhuang)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect90], guiRes.images[(int)ImageName.image63]);
        }
        MyGUI.Label(guiRes.rects[(int)RectName.rect60], "时装", CommonText.str20middleStyles[0], 1);
    }

    /// <summary>
    /// Draws the right-hand panel for curSelectProps: icon, name, level requirement, description,
    /// purchase limit, quantity, cost against owned amounts, quantity controls and the buy button
    /// or the level-block text. All amounts are recomputed every frame from iBuyFenShu.
    /// </summary>
    private void DrawSelectInfo()
    {
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            GUI.Label(guiRes.rects[(int)RectName.rect18], "未选中商品", CommonText.str26middleStyles[9]);
            return;
        }

        // The owned money amount is read from the player each frame, so money spent elsewhere
        // shows at once; tickets use the cached iTicketTotalHave.
        int eValue = curSelectProps.businessAttr.iMoneyType;
        int havaValue = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)eValue);

        GUI.DrawTexture(guiRes.rects[(int)RectName.rect91], guiRes.images[(int)ImageName.image91]);
        GUI.DrawTexture(guiRes.rects[(int)RectName.rect20], guiRes.images[(int)ImageName.image91]);
        GUI.DrawTexture(guiRes.rects[(int)RectName.rect5], guiRes.images[(int)ImageName.image17]);
        GUI.DrawTexture(guiRes.rects[(int)RectName.rect5], CommonTexture2.PropsColorBGSquare[curSelectProps.iQuality]);
        if (curSelectProps.texPicture != null)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect5], curSelectProps.texPicture);
        }

        MyGUI.Label(guiRes.rects[(int)RectName.rect46], curSelectProps.strName, CommonText.str22leftStyles[curSelectProps.iQuality], 1);
        GUI.Label(guiRes.rects[(int)RectName.rect53], "使用等级", CommonText.str18leftStyles[9]);
        GUI.DrawTexture(guiRes.rects[(int)RectName.rect62], guiRes.images[(int)ImageName.image62]);
        // The required level is drawn in one style when the player's level meets it and in another
        // when it is below.
        if (PlayerManager.player.iLevel >= curSelectProps.iPlayerLevel)
        {
            MyGUI.Label(guiRes.rects[(int)RectName.rect55], "Lv." + curSelectProps.iPlayerLevel, CommonText.str20middleStyles[5], 1);
        }
        else
        {
            MyGUI.Label(guiRes.rects[(int)RectName.rect55], "Lv." + curSelectProps.iPlayerLevel, CommonText.str20middleStyles[7], 1);
        }

        GUI.Label(guiRes.rects[(int)RectName.rect47], curSelectProps.strDes, CommonText.str18upperleftStyles[9]);

        // The limit block appears for iLeftBuyCount zero or more. The refresh countdown appears
        // only with a positive iLeftRefreshTime and a time event, and switches to the buy-again
        // text once the remaining time is zero or less.
        if (curSelectProps.businessAttr.iLeftBuyCount >= 0)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect79], guiRes.images[(int)ImageName.image79]);
            GUI.Label(guiRes.rects[(int)RectName.rect80], string.Format("<color={0}>限购：</color><color={1}>{2}份</color>", CommonText.strTextColors[(int)EnumManager.EnumTextColor.Text5],
                                                                                                                              CommonText.strTextColors[(int)EnumManager.EnumTextColor.White1],
                                                                                                                              curSelectProps.businessAttr.iLeftBuyCount), CommonText.str20leftStyles[0]);
            if (curSelectProps.businessAttr.iLeftRefreshTime > 0 && curSelectProps.businessAttr.limitRefreshTimeEvent != null)
            {
                int time = curSelectProps.businessAttr.limitRefreshTimeEvent.GetSurplusTime();
                if (time > 0)
                {
                    GUI.Label(guiRes.rects[(int)RectName.rect81], string.Format("<color={0}>刷新：</color><color={1}>{2}</color>", CommonText.strTextColors[(int)EnumManager.EnumTextColor.Text5],
                                                                                                                                   CommonText.strTextColors[(int)EnumManager.EnumTextColor.White9],
                                                                                                                                   Utils.GetTime2(time)), CommonText.str20leftStyles[0]);
                }
                else
                {
                    GUI.Label(guiRes.rects[(int)RectName.rect81], "可再次购买！", CommonText.str20leftStyles[1]);
                }
            }
        }

        GUI.Label(guiRes.rects[(int)RectName.rect30], "数量:", CommonText.str24leftStyles[8]);
        GUI.DrawTexture(guiRes.rects[(int)RectName.rect39], guiRes.images[(int)ImageName.image39]);
        // Shown quantity is count times units per purchase: 3 purchases of 5 units displays 15.
        GUI.Label(guiRes.rects[(int)RectName.rect50], string.Empty + iBuyFenShu*curSelectProps.businessAttr.iPerNum, CommonText.str24middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[(int)RectName.rect86], guiRes.images[(int)ImageName.image86]);
        GUI.DrawTexture(guiRes.rects[(int)RectName.rect87], guiRes.images[(int)ImageName.image86]);
        GUI.Label(guiRes.rects[(int)RectName.rect31], "花费:", CommonText.str24leftStyles[8]);
        GUI.Label(guiRes.rects[(int)RectName.rect32], "拥有:", CommonText.str24leftStyles[8]);

        // Cost rows are chosen by iBuyPrice and iTicketPrice, unlike DrawList, which uses
        // iMoneyType and iTicketID. When both are zero or less, no cost or owned rows are drawn.
        if (curSelectProps.businessAttr.iBuyPrice > 0 && curSelectProps.businessAttr.iTicketPrice > 0)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect73], CommonTexture2.EconomicIcon[eValue]);

            // Total money needed is price times count, e.g. 120 × 3 = 360. The text style switches
            // to the second style when the player owns less than that.
            int needMoney = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
            if (havaValue >= needMoney)
            {
                GUI.Label(guiRes.rects[(int)RectName.rect40], string.Empty + needMoney, CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[(int)RectName.rect40], string.Empty + needMoney, CommonText.str20leftStyles[7]);
            }

            GUI.DrawTexture(guiRes.rects[(int)RectName.rect35], CommonTexture2.EconomicIcon[eValue]);
            // Owned amounts of 1,000,000 or more are shortened by Utils.ValueFormatToMillion;
            // smaller ones are shown in full.
            if (havaValue >= 1000000)
            {
                GUI.Label(guiRes.rects[(int)RectName.rect41], Utils.ValueFormatToMillion(havaValue), CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[(int)RectName.rect41], string.Empty + havaValue, CommonText.str20leftStyles[4]);
            }

            GUI.DrawTexture(guiRes.rects[(int)RectName.rect34], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
            if (curSelectProps.businessAttr.texTicketIcon != null)
            {
                GUI.DrawTexture(guiRes.rects[(int)RectName.rect34], curSelectProps.businessAttr.texTicketIcon);
            }
            // The ticket icons are also transparent buttons that open the ticket's props view
            // through ViewTicket.
            if (GUI.Button(guiRes.rects[(int)RectName.rect34], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                ViewTicket(curSelectProps.businessAttr.iTicketID);
            }

            // Tickets needed are ticket price times count, compared with the cached
            // iTicketTotalHave, e.g. 2 × 3 = 6 against 5 owned uses the second style.
            int needTicket = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;

            if (iTicketTotalHave >= needTicket)
            {
                GUI.Label(guiRes.rects[(int)RectName.rect43], string.Empty + needTicket, CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[(int)RectName.rect43], string.Empty + needTicket, CommonText.str20leftStyles[7]);
            }

            GUI.DrawTexture(guiRes.rects[(int)RectName.rect36], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
            if (curSelectProps.businessAttr.texTicketIcon != null)
            {
                GUI.DrawTexture(guiRes.rects[(int)RectName.rect36], curSelectProps.businessAttr.texTicketIcon);
            }
            if (GUI.Button(guiRes.rects[(int)RectName.rect36], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                ViewTicket(curSelectProps.businessAttr.iTicketID);
            }
            GUI.Label(guiRes.rects[(int)RectName.rect42], string.Empty + iTicketTotalHave, CommonText.str20leftStyles[4]);
        }
        if (curSelectProps.businessAttr.iBuyPrice > 0 && curSelectProps.businessAttr.iTicketPrice <= 0)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect73], CommonTexture2.EconomicIcon[eValue]);

            int needMoney = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
            if (havaValue >= needMoney)
            {
                GUI.Label(guiRes.rects[(int)RectName.rect40], string.Empty + needMoney, CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[(int)RectName.rect40], string.Empty + needMoney, CommonText.str20leftStyles[7]);
            }

            GUI.DrawTexture(guiRes.rects[(int)RectName.rect35], CommonTexture2.EconomicIcon[eValue]);

            if (havaValue >= 1000000)
            {
                GUI.Label(guiRes.rects[(int)RectName.rect41], Utils.ValueFormatToMillion(havaValue), CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[(int)RectName.rect41], string.Empty + havaValue, CommonText.str20leftStyles[4]);
            }
        }
        // Ticket-only items reuse the money rows' rects (rect73, rect40, rect35, rect41), so
        // ticket cost and owned tickets appear where money would.
        if (curSelectProps.businessAttr.iBuyPrice <= 0 && curSelectProps.businessAttr.iTicketPrice > 0)
        {
            GUI.DrawTexture(guiRes.rects[(int)RectName.rect73], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
            if (curSelectProps.businessAttr.texTicketIcon != null)
            {
                GUI.DrawTexture(guiRes.rects[(int)RectName.rect73], curSelectProps.businessAttr.texTicketIcon);
            }
            if (GUI.Button(guiRes.rects[(int)RectName.rect73], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                ViewTicket(curSelectProps.businessAttr.iTicketID);
            }

            int needTicket = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;

            if (iTicketTotalHave >= needTicket)
            {
                GUI.Label(guiRes.rects[(int)RectName.rect40], string.Empty + needTicket, CommonText.str20leftStyles[4]);
            }
            else
            {
                GUI.Label(guiRes.rects[(int)RectName.rect40], string.Empty + needTicket, CommonText.str20leftStyles[7]);
            }

            GUI.DrawTexture(guiRes.rects[(int)RectName.rect35], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
            if (curSelectProps.businessAttr.texTicketIcon != null)
            {
                GUI.DrawTexture(guiRes.rects[(int)RectName.rect35], curSelectProps.businessAttr.texTicketIcon);
            }
            if (GUI.Button(guiRes.rects[(int)RectName.rect35], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                ViewTicket(curSelectProps.businessAttr.iTicketID);
            }
            GUI.Label(guiRes.rects[(int)RectName.rect41], string.Empty + iTicketTotalHave, CommonText.str20leftStyles[4]);
        }

        // The quantity field itself is a button that raises ChangeFenshu; minus and plus raise
        // ReduceFenShu and AddFenShu.
        if (GUI.Button(guiRes.rects[(int)RectName.rect50], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)GUIEventType.ChangeFenshu);
        }
        if (GUI.Button(guiRes.rects[(int)RectName.rect37], string.Empty, CommonStyle.reduceButtonRect2Style))
        {
            GUIEvent((int)GUIEventType.ReduceFenShu);
        }
        if (GUI.Button(guiRes.rects[(int)RectName.rect38], string.Empty, CommonStyle.addButtonRect2Style))
        {
            GUIEvent((int)GUIEventType.AddFenShu);
        }

        // With the limit used up (iLeftBuyCount 0) the buy button is drawn in the gray style but
        // still raises BuyFromStore, where the limit tip is shown.
        if (isEnableBuy)
        {
            if (curSelectProps.businessAttr.iLeftBuyCount == 0)
            {
                if (MyGUI.Button(guiRes.rects[(int)RectName.rect44], "购买", CommonStyle.buttonStyle24Gray))
                {
                    GUIEvent((int)GUIEventType.BuyFromStore);
                }
            }
            else
            {
                if (MyGUI.Button(guiRes.rects[(int)RectName.rect44], "购买", CommonStyle.buttonStyle24))
                {
                    GUIEvent((int)GUIEventType.BuyFromStore);
                }
            }
        }
        else
        {
            // Strings filled by SetSelectInfo from CheckBuyLevelEnable: the required level text
            // and the player's level text.
            GUI.Label(guiRes.rects[(int)RectName.rect48], strNeedLevelInfo, CommonText.str24leftStyles[4]);
            GUI.Label(guiRes.rects[(int)RectName.rect49], strPlayerLevelInfo, CommonText.str24leftStyles[4]);
        }
    }

    /// <summary>
    /// Always returns None; clicks are handled directly in GUIEvent.
    /// </summary>
    public int CurrentClickButton()
    {
        return (int)GUIEventType.None;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) { }

    /// <summary>
    /// Returns null after Close, since Free clears gdata.
    /// </summary>
    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    /// <summary>
    /// Single handler for every action of this window. It records the event on the GUI manager,
    /// drops events when unfocused or when the input manager's state is false, plays a sound, and
    /// then runs the branch for the event type. Branches that switch tab or category reload data
    /// through CheckSellList or InitLuckyStoreDdata.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        // Recorded before the focus check, so even an event that is dropped below is stored as the
        // current one.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        // Tab switching plays its own sound, Close plays none and every other event plays the
        // click sound.
        if (eventType == (int)GUIEventType.Change)
        {
            Control.audioManager.PlaySound(Audio.Sound.ui_tabqiehuan, 0, 0);
        }
        else if (eventType != (int)GUIEventType.Close)
        {
            Control.audioManager.PlaySound(Audio.Sound.ui_dianji, 0, 0);
        }

        // On the lucky-store tab, while the lucky GUI reports itself not enabled, every event
        // except Close is dropped. selectGridInt is reset so the tab grid snaps back and Change is
        // not raised again next frame.
        if (storeGridInt == (int)BusinessManager.EnumStoreTab.LuckyStore && eventType != (int)GUIEventType.Close
            && luckyStoreGUI != null && !luckyStoreGUI.isGUIEnable())
        {
            selectGridInt = storeGridInt;
            return;
        }

        if (eventType == (int)GUIEventType.Close)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_StoreBusinessGUI);
        }
        else if (eventType == (int)GUIEventType.NewFreshBtn)
        {
            curStoreType = BusinessManager.EnumStoreType.DaoJu;
            CheckSellList(curStoreType);
        }
        else if (eventType == (int)GUIEventType.StoneBtn)
        {
            curStoreType = BusinessManager.EnumStoreType.BaoShi;
            CheckSellList(curStoreType);
        }
        else if (eventType == (int)GUIEventType.PetBtn)
        {
            curStoreType = BusinessManager.EnumStoreType.ChongWu;
            CheckSellList(curStoreType);
        }
        else if (eventType == (int)GUIEventType.RideBtn)
        {
            curStoreType = BusinessManager.EnumStoreType.ZuoJi;
            CheckSellList(curStoreType);
        }
        else if (eventType == (int)GUIEventType.DressBtn)
        {
            curStoreType = BusinessManager.EnumStoreType.ShiZhuang;
            CheckSellList(curStoreType);
        }
        else if (eventType == (int)GUIEventType.Package)
        {
            // If a full-screen GUI is already open, the store only closes itself. Otherwise all
            // GUIs are closed and a full-screen GUI with equipment and package views is opened.
            if (Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI) != null)
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_StoreBusinessGUI);
            }
            else
            {
                Control.guiManager.CloseAllGUI();

                PackageGUI packageGui = new PackageGUI(true, 2);
                PlayerEquipGUI equipGui = new PlayerEquipGUI(0, 0);
                Control.guiManager.OpenGUI(new FullScreenGUI(equipGui, packageGui));
            }
        }
        else if (eventType == (int)GUIEventType.HandleBuyMoney)
        {
            Control.playerManager.HandleRecharge();
        }
        else if (eventType == (int)GUIEventType.Change)
        {
            // The grid's choice becomes the shown tab. Normal always restarts at DaoJu, Limit
            // loads the Limit list and LuckyStore loads lucky-store data.
            storeGridInt = selectGridInt;
            if (storeGridInt == (int)BusinessManager.EnumStoreTab.Normal)
            {
                curStoreType = BusinessManager.EnumStoreType.DaoJu;
                CheckSellList(curStoreType);
            }
            else if (storeGridInt == (int)BusinessManager.EnumStoreTab.Limit)
            {
                curStoreType = BusinessManager.EnumStoreType.Limit;
                CheckSellList(curStoreType);
            }
            else if (storeGridInt == (int)BusinessManager.EnumStoreTab.LuckyStore)
            {
                InitLuckyStoreDdata();
            }
        }
        else if (eventType == (int)GUIEventType.WillToSelect)
        {
            // Clicking a new cell selects it, resets the count to 1 and refreshes level and ticket
            // data. Clicking the already selected cell opens the props view for it.
            if (iWTSelectIndex != iCurSelectIndex)
            {
                iCurSelectIndex = iWTSelectIndex;
                curSelectProps = wTSelectProps;
                iBuyFenShu = 1;
                SetSelectInfo();
            }
            else
            {
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, curSelectProps.iPropsId, (int)UpdateStatus.UPDATESTATUS_UPDATE, null);
            }
        }
        else if (eventType == (int)GUIEventType.ReduceFenShu)
        {
            // The count never goes below 1.
            if (iBuyFenShu > 1)
            {
                iBuyFenShu--;
            }
        }
        else if (eventType == (int)GUIEventType.AddFenShu)
        {
            // Checks run in this order: stock, purchase limit, stack size; the first one that
            // fails shows a tip and leaves the count unchanged. Zero means none left and negative
            // values skip that check. Example: iLeftNum 3 and count 3 gives 4 > 3, so the shortage
            // tip appears.
            if (curSelectProps.businessAttr.iLeftNum == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品已售完", CommonText.textColors[(int)EnumManager.EnumTextBgColor.Red], false));
                return;
            }
            else if (curSelectProps.businessAttr.iLeftNum > 0 && iBuyFenShu + 1 > curSelectProps.businessAttr.iLeftNum)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品剩余数量不足", CommonText.textColors[(int)EnumManager.EnumTextBgColor.Red], false));
                return;
            }

            if (curSelectProps.businessAttr.iLeftBuyCount == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品无法再次购买", CommonText.textColors[(int)EnumManager.EnumTextBgColor.Red], false));
                return;
            }
            else if (curSelectProps.businessAttr.iLeftBuyCount > 0 && iBuyFenShu + 1 > curSelectProps.businessAttr.iLeftBuyCount)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "已达到购买数量限制", CommonText.textColors[(int)EnumManager.EnumTextBgColor.Red], false));
                return;
            }

            // The stack check uses units, not purchases: 10 units each, a stack limit of 99 and a
            // count of 9 gives 10 × 10 = 100 > 99, so the count stays at 9.
            if ((iBuyFenShu + 1) * curSelectProps.businessAttr.iPerNum > curSelectProps.iMaxStack)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "单次购买不能超过物品堆叠上限", CommonText.textColors[(int)EnumManager.EnumTextBgColor.Red], false));
                return;
            }
            iBuyFenShu++;
        }
        else if (eventType == (int)GUIEventType.ChangeFenshu)
        {
            // Hands the selected item to the business manager's multiple-buy handling;
            // SetBuyFenShu is the public way to set the count from outside.
            Control.businessManager.HandleBuyMultiple(1,curSelectProps);
        }
        else if (eventType == (int)GUIEventType.BuyFromStore)
        {
            // The package manager's selection is set before the checks, so it points at this item
            // even when the purchase is refused.
            Control.packageManager.CurSelectProps = curSelectProps;
            if (curSelectProps.businessAttr.iLeftNum == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品已售完", CommonText.textColors[(int)EnumManager.EnumTextBgColor.Red], false));
                return;
            }
            else if (curSelectProps.businessAttr.iLeftBuyCount == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品无法再次购买", CommonText.textColors[(int)EnumManager.EnumTextBgColor.Red], false));
                return;
            }

            // Sends the purchase with the current count; results come back through
            // RemoveAndFlyString.
            Control.businessManager.HandleBuyFromNPCAndStore(1, iBuyFenShu);
        }
        else if (eventType == (int)GUIEventType.ViewTicket)
        {
            // Opens the props view for the ticket id stored by ViewTicket, with a PropsDrop menu
            // entry.
            Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iCurSelectTicketID, (int)UpdateStatus.UPDATESTATUS_UPDATE, null, new EnumMenu[] { EnumMenu.PropsDrop });
        }
    }

    /// <summary>
    /// Stores the id first because GUIEvent takes only the event type.
    /// </summary>
    private void ViewTicket(int iTicketID)
    {
        iCurSelectTicketID = iTicketID;
        GUIEvent((int)GUIEventType.ViewTicket);
    }

    /// <summary>
    /// Focus is passed on to the slider and the lucky store so they accept input only while this
    /// window does.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
        if (luckyStoreGUI != null)
        {
            luckyStoreGUI.SetFoucs(ok);
        }
    }

    /// <summary>
    /// When either lucky-store data field is missing, the business manager is asked to load it;
    /// otherwise only the lucky GUI's icons are initialised.
    /// </summary>
    private void InitLuckyStoreDdata()
    {
        if (BusinessManager.luckyStoreBaseData == null || BusinessManager.LuckyStoreProps == null)
        {
            Control.businessManager.InitLuckyLotteryData(true, null);
        }
        else
        {
            if (luckyStoreGUI != null)
            {
                luckyStoreGUI.InitIcons();
            }
        }
    }

    /// <summary>
    /// A missing, null or empty list clears the selection, count and scroll values and requests the
    /// list for that type. A cached non-empty list goes straight to SetSellList.
    /// </summary>
    private void CheckSellList(BusinessManager.EnumStoreType type)
    {
        if (BusinessManager.StoreSellList == null || !BusinessManager.StoreSellList.ContainsKey(type)
            || BusinessManager.StoreSellList[type] == null || BusinessManager.StoreSellList[type].Count <= 0)
        {
            curSelectProps = null;
            iCurSelectIndex = -1;
            iBuyFenShu = 1;
            fTotalHeight = 0;
            fSliderY = 0;
            Control.businessManager.RequestStoreSellList(true, type);
        }
        else
        {
            SetSellList(BusinessManager.StoreSellList[type]);
        }
    }

    /// <summary>
    /// Resets selection, count and scroll, selects the first item, sets the default fly start,
    /// refreshes the purchase checks, computes the scroll height and loads icons. Public, so a list
    /// can also be handed in from outside once it arrives.
    /// </summary>
    public void SetSellList(List<Props> list)
    {
        curSelectProps = null;
        iCurSelectIndex = -1;
        iBuyFenShu = 1;
        fTotalHeight = 0;
        fSliderY = 0;
        // Scrolls to the top so the new list does not open at the previous list's offset.
        if (sliderControl != null)
        {
            sliderControl.SlideToTop();
        }

        // A null list leaves nothing selected and a zero content height.
        if (list == null)
        {
            fTotalHeight = 0;
            return;
        }
        // An empty list keeps the -1 selection, and SetSelectInfo below then returns without
        // changes.
        if (list.Count > 0)
        {
            curSelectProps = list[0];
            iCurSelectIndex = 0;
        }

        // cellX and cellY cancel the list-area origin added below, so the default fly start is the first
        // cell's icon at the current scroll offset.
        float cellX = -guiRes.rects[(int)RectName.rect3].x;
        float cellY = -guiRes.rects[(int)RectName.rect3].y;
        rectIconFlyS = new Rect(guiRes.rects[(int)RectName.rect17].x + cellX + guiRes.rects[(int)RectName.rect3].x,
                                guiRes.rects[(int)RectName.rect17].y + cellY + guiRes.rects[(int)RectName.rect3].y + fSliderY,
                                guiRes.rects[(int)RectName.rect17].width, guiRes.rects[(int)RectName.rect17].height);
        SetSelectInfo();

        // Content height is full rows times row height plus the gap from the list top to the first
        // cell. Example: 7 items in 3 columns gives Mathf.Ceil(7 / 3) = 3 rows; with 150-pixel
        // rows, rect26.y at 110 and rect3.y at 100, the height is 3 × 150 + 10 = 460.
        fTotalHeight = (int)Mathf.Ceil((float)list.Count / iPerRowCount) * guiRes.rects[(int)RectName.rect26].height + (guiRes.rects[(int)RectName.rect26].y - guiRes.rects[(int)RectName.rect3].y);

        InitIcons(list);
    }

    /// <summary>
    /// icon飞行及减少操作
    /// </summary>
    /// <param name="iFlag">0：商品已经减少；1：该商品已售完；2：商品heightlight order改变 3:该商品无法再次购买</param>
    /// <param name="iBianHao"></param>
    /// <param name="leftNum"></param>
    /// <param name="leftBuyTime">今天剩余的购买次数</param>
    /// <param name="iFenShu">购买数量</param>
    public void RemoveAndFlyString(int iFlag, int iBianHao, int leftNum, int leftBuyTime, int iFenShu)
    {
        // Nothing happens without a selection, since every branch below changes curSelectProps.
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }

        if (iFlag == 0)
        {
            // Flag 0 lowers the cached ticket count, starts the icon flight from rectIconFlyS to
            // rectIconFlyT and starts the bag-button flash. Stock and limit values are not changed
            // in this branch.
            UpdateSelectInfo(iFenShu);
            Graphics.AddIconReadyToFly(rectIconFlyS, rectIconFlyT, curSelectProps.strPictureName, null, 0.5f, 0.7f, 0f, 1.3f);
            FlashTheBtnName(0);

            // Money and ticket spending are reported as separate entries, each price times the
            // purchased count, so an item with both costs reports twice.
            if (curSelectProps.businessAttr.iMoneyType > 0)
            {
                Statistics.UseCoins(string.Format("[商城购买]{0}x{1}", curSelectProps.strName, curSelectProps.iCurStack), iFenShu,
                                    EnumManager.strEnumEconomicValue[curSelectProps.businessAttr.iMoneyType], curSelectProps.businessAttr.iBuyPrice * iFenShu);
            }
            if (curSelectProps.businessAttr.iTicketID > 0)
            {
                Statistics.UseCoins(string.Format("[商城购买]{0}x{1}", curSelectProps.strName, curSelectProps.iCurStack), iFenShu,
                                    curSelectProps.businessAttr.strTicketName, curSelectProps.businessAttr.iTicketPrice * iFenShu);
            }
        }
        else if (iFlag == 1)
        {
            // Flags 1 and 3 only mark the local item as sold out or limit-reached, so the
            // AddFenShu and BuyFromStore checks show their tips afterwards.
            curSelectProps.businessAttr.iLeftNum = 0;
        }
        else if (iFlag == 2)
        {
            // Flag 2 clears the selection and scroll values and requests a fresh list for the
            // current category.
            curSelectProps = null;
            iCurSelectIndex = -1;
            iBuyFenShu = 1;
            fTotalHeight = 0;
            fSliderY = 0;
            Control.businessManager.RequestStoreSellList(true, curStoreType);
        }
        else if (iFlag == 3)
        {
            curSelectProps.businessAttr.iLeftBuyCount = 0;
        }
    }

    /// <summary>
    /// Only the cached ticket count is lowered, e.g. a ticket price of 2 with 3 bought subtracts 6.
    /// Money needs no such step because DrawSelectInfo reads it from the player every frame.
    /// </summary>
    private void UpdateSelectInfo(int iFenShu)
    {
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }
        iTicketTotalHave -= curSelectProps.businessAttr.iTicketPrice * iFenShu;
    }

    /// <summary>
    /// Flag 0 starts a flash and flag 1 advances it. Action calls it with 1 every frame, and
    /// RemoveAndFlyString calls it with 0 after a purchase.
    /// </summary>
    private void FlashTheBtnName(int iFlag)
    {
        if (iFlag == 0)
        {
            isFlashing = true;
            fStartFlashTime = 0;
        }
        else if (iFlag == 1)
        {
            if (isFlashing)
            {
                // Once the elapsed time reaches fFlashTime, the flash ends and the normal
                // background goes back to the onNormal texture.
                if (fStartFlashTime >= fFlashTime)
                {
                    isFlashing = false;
                    fStartFlashTime = 0;
                    packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                }
                else
                {
                    // Elapsed time grows by frame time. The phases below alternate active and
                    // onNormal backgrounds every fFlashSpace: 0–0.15 active, 0.15–0.30 normal,
                    // 0.30–0.45 active, 0.45–0.60 normal, 0.60–0.75 active. At 0.35 seconds the
                    // button shows the active texture.
                    fStartFlashTime += Time.deltaTime;

                    if ((fStartFlashTime % fFlashTime) < fFlashSpace)
                    {
                        packageBtStyle.normal.background = packageBtStyle.active.background;
                    }
                    else if (fStartFlashTime % fFlashTime >= fFlashSpace && fStartFlashTime % fFlashTime < 2 * fFlashSpace)
                    {
                        packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                    }
                    else if (fStartFlashTime % fFlashTime >= 2 * fFlashSpace && fStartFlashTime % fFlashTime < 3 * fFlashSpace)
                    {
                        packageBtStyle.normal.background = packageBtStyle.active.background;
                    }
                    else if (fStartFlashTime % fFlashTime >= 3 * fFlashSpace && fStartFlashTime % fFlashTime < 4 * fFlashSpace)
                    {
                        packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                    }
                    else if (fStartFlashTime % fFlashTime >= 4 * fFlashSpace && fStartFlashTime % fFlashTime < 5 * fFlashSpace)
                    {
                        packageBtStyle.normal.background = packageBtStyle.active.background;
                    }
                    else
                    {
                        packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes what depends on the selection: owned tickets, the level check and the package
    /// manager's selected item. It returns early when no item or no businessAttr is selected.
    /// </summary>
    public void SetSelectInfo()
    {
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }
        iTicketTotalHave = Control.packageManager.GetPropsNumByID(curSelectProps.businessAttr.iTicketID);

        int eValue = curSelectProps.businessAttr.iNeedLevelType;
        // isEnableBuy is set back to true first, so a block from the previous selection does not
        // carry over. The two level strings are only replaced when a new block is found.
        isEnableBuy = true;
        int level = curSelectProps.businessAttr.iMinLevel;
        // The level check runs only for a level of zero or more and a need-level type other than
        // NotNeedLevel. A non-null result blocks buying and supplies the two texts DrawSelectInfo
        // shows.
        if (level >= 0 && eValue != (int)BusinessManager.EnumNeedLevelType.NotNeedLevel)
        {
            string[] temp = Control.businessManager.CheckBuyLevelEnable(eValue, level);
            if (temp != null)
            {
                isEnableBuy = false;
                strNeedLevelInfo = temp[0];
                strPlayerLevelInfo = temp[1];
            }
        }

        Control.packageManager.CurSelectProps = curSelectProps;
    }

    /// <summary>
    /// Replaces the count that DrawSelectInfo multiplies into quantity and cost.
    /// </summary>
    public void SetBuyFenShu(int iFenShu)
    {
        iBuyFenShu = iFenShu;
    }
    /// <summary>
    /// 初始化背包图标，如果没有就下载
    /// </summary>
    /// <param name="list"></param>
    private void InitIcons(List<Props> list)
    {
        // Loads only textures that are still null, so repeated calls on the same list do not
        // reload icons. A ticket icon is loaded only for items with a positive ticket price.
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].texPicture == null)
                {
                    list[i].texPicture = Resource.GetIcon(list[i].strPictureName, 1, 1, false);
                }

                if (list[i].businessAttr != null && list[i].businessAttr.iTicketPrice > 0 && list[i].businessAttr.texTicketIcon == null)
                {
                    list[i].businessAttr.texTicketIcon = Resource.GetIcon(list[i].businessAttr.strTicketIcon, 1, 1, false);
                }
            }
        }
    }
    /// <summary>
    /// 释放掉背包里的图片
    /// </summary>
    private void FreeIcons()
    {
        // Frees the icons of every list in the shared StoreSellList by name and sets the texture
        // fields to null, so a later InitIcons call loads them again. Null lists, empty lists and
        // null items are skipped.
        if (BusinessManager.StoreSellList == null || BusinessManager.StoreSellList.Count <= 0)
        {
            return;
        }

        foreach (KeyValuePair<BusinessManager.EnumStoreType, List<Props>> kvp in BusinessManager.StoreSellList)
        {
            if (kvp.Value == null || kvp.Value.Count <= 0)
            {
                continue;
            }
            for (int i = 0; i < kvp.Value.Count; i++)
            {
                if (kvp.Value[i] == null)
                {
                    continue;
                }
                if (kvp.Value[i].texPicture != null)
                {
                    Resource.FreeIcon(kvp.Value[i].strPictureName);
                    kvp.Value[i].texPicture = null;
                }
                if (kvp.Value[i].businessAttr != null && kvp.Value[i].businessAttr.texTicketIcon != null)
                {
                    Resource.FreeIcon(kvp.Value[i].businessAttr.strTicketIcon);
                    kvp.Value[i].businessAttr.texTicketIcon = null;
                }
            }
        }
    }
}
