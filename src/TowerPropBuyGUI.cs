/*
 * Draws a shop panel with the player's diamond, gold and silver balances, a spend summary and a
 * side-scrolling row of prop cards. Init builds the panel data, loads the resource layout and
 * creates the horizontal Slide. Draw renders the panel through Window and then DrawProps. Action
 * and the card and buy buttons all send integer codes to GUIEvent, which does nothing unless the
 * panel has focus and the input manager's state is true. Close sets gData to null and frees
 * guiRes, so Init must run again before the panel is drawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerPropBuyGUI : IGUI
{
    public class TowerProp
    {
        public int iProp;
        public string strIcon;
        public Texture2D icon;
        public string strDes;
        public string strName;

        /// <summary>
        /// Draw also uses this value as an index into CommonTexture2.EconomicIcon, so it must fall
        /// inside that array.
        /// </summary>
        public byte bBuyType; //0-钻石 1-金币
        public int iBuyValue;
    }

    private GuiData gData;
    private GUIResource guiRes;
    private List<TowerProp> allProps;
    private int iClickProp;
    private int iSelectProp;
    private Slide propSlide;
    /// <summary>
    /// These static spend totals are shared by every instance and are only read here, to fill the
    /// three cost labels.
    /// </summary>
    private static int iUsedDiamon = 0;
    private static int iUsedJinbi = 0;
    private static int iUsedYinbi = 0;
    private Rect outRect;//黑色遮罩关闭界面

    public TowerPropBuyGUI()
	{
	}

    /**
     * 
     **/
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /**
	 * 
	 **/
    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_TowerPropBuyGUI;
        guiRes = new GUIResource("TowerPropBuyGUI", true, -1, -1);
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        // The close area is moved by the panel origin so Action can test it against screen mouse
        // positions.
        outRect = guiRes.rects[2];
        outRect.x += gData.x;
        outRect.y += gData.y;

        Rect propsSliderRect = guiRes.rects[1];
        propsSliderRect.x += gData.x;
        propsSliderRect.y += gData.y;
        // The card row scrolls left and right inside rects[1], the same rect that DrawProps uses
        // as its clipping group.
        propSlide = new Slide(propsSliderRect, Control.inputManager, -1, SlideType.LeftRight, 1000);
    }

    /**
	 * 打开界面
	 **/
    public void Open()
    {
        gData.isShow = true;
    }

    /**
	 * 关闭界面
	 **/
    public void Close()
    {
        gData.isShow = false;
        gData = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
            
    }

    /**
	 * 逻辑处理
	 **/
    public void Action()
    {
        // A mouse release outside outRect sends event 1, which closes the panel. A release inside
        // it is ignored.
        if (gData != null && gData.isFocus && Control.inputManager.GetMouseButtonUp(0))
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (!outRect.Contains(mousePos))
                GUIEvent(1);
        }
    }

    /**
	 * 
	 **/
    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    /**
     * 绘制每个窗口，GUI.Window调用委托
     **/
    private void Window(int windowId)
    {
        //---第三层界面---
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        
        // Rects 12, 11 and 4 each take images[12] as a background behind the diamond, gold and
        // silver balances.
        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.Label(guiRes.rects[14], PlayerManager.player.iDiamond.ToString(), CommonText.str24leftStyles[10]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        GUI.DrawTexture(guiRes.rects[11], guiRes.images[12]);
        GUI.Label(guiRes.rects[15], PlayerManager.player.iJinBi.ToString(), CommonText.str24leftStyles[10]);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);

        GUI.DrawTexture(guiRes.rects[4], guiRes.images[12]);
        GUI.Label(guiRes.rects[16], PlayerManager.player.iYinBi.ToString(), CommonText.str24leftStyles[10]);
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

        //---第十层界面---BOSS血池道具商店
        Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 10);

        GUI.Label(guiRes.rects[39], "消耗", CommonText.str24leftStyles[0]);

        GUI.DrawTexture(guiRes.rects[59], guiRes.images[5]);
        GUI.DrawTexture(guiRes.rects[24], guiRes.images[6]);
        GUI.DrawTexture(guiRes.rects[25], guiRes.images[7]);
        GUI.Label(guiRes.rects[40], iUsedDiamon.ToString(), CommonText.str30middleStyles[4]);
        GUI.Label(guiRes.rects[41], iUsedJinbi.ToString(), CommonText.str30middleStyles[4]);
        GUI.Label(guiRes.rects[42], iUsedYinbi.ToString(), CommonText.str30middleStyles[4]);

        DrawProps();

        // The buy button sends event 3. GUIEvent only closes the panel for that event.
        if (GUI.Button(guiRes.rects[26], "购买", CommonStyle.buttonStyle))
        {
            GUIEvent(3);
        }

    }

    private void DrawProps()
    { 
        if(allProps == null || allProps.Count < 1)
            return;

        // Card rects are laid out in panel coordinates. Subtracting rects[44] moves the first card
        // to the group origin, and the slide position adds the scroll. For example, if rects[44].x
        // is 20 and the slide is at 0, the first card is drawn at x - 20.
        Vector2 startPos = new Vector2(propSlide.CurrSlidePos - guiRes.rects[44].x, -guiRes.rects[44].y);
        GUI.BeginGroup(guiRes.rects[1]);
        for (int i = 0; i < allProps.Count; i++ )
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[13], startPos), guiRes.images[13]);

            if (allProps[i].icon)
                GUI.DrawTexture(OffsetRect(guiRes.rects[60], startPos), allProps[i].icon);

            GUI.Label(OffsetRect(guiRes.rects[81], startPos), allProps[i].strName, CommonText.str26middleStyles[4]);
            GUI.Label(OffsetRect(guiRes.rects[33], startPos), allProps[i].strDes, CommonText.str20leftStyles[10]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[49], startPos), CommonTexture2.EconomicIcon[allProps[i].bBuyType]);
            GUI.Label(OffsetRect(guiRes.rects[50], startPos), allProps[i].iBuyValue.ToString(), CommonText.str30middleStyles[4]);

            // Every card except the selected one gets the images[45] overlay. iSelectProp starts
            // at 0, so the first card begins selected.
            if (iSelectProp != i)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[13], startPos), guiRes.images[45]);
            }

            // An invisible button covers the whole card. It records which card was clicked and
            // sends event 2 so GUIEvent can change the selection.
            if (GUI.Button(OffsetRect(guiRes.rects[13], startPos), string.Empty, GUIStyle.none))
            {
                iClickProp = i;
                GUIEvent(2);
            }

            // Each card moves one rects[66].width to the right of the last one.
            startPos.x += guiRes.rects[66].width;
        }
        GUI.EndGroup();
    }

    /**
	 * 
	 **/
    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        // Only the position moves. Width and height stay as in the layout.
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    /**
	 * 
	 **/
    public int CurrentClickButton()
    {
        return (int)ComponentEngine.EGuideUIEvent.None;
    }

    /**
	 * 
	 **/
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    /**
	 * 
	 **/
    public GuiData GetGUIData()
    {
        return gData;
    }

    /**
     * 
     **/
    public void GUIEvent(int eventType)
    {
        // Every event is dropped while the panel is unfocused or the input manager's state is
        // false. This includes the close sent from Action.
        if (!gData.isFocus || !Control.inputManager.GetState())
            return;

        switch (eventType)
        {
            case 1:
                Control.guiManager.CloseGUI();
                break;
            case 2:
                // Event 2 turns the card stored in iClickProp into the highlighted selection.
                if (iSelectProp != iClickProp)
                    iSelectProp = iClickProp;
                break;
            case 3:
                Control.guiManager.CloseGUI();
                break;

            default:
                break;
        }
    }

    /**
     * 
     **/
    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
    }
}
