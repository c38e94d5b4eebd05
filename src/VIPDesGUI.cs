/*
 * Shows the VIP privileges window: the player's current VIP level and progress toward the next, a
 * scrolling description of the selected page level's privileges, and two horizontally scrolling
 * rows of level and daily rewards with claim or recharge buttons. Init builds the layout from the
 * resource rects, asks the VIP manager for descriptions, permissions and rewards, then loads every
 * reward icon, and Close frees them again. Each frame Action reads the three slider offsets and
 * Draw lays the content inside groups shifted by those offsets. Button presses go through
 * GUIEvent, which switches the shown level, opens reward previews, claims rewards, starts a
 * recharge or closes the window. GetShowContent must run whenever the shown level changes, because
 * it recomputes the scroll extents and resets the sliders.
 */
using UnityEngine;
using System;

public class VIPDesGUI : IGUI
{
    //gui资源
    private GUIResource guiRes;

    //gui数据
    private GuiData gdata;

    //关闭界面的矩形框
    private Rect rectCloseWindow;

    //描述滑动条控制
    private SliderControl sliderControl;
    //滑块位置
    private float fSliderY;
    //滑块高度
    private float fTotalHeight;
    //等级奖励滑动条控制
    private SliderControl levelSliderControl;
    //等级奖励滑块位置
    private float fLevelSliderX;
    //等级奖励滑块宽度
    private float fLevelTotalWidth;
    //每日奖励滑动条控制
    private SliderControl daySliderControl;
    //每日奖励滑块位置
    private float fDaySliderX;
    //每日奖励滑块宽度
    private float fDayTotalWidth;

    //当前显示的vip描述内容
    private string[] aShowContent;
    //描述每行高度
    private int iPerRowHight;
    //当前显示vip等级
    private int iCurShowVipLevel;
    //最高vip等级
    private int iVipMaxLevel;
    //当前选中的奖励
    private Reward curSelectReward;

    //奖励物品的宽度
    private int iPerRewardWidth;

    /// <summary>
    /// Does no setup; every field is filled in Init, so the window is unusable until Init has run.
    /// </summary>
    public VIPDesGUI()
    {

    }

    /// <summary>
    /// guiRes is created in Init, so this registers a resource only after Init.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        //********设置gui属性********//
        gdata = new GuiData();
        // Starts hidden; Open sets isShow, and Draw and Action do nothing until then.
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_VIPDesGUI;

        // The named resource supplies the window origin and size, and its rects and images arrays
        // are indexed by fixed numbers throughout drawing.
        guiRes = new GUIResource("VIPDesGUI", true, -1, -1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.isShowBlack = true;//屏蔽鼠标点击
        
        //关闭窗口的点击区域
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        //描述的信息
        iPerRowHight = (int)guiRes.rects[35].height;
        //每个物品的宽度
        iPerRewardWidth = (int)guiRes.rects[57].width;

        //获取vip描述信息
        Control.vipManager.InitVipDes(true);
        // The number of description entries is taken as the VIP level count; it stays 0 when no
        // descriptions are available.
        if (VIPManager.aVipDes != null)
        {
            iVipMaxLevel = VIPManager.aVipDes.Length;
        }


        //初始化各个滚动条
        Rect rectTemp = new Rect(gdata.x + guiRes.rects[58].x, gdata.y + guiRes.rects[58].y, guiRes.rects[58].width, guiRes.rects[58].height);
        // The description list scrolls vertically within rect 58, moved into screen space by the
        // window origin; only this slider is given gdata and the width of rect 16.
        sliderControl = new SliderControl(rectTemp, Control.inputManager, gdata, guiRes.rects[16].width);

        rectTemp = new Rect(gdata.x + guiRes.rects[59].x, gdata.y + guiRes.rects[59].y, guiRes.rects[59].width, guiRes.rects[59].height);
        // The level reward row scrolls horizontally within rect 59; the daily row below uses rect
        // 60 the same way.
        levelSliderControl = new SliderControl(rectTemp, Control.inputManager, null);

        rectTemp = new Rect(gdata.x + guiRes.rects[60].x, gdata.y + guiRes.rects[60].y, guiRes.rects[60].width, guiRes.rects[60].height);
        daySliderControl = new SliderControl(rectTemp, Control.inputManager, null);

        // Permissions and rewards are reloaded only when the VIP manager flags them as needing an
        // update.
        if (VIPManager.isNeedUpdateVipPermission)
        {
            //获取vip每级权限
            Control.vipManager.InitVipPermission();
        }
        if (VIPManager.isNeedUpdateVipReward)
        {
            //获取vip每级奖励
            Control.vipManager.InitVipRewardData();
        }

        // The window opens on the player's own level, clamped below at 1, so a level 0 player sees
        // page 1 with the back arrow hidden.
        iCurShowVipLevel = VIPManager.iPlayerVIPLevel;
        
        if (iCurShowVipLevel <= 0)//让vip0和vip1一样
        {
            iCurShowVipLevel = 1;
        }

        //获取vip描述信息
        if (VIPManager.aVipDes != null)
        {
            // Runs after the sliders are built so GetShowContent can reset them and set their
            // extents for the first page.
            GetShowContent(iCurShowVipLevel);
        }

        // Icons are loaded for the rewards of every level, not just the shown page, so paging
        // needs no further loading.
        InitIcons();
        
    }

