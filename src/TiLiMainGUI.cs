/*
 * Shows a purchase window for one of three economic values, chosen by the tab grid, using the
 * per-type buy info in PlayerManager.dicBuyShuZhiInfo. The constructor and tab event 1 map tab
 * index 0, 1 and 2 to JinBi, YinBi and TiLi. Window reads that type to pick the labels and to look
 * up the remaining count, cost and yield, and event 2 sends the buy request for it. Init asks for
 * the buy info while the dictionary is null, and no buy section is drawn until an entry for the
 * current type exists.
 */
using UnityEngine;
using System;

/// <summary>
/// 体力主界面
/// </summary>
public class TiLiMainGUI : IGUI {
    GUIResource guiRes;
    GuiData gdata;

    /// <summary>
    /// One title per tab, in the same 0, 1, 2 order that GUIEvent maps to economic types.
    /// </summary>
    string[] strTitles = { "金\n币", "银\n币", "体\n力" };
    int iSelectTitle;
    /// <summary>
    /// Last tab index acted on; Window compares it with iSelectTitle each frame to detect a tab
    /// change.
    /// </summary>
    int iStoreSelectTitle;
    EnumManager.EnumEconomicValue iBuyEconomicType;
    

    #region IGUI 实现

    /// <summary>
    /// The index selects the first tab and its type. A value outside 0 to 2 leaves iBuyEconomicType
    /// at the enum's default while the grid points at that index.
    /// </summary>
    public TiLiMainGUI(int iOpenSonGUI = 0)
    {
        iSelectTitle = iOpenSonGUI;
        iStoreSelectTitle = iOpenSonGUI;
        if (iOpenSonGUI == 0)
        {
            iBuyEconomicType = EnumManager.EnumEconomicValue.JinBi;
        }
        else if (iOpenSonGUI == 1)
        {
            iBuyEconomicType = EnumManager.EnumEconomicValue.YinBi;
        }
        else if (iOpenSonGUI == 2)
        {
            iBuyEconomicType = EnumManager.EnumEconomicValue.TiLi;
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_TiLiMainGUI;
        gdata.isShowBlack = true;

        guiRes = new GUIResource("TiLiMainGUI", true);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centres the window on screen; for example, a screen width of 960 and a window width of
        // 600 give x = 180.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        if (PlayerManager.dicBuyShuZhiInfo == null)
        {
            Control.playerManager.HandleGetBuyShuZhiInfo(true);
        }
    }
    /// <summary>
    /// Releases the resource only if it is still held and drops the GuiData, so Draw and Action
    /// stop after Close; pending fly icons are also cleared.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        Graphics.FreeFlyIconAndString();
    }
    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Rect ret = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
                // A click outside the centred window raises event 0, which closes it.
                if (!ret.Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    GUIEvent(0);
                }
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    void Window(int id)
    {
        GUI.DrawTexture(guiRes.rects[11], guiRes.images[11]);
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.Label(guiRes.rects[78], PlayerManager.player.iDiamond.ToString(), CommonText.str20leftStyles[0]);
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);

