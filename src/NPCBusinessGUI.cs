/*
 * Runs an NPC shop window with three tabs: items the NPC sells (the shared
 * BusinessManager.NPCSellList), items from the player's package that can be sold (playerSellList),
 * and a buy-back list (the shared BusinessManager.NPCGetBackList). Init either reuses the cached
 * NPC list for the same shop or clears it and requests a new one, and StartToShow then builds the
 * player list, lays out the scroll area and loads icons. Each frame Draw renders the grid and the
 * detail panel, and Action advances the button flash and the scroll offset. Clicks turn into
 * numeric codes handled by GUIEvent, which changes the selection or quantity or hands the trade to
 * the business and package managers. After a trade, RemoveAndFlyString updates local state and
 * starts a flying-icon animation and a button flash, and Close frees every texture and icon this
 * window loaded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Init must run before Open, Draw or SetGUIResourceList, because each of them uses gdata or
/// guiRes. Close frees everything and sets gdata to null, after which Draw and the slider update in
/// Action do nothing.
/// </summary>
public class NPCBusinessGUI : IGUI
{
    /// <summary>
    /// Passed to RemoveAndFlyString to choose which local update follows a finished trade.
    /// </summary>
    public enum RemoveOrFlyType
    {
        BuyFromNPC = 1,
        BuyBack = 2,
        SoldToNPC = 3,
    }

    /// <summary>
    /// Layout loaded by the name "NPCBusinessGUI". Rects and images are looked up by fixed indexes,
    /// and the same index usually picks a rect together with its matching image.
    /// </summary>
    private GUIResource guiRes;

    private GuiData gdata;

    private GUIStyle packageBtStyle;

    /// <summary>
    /// Start rect of the flying icon, in window-group coordinates. It is set on a cell click
    /// (DrawList) and on every layout reset (CalculateSliderHight).
    /// </summary>
    private Rect rectIconFlyS;

    /// <summary>
    /// End rect of the flying icon, taken from the layout in Init.
    /// </summary>
    private Rect rectIconFlyT;

    private Texture2D texLimitBuy;

    /// <summary>
    /// NPC id given to the constructor. It is compared with BusinessManager.CurShopID to decide
    /// whether the cached list can be reused.
    /// </summary>
    private int iSelectShopID;

    private string strShopName;

    /// <summary>
    /// Package items offered for sale. Unlike the two shared lists, this list is built, loaded and
    /// freed by this class.
    /// </summary>
    private List<Props> playerSellList;

    /// <summary>
    /// Item shown in the detail panel. When it is null the panel only shows the "no item selected"
    /// label.
    /// </summary>
    private Props curSelectProps;

    /// <summary>
    /// Number of grid columns, used both for cell positions and for the row count in
    /// CalculateSliderHight.
    /// </summary>
    private int iPerRowCount = 3;

    /// <summary>
    /// Index of the highlighted cell in the list currently shown, or -1 for none.
    /// </summary>
    private int iCurSelectIndex = -1;

    /// <summary>
    /// Cell index clicked this frame. It only becomes the selection when GUIEvent(102) gets past
    /// its focus check.
    /// </summary>
    private int iWTSelectIndex;

    private Props wTSelectProps;

    /// <summary>
    /// Number of portions to buy. Each portion is businessAttr.iPerNum units, and the value is kept
    /// at 1 or more by event 103.
    /// </summary>
    private int iBuyFenShu = 1;

    /// <summary>
    /// Ticket id stored by ViewTicket and read by event 109.
    /// </summary>
    private int iCurSelectTicketID;

    /// <summary>
    /// Package count of the selected item's ticket. SetSelectInfo fills it, and UpdateSelectInfo
    /// lowers it locally after a trade.
    /// </summary>
    private int iTicketTotalHave;

    /// <summary>
    /// Cleared by SetSelectInfo when the level check fails. The buy tab then shows the two level
    /// strings in place of the buy button.
    /// </summary>
    private bool isEnableBuy;

    private string strNeedLevelInfo;

    private string strPlayerLevelInfo;

    /// <summary>
    /// Tab labels, with \n stacking each label vertically. They are also indexed by storeGridInt to
    /// build the empty-list message.
    /// </summary>
    private string[] selStrings = new string[3] { "购\n买", "出\n售", "回\n购" };

    /// <summary>
    /// Value returned by the selection grid this frame. It differs from storeGridInt only until
    /// GUIEvent(101) accepts the switch.
    /// </summary>
    private int selectGridInt;

    /// <summary>
    /// Committed tab: 0 shows the NPC sell list, 1 the player sell list, 2 the buy-back list.
    /// </summary>
    private int storeGridInt;

    private SliderControl sliderControl;

    /// <summary>
    /// Vertical offset of the inner list group, written by the slider in Action.
    /// </summary>
    private float fSliderY;

    /// <summary>
    /// Content height of the current list, computed in CalculateSliderHight. It stays 0 when the
    /// list is empty.
    /// </summary>
    private float fTotalHeight;

    private bool isFlashing;

    private float fStartFlashTime;

    /// <summary>
    /// Total flash length in seconds. It is exactly five fFlashSpace slices of 0.15 s, giving three
    /// "down" phases separated by two "up" phases.
    /// </summary>
    private float fFlashTime = 0.75f;

    private float fFlashSpace = 0.15f;

    /// <summary>
    /// Only stores the shop id and title. All resources are created in Init.
    /// </summary>
    public NPCBusinessGUI(int iNPCid, string strShopName = "商店")
    {
        iSelectShopID = iNPCid;
        this.strShopName = strShopName;
    }

    /// <summary>
    /// Registers the layout with the GUI manager. guiRes is null until Init has run.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Builds the hidden window data and the package button style, and creates the slider over the
    /// list viewport. The slider rect adds the window origin to rects[3], because the slider works
    /// outside the window group.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_NPCBusinessGUI;
        guiRes = new GUIResource("NPCBusinessGUI");
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        packageBtStyle = new GUIStyle();
        packageBtStyle.normal.textColor = CommonText.textColors[0];
        packageBtStyle.normal.background = (Texture2D)Resources.Load("UI/ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.active.textColor = CommonText.textColors[10];
        packageBtStyle.active.background = (Texture2D)Resources.Load("UI/ui_anniu23_down", typeof(Texture2D));
        packageBtStyle.onNormal.textColor = CommonText.textColors[10];
        packageBtStyle.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.alignment = TextAnchor.MiddleCenter;
        packageBtStyle.font = CommonFont.commonFont;
        packageBtStyle.fontSize = CommonFont.Size20;
        rectIconFlyT = guiRes.rects[78];
        texLimitBuy = (Texture2D)Resources.Load("UI/ui_shangcheng_xian", typeof(Texture2D));
        Rect sliderRect = new Rect(gdata.x + guiRes.rects[3].x, gdata.y + guiRes.rects[3].y, guiRes.rects[3].width, guiRes.rects[3].height);
        sliderControl = new SliderControl(sliderRect, Control.inputManager, gdata, guiRes.rects[27].width);
        storeGridInt = 0;
        selectGridInt = 0;
        // The cached list is reused only when it belongs to the same shop, exists and has no
        // pending refresh. Only in that case does Init call StartToShow itself.
        if (iSelectShopID == BusinessManager.CurShopID && BusinessManager.NPCSellList != null && !BusinessManager.isNeedUpdateNPCSell)
        {
            StartToShow();
        }
        else
        {
            if (BusinessManager.NPCSellList != null)
            {
                // Clear empties the shared list object itself, not just this reference, before the
                // reference is dropped and a new list is requested.
                BusinessManager.NPCSellList.Clear();
                BusinessManager.NPCSellList = null;
            }
            Control.businessManager.RequestNPCSellList(true, iSelectShopID);
        }
    }

    /// <summary>
    /// Releases the layout, the style backgrounds, the limit badge, every icon loaded by InitIcons
    /// or UpdatePlayerSellList, and any pending flying icons. Once gdata is null, Draw and the
    /// slider update in Action skip their work.
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        Resources.UnloadAsset(packageBtStyle.normal.background);
        Resources.UnloadAsset(packageBtStyle.active.background);
        Resources.UnloadAsset(packageBtStyle.onNormal.background);
        packageBtStyle = null;
        selStrings = null;
        sliderControl = null;
        FreeIcons();
        Resources.UnloadAsset(texLimitBuy);
        Graphics.FreeFlyIconAndString();
    }

    /// <summary>
    /// Only makes the window visible, so gdata must already exist from Init.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Closing does not just hide the window; it frees everything, so showing it again needs a new
    /// Init.
    /// </summary>
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// Called every frame. It advances any running button flash and, only while the window has
    /// focus, lets the slider turn input into fSliderY within fTotalHeight.
    /// </summary>
    public void Action()
    {
        FlashTheBtnName(1);
        if (gdata != null && gdata.isFocus && sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight);
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // All rects used in ShowWindow are relative to this group at the window origin.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            ShowWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int iWindowID)
    {
        // Returning right after the close event keeps the rest of the frame from drawing once the
        // window is closing.
        if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
            return;
        }
        MyGUI.Label(guiRes.rects[6], strShopName, CommonText.str30leftStyles[4]);
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
        GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
        GUI.DrawTexture(guiRes.rects[84], guiRes.images[84]);
        if (MyGUI.Button(guiRes.rects[61], "　背包", packageBtStyle))
        {
            GUIEvent(4);
            return;
        }
        // The tab picks which list fills the grid. The detail panel below is shared by all three
        // tabs.
        if (storeGridInt == 0)
        {
            DrawList(BusinessManager.NPCSellList);
        }
        else if (storeGridInt == 1)
        {
            DrawList(playerSellList);
        }
        else if (storeGridInt == 2)
        {
            DrawList(BusinessManager.NPCGetBackList);
        }
        DrawSelectInfo();
        // The tab grid is disabled unless the window has focus and the input manager allows input.
        // The previous GUI.enabled value is restored afterwards so other controls are not
        // affected.
        bool enabled = GUI.enabled;
        if (gdata != null)
        {
            GUI.enabled = enabled && gdata.isFocus && Control.inputManager.GetState();
        }
        selectGridInt = MyGUI.SelectionGrid(guiRes.rects[28], selectGridInt, selStrings, 1, CommonStyle.buttonStyle3);
        GUI.enabled = enabled;
        // A new tab value is only committed through GUIEvent, so the tab sound, the layout reset
        // and the focus check all apply.
        if (selectGridInt != storeGridInt)
        {
            GUIEvent(101);
        }
        // Flying icons are drawn last so they appear over the grid and the panel.
        Graphics.DrawFlyIcon();
    }

    /// <summary>
    /// The outer group clips drawing to the viewport rects[3]. The inner group is moved by fSliderY
    /// and is fTotalHeight tall, so scrolling shifts every cell together.
    /// </summary>
    private void DrawList(List<Props> showList)
    {
        // An empty or missing list only shows the "nothing to trade" message, and only while input
        // is enabled.
        if (showList == null || showList.Count <= 0)
        {
            if (Control.inputManager.GetState())
            {
                GUI.Label(guiRes.rects[3], string.Format("没有可{0}的物品...(ㄒoㄒ)", selStrings[storeGridInt]), CommonText.str28middleStyles[9]);
            }
            return;
        }
        GUI.BeginGroup(guiRes.rects[3]);
        GUI.BeginGroup(new Rect(0f, fSliderY, guiRes.rects[3].width, fTotalHeight));
        for (int i = 0; i < showList.Count; i++)
        {
            // Layout rects are given in window coordinates, so the viewport origin is subtracted
            // to place them inside the group. With 3 columns, i = 4 gives column 4 % 3 = 1 and row
            // (4 - 1) / 3 = 1, so cellX = 1·cellWidth − rects[3].x and cellY = 1·cellHeight −
            // rects[3].y.
            float cellX = i % iPerRowCount * guiRes.rects[26].width - guiRes.rects[3].x;
            float cellY = (i - i % iPerRowCount) / iPerRowCount * guiRes.rects[26].height - guiRes.rects[3].y;
            // Position depends only on i, so an entry skipped here still leaves an empty slot in
            // the grid.
            if (showList[i] == null || showList[i].businessAttr == null)
            {
                continue;
            }
            // Layers are drawn from back to front: cell background, frame, icon frame, quality
            // square, picture, then the cannot-use overlay and the limit badge.
            GUI.DrawTexture(new Rect(guiRes.rects[13].x + cellX, guiRes.rects[13].y + cellY, guiRes.rects[13].width, guiRes.rects[13].height), guiRes.images[13]);
            GUI.DrawTexture(new Rect(guiRes.rects[1].x + cellX, guiRes.rects[1].y + cellY, guiRes.rects[1].width, guiRes.rects[1].height), guiRes.images[1]);
            GUI.DrawTexture(new Rect(guiRes.rects[17].x + cellX, guiRes.rects[17].y + cellY, guiRes.rects[17].width, guiRes.rects[17].height), guiRes.images[17]);
            GUI.DrawTexture(new Rect(guiRes.rects[17].x + cellX, guiRes.rects[17].y + cellY, guiRes.rects[17].width, guiRes.rects[17].height), CommonTexture2.PropsColorBGSquare[showList[i].iQuality]);
            if (showList[i].texPicture != null)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[17].x + cellX, guiRes.rects[17].y + cellY, guiRes.rects[17].width, guiRes.rects[17].height), showList[i].texPicture);
            }
            if (!showList[i].isCanBeUse)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[17].x + cellX, guiRes.rects[17].y + cellY, guiRes.rects[17].width, guiRes.rects[17].height), CommonTexture2.CannotUseSquare);
            }
            // A purchase limit counts as active when iLeftBuyCount is 0 or more. A negative value
            // means no limit.
            if (showList[i].businessAttr.iLeftBuyCount >= 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[17].x + cellX, guiRes.rects[17].y + cellY, guiRes.rects[17].width, guiRes.rects[17].height), texLimitBuy);
            }
            MyGUI.Label(new Rect(guiRes.rects[23].x + cellX, guiRes.rects[23].y + cellY, guiRes.rects[23].width, guiRes.rects[23].height), showList[i].strName + "x" + showList[i].businessAttr.iPerNum, CommonText.str20middleStyles[showList[i].iQuality]);
            // The price shown depends on iMoneyType and iTicketID. Both set shows currency plus
            // ticket, only one set shows that one alone, and neither set draws no price.
            if (showList[i].businessAttr.iMoneyType > 0 && showList[i].businessAttr.iTicketID > 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[83].x + cellX, guiRes.rects[83].y + cellY, guiRes.rects[83].width, guiRes.rects[83].height), guiRes.images[83]);
                GUI.DrawTexture(new Rect(guiRes.rects[85].x + cellX, guiRes.rects[85].y + cellY, guiRes.rects[85].width, guiRes.rects[85].height), guiRes.images[85]);
                int iMoneyType = showList[i].businessAttr.iMoneyType;
                // The economic icon is drawn only when the type indexes the icon array, so an
                // out-of-range type shows the price without its icon.
                if (iMoneyType > 0 && iMoneyType < CommonTexture2.EconomicIcon.Length)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[21].x + cellX, guiRes.rects[21].y + cellY, guiRes.rects[21].width, guiRes.rects[21].height), CommonTexture2.EconomicIcon[iMoneyType]);
                }
                GUI.Label(new Rect(guiRes.rects[24].x + cellX, guiRes.rects[24].y + cellY, guiRes.rects[24].width, guiRes.rects[24].height), string.Empty + showList[i].businessAttr.iBuyPrice, CommonText.str24leftStyles[4]);
                GUI.Label(new Rect(guiRes.rects[33].x + cellX, guiRes.rects[33].y + cellY, guiRes.rects[33].width, guiRes.rects[33].height), "和", CommonText.str18leftStyles[9]);
                GUI.DrawTexture(new Rect(guiRes.rects[22].x + cellX, guiRes.rects[22].y + cellY, guiRes.rects[22].width, guiRes.rects[22].height), CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
                if (showList[i].businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[22].x + cellX, guiRes.rects[22].y + cellY, guiRes.rects[22].width, guiRes.rects[22].height), showList[i].businessAttr.texTicketIcon);
                }
                GUI.Label(new Rect(guiRes.rects[25].x + cellX, guiRes.rects[25].y + cellY, guiRes.rects[25].width, guiRes.rects[25].height), string.Empty + showList[i].businessAttr.iTicketPrice, CommonText.str20leftStyles[4]);
            }
            if (showList[i].businessAttr.iMoneyType > 0 && showList[i].businessAttr.iTicketID <= 0)
            {
                int iMoneyType2 = showList[i].businessAttr.iMoneyType;
                GUI.DrawTexture(new Rect(guiRes.rects[83].x + cellX, guiRes.rects[83].y + cellY, guiRes.rects[83].width, guiRes.rects[83].height), guiRes.images[83]);
                if (iMoneyType2 > 0 && iMoneyType2 < CommonTexture2.EconomicIcon.Length)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[21].x + cellX, guiRes.rects[21].y + cellY, guiRes.rects[21].width, guiRes.rects[21].height), CommonTexture2.EconomicIcon[iMoneyType2]);
                }
                GUI.Label(new Rect(guiRes.rects[24].x + cellX, guiRes.rects[24].y + cellY, guiRes.rects[24].width, guiRes.rects[24].height), string.Empty + showList[i].businessAttr.iBuyPrice, CommonText.str24leftStyles[4]);
            }
            if (showList[i].businessAttr.iMoneyType <= 0 && showList[i].businessAttr.iTicketID > 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[83].x + cellX, guiRes.rects[83].y + cellY, guiRes.rects[83].width, guiRes.rects[83].height), guiRes.images[83]);
                GUI.DrawTexture(new Rect(guiRes.rects[21].x + cellX, guiRes.rects[21].y + cellY, guiRes.rects[21].width, guiRes.rects[21].height), CommonTexture2.PropsColorBGSquare[showList[i].businessAttr.iTicketQuality]);
                if (showList[i].businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(new Rect(guiRes.rects[21].x + cellX, guiRes.rects[21].y + cellY, guiRes.rects[21].width, guiRes.rects[21].height), showList[i].businessAttr.texTicketIcon);
                }
                GUI.Label(new Rect(guiRes.rects[24].x + cellX, guiRes.rects[24].y + cellY, guiRes.rects[24].width, guiRes.rects[24].height), string.Empty + showList[i].businessAttr.iTicketPrice, CommonText.str24leftStyles[4]);
            }
            // Stock is shown when iLeftNum is 0 or more: 0 shows "sold out", a positive value
            // shows the portions left, and a negative value hides the stock row.
            if (showList[i].businessAttr.iLeftNum >= 0)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[70].x + cellX, guiRes.rects[70].y + cellY, guiRes.rects[70].width, guiRes.rects[70].height), guiRes.images[70]);
                if (showList[i].businessAttr.iLeftNum == 0)
                {
                    MyGUI.Label(new Rect(guiRes.rects[71].x + cellX, guiRes.rects[71].y + cellY, guiRes.rects[71].width, guiRes.rects[71].height), "已售完", CommonText.str16leftStyles[7]);
                }
                else
                {
                    MyGUI.Label(new Rect(guiRes.rects[71].x + cellX, guiRes.rects[71].y + cellY, guiRes.rects[71].width, guiRes.rects[71].height), string.Format("剩余:{0}份", showList[i].businessAttr.iLeftNum), CommonText.str16leftStyles[12]);
                }
            }
            // A countdown is shown only when the item has a remaining time and a timer event. Once
            // the timer reaches 0 the label changes to "expired".
            if (showList[i].businessAttr.iLeftTime > 0 && showList[i].businessAttr.businessLeftTimeEvent != null)
            {
                int surplusTime = showList[i].businessAttr.businessLeftTimeEvent.GetSurplusTime();
                if (surplusTime > 0)
                {
                    GUI.Label(new Rect(guiRes.rects[72].x + cellX, guiRes.rects[72].y + cellY, guiRes.rects[72].width, guiRes.rects[72].height), Utils.GetTime2(surplusTime), CommonText.str16leftStyles[8]);
                }
                else
                {
                    GUI.Label(new Rect(guiRes.rects[72].x + cellX, guiRes.rects[72].y + cellY, guiRes.rects[72].width, guiRes.rects[72].height), "已过期", CommonText.str16leftStyles[7]);
                }
            }
            // The invisible button covers the whole cell, and a press only counts when
            // sliderControl.IsClick is also true. The fly start rect adds the viewport origin and
            // fSliderY back, so it lands in window coordinates on the cell's current on-screen
            // spot.
            if (GUI.Button(new Rect(guiRes.rects[13].x + cellX, guiRes.rects[13].y + cellY, guiRes.rects[13].width, guiRes.rects[13].height), string.Empty, GUIStyle.none) && sliderControl.IsClick)
            {
                iWTSelectIndex = i;
                wTSelectProps = showList[i];
                rectIconFlyS = new Rect(guiRes.rects[17].x + cellX + guiRes.rects[3].x, guiRes.rects[17].y + cellY + guiRes.rects[3].y + fSliderY, guiRes.rects[17].width, guiRes.rects[17].height);
                GUIEvent(102);
            }
            // The highlight is drawn after the button so it sits on top of the selected cell.
            if (i == iCurSelectIndex)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[13].x + cellX, guiRes.rects[13].y + cellY, guiRes.rects[13].width, guiRes.rects[13].height), guiRes.images[4]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // The scroll bar and the top and bottom shades are drawn after both groups end, so they
        // use window coordinates and are not clipped or scrolled.
        if (sliderControl.IsNeedDrawBar)
        {
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }
        if (sliderControl.isNeedDrawTopShade)
        {
            GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
        }
        if (sliderControl.isNeedDrawEndShade)
        {
            GUI.DrawTexture(guiRes.rects[82], guiRes.images[82]);
        }
    }

    /// <summary>
    /// Totals multiply the unit prices by iBuyFenShu. For example, iBuyPrice 50 with 3 portions
    /// gives 150, which is drawn in style 4 when the player's currency covers it and in style 7
    /// otherwise.
    /// </summary>
    private void DrawSelectInfo()
    {
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            GUI.Label(guiRes.rects[18], "未选中商品", CommonText.str26middleStyles[9]);
            return;
        }
        int iMoneyType = curSelectProps.businessAttr.iMoneyType;
        int totalPrice = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
        // iMoneyType is cast to the economic-value enum to read the player's balance in that
        // currency.
        int economicValue = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)iMoneyType);
        int totalTicketPrice = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;
        GUI.DrawTexture(guiRes.rects[51], guiRes.images[51]);
        GUI.DrawTexture(guiRes.rects[20], guiRes.images[51]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[5], CommonTexture2.PropsColorBGSquare[curSelectProps.iQuality]);
        if (curSelectProps.texPicture != null)
        {
            GUI.DrawTexture(guiRes.rects[5], curSelectProps.texPicture);
        }
        if (!curSelectProps.isCanBeUse)
        {
            GUI.DrawTexture(guiRes.rects[5], CommonTexture2.CannotUseSquare);
        }
        MyGUI.Label(guiRes.rects[46], curSelectProps.strName, CommonText.str22leftStyles[curSelectProps.iQuality]);
        GUI.Label(guiRes.rects[53], "使用等级", CommonText.str18leftStyles[9]);
        GUI.DrawTexture(guiRes.rects[62], guiRes.images[62]);
        if (PlayerManager.player.iLevel >= curSelectProps.iPlayerLevel)
        {
            MyGUI.Label(guiRes.rects[55], "Lv." + curSelectProps.iPlayerLevel, CommonText.str20middleStyles[5]);
        }
        else
        {
            MyGUI.Label(guiRes.rects[55], "Lv." + curSelectProps.iPlayerLevel, CommonText.str20middleStyles[7]);
        }
        GUI.Label(guiRes.rects[47], curSelectProps.strDes, CommonText.str18upperleftStyles[9]);
        // The limit box appears only for limited items, and the refresh countdown only when a
        // refresh time and its timer exist.
        if (curSelectProps.businessAttr.iLeftBuyCount >= 0)
        {
            Graphics.DrawTextureWithPixBorder(guiRes.rects[79], guiRes.images[79], 10);
            GUI.Label(guiRes.rects[80], string.Format("<color={0}>限购：</color><color={1}>{2}份</color>", CommonText.strTextColors[8], CommonText.strTextColors[4], curSelectProps.businessAttr.iLeftBuyCount), CommonText.str20leftStyles[0]);
            if (curSelectProps.businessAttr.iLeftRefreshTime > 0 && curSelectProps.businessAttr.limitRefreshTimeEvent != null)
            {
                int surplusTime = curSelectProps.businessAttr.limitRefreshTimeEvent.GetSurplusTime();
                if (surplusTime > 0)
                {
                    GUI.Label(guiRes.rects[81], string.Format("<color={0}>刷新：</color><color={1}>{2}</color>", CommonText.strTextColors[8], CommonText.strTextColors[9], Utils.GetTime2(surplusTime)), CommonText.str20leftStyles[0]);
                }
                else
                {
                    GUI.Label(guiRes.rects[81], "可再次购买！", CommonText.str20leftStyles[1]);
                }
            }
        }
        GUI.Label(guiRes.rects[30], "数量:", CommonText.str24leftStyles[8]);
        GUI.DrawTexture(guiRes.rects[39], guiRes.images[39]);
        // The quantity shown is units, not portions. For example, 3 portions of iPerNum 5 shows
        // 15.
        GUI.Label(guiRes.rects[50], string.Empty + iBuyFenShu * curSelectProps.businessAttr.iPerNum, CommonText.str24middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[86], guiRes.images[86]);
        // The second separator is drawn on every tab except the sell tab.
        if (storeGridInt != 1)
        {
            GUI.DrawTexture(guiRes.rects[87], guiRes.images[86]);
        }
        // The buy and buy-back tabs share the cost and balance rows. The case is chosen by whether
        // iBuyPrice and iTicketPrice are positive, while the grid chooses by iMoneyType and
        // iTicketID.
        if (storeGridInt == 0 || storeGridInt == 2)
        {
            GUI.Label(guiRes.rects[31], "花费:", CommonText.str24leftStyles[8]);
            GUI.Label(guiRes.rects[32], "拥有:", CommonText.str24leftStyles[8]);
            if (curSelectProps.businessAttr.iBuyPrice > 0 && curSelectProps.businessAttr.iTicketPrice > 0)
            {
                GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iMoneyType]);
                if (economicValue >= totalPrice)
                {
                    GUI.Label(guiRes.rects[40], string.Empty + totalPrice, CommonText.str20leftStyles[4]);
                }
                else
                {
                    GUI.Label(guiRes.rects[40], string.Empty + totalPrice, CommonText.str20leftStyles[7]);
                }
                GUI.DrawTexture(guiRes.rects[35], CommonTexture2.EconomicIcon[iMoneyType]);
                // Balances of 1,000,000 or more go through Utils.ValueFormatToMillion. Smaller
                // balances are shown as plain integers.
                if (economicValue >= 1000000)
                {
                    GUI.Label(guiRes.rects[41], Utils.ValueFormatToMillion(economicValue), CommonText.str20leftStyles[4]);
                }
                else
                {
                    GUI.Label(guiRes.rects[41], string.Empty + economicValue, CommonText.str20leftStyles[4]);
                }
                GUI.DrawTexture(guiRes.rects[34], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[34], curSelectProps.businessAttr.texTicketIcon);
                }
                // Each ticket icon is also a button that opens the ticket's details through
                // ViewTicket.
                if (GUI.Button(guiRes.rects[34], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                if (iTicketTotalHave >= totalTicketPrice)
                {
                    GUI.Label(guiRes.rects[43], string.Empty + totalTicketPrice, CommonText.str20leftStyles[4]);
                }
                else
                {
                    GUI.Label(guiRes.rects[43], string.Empty + totalTicketPrice, CommonText.str20leftStyles[7]);
                }
                GUI.DrawTexture(guiRes.rects[36], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[36], curSelectProps.businessAttr.texTicketIcon);
                }
                if (GUI.Button(guiRes.rects[36], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                GUI.Label(guiRes.rects[42], string.Empty + iTicketTotalHave, CommonText.str20leftStyles[4]);
            }
            if (curSelectProps.businessAttr.iBuyPrice > 0 && curSelectProps.businessAttr.iTicketPrice <= 0)
            {
                GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iMoneyType]);
                totalPrice = curSelectProps.businessAttr.iBuyPrice * iBuyFenShu;
                if (economicValue >= totalPrice)
                {
                    GUI.Label(guiRes.rects[40], string.Empty + totalPrice, CommonText.str20leftStyles[4]);
                }
                else
                {
                    GUI.Label(guiRes.rects[40], string.Empty + totalPrice, CommonText.str20leftStyles[7]);
                }
                GUI.DrawTexture(guiRes.rects[35], CommonTexture2.EconomicIcon[iMoneyType]);
                if (economicValue >= 1000000)
                {
                    GUI.Label(guiRes.rects[41], Utils.ValueFormatToMillion(economicValue), CommonText.str20leftStyles[4]);
                }
                else
                {
                    GUI.Label(guiRes.rects[41], string.Empty + economicValue, CommonText.str20leftStyles[4]);
                }
            }
            if (curSelectProps.businessAttr.iBuyPrice <= 0 && curSelectProps.businessAttr.iTicketPrice > 0)
            {
                GUI.DrawTexture(guiRes.rects[73], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[73], curSelectProps.businessAttr.texTicketIcon);
                }
                if (GUI.Button(guiRes.rects[73], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                totalTicketPrice = curSelectProps.businessAttr.iTicketPrice * iBuyFenShu;
                if (iTicketTotalHave >= totalTicketPrice)
                {
                    GUI.Label(guiRes.rects[40], string.Empty + totalTicketPrice, CommonText.str20leftStyles[4]);
                }
                else
                {
                    GUI.Label(guiRes.rects[40], string.Empty + totalTicketPrice, CommonText.str20leftStyles[7]);
                }
                GUI.DrawTexture(guiRes.rects[35], CommonTexture2.PropsColorBGSquare[curSelectProps.businessAttr.iTicketQuality]);
                if (curSelectProps.businessAttr.texTicketIcon != null)
                {
                    GUI.DrawTexture(guiRes.rects[35], curSelectProps.businessAttr.texTicketIcon);
                }
                if (GUI.Button(guiRes.rects[35], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    ViewTicket(curSelectProps.businessAttr.iTicketID);
                }
                GUI.Label(guiRes.rects[41], string.Empty + iTicketTotalHave, CommonText.str20leftStyles[4]);
            }
            // Quantity controls are only on the buy tab. Buy-back uses iBuyFenShu as it is, which
            // CalculateSliderHight resets to 1 on every tab change.
            if (storeGridInt == 0)
            {
                // The quantity label is itself a button, raising event 105 for multi-buy handling.
                if (GUI.Button(guiRes.rects[50], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    GUIEvent(105);
                }
                if (GUI.Button(guiRes.rects[37], string.Empty, CommonStyle.reduceButtonRect2Style))
                {
                    GUIEvent(103);
                }
                if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.addButtonRect2Style))
                {
                    GUIEvent(104);
                }
                // When the level check passed, the buy button is grey once the limit reaches 0,
                // but it still raises 106, which then shows the "cannot buy again" tip.
                if (isEnableBuy)
                {
                    if (curSelectProps.businessAttr.iLeftBuyCount == 0)
                    {
                        if (MyGUI.Button(guiRes.rects[44], "购买", CommonStyle.buttonStyle24Gray))
                        {
                            GUIEvent(106);
                        }
                    }
                    else if (MyGUI.Button(guiRes.rects[44], "购买", CommonStyle.buttonStyle24))
                    {
                        GUIEvent(106);
                    }
                }
                else
                {
                    GUI.Label(guiRes.rects[48], strNeedLevelInfo, CommonText.str24leftStyles[4]);
                    GUI.Label(guiRes.rects[49], strPlayerLevelInfo, CommonText.str24leftStyles[4]);
                }
            }
            else if (storeGridInt == 2 && MyGUI.Button(guiRes.rects[44], "回购", CommonStyle.buttonStyle24))
            {
                GUIEvent(107);
            }
        }
        else if (storeGridInt == 1)
        {
            GUI.Label(guiRes.rects[31], "价值:", CommonText.str24leftStyles[8]);
            GUI.DrawTexture(guiRes.rects[73], CommonTexture2.EconomicIcon[iMoneyType]);
            GUI.Label(guiRes.rects[40], string.Empty + curSelectProps.businessAttr.iBuyPrice, CommonText.str20leftStyles[4]);
            if (GUI.Button(guiRes.rects[44], "出售", CommonStyle.buttonStyle24))
            {
                GUIEvent(108);
            }
        }
    }

    /// <summary>
    /// Always returns 0.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    /// <summary>
    /// Returns null after Close, because Free clears gdata.
    /// </summary>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Event codes: 0 close, 4 open the package screen, 101 switch tab, 102 click a cell, 103 and
    /// 104 change the quantity, 105 multi-buy, 106 buy, 107 buy back, 108 sell, 109 view the
    /// ticket. The code is written to the GUI manager before the focus check, so even ignored
    /// events are recorded.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        // The tab switch plays its own sound; every other accepted event plays the click sound.
        if (eventType == 101)
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan");
        }
        else
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
        }
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_NPCBusinessGUI);
            return;
        }
        switch (eventType)
        {
            case 4:
            {
                // The package button closes every GUI, including this one, before opening the
                // full-screen equipment and package view.
                Control.guiManager.CloseAllGUI();
                PackageGUI ppPackageGUI = new PackageGUI(true, 2);
                PlayerEquipGUI ppGUI = new PlayerEquipGUI();
                Control.guiManager.OpenGUI(new FullScreenGUI(ppGUI, ppPackageGUI));
                break;
            }
            case 101:
                // Commits the tab, then CalculateSliderHight resets the selection, quantity and
                // scroll. Flying icons from the previous tab are dropped.
                storeGridInt = selectGridInt;
                CalculateSliderHight(storeGridInt);
                Graphics.FreeFlyIconAndString();
                break;
            case 102:
            {
                // A click on a different cell only selects it and resets the quantity to 1. A
                // second click on the already selected cell opens its details.
                if (iWTSelectIndex != iCurSelectIndex)
                {
                    iCurSelectIndex = iWTSelectIndex;
                    curSelectProps = wTSelectProps;
                    iBuyFenShu = 1;
                    SetSelectInfo();
                    break;
                }
                // Package items open PropsInfoGUI with a sell menu. Other items are looked up by
                // instance id when it is positive, or else by template id, and nothing happens
                // when both are 0 or less.
                if (curSelectProps.iFromWhere == EnumManager.EnumFromWhere.Package)
                {
                    PropsInfoGUI pPropsInfoGUI = new PropsInfoGUI(curSelectProps);
                    pPropsInfoGUI.SetMenuBtn(EnumMenu.SoldToNPC);
                    Control.guiManager.OpenGUI(pPropsInfoGUI);
                    break;
                }
                if (curSelectProps.id > 0)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, curSelectProps.id, -1, (int)PlayerManager.player.id);
                    break;
                }
                if (curSelectProps.iPropsId > 0)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, curSelectProps.iPropsId);
                    break;
                }
                break;
            }
            case 103:
                if (iBuyFenShu > 1)
                {
                    iBuyFenShu--;
                }
                break;
            // Checks run in order: limit used up, then the next portion would pass a positive
            // limit, then the stack cap. For example, iPerNum 10 and iMaxStack 99 stop at 9
            // portions, because 10·10 = 100 is more than 99. An unlimited item (negative limit)
            // skips the second check.
            case 104:
                if (curSelectProps.businessAttr.iLeftBuyCount == 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品无法再次购买", CommonText.textColors[7]));
                }
                else if (curSelectProps.businessAttr.iLeftBuyCount > 0 && iBuyFenShu + 1 > curSelectProps.businessAttr.iLeftBuyCount)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "已达到购买数量限制", CommonText.textColors[7]));
                }
                else if ((iBuyFenShu + 1) * curSelectProps.businessAttr.iPerNum <= curSelectProps.iMaxStack)
                {
                    iBuyFenShu++;
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "已达单次购买数量上限！", CommonText.textColors[7]));
                }
                break;
            case 105:
                // Before each trade call the item is placed on packageManager.CurSelectProps.
                // HandleBuyFromNPCAndStore and HandleSoldToNPC are given no item argument.
                Control.packageManager.CurSelectProps = curSelectProps;
                Control.businessManager.HandleBuyMultiple(0, curSelectProps);
                break;
            case 106:
                Control.packageManager.CurSelectProps = curSelectProps;
                if (curSelectProps.businessAttr.iLeftBuyCount == 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该商品无法再次购买", CommonText.textColors[7]));
                }
                else
                {
                    Control.businessManager.HandleBuyFromNPCAndStore(0, iBuyFenShu);
                }
                break;
            case 107:
                Control.packageManager.CurSelectProps = curSelectProps;
                // The true flag marks this call as a buy-back, using the same handler as a normal
                // buy.
                Control.businessManager.HandleBuyFromNPCAndStore(0, iBuyFenShu, true);
                break;
            case 108:
                Control.packageManager.CurSelectProps = curSelectProps;
                Control.packageManager.HandleSoldToNPC();
                break;
            case 109:
                // Opens the ticket stored by ViewTicket, by template id, with the PropsDrop menu.
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, iCurSelectTicketID, -1, null, EnumMenu.PropsDrop);
                break;
        }
    }

    /// <summary>
    /// Goes through GUIEvent so the focus check and the click sound also apply to viewing a ticket.
    /// </summary>
    private void ViewTicket(int iTicketID)
    {
        iCurSelectTicketID = iTicketID;
        GUIEvent(109);
    }

    /// <summary>
    /// Forwards focus to the slider so scrolling stops while the window is not focused.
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
    /// Refreshes the data that depends on the selected item: the ticket count held and the level
    /// gate. isEnableBuy is first set to true so a block from the previous item does not carry
    /// over.
    /// </summary>
    public void SetSelectInfo()
    {
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }
        iTicketTotalHave = Control.packageManager.GetPropsNumByID(curSelectProps.businessAttr.iTicketID);
        int iNeedLevelType = curSelectProps.businessAttr.iNeedLevelType;
        isEnableBuy = true;
        int iMinLevel = curSelectProps.businessAttr.iMinLevel;
        // The level check runs only when iMinLevel is 0 or more and a level type is set. A
        // non-null result blocks buying and gives the "needed" and "current" texts at indexes 0
        // and 1.
        if (iMinLevel >= 0 && iNeedLevelType != 0)
        {
            string[] levelInfo = Control.businessManager.CheckBuyLevelEnable(iNeedLevelType, iMinLevel);
            if (levelInfo != null)
            {
                isEnableBuy = false;
                strNeedLevelInfo = levelInfo[0];
                strPlayerLevelInfo = levelInfo[1];
            }
        }
        // Keeps the package manager's current item in step with this panel.
        Control.packageManager.CurSelectProps = curSelectProps;
    }

    /// <summary>
    /// Sets the portion count as given, without the limit and stack checks done by event 104.
    /// </summary>
    public void SetBuyFenShu(int iFenShu)
    {
        iBuyFenShu = iFenShu;
    }

    /// <summary>
    /// Lowers the held ticket count locally so the panel reflects spent tickets without asking the
    /// package again. For example, a ticket price of 2 with 3 portions lowers it by 6.
    /// </summary>
    private void UpdateSelectInfo(int iFenShu)
    {
        if (curSelectProps != null && curSelectProps.businessAttr != null)
        {
            iTicketTotalHave -= curSelectProps.businessAttr.iTicketPrice * iFenShu;
        }
    }

    /// <summary>
    /// The order matters. The player list must exist before CalculateSliderHight selects from tab
    /// 1, and InitIcons loads the ticket icons that DrawList and the panel draw.
    /// </summary>
    public void StartToShow()
    {
        UpdatePlayerSellList();
        CalculateSliderHight(storeGridInt);
        InitIcons();
    }

    /// <summary>
    /// Without the flag the list is built only once and its icons are left to InitIcons. With the
    /// flag, existing icons are freed, the list is rebuilt with its icons loaded, and the layout is
    /// recomputed when the sell tab is showing.
    /// </summary>
    public void UpdatePlayerSellList(bool isNeedUpdate = false)
    {
        if (!isNeedUpdate)
        {
            if (playerSellList == null)
            {
                playerSellList = Control.packageManager.GetSellToNPCPropsList();
                return;
            }
            return;
        }
        if (playerSellList != null)
        {
            for (int i = 0; i < playerSellList.Count; i++)
            {
                if (playerSellList[i].texPicture != null)
                {
                    Resource.FreeIcon(playerSellList[i].strPictureName);
                    playerSellList[i].texPicture = null;
                }
            }
            playerSellList = null;
        }
        playerSellList = Control.packageManager.GetSellToNPCPropsList();
        if (playerSellList != null)
        {
            for (int j = 0; j < playerSellList.Count; j++)
            {
                if (playerSellList[j].texPicture == null)
                {
                    playerSellList[j].texPicture = Resource.GetIcon(playerSellList[j].strPictureName);
                }
            }
        }
        if (storeGridInt == 1)
        {
            CalculateSliderHight(storeGridInt);
        }
    }

    /// <summary>
    /// Resets the selection, quantity and scroll, then sizes the chosen tab and selects its first
    /// item. Height is rows × cell height plus the top margin between rects[26] and rects[3]; for
    /// example, 7 items in 3 columns give ceil(7 / 3) = 3 rows. An empty list leaves the height at
    /// 0 with nothing selected.
    /// </summary>
    private void CalculateSliderHight(int iGridInt)
    {
        curSelectProps = null;
        iCurSelectIndex = -1;
        iBuyFenShu = 1;
        fTotalHeight = 0f;
        fSliderY = 0f;
        if (sliderControl != null)
        {
            sliderControl.SlideToTop();
        }
        if (iGridInt == 0)
        {
            if (BusinessManager.NPCSellList == null || BusinessManager.NPCSellList.Count <= 0)
            {
                return;
            }
            fTotalHeight = (int)Mathf.Ceil(BusinessManager.NPCSellList.Count / (float)iPerRowCount) * guiRes.rects[26].height + (guiRes.rects[26].y - guiRes.rects[3].y);
            curSelectProps = BusinessManager.NPCSellList[0];
            iCurSelectIndex = 0;
        }
        else if (iGridInt == 1)
        {
            if (playerSellList == null || playerSellList.Count <= 0)
            {
                return;
            }
            fTotalHeight = (int)Mathf.Ceil(playerSellList.Count / (float)iPerRowCount) * guiRes.rects[26].height + (guiRes.rects[26].y - guiRes.rects[3].y);
            curSelectProps = playerSellList[0];
            iCurSelectIndex = 0;
        }
        else if (iGridInt == 2)
        {
            // When a refresh is pending, the buy-back tab frees all icons and requests a new NPC
            // list, leaving the height at 0 and nothing selected.
            if (BusinessManager.isNeedUpdateNPCSell)
            {
                FreeIcons();
                Control.businessManager.RequestNPCSellList(true, iSelectShopID);
            }
            else
            {
                if (BusinessManager.NPCGetBackList == null || BusinessManager.NPCGetBackList.Count <= 0)
                {
                    return;
                }
                fTotalHeight = (int)Mathf.Ceil(BusinessManager.NPCGetBackList.Count / (float)iPerRowCount) * guiRes.rects[26].height + (guiRes.rects[26].y - guiRes.rects[3].y);
                curSelectProps = BusinessManager.NPCGetBackList[0];
                iCurSelectIndex = 0;
            }
        }
        // These offsets cancel the viewport origin added below, so the fly start rect becomes
        // rects[17] moved by fSliderY, which is the first cell's icon after the scroll reset.
        float cellX = 0f - guiRes.rects[3].x;
        float cellY = 0f - guiRes.rects[3].y;
        rectIconFlyS = new Rect(guiRes.rects[17].x + cellX + guiRes.rects[3].x, guiRes.rects[17].y + cellY + guiRes.rects[3].y + fSliderY, guiRes.rects[17].width, guiRes.rects[17].height);
        // Empty-list returns above skip this, so SetSelectInfo only runs when a list was sized or
        // a refresh was requested.
        SetSelectInfo();
    }

    /// <summary>
    /// Applies a finished trade to local state. It does nothing when no item with business data is
    /// selected.
    /// </summary>
    public void RemoveAndFlyString(RemoveOrFlyType type, int iFenShu = 1)
    {
        if (curSelectProps == null || curSelectProps.businessAttr == null)
        {
            return;
        }
        if (type == RemoveOrFlyType.BuyFromNPC)
        {
            // The remaining limit is lowered and clamped at 0 so it never turns negative, which
            // would read as unlimited. For example, 2 left minus 3 bought gives -1, which becomes
            // 0.
            if (curSelectProps.businessAttr.iLeftBuyCount != -1)
            {
                curSelectProps.businessAttr.iLeftBuyCount -= iFenShu;
                if (curSelectProps.businessAttr.iLeftBuyCount < 0)
                {
                    curSelectProps.businessAttr.iLeftBuyCount = 0;
                }
            }
            // Starts the icon flying from the selected cell to the target rect and starts the
            // package button flash.
            Graphics.AddIconReadyToFly(rectIconFlyS, rectIconFlyT, curSelectProps.strPictureName, null, 0.5f, 0.7f, 0f, 1.3f);
            FlashTheBtnName(0);
            // Currency and ticket spending are recorded separately, each as unit price × portions.
            if (curSelectProps.businessAttr.iMoneyType > 0)
            {
                Statistics.UseCoins(string.Format("[NPC购买]{0}x{1}", curSelectProps.strName, curSelectProps.iCurStack), iFenShu, EnumManager.strEnumEconomicValue[curSelectProps.businessAttr.iMoneyType], curSelectProps.businessAttr.iBuyPrice * iFenShu);
            }
            if (curSelectProps.businessAttr.iTicketID > 0)
            {
                Statistics.UseCoins(string.Format("[NPC购买]{0}x{1}", curSelectProps.strName, curSelectProps.iCurStack), iFenShu, curSelectProps.businessAttr.strTicketName, curSelectProps.businessAttr.iTicketPrice * iFenShu);
            }
        }
        else if (type == RemoveOrFlyType.BuyBack)
        {
            Graphics.AddIconReadyToFly(rectIconFlyS, rectIconFlyT, curSelectProps.strPictureName, null, 0.5f, 0.7f, 0f, 1.3f);
            FlashTheBtnName(0);
            if (curSelectProps.businessAttr.iMoneyType > 0)
            {
                Statistics.UseCoins(string.Format("[NPC回购]{0}x{1}", curSelectProps.strName, curSelectProps.iCurStack), iFenShu, EnumManager.strEnumEconomicValue[curSelectProps.businessAttr.iMoneyType], curSelectProps.businessAttr.iBuyPrice * iFenShu);
            }
            // The bought-back item leaves the shared list and its icon is freed. The layout is
            // recomputed only when the buy-back tab is showing.
            BusinessManager.NPCGetBackList.Remove(curSelectProps);
            if (curSelectProps.texPicture != null)
            {
                Resource.FreeIcon(curSelectProps.strPictureName);
                curSelectProps.texPicture = null;
            }
            if (storeGridInt == 2)
            {
                CalculateSliderHight(storeGridInt);
            }
        }
        else if (type == RemoveOrFlyType.SoldToNPC)
        {
            // The sold item is removed from the player list and the selection is cleared, but the
            // grid height is not recomputed here.
            if (playerSellList != null && playerSellList.Count > 0)
            {
                playerSellList.Remove(curSelectProps);
            }
            if (curSelectProps.texPicture != null)
            {
                Resource.FreeIcon(curSelectProps.strPictureName);
                curSelectProps.texPicture = null;
            }
            curSelectProps = null;
            iCurSelectIndex = -1;
        }
        // After SoldToNPC curSelectProps is null, so this call changes nothing in that case.
        UpdateSelectInfo(iFenShu);
    }

    /// <summary>
    /// Loads only icons that are still missing, so repeated calls do not load twice. Ticket icons
    /// are loaded only for NPC sell entries with a positive ticket price.
    /// </summary>
    private void InitIcons()
    {
        if (BusinessManager.NPCSellList != null)
        {
            for (int i = 0; i < BusinessManager.NPCSellList.Count; i++)
            {
                if (BusinessManager.NPCSellList[i].texPicture == null)
                {
                    BusinessManager.NPCSellList[i].texPicture = Resource.GetIcon(BusinessManager.NPCSellList[i].strPictureName);
                }
                if (BusinessManager.NPCSellList[i].businessAttr != null && BusinessManager.NPCSellList[i].businessAttr.iTicketPrice > 0 && BusinessManager.NPCSellList[i].businessAttr.texTicketIcon == null)
                {
                    BusinessManager.NPCSellList[i].businessAttr.texTicketIcon = Resource.GetIcon(BusinessManager.NPCSellList[i].businessAttr.strTicketIcon);
                }
            }
        }
        if (BusinessManager.NPCGetBackList != null)
        {
            for (int j = 0; j < BusinessManager.NPCGetBackList.Count; j++)
            {
                if (BusinessManager.NPCGetBackList[j].texPicture == null)
                {
                    BusinessManager.NPCGetBackList[j].texPicture = Resource.GetIcon(BusinessManager.NPCGetBackList[j].strPictureName);
                }
            }
        }
        if (playerSellList != null)
        {
            for (int k = 0; k < playerSellList.Count; k++)
            {
                if (playerSellList[k].texPicture == null)
                {
                    playerSellList[k].texPicture = Resource.GetIcon(playerSellList[k].strPictureName);
                }
            }
        }
    }

    /// <summary>
    /// Frees each loaded icon by name and clears its field, mirroring InitIcons. It also drops
    /// playerSellList so the next UpdatePlayerSellList() rebuilds it.
    /// </summary>
    private void FreeIcons()
    {
        if (BusinessManager.NPCSellList != null)
        {
            for (int i = 0; i < BusinessManager.NPCSellList.Count; i++)
            {
                if (BusinessManager.NPCSellList[i].texPicture != null)
                {
                    Resource.FreeIcon(BusinessManager.NPCSellList[i].strPictureName);
                    BusinessManager.NPCSellList[i].texPicture = null;
                }
                if (BusinessManager.NPCSellList[i].businessAttr != null && BusinessManager.NPCSellList[i].businessAttr.texTicketIcon != null)
                {
                    Resource.FreeIcon(BusinessManager.NPCSellList[i].businessAttr.strTicketIcon);
                    BusinessManager.NPCSellList[i].businessAttr.texTicketIcon = null;
                }
            }
        }
        if (BusinessManager.NPCGetBackList != null)
        {
            for (int j = 0; j < BusinessManager.NPCGetBackList.Count; j++)
            {
                if (BusinessManager.NPCGetBackList[j].texPicture != null)
                {
                    Resource.FreeIcon(BusinessManager.NPCGetBackList[j].strPictureName);
                    BusinessManager.NPCGetBackList[j].texPicture = null;
                }
            }
        }
        if (playerSellList != null)
        {
            for (int k = 0; k < playerSellList.Count; k++)
            {
                if (playerSellList[k].texPicture != null)
                {
                    Resource.FreeIcon(playerSellList[k].strPictureName);
                    playerSellList[k].texPicture = null;
                }
            }
            playerSellList = null;
        }
    }

    /// <summary>
    /// Flag 0 starts a flash from time 0. Flag 1, sent every frame by Action, advances a running
    /// flash, and any other flag does nothing.
    /// </summary>
    private void FlashTheBtnName(int iFlag)
    {
        if (iFlag == 0)
        {
            isFlashing = true;
            fStartFlashTime = 0f;
        }
        else
        {
            if (iFlag != 1 || !isFlashing)
            {
                return;
            }
            // When the flash ends, the normal background is set back to the "up" texture held in
            // onNormal.
            if (fStartFlashTime >= fFlashTime)
            {
                isFlashing = false;
                fStartFlashTime = 0f;
                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
                return;
            }
            fStartFlashTime += Time.deltaTime;
            // The time is taken modulo fFlashTime and split into 0.15 s slices that alternate:
            // "down" for 0–0.15, "up" for 0.15–0.3, "down" for 0.3–0.45, "up" for 0.45–0.6, "down"
            // for 0.6–0.75. A frame that passes 0.75 wraps around; for example 0.76 gives 0.01 and
            // shows "down" once before the next call ends the flash.
            if (fStartFlashTime % fFlashTime < fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.active.background;
            }
            else if (fStartFlashTime % fFlashTime >= fFlashSpace && fStartFlashTime % fFlashTime < 2f * fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
            }
            else if (fStartFlashTime % fFlashTime >= 2f * fFlashSpace && fStartFlashTime % fFlashTime < 3f * fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.active.background;
            }
            else if (fStartFlashTime % fFlashTime >= 3f * fFlashSpace && fStartFlashTime % fFlashTime < 4f * fFlashSpace)
            {
                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
            }
            else if (fStartFlashTime % fFlashTime >= 4f * fFlashSpace && fStartFlashTime % fFlashTime < 5f * fFlashSpace)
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
