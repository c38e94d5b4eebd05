/*
 * Shows a window comparing a target player's level, name, total combat power, equipment score and
 * fashion score with the local player's, plus a scrollable list of attribute lines. Next to each
 * differing pair it draws images[19] when the target's value is higher or images[18] when it is
 * lower. Init must run before Open, because Open reads guiRes and gdata. Open builds the slider
 * and SetFoucs forwards focus to it, Action stores the slider's offset in fSliderY, and Draw uses
 * that offset to shift the list inside a clipped area. Close frees the resources and nulls gdata,
 * which turns Draw and Action into no-ops.
 */
using UnityEngine;
using System;

public class OtherPlayerAttributeGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    private int startpositionX;
    private int startpositionY;

    private FullScreenGUI fullGUI;//相对于FullGui的坐标
    private GuiData fullGuiData;

    private SliderControl sliderControl;
    private float fSliderY;  //滑块在裁剪框内的Y坐标 
    private float fSliderTotalHeight; //总共需要滑动的长宽，用于在滑块控件内计算滑块的位置和大小
    private Rect sliderRect;

	/// <summary>
	/// isRight chooses the window's X origin, 660 or 0; Init passes it to the GUIResource, so the
	/// value must be set before Init.
	/// </summary>
	public OtherPlayerAttributeGUI(bool isRight)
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
	}

	public void SetGUIResourceList()
	{	
		Control.guiManager.guiResources.Add(guiRes);			
	}	
	
	public void Open()
	{			
		gdata.isShow = true;

        fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        // The slider area starts as rects[20] and is moved by the full-screen GUI's origin when
        // that GUI and its data exist, so its hit area lines up with where the panel is drawn.
        sliderRect = guiRes.rects[20];
        if (fullGUI != null && fullGUI.GetGUIData() != null)
        {
            fullGuiData = fullGUI.GetGUIData();
            if (fullGuiData != null)
            {
                sliderRect = new Rect(fullGuiData.x + guiRes.rects[20].x, fullGuiData.y + guiRes.rects[20].y,
                guiRes.rects[20].width, guiRes.rects[20].height);
            }
        }

        // rects[7].width is passed on as the slider's bar width input; the slider also receives
        // the input manager to read dragging.
        sliderControl = new SliderControl(sliderRect, Control.inputManager, fullGuiData, guiRes.rects[7].width); //滑块

	}	
	
	public void Close()
	{
		Free();
	}	
	
	public void Init()
	{	
		gdata = new GuiData();
			
		gdata.isShow = false;	
		gdata.id = GUIDef.GUI_OtherPlayerAttrGUI;
		
		guiRes = new GUIResource("OtherPlayerAttributeGUI", true,startpositionX,startpositionY);	
		gdata.x = (int)guiRes.ox;
		gdata.y =(int)guiRes.oy;
		
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;

        //计算滑块能滑动的高度
        if (PlayerManager.targetPlayerData != null && PlayerManager.targetPlayerData.listTagetAttr != null)
        {
            fSliderTotalHeight = PlayerManager.targetPlayerData.listTagetAttr.Count * guiRes.rects[24].height;
        }
		
	}	
	
	private void Free()
	{
		// Releasing guiRes and the slider and nulling gdata means Open must be preceded by a fresh
		// Init before the window can be shown again.
		if(guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}	
		gdata = null;
        if (sliderControl != null)
        {
            sliderControl.Free();
            sliderControl = null;
        }
	}			
	
	public void Action()
	{
		// Scrolling is only read while the window is shown and focused.
		if(gdata == null || gdata.isShow== false || gdata.isFocus == false)
			return;

        //滑块
        if (sliderControl != null)
        {
            // The returned offset becomes the Y of the inner group in showWindow, which moves
            // every list row together.
            fSliderY = sliderControl.SliderUpDown(fSliderTotalHeight, 0f, false);
        }
            
	}
		
		
	public void Draw()
	{
        if (gdata != null && gdata.isShow == true)
        {
            showWindow(gdata.id);
        }
	}
	
	private void showWindow(int windowID)
	{
        // Background textures are drawn before the target check, so the frame still appears when
        // no target data is loaded.
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        if (PlayerManager.targetPlayerData == null)
        {
            return;
        }
        
        GUI.Label(guiRes.rects[1], "Lv" + PlayerManager.targetPlayerData.iPlayerLevel + " " + PlayerManager.targetPlayerData.strName,CommonText.str22middleStyles[0]);
        GUI.Label(guiRes.rects[6], "Lv" + PlayerManager.player.iLevel + " " + PlayerManager.player.strName, CommonText.str22middleStyles[0]);

        GUI.Label(guiRes.rects[11], string.Format("<color={0}>总战斗力：</color><color={1}>{2}</color>",
            CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.targetPlayerData.iPlayerTotalZhanLi), CommonText.str20leftStyles[0]);
        GUI.Label(guiRes.rects[8], string.Format("<color={0}>装备战力：</color><color={1}>{2}</color>",
            CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.targetPlayerData.iEuqipScore), CommonText.str20leftStyles[0]);
        GUI.Label(guiRes.rects[39], string.Format("<color={0}>时装战力：</color><color={1}>{2}</color>",
            CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.targetPlayerData.iFashionDressScore), CommonText.str20leftStyles[0]);

        GUI.Label(guiRes.rects[12], string.Format("<color={0}>总战斗力：</color><color={1}>{2}</color>",
            CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.player.iPlayerTotalZhanLi), CommonText.str20leftStyles[0]);
        // Equal values draw no arrow; only a strict difference shows images[19] or images[18].
        if (PlayerManager.targetPlayerData.iPlayerTotalZhanLi > PlayerManager.player.iPlayerTotalZhanLi)
        {
            GUI.DrawTexture(guiRes.rects[42], guiRes.images[19]);
        }
        else if (PlayerManager.targetPlayerData.iPlayerTotalZhanLi < PlayerManager.player.iPlayerTotalZhanLi)
        {
            GUI.DrawTexture(guiRes.rects[42], guiRes.images[18]);
        }

        GUI.Label(guiRes.rects[9], string.Format("<color={0}>装备战力：</color><color={1}>{2}</color>",
            CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.player.iEuqipScore), CommonText.str20leftStyles[0]);
        if (PlayerManager.targetPlayerData.iEuqipScore > PlayerManager.player.iEuqipScore)
        {
            GUI.DrawTexture(guiRes.rects[41], guiRes.images[19]);
        }
        else if (PlayerManager.targetPlayerData.iEuqipScore < PlayerManager.player.iEuqipScore)
        {
            GUI.DrawTexture(guiRes.rects[41], guiRes.images[18]);
        }

        GUI.Label(guiRes.rects[40], string.Format("<color={0}>时装战力：</color><color={1}>{2}</color>",
            CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.player.iFashionDressScore), CommonText.str20leftStyles[0]);
        if (PlayerManager.targetPlayerData.iFashionDressScore > PlayerManager.player.iFashionDressScore)
        {
            GUI.DrawTexture(guiRes.rects[23], guiRes.images[19]);
        }
        else if (PlayerManager.targetPlayerData.iFashionDressScore < PlayerManager.player.iFashionDressScore)
        {
            GUI.DrawTexture(guiRes.rects[23], guiRes.images[18]);
        }

        

        // The outer group clips drawing to rects[20]; the inner group starts fSliderY down and is
        // as tall as the whole list, so rows outside the visible area are cut off.
        GUI.BeginGroup(guiRes.rects[20]);
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[20].width, fSliderTotalHeight));

        //滑动     
        if (PlayerManager.targetPlayerData.listTagetAttr != null)
        {
            for (int i = 0; i < PlayerManager.targetPlayerData.listTagetAttr.Count; i++)
            {
                float diffX = -guiRes.rects[20].x;
                // Row rects are defined in window coordinates, so the group origin is subtracted
                // and one row height added per index. Example: rects[20].y 100, rects[22].y 110,
                // row height 30, row 2 gives y = 110 - 100 + 60 = 70 inside the inner group.
                float diffY = -guiRes.rects[20].y + i * guiRes.rects[24].height;

                Rect textAttrRect = new Rect(guiRes.rects[22].x + diffX, guiRes.rects[22].y + diffY, guiRes.rects[22].width, guiRes.rects[22].height);
                GUI.Label(textAttrRect, PlayerManager.targetPlayerData.listTagetAttr[i], CommonText.str20leftStyles[0]);
            }

        }

        // The self list is drawn only when it has as many entries as the compare results, so index
        // i is valid in both lists.
        if (PlayerManager.targetPlayerData.listSelfAttr != null && PlayerManager.targetPlayerData.listCompareResult != null &&
            PlayerManager.targetPlayerData.listSelfAttr.Count == PlayerManager.targetPlayerData.listCompareResult.Count)
        {
            for (int i = 0; i < PlayerManager.targetPlayerData.listSelfAttr.Count; i++)
            {
                float diffX = -guiRes.rects[20].x;
                float diffY = -guiRes.rects[20].y + i * guiRes.rects[24].height;

                Rect textAttrRect = new Rect(guiRes.rects[30].x + diffX, guiRes.rects[30].y + diffY, guiRes.rects[30].width, guiRes.rects[30].height);
                Rect iconAttrRect = new Rect(guiRes.rects[19].x + diffX, guiRes.rects[19].y + diffY, guiRes.rects[19].width, guiRes.rects[19].height);

                GUI.Label(textAttrRect, PlayerManager.targetPlayerData.listSelfAttr[i], CommonText.str20leftStyles[0]);
                // A result of -1 gets images[19], 1 gets images[18], and any other value gets no
                // icon.
                if (PlayerManager.targetPlayerData.listCompareResult[i] == -1)
                {
                    GUI.DrawTexture(iconAttrRect, guiRes.images[19]);
                }
                else if (PlayerManager.targetPlayerData.listCompareResult[i] == 1)
                {
                    GUI.DrawTexture(iconAttrRect, guiRes.images[18]);
                }
            }
        }
        

        GUI.EndGroup();
        GUI.EndGroup();

        // rects[4] is drawn after the groups end, so it sits on top of the list and is not
        // clipped.
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);

        // The slider decides whether a bar is needed, and it gives the bar's rect.
        if (sliderControl.IsNeedDrawBar)
        {
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }
	}	

	/// <summary>
	/// Always returns 0, so this window never reports a clicked button.
	/// </summary>
	public int CurrentClickButton()
	{
        return 0;
	}
	
	public void DrawHintBox(Rect targetposition,bool showme, HintType type)
	{
        
	}

	public GuiData GetGUIData()
	{
		return gdata;
	}

	public void GUIEvent(int eventType)
	{
		// The event type is recorded on the manager before the focus check, so it is stored even
		// when this window ignores the event.
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus == false || !Control.inputManager.GetState()) 
			return;
	
		if(eventType == (int)GUIEvents.BUTTONCLICK)
		{
		}
    }

    /// <summary>
    /// Focus is passed on to the slider so it reacts only while this window is focused; the slider
    /// is null until Open has run.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
}