    /// <summary>
    /// Undoes Init: releases the layout resource, drops the GUI data and sliders, tells the VIP
    /// manager to release descriptions and frees the reward icons. Afterwards Action and Draw
    /// return early because gdata is null.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl = null;
        levelSliderControl = null;
        daySliderControl = null;

        // Counterpart of the InitVipDes(true) call in Init.
        Control.vipManager.InitVipDes(false);

        FreeIcons();
    }

    /// <summary>
    /// Walks every level entry, skipping null levels and null rewards, and gives each reward in
    /// both the level list and the daily list an icon texture looked up by strIcon.
    /// </summary>
    private void InitIcons()
    {
        if (VIPManager.aVipLevelRewards == null)
        {
            return;
        }
        for (int i = 0; i < VIPManager.aVipLevelRewards.Length; i++)
        {
            if (VIPManager.aVipLevelRewards[i] == null)
            {
                continue;
            }
            if (VIPManager.aVipLevelRewards[i].aRewards != null)
            {
                foreach (Reward reward in VIPManager.aVipLevelRewards[i].aRewards)
                {
                    if (reward == null)
                    {
                        continue;
                    }
                    reward.texIcon = Resource.GetIcon(reward.strIcon, 1, 1);
                }
            }
            if (VIPManager.aVipLevelRewards[i].dayReward != null && VIPManager.aVipLevelRewards[i].dayReward.aRewards != null)
            {
                foreach (Reward reward in VIPManager.aVipLevelRewards[i].dayReward.aRewards)
                {
                    if (reward == null)
                    {
                        continue;
                    }
                    reward.texIcon = Resource.GetIcon(reward.strIcon, 1, 1);
                }
            }
        }

    }

    /// <summary>
    /// Mirrors InitIcons, releasing by strIcon, but only for rewards whose texIcon is set.
    /// </summary>
    private void FreeIcons()
    {
        if (VIPManager.aVipLevelRewards == null)
        {
            return;
        }
        for (int i = 0; i < VIPManager.aVipLevelRewards.Length; i++)
        {
            if (VIPManager.aVipLevelRewards[i] == null)
            {
                continue;
            }
            if (VIPManager.aVipLevelRewards[i].aRewards != null)
            {
                foreach (Reward reward in VIPManager.aVipLevelRewards[i].aRewards)
                {
                    if (reward == null || reward.texIcon == null)
                    {
                        continue;
                    }
                    Resource.FreeIcon(reward.strIcon);
                }
            }
            if (VIPManager.aVipLevelRewards[i].dayReward != null && VIPManager.aVipLevelRewards[i].dayReward.aRewards != null)
            {
                foreach (Reward reward in VIPManager.aVipLevelRewards[i].dayReward.aRewards)
                {
                    if (reward == null || reward.texIcon == null)
                    {
                        continue;
                    }
                    Resource.FreeIcon(reward.strIcon);
                }
            }
        }
    }

    public void Action()
    {
        // Input is ignored unless the window exists, is visible and has focus.
        if (gdata == null || gdata.isShow == false || gdata.isFocus == false)
            return;

        //判断是否关闭界面
        //获取鼠标位置
        Vector2 currentMousePoint = Control.inputManager.ScaledScreenMousePosition;

        // A left click anywhere outside the window bounds closes it; the return skips the slider
        // updates for that frame.
        if (Control.inputManager.GetMouseButtonDown(0) && rectCloseWindow.Contains(currentMousePoint) == false)
        {
            //关闭窗口
            GUIEvent(0);
            return;
        }

        if (sliderControl != null)
        {
            // Each slider turns input into the current scroll offset for the content extent set in
            // GetShowContent; Draw shifts the matching content group by that offset.
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0);
        }
        if (levelSliderControl != null)
        {
            fLevelSliderX = levelSliderControl.SliderLeftRight(fLevelTotalWidth, 0);
        }
        if (daySliderControl != null)
        {
            fDaySliderX = daySliderControl.SliderLeftRight(fDayTotalWidth, 0);
        }

    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            // The group origin is the window origin, so MainWindow draws with window-relative
            // rects.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    //********主窗口During函数**********//
    private void MainWindow(int windowID)
    {   
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        //panel 背景
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 40);
        GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);

        MyGUI.Label(guiRes.rects[37], "VIP特权", CommonText.str30middleStyles[0], 1);
        

        //当前等级
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4],20);
        // The badge uses the player's real level, not the page being viewed.
        GUI.DrawTexture(guiRes.rects[61], CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel]);

        // The top-up hint appears only while recharged diamonds differ from the next-level
        // threshold; the amount shown is threshold minus recharged, e.g. 500 needed with 320 paid
        // shows 180.
        if (VIPManager.iUpdateIngot != VIPManager.iRechargedIngot)
        {
            GUI.Label(guiRes.rects[34], string.Format("再充值<color={0}>{1}</color>钻石可升级为：", CommonText.strTextColors[5], VIPManager.iUpdateIngot - VIPManager.iRechargedIngot), CommonText.str20leftStyles[10]);
            // The next-level badge is drawn only if an icon exists for that level.
            if (VIPManager.iPlayerVIPLevel + 1 < CommonTexture2.VipIcon.Length)
            {
                GUI.DrawTexture(guiRes.rects[62], CommonTexture2.VipIcon[VIPManager.iPlayerVIPLevel + 1]);

            }
        }


        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        // The progress bar is clipped by a group whose width is the recharged fraction of the
        // threshold: 320 of 500 gives 0.64 of rect 11's width, and the full-size texture inside is
        // cut at that edge.
        GUI.BeginGroup(new Rect(guiRes.rects[11].x, guiRes.rects[11].y, (VIPManager.iRechargedIngot / (float) VIPManager.iUpdateIngot) * guiRes.rects[11].width, guiRes.rects[11].height));
        GUI.DrawTexture(new Rect(0, 0, guiRes.rects[11].width, guiRes.rects[11].height), guiRes.images[11]);
        GUI.EndGroup();

        // Shows the same two values as a recharged/threshold count.
        GUI.Label(guiRes.rects[5], VIPManager.iRechargedIngot + "/" + VIPManager.iUpdateIngot, CommonText.str14middleStyles[10]);

        // The recharge button closes this window and starts a recharge through GUIEvent(1).
        if (GUI.Button(guiRes.rects[12], string.Empty, CommonStyle.rechargeBtnStyle))
        {
            GUIEvent(1);
        }
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[3], 15);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[13], guiRes.images[13], 10);
        // From here on the labels use the page level, not the player's level.
        GUI.Label(guiRes.rects[79], string.Format("VIP{0}", iCurShowVipLevel), CommonText.str26middleStyles[5]);
        GUI.Label(guiRes.rects[75], "特权", CommonText.str24leftStyles[4]);


        // The outer group clips to the description area; the inner group is moved by fSliderY and
        // is fTotalHeight tall, so all rows scroll together.
        GUI.BeginGroup(guiRes.rects[58]);
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[58].width, fTotalHeight));
        if (aShowContent != null)
        {
            for (int i = 0; i < aShowContent.Length; i++)
            {
                // Row rects are stored in window coordinates, so subtracting rect 58's position
                // moves them into the clip group's space; row i sits i row heights below rect 35,
                // e.g. row 2 is two heights down.
                float fRowX = -guiRes.rects[58].x;
                float fRowY = -guiRes.rects[58].y + i * guiRes.rects[35].height;
                GUI.Label(new Rect(guiRes.rects[35].x + fRowX, guiRes.rects[35].y + fRowY,
                    guiRes.rects[35].width, guiRes.rects[35].height),
                    aShowContent[i], CommonText.str20leftStyles[10]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();

        // The scroll bar is drawn only when the slider reports that it is needed.
        if (sliderControl.IsNeedDrawBar == true)
        {
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
        }

        GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);


        //等级奖励
        Graphics.DrawTextureWithPixBorder(guiRes.rects[30], guiRes.images[3], 15);
        GUI.DrawTexture(guiRes.rects[14], guiRes.images[13]);
        GUI.Label(guiRes.rects[45], string.Format("VIP{0}", iCurShowVipLevel), CommonText.str26middleStyles[5]);
        GUI.Label(guiRes.rects[46], "等级奖励", CommonText.str24leftStyles[4]);
        // Level rewards are indexed directly by page level; the section body is skipped when that
        // level has no reward list.
        if (VIPManager.aVipLevelRewards != null && VIPManager.aVipLevelRewards[iCurShowVipLevel] != null && VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards != null)
        {
            GUI.BeginGroup(guiRes.rects[59]);
            // The inner group is moved by fLevelSliderX and is as wide as all reward cells
            // together.
            GUI.BeginGroup(new Rect(fLevelSliderX, 0, fLevelTotalWidth , guiRes.rects[59].height));

            for (int i = 0; i < VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards.Length; i++)
            {
                if (VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards[i] == null)
                {
                    continue;
                }
                // Cell i sits i cell widths (rect 57) to the right of rect 17, shifted into the
                // group's space.
                float fIconX = -guiRes.rects[59].x + i * guiRes.rects[57].width;
                float fIconY = -guiRes.rects[59].y;
                Graphics.DrawRewardInfo(new Rect(guiRes.rects[17].x + fIconX, guiRes.rects[17].y + fIconY,
                guiRes.rects[17].width, guiRes.rects[17].height),
                VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards[i], false);
                // An invisible button over the icon opens a preview, but the press only counts
                // when levelSliderControl.IsClick is also true.
                if (GUI.Button(new Rect(guiRes.rects[17].x + fIconX, guiRes.rects[17].y + fIconY,
                guiRes.rects[17].width, guiRes.rects[17].height),
                string.Empty, CommonStyle.rectEmptyButtonStyle) && levelSliderControl.IsClick)
                {
                    curSelectReward = VIPManager.aVipLevelRewards[iCurShowVipLevel].aRewards[i];
                    GUIEvent(2);
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();

            // The button follows the reward state: grey and inert once claimed, a claim button
            // when claimable, a recharge button when the level is not reached; any other flag
            // shows no button.
            if (VIPManager.aVipLevelRewards[iCurShowVipLevel].iFlag == (int)VIPRewardState.GotReward)
            {
                MyGUI.Button(guiRes.rects[27], "已领取",CommonStyle.buttonGrayStyle);
            }
            else if (VIPManager.aVipLevelRewards[iCurShowVipLevel].iFlag == (int)VIPRewardState.CanGet)
            {
                if (MyGUI.Button(guiRes.rects[27], "领取",CommonStyle.buttonStyle))
                {
                    GUIEvent(3);
                    // Drawing of the rest of this frame stops right after a claim.
                    return;
                }
            }
            else if (VIPManager.aVipLevelRewards[iCurShowVipLevel].iFlag == (int)VIPRewardState.NotReach)
            {
                if (MyGUI.Button(guiRes.rects[27], "充值领取", CommonStyle.buttonStyle))
                {
                    GUIEvent(1);
                }
            }

        }

        //当日奖励
        Graphics.DrawTextureWithPixBorder(guiRes.rects[31], guiRes.images[3], 15);
        GUI.DrawTexture(guiRes.rects[15], guiRes.images[13]);
        GUI.Label(guiRes.rects[50], string.Format("VIP{0}", iCurShowVipLevel), CommonText.str26middleStyles[5]);
        GUI.Label(guiRes.rects[51], "每日奖励", CommonText.str24leftStyles[4]);
        // The daily section mirrors the level section but reads the dayReward entry of the same
        // page level, scrolls with fDaySliderX and places cells from rect 22.
        if (VIPManager.aVipLevelRewards != null && VIPManager.aVipLevelRewards[iCurShowVipLevel] != null)
        {
            VIPManager.VipReward dayReward = VIPManager.aVipLevelRewards[iCurShowVipLevel].dayReward;
            if (dayReward != null && dayReward.aRewards != null)
            {
                GUI.BeginGroup(guiRes.rects[60]);
                GUI.BeginGroup(new Rect(fDaySliderX, 0, fDayTotalWidth, guiRes.rects[60].height));
                for (int i = 0; i < dayReward.aRewards.Length; i++)
                {
                    if (dayReward.aRewards[i] == null)
                    {
                        continue;
                    }
                    float fIconX = -guiRes.rects[60].x + i * guiRes.rects[57].width;
                    float fIconY = -guiRes.rects[60].y;
                    Graphics.DrawRewardInfo(new Rect(guiRes.rects[22].x + fIconX, guiRes.rects[22].y + fIconY,
                    guiRes.rects[22].width, guiRes.rects[22].height),
                    dayReward.aRewards[i]);
                    if (GUI.Button(new Rect(guiRes.rects[22].x + fIconX, guiRes.rects[22].y + fIconY,
                    guiRes.rects[22].width, guiRes.rects[22].height),
                    string.Empty, CommonStyle.rectEmptyButtonStyle) && daySliderControl.IsClick)
                    {
                        curSelectReward = dayReward.aRewards[i];
                        // Event 4, like event 2, only opens a preview of curSelectReward.
                        GUIEvent(4);
                    }

                }
                GUI.EndGroup();
                GUI.EndGroup();

                if (dayReward.iFlag == (int)VIPRewardState.GotReward)
                {
                    MyGUI.Button(guiRes.rects[28], "已领取", CommonStyle.buttonGrayStyle);
                }
                else if (dayReward.iFlag == (int)VIPRewardState.CanGet)
                {
                    if (MyGUI.Button(guiRes.rects[28], "领取", CommonStyle.buttonStyle))
                    {
                        // Event 5 claims the daily reward without passing the page level.
                        GUIEvent(5);
                        return;
                    }

                }
                else if (dayReward.iFlag == (int)VIPRewardState.NotReach)
                {
                    if (MyGUI.Button(guiRes.rects[28], "充值领取", CommonStyle.buttonStyle))
                    {
                        GUIEvent(1);
                    }
                }
            }
        }

        // The back arrow appears only above page 1; otherwise a disabled image takes its place.
        if (iCurShowVipLevel > 1)//vip1-0处理
        {
            if (GUI.Button(guiRes.rects[32], string.Empty, CommonStyle.leftPageButtonStyle))
            {
                GUIEvent(6);
            }
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[47], guiRes.images[47]);

        }
        // The forward arrow stops at the last description index, so with 11 description entries
        // pages run from 1 to 10.
        if (iCurShowVipLevel < VIPManager.aVipDes.Length - 1)//VIPMAX-1
        {
            if (GUI.Button(guiRes.rects[33], string.Empty, CommonStyle.rightPageButtonStyle))
            {
                GUIEvent(7);
            }
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[48], guiRes.images[48]);
        }

        // The tip shows the recharge cost of the page level from aVipCost; above page 1 the text
        // also says that privileges from VIP1 up to that level apply.
        if (iCurShowVipLevel > 1)//vip1-0处理
        {
            GUI.Label(guiRes.rects[52], string.Format("温馨提示：累计充值{0}钻可升级为VIP{1}，可享受VIP1至VIP{2}的所有特权！", VIPManager.aVipCost[iCurShowVipLevel], iCurShowVipLevel, iCurShowVipLevel), CommonText.str20leftStyles[9]);
        }
        else
        {
            GUI.Label(guiRes.rects[52], string.Format("温馨提示：累计充值{0}钻可升级为VIP{1}，享受VIP特权！", VIPManager.aVipCost[iCurShowVipLevel], iCurShowVipLevel, iCurShowVipLevel), CommonText.str20leftStyles[9]);
        }



    }

    /// <summary>
    /// eventType:
    /// 0：关闭界面
    /// 1：充钻石
    /// 2：查看选中的奖励
    /// 3：领取选中等级的奖励
    /// 4：查看选中的每日奖励
    /// 5：领取每日奖励
    /// 6：查看前一级
    /// 7：查看后一级
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // The event type is stored on the manager before the focus and input checks, so it is set
        // even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus == false || Control.inputManager.GetState() == false)
            return;
        //按钮都播放声音
        if (eventType != 0)
        {
            // Every event except closing plays the click sound.
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        }
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_VIPDesGUI);
        }
        else if (eventType == 1)
        {
            // Recharge first closes this window, then hands off to the player manager.
            Control.guiManager.CloseGUI(GUIDef.GUI_VIPDesGUI);
            //充值
            Control.playerManager.HandleRecharge();
        }
        else if (eventType == 2)
        {
            //查看奖励到预览界面
            Control.packageManager.ViewReward(curSelectReward);
        }
        else if (eventType == 3)
        {
            // Claims the level reward of the page being viewed, which may differ from the player's
            // own level.
            Control.vipManager.GetVipReward(true,iCurShowVipLevel);
        }
        else if (eventType == 4)
        {
            //查看每日奖励到预览界面
            Control.packageManager.ViewReward(curSelectReward);
        }
        else if (eventType == 5)
        {
            //领取每日奖励
            Control.vipManager.GetVipReward(true);
        }
        else if (eventType == 6)
        {
            // Paging keeps the same bounds as Draw, never below 1 nor above aVipDes.Length - 1,
            // and each change reloads the content and resets the sliders.
            if (iCurShowVipLevel > 1)
            {
                iCurShowVipLevel -= 1;
                GetShowContent(iCurShowVipLevel);
            }
        }
        else if (eventType == 7)
        {
            if (iCurShowVipLevel < VIPManager.aVipDes.Length - 1)
            {
                iCurShowVipLevel += 1;
                GetShowContent(iCurShowVipLevel);
            }
        }
        

    }

    /// <summary>
    /// Keeps the focus of all three sliders in step with the window's.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
        if (levelSliderControl != null)
        {
            levelSliderControl.SetFoucs(ok);
        }
        if (daySliderControl != null)
        {
            daySliderControl.SetFoucs(ok);
        }
    }

    //获取要显示内容
    private void GetShowContent(int iVipLevel)
    {
        // Leaves the current content in place when there is no description for the level.
        if (VIPManager.aVipDes == null || VIPManager.aVipDes[iVipLevel] == null)
        {
            return;
        }
        // A description holds one row per '|'-separated piece; three pieces give three label rows.
        aShowContent = VIPManager.aVipDes[iVipLevel].Split('|');
        
        //获取滑动条总高度
        if (aShowContent != null && aShowContent.Length > 0)
        {
            // The scroll height reserves one extra row: three rows at 30 pixels give 120.
            fTotalHeight = (aShowContent.Length + 1) * iPerRowHight;
        }
        if (sliderControl != null)
        {
            // Every slider is reset, so a newly shown page starts scrolled to its start.
            sliderControl.SlideToTop();
        }
        if (levelSliderControl != null)
        {
            levelSliderControl.SlideToTop();

            if (VIPManager.aVipLevelRewards != null && VIPManager.aVipLevelRewards[iVipLevel] != null && VIPManager.aVipLevelRewards[iVipLevel].aRewards != null)
            {
                // Row width is reward count times cell width, e.g. 5 rewards at 80 gives 400; when
                // the level has no rewards the previous width is kept.
                fLevelTotalWidth = VIPManager.aVipLevelRewards[iVipLevel].aRewards.Length * iPerRewardWidth;
            }
        }
        if (daySliderControl != null)
        {
            daySliderControl.SlideToTop();

            if (VIPManager.aVipLevelRewards != null && VIPManager.aVipLevelRewards[iVipLevel] != null && VIPManager.aVipLevelRewards[iVipLevel].dayReward != null && VIPManager.aVipLevelRewards[iVipLevel].dayReward.aRewards != null)
            {
                fDayTotalWidth = VIPManager.aVipLevelRewards[iVipLevel].dayReward.aRewards.Length * iPerRewardWidth;
            }
        }
    }

    /// <summary>
    /// Lets other code jump straight to a level; unlike paging, the value is not bounded here.
    /// </summary>
    public void SetCurShowLevel(int iCurLevel)
    {
        iCurShowVipLevel = iCurLevel;
        GetShowContent(iCurLevel);
    }

    public void FlyGetRewardString()
    {
        if (iCurShowVipLevel > 0 && iCurShowVipLevel < VIPManager.aVipLevelRewards.Length)
        {
            Rect rect = new Rect(guiRes.rects[151].x, guiRes.rects[151].y, 2 * guiRes.rects[151].width, guiRes.rects[151].height);
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    //画游戏同步提示框
    public void DrawHintBox( Rect targetposition, bool showme, HintType type)
    {

    }

    //返回GUIDATA
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Shows the window and plays the opening sound; gdata must already exist from Init.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;

        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0, 0);
    }

    //关闭GUI界面
    public void Close()
    {

        // Closing releases everything, so Init must run again before the window is reused.
        Free();
    }

}