        string sButtonStrInfo = "确定";
        // The three branches differ only in the hint and button text; the owned amount and its
        // icon are drawn the same way for each.
        if (iBuyEconomicType == EnumManager.EnumEconomicValue.TiLi)
        {

            GUI.DrawTexture(guiRes.rects[14], guiRes.images[12]);
            GUI.Label(guiRes.rects[81], PlayerManager.player.GetEconomicValue(iBuyEconomicType).ToString(),
                CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.EconomicIcon[(int)iBuyEconomicType]);
            MyGUI.Label(guiRes.rects[20], "小提示：补充体力的花费将随补充次数增加而增加。", CommonText.str18middleStyles[10], 1);
            sButtonStrInfo = "补充体力";
        }
        else if (iBuyEconomicType == EnumManager.EnumEconomicValue.JinBi)
        {

            GUI.DrawTexture(guiRes.rects[14], guiRes.images[12]);
            GUI.Label(guiRes.rects[81], PlayerManager.player.GetEconomicValue(iBuyEconomicType).ToString(),
                CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.EconomicIcon[(int)iBuyEconomicType]);
            MyGUI.Label(guiRes.rects[20], "小提示：铸造金币的花费将随铸造次数增加而增加。", CommonText.str18middleStyles[10], 1);
            sButtonStrInfo = "铸造金币";
        }
        else if (iBuyEconomicType == EnumManager.EnumEconomicValue.YinBi)
        {
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[12]);
            GUI.Label(guiRes.rects[81], PlayerManager.player.GetEconomicValue(iBuyEconomicType).ToString(),
                CommonText.str20leftStyles[0]);
            GUI.DrawTexture(guiRes.rects[15], CommonTexture2.EconomicIcon[(int)iBuyEconomicType]);
            MyGUI.Label(guiRes.rects[20], "小提示：铸造银币的花费将随铸造次数增加而增加。", CommonText.str18middleStyles[10], 1);
            sButtonStrInfo = "铸造银币";
        }
        

        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        // The buy section is skipped until buy info for the current type is present.
        if (PlayerManager.dicBuyShuZhiInfo != null && PlayerManager.dicBuyShuZhiInfo.ContainsKey(iBuyEconomicType))
        {
            GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);

            int iLeftBuyCount = PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].leftBuyCount;
            int iTotalCount = PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].totalBuyCount;
            // With no buys left, the count uses text colour 7 and the button is grayed, but a
            // click still raises event 2. Otherwise colour 11 and the normal style are used.
            if (iLeftBuyCount <= 0)
            {
                MyGUI.Label(guiRes.rects[13], string.Format("剩余次数：<color={0}>{1}/{2}</color>",
                    CommonText.strTextColors[7], iLeftBuyCount, iTotalCount), CommonText.str18middleStyles[10], 1);
                if (MyGUI.Button(guiRes.rects[3], sButtonStrInfo, CommonStyle.buttonGrayStyle))
                {
                    GUIEvent(2);
                }
            }
            else
            {
                MyGUI.Label(guiRes.rects[13], string.Format("剩余次数：<color={0}>{1}/{2}</color>",
                    CommonText.strTextColors[11], iLeftBuyCount, iTotalCount), CommonText.str18middleStyles[10], 1);
                if (MyGUI.Button(guiRes.rects[3], sButtonStrInfo, CommonStyle.buttonStyle32))
                {
                    GUIEvent(2);
                }
            }

            // The cost icon and amount come from iCostType and iCostNum; the gained icon and
            // amount come from iBuyType and iGetNum.
            GUI.DrawTexture(guiRes.rects[16], CommonTexture2.EconomicIcon[PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iCostType]);
            GUI.Label(guiRes.rects[17], PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iCostNum.ToString(), CommonText.str20leftStyles[0]);

            GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
            GUI.DrawTexture(guiRes.rects[18], CommonTexture2.EconomicIcon[PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iBuyType]);
            GUI.Label(guiRes.rects[19], PlayerManager.dicBuyShuZhiInfo[iBuyEconomicType].iGetNum.ToString(), CommonText.str20leftStyles[0]);
        }

        Graphics.DrawFlyIcon();
        bool save = GUI.enabled;
        if (gdata != null)
        {
            // The tab grid only accepts input while the window has focus.
            GUI.enabled = save && gdata.isFocus;
        }
        iSelectTitle = MyGUI.SelectionGrid(guiRes.rects[39],
           iSelectTitle, strTitles, 1, CommonStyle.selectionGridRightStyle);
        GUI.enabled = save;
        // If GUIEvent rejects event 1 for lack of focus or input, iStoreSelectTitle stays
        // unchanged, so the event is raised again on later frames until it is accepted.
        if (iSelectTitle != iStoreSelectTitle)
        {
            GUIEvent(1);
        }
    }

    public void GUIEvent(int eventType)
    {
        // The event code is stored before the focus and input checks, so it is recorded even when
        // the event is dropped.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_TiLiMainGUI);
        }
        else if (eventType == 1)
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan");
            iStoreSelectTitle = iSelectTitle;

            if (iStoreSelectTitle == 0)
            {
                iBuyEconomicType = EnumManager.EnumEconomicValue.JinBi;
            }
            else if (iStoreSelectTitle == 1)
            {
                iBuyEconomicType = EnumManager.EnumEconomicValue.YinBi;
            }
            else if (iStoreSelectTitle == 2)
            {
                iBuyEconomicType = EnumManager.EnumEconomicValue.TiLi;
            }

        }
        else if (eventType == 2)
        {

            // The current type goes to the buy request cast to a byte.
            Control.playerManager.HandleBuyShuZhi(true, (byte)iBuyEconomicType);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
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

    #endregion

    /// <summary>
    /// Flies the current type's icon from the gained-amount icon spot (rect 18) to the owned-amount
    /// icon (rect 15).
    /// </summary>
    public void Success()
    {
        Graphics.AddIconReadyToFly(guiRes.rects[18], guiRes.rects[15], string.Empty, CommonTexture2.EconomicIcon[(int)iBuyEconomicType], 0.1f, 0.2f, 0f, 1.3f);
    }
}
