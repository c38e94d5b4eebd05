/*
 * Builds a popup that lists a fixed set of activity entrances in a scrollable grid of iPerLine
 * columns, shows the selected one's name, description and rewards in a side panel, and switches
 * the fight GUI to that module when it is entered. Init must run before Open, Action or Draw: it
 * loads the layout resource, fills the entrance list from Control.fightGUI's tables, sorts it and
 * then picks the starting selection. Draw turns clicks into event codes sent through GUIEvent,
 * which compares iWanToSelectIndex with iCurSelectIndex, so a click on a new entrance selects it
 * and a repeat click or the enter button opens it. Reward arrays arrive from outside through
 * SetRewards. Close frees the resource and icons, after which Action and Draw do nothing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PlayEntranceGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// Whole window area in screen space; Action closes the GUI on any mouse press outside it.
    /// </summary>
    private Rect rectCloseWindow;
    private SliderControl sliderControl;
    /// <summary>
    /// Vertical scroll offset returned by the slider in each Action and used by Draw as the y of
    /// the inner list group.
    /// </summary>
    private float fSliderY = 0;
    /// <summary>
    /// Scrollable content height passed to the slider, computed once in InitPlayEntrance from the
    /// row count.
    /// </summary>
    private float fTotalHeight = 0;

    /// <summary>
    /// Reward last clicked in the detail panel, held until GUIEvent hands it to the package manager
    /// on event close+5.
    /// </summary>
    private Reward curSelectReward = null;

    private int iPerLine = 3;

    private List<PlayEntrance> listPlayEntrance;

    /// <summary>
    /// Index whose details are drawn; -1 means none, and then Draw skips the detail panel.
    /// </summary>
    private int iCurSelectIndex = -1;
    /// <summary>
    /// Index clicked most recently; GUIEvent compares it with iCurSelectIndex to tell a new
    /// selection from a repeat click that enters the entrance.
    /// </summary>
    private int iWanToSelectIndex = -1;
    private PlayEntrance curSelectEntrance = null;

    /// <summary>
    /// Set only by the constructor that takes a function id; it makes CheckSelect search for that
    /// id instead of taking the first entry.
    /// </summary>
    private bool selected = false;
    private int selectFuncId = 0;

    public PlayEntranceGUI()
    {
    }

    public PlayEntranceGUI(int funcId)
    {
        selectFuncId = funcId;
        selected = true;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Chooses the starting selection after sorting. With selected set, it scans every entry for a
    /// func equal to selectFuncId with no break, so a later match would replace an earlier one;
    /// with no match both indices stay -1 and no details show. Otherwise index 0 is taken, which
    /// after Sort is the entry with the lowest required level. The chosen entry's rewards are then
    /// requested if it has none yet.
    /// </summary>
    private void CheckSelect()
    {
        // An empty or missing list returns here and leaves both indices at -1.
        if (listPlayEntrance == null || listPlayEntrance.Count <= 0)
            return;

        if (selected)
        {
            for (int i = 0; i < listPlayEntrance.Count; i++)
            {
                if (listPlayEntrance[i].func == (BtnFunc)selectFuncId)
                {
                    iWanToSelectIndex = i;
                    iCurSelectIndex = i;
                    curSelectEntrance = listPlayEntrance[i];
                    InitSelectFuncReward();
                }
            }
        }
        else
        {
            iWanToSelectIndex = 0;
            iCurSelectIndex = 0;
            curSelectEntrance = listPlayEntrance[iCurSelectIndex];
            InitSelectFuncReward();
        }
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_PlayEntranceGUI;

        // Layout resource loaded by name; its origin, size and rects array supply every position
        // below, so it must exist before InitPlayEntrance computes the content height.
        guiRes = new GUIResource("PlayEntranceGUI", true, -1, -1);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        // The slider works over the list background area, moved into screen space by adding the
        // window origin.
        Rect winRect = new Rect(gdata.x + guiRes.rects[(int)GuiGrids.ListBGRect].x,
            gdata.y + guiRes.rects[(int)GuiGrids.ListBGRect].y, guiRes.rects[(int)GuiGrids.ListBGRect].width,
            guiRes.rects[(int)GuiGrids.ListBGRect].height);
        sliderControl = new SliderControl(winRect, Control.inputManager, gdata);

        InitPlayEntrance();
        // Sort uses PlayEntrance.CompareTo, which orders by ascending required level with -1
        // entries last; CheckSelect must run after it because it picks an entry by position.
        listPlayEntrance.Sort();    // 排序
        CheckSelect();
    }

    private void InitPlayEntrance()
    {
        // Builds seven entries, one for each listed BtnFunc, copying id, name, icon name, required
        // level, description and reward key from Control.fightGUI.kfs at that BtnFunc's index.
        // btnItem comes from allBtns, and Draw shows its notifyCount as a badge. aRewards starts
        // null, so the first time an entry is selected its rewards are requested.
        listPlayEntrance = new List<PlayEntrance>();

        PlayEntrance playEntran = new PlayEntrance();
        playEntran.id = Control.fightGUI.kfs[(int)BtnFunc.zuduifuben].xu_hao;
        playEntran.strName = Control.fightGUI.kfs[(int)BtnFunc.zuduifuben].str_xitong_mingcheng;
        playEntran.strIcon = Control.fightGUI.kfs[(int)BtnFunc.zuduifuben].str_picture;
        // The texture is looked up by strIcon, the same name FreeIcons later passes to
        // Resource.FreeIcon.
        playEntran.texIcon = Resource.GetIcon(playEntran.strIcon , 1, 1, false, false);
        playEntran.iNeedLevel = Control.fightGUI.kfs[(int)BtnFunc.zuduifuben].kaifang_dengji;
        playEntran.func = BtnFunc.zuduifuben;
        playEntran.btnItem = Control.fightGUI.allBtns[playEntran.func];
        playEntran.strDes = Control.fightGUI.kfs[(int)BtnFunc.zuduifuben].str_des;
        playEntran.rewardDes = Control.fightGUI.kfs[(int)BtnFunc.zuduifuben].str_jiangli_des;
        playEntran.aRewards = null;
        listPlayEntrance.Add(playEntran);

        playEntran = new PlayEntrance();
        playEntran.id = Control.fightGUI.kfs[(int)BtnFunc.quanminleitai].xu_hao;
        playEntran.strName = Control.fightGUI.kfs[(int)BtnFunc.quanminleitai].str_xitong_mingcheng;
        playEntran.strIcon = Control.fightGUI.kfs[(int)BtnFunc.quanminleitai].str_picture;
        playEntran.texIcon = Resource.GetIcon(playEntran.strIcon, 1, 1, false, false);
        playEntran.iNeedLevel = Control.fightGUI.kfs[(int)BtnFunc.quanminleitai].kaifang_dengji;
        playEntran.func = BtnFunc.quanminleitai;
        playEntran.btnItem = Control.fightGUI.allBtns[playEntran.func];

        playEntran.strDes = Control.fightGUI.kfs[(int)BtnFunc.quanminleitai].str_des;
        playEntran.rewardDes = Control.fightGUI.kfs[(int)BtnFunc.quanminleitai].str_jiangli_des;
        playEntran.aRewards = null;
        listPlayEntrance.Add(playEntran);

        playEntran = new PlayEntrance();
        playEntran.id = Control.fightGUI.kfs[(int)BtnFunc.jiqingtafang].xu_hao;
        playEntran.strName = Control.fightGUI.kfs[(int)BtnFunc.jiqingtafang].str_xitong_mingcheng;
        playEntran.strIcon = Control.fightGUI.kfs[(int)BtnFunc.jiqingtafang].str_picture;
        playEntran.texIcon = Resource.GetIcon(playEntran.strIcon, 1, 1, false, false);
        playEntran.iNeedLevel = Control.fightGUI.kfs[(int)BtnFunc.jiqingtafang].kaifang_dengji;
        playEntran.func = BtnFunc.jiqingtafang;
        playEntran.btnItem = Control.fightGUI.allBtns[playEntran.func];

        playEntran.strDes = Control.fightGUI.kfs[(int)BtnFunc.jiqingtafang].str_des;
        playEntran.rewardDes = Control.fightGUI.kfs[(int)BtnFunc.jiqingtafang].str_jiangli_des;
        playEntran.aRewards = null;
        listPlayEntrance.Add(playEntran);

        playEntran = new PlayEntrance();
        playEntran.id = Control.fightGUI.kfs[(int)BtnFunc.baguazhenfa].xu_hao;
        playEntran.strName = Control.fightGUI.kfs[(int)BtnFunc.baguazhenfa].str_xitong_mingcheng;
        playEntran.strIcon = Control.fightGUI.kfs[(int)BtnFunc.baguazhenfa].str_picture;
        playEntran.texIcon = Resource.GetIcon(playEntran.strIcon, 1, 1, false, false);
        playEntran.iNeedLevel = Control.fightGUI.kfs[(int)BtnFunc.baguazhenfa].kaifang_dengji;
        playEntran.func = BtnFunc.baguazhenfa;
        playEntran.btnItem = Control.fightGUI.allBtns[playEntran.func];

        playEntran.strDes = Control.fightGUI.kfs[(int)BtnFunc.baguazhenfa].str_des;
        playEntran.rewardDes = Control.fightGUI.kfs[(int)BtnFunc.baguazhenfa].str_jiangli_des;
        playEntran.aRewards = null;
        listPlayEntrance.Add(playEntran);

        playEntran = new PlayEntrance();
        playEntran.id = Control.fightGUI.kfs[(int)BtnFunc.zhanduijingji].xu_hao;
        playEntran.strName = Control.fightGUI.kfs[(int)BtnFunc.zhanduijingji].str_xitong_mingcheng;
        playEntran.strIcon = Control.fightGUI.kfs[(int)BtnFunc.zhanduijingji].str_picture;
        playEntran.texIcon = Resource.GetIcon(playEntran.strIcon, 1, 1, false, false);
        playEntran.iNeedLevel = Control.fightGUI.kfs[(int)BtnFunc.zhanduijingji].kaifang_dengji;
        playEntran.func = BtnFunc.zhanduijingji;
        playEntran.btnItem = Control.fightGUI.allBtns[playEntran.func];

        playEntran.strDes = Control.fightGUI.kfs[(int)BtnFunc.zhanduijingji].str_des;
        playEntran.rewardDes = Control.fightGUI.kfs[(int)BtnFunc.zhanduijingji].str_jiangli_des;
        playEntran.aRewards = null;
        listPlayEntrance.Add(playEntran);

        playEntran = new PlayEntrance();
        playEntran.id = Control.fightGUI.kfs[(int)BtnFunc.yongzheshilian].xu_hao;
        playEntran.strName = Control.fightGUI.kfs[(int)BtnFunc.yongzheshilian].str_xitong_mingcheng;
        playEntran.strIcon = Control.fightGUI.kfs[(int)BtnFunc.yongzheshilian].str_picture;
        playEntran.texIcon = Resource.GetIcon(playEntran.strIcon, 1, 1, false, false);
        playEntran.iNeedLevel = Control.fightGUI.kfs[(int)BtnFunc.yongzheshilian].kaifang_dengji;
        playEntran.func = BtnFunc.yongzheshilian;
        playEntran.btnItem = Control.fightGUI.allBtns[playEntran.func];

        playEntran.strDes = Control.fightGUI.kfs[(int)BtnFunc.yongzheshilian].str_des;
        playEntran.rewardDes = Control.fightGUI.kfs[(int)BtnFunc.yongzheshilian].str_jiangli_des;
        playEntran.aRewards = null;
        listPlayEntrance.Add(playEntran);

        playEntran = new PlayEntrance();
        playEntran.id = Control.fightGUI.kfs[(int)BtnFunc.wuziyayun].xu_hao;
        playEntran.strName = Control.fightGUI.kfs[(int)BtnFunc.wuziyayun].str_xitong_mingcheng;
        playEntran.strIcon = Control.fightGUI.kfs[(int)BtnFunc.wuziyayun].str_picture;
        playEntran.texIcon = Resource.GetIcon(playEntran.strIcon, 1, 1, false, false);
        playEntran.iNeedLevel = Control.fightGUI.kfs[(int)BtnFunc.wuziyayun].kaifang_dengji;
        playEntran.func = BtnFunc.wuziyayun;
        playEntran.btnItem = Control.fightGUI.allBtns[playEntran.func];

        playEntran.strDes = Control.fightGUI.kfs[(int)BtnFunc.wuziyayun].str_des;
        playEntran.rewardDes = Control.fightGUI.kfs[(int)BtnFunc.wuziyayun].str_jiangli_des;
        playEntran.aRewards = null;
        listPlayEntrance.Add(playEntran);

        // The row count rounds up and adds one spare row: seven entries at three per line give
        // ceil(7/3)=3, plus one gives 4. The height is then four ListBtnRect heights plus the gap
        // from the list background top to the first button, which leaves room beyond the last real
        // row.
        int iLineCount = (int)Math.Ceiling((1.0f * listPlayEntrance.Count) / iPerLine) + 1;
        fTotalHeight = (iLineCount * guiRes.rects[(int)GuiGrids.ListBtnRect].height) + (guiRes.rects[(int)GuiGrids.ListBtnRect].y - guiRes.rects[(int)GuiGrids.ListBGRect].y)  ;
    }

    /// <summary>
    /// 框架外获取奖励
    /// </summary>
    public void SetRewards(DailyLoginManager.EnumRewardShow showType, int rewardID, Reward[] aRewards)
    {
        // Maps the reward show type to the matching BtnFunc; any show type not listed keeps this
        // default, so its rewards go to the zuduifuben entry.
        BtnFunc btnfunc = BtnFunc.zuduifuben;  // 组队副本
        if (showType == DailyLoginManager.EnumRewardShow.zuduifuben)
        {
            btnfunc = BtnFunc.zuduifuben;
        }
        else if (showType == DailyLoginManager.EnumRewardShow.yongzheshilian)
        {
            btnfunc = BtnFunc.yongzheshilian;
        }
        else if (showType == DailyLoginManager.EnumRewardShow.jiqingtafang)
        {
            btnfunc = BtnFunc.jiqingtafang;
        }
        else if (showType == DailyLoginManager.EnumRewardShow.baguazhenfa)
        {
            btnfunc = BtnFunc.baguazhenfa;
        }
        else if (showType == DailyLoginManager.EnumRewardShow.quanminleitai)
        {
            btnfunc = BtnFunc.quanminleitai;
        }
        else if (showType == DailyLoginManager.EnumRewardShow.zhanduijingji)
        {
            btnfunc = BtnFunc.zhanduijingji;
        }
        else if (showType == DailyLoginManager.EnumRewardShow.wuziyayun)
        {
            btnfunc = BtnFunc.wuziyayun;
        }

        // Stores the array on the first entry with that func. The detail panel shows it whenever
        // that entry is the current selection, and InitSelectFuncReward stops requesting rewards
        // for that entry once the array is set.
        for (int i = 0; i < listPlayEntrance.Count; i++)
        {
            if (listPlayEntrance[i].func == btnfunc)
            {
                listPlayEntrance[i].aRewards = aRewards;
                break;
            }
        }
    }

    /// <summary>
    /// Releases the layout resource and the icons. gdata becomes null, so Action and Draw return
    /// early and GetGUIData returns null; the entrance list itself is kept.
    /// </summary>
    void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        sliderControl = null;
        FreeIcons();
    }

    public void Open()
    {
        // Open only shows the window; it relies on Init having already created gdata.
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        // Input is handled only while the window exists, is shown and has focus.
        if (gdata == null || !gdata.isFocus || !gdata.isShow)
            return;

        Vector2 touchPos = Control.inputManager.ScaledScreenMousePosition;

        // A press anywhere outside the window closes it before the slider sees the input.
        if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(touchPos))
        {
            GUIEvent((int)GuiEventEnum.close);
            return;
        }

        if (sliderControl != null)
        {
            // The slider returns the new offset from the content height; Draw applies it in the
            // next frame.
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
        }
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
            return;
        // 绘制主框体
        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        // Everything inside is drawn relative to the window origin, so guiRes rects are used as
        // window-relative positions.
        ShowWindow(gdata.id);
        GUI.EndGroup();
    }

    private void ShowWindow(int iWindowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GuiGrids.TittleRect], guiRes.images[(int)GuiImages.TittleBG],
            80);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GuiGrids.ListRect], guiRes.images[(int)GuiImages.ListBG], 50);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)GuiGrids.DetailRect], guiRes.images[(int)GuiImages.ListBG], 50);

        GUI.DrawTexture(guiRes.rects[(int)GuiGrids.CloseBtnRect], guiRes.images[(int)GuiImages.CloseBtnBG]);

        MyGUI.Label(guiRes.rects[(int)GuiGrids.TittleTextRect], "活动", CommonText.str28middleStyles[0]);

        if (listPlayEntrance == null)
            return;

        // The outer group clips to the list background. The inner group shifts the content by
        // fSliderY, so scrolling moves every row together.
        GUI.BeginGroup(guiRes.rects[(int)GuiGrids.ListBGRect]);
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[(int)GuiGrids.ListBGRect].width, fTotalHeight));

        for (int i = 0; i < listPlayEntrance.Count; i++)
        {
            if (listPlayEntrance[i] == null)
                continue;

            // Grid position: the column is i%iPerLine and the row is (i-i%iPerLine)/iPerLine.
            // ListBGRect.x and y are subtracted because the rects are window-relative while
            // drawing happens inside the ListBGRect group. For i=4 with three per line, this gives
            // column 1 and row 1, one button width right of and one button height below entry 0.
            float offx = (-guiRes.rects[(int)GuiGrids.ListBGRect].x) + (i%iPerLine)*guiRes.rects[(int)GuiGrids.ListBtnRect].width;
            float offy = (-guiRes.rects[(int)GuiGrids.ListBGRect].y) + ((i-(i%iPerLine))/iPerLine) * guiRes.rects[(int)GuiGrids.ListBtnRect].height;

            Rect listBtnRect = new Rect(guiRes.rects[(int)GuiGrids.ListIconRect].x + offx, guiRes.rects[(int)GuiGrids.ListIconRect].y + offy,
                guiRes.rects[(int)GuiGrids.ListIconRect].width, guiRes.rects[(int)GuiGrids.ListIconRect].height);

            if (listPlayEntrance[i].texIcon != null)
            {
                // A negative required level marks an entrance that is not open. It is drawn
                // grayed, and GUIEvent shows a tip instead of entering it.
                if (listPlayEntrance[i].iNeedLevel >= 0)
                    GUI.DrawTexture(listBtnRect, listPlayEntrance[i].texIcon);
                else
                    Graphics.DrawGrayTexture(listBtnRect, listPlayEntrance[i].texIcon);
            }

            // 列表触发按钮
            if (GUI.Button(listBtnRect, string.Empty, GUIStyle.none)
                && sliderControl.IsClick)
            {
                // A click counts only when sliderControl.IsClick is also true. It records the
                // wanted index and entrance and sends close+4, which selects a new entry or enters
                // the one already selected.
                iWanToSelectIndex = i;
                curSelectEntrance = listPlayEntrance[i];
                GUIEvent((int)GuiEventEnum.close + 4);
            }

            // Shows the required-level label for entries above the player's level; -1 entries
            // never show it because -1 is never greater than the player's level.
            if (listPlayEntrance[i].iNeedLevel > PlayerManager.player.iLevel)
            {
                GUI.Label(new Rect(guiRes.rects[(int)GuiGrids.ListBtnLevelRect].x + offx,
                guiRes.rects[(int)GuiGrids.ListBtnLevelRect].y + offy,
                guiRes.rects[(int)GuiGrids.ListBtnLevelRect].width, guiRes.rects[(int)GuiGrids.ListBtnLevelRect].height),
                string.Format("角色<color={0}>{1}级</color>开启",CommonText.strTextColors[(int)CommonTextColor.failColor], listPlayEntrance[i].iNeedLevel),
                CommonText.str18middleStyles[(int)CommonTextColor.bronzeYColor]);
            }

            // The highlight follows iCurSelectIndex, so it moves only after GUIEvent accepts the
            // selection.
            if (iCurSelectIndex == i)
            {
                GUI.DrawTexture(listBtnRect, guiRes.images[(int)GuiImages.BtnSelectedBG]);
            }

            if (listPlayEntrance[i].btnItem.notifyCount > 0)
            {
                // The badge rect uses the rect's width for both sides, so the badge is square.
                GUI.DrawTexture(
                   new Rect(guiRes.rects[(int)GuiGrids.NumNotityRect].x + offx, guiRes.rects[(int)GuiGrids.NumNotityRect].y + offy,
                        guiRes.rects[(int)GuiGrids.NumNotityRect].width, guiRes.rects[(int)GuiGrids.NumNotityRect].width), CommonTexture2.notifyBG);

                GUI.Label(new Rect(guiRes.rects[(int)GuiGrids.NumNotityRect].x + offx, guiRes.rects[(int)GuiGrids.NumNotityRect].y + offy,
                        guiRes.rects[(int)GuiGrids.NumNotityRect].width, guiRes.rects[(int)GuiGrids.NumNotityRect].width)
                        , listPlayEntrance[i].btnItem.notifyCount.ToString(), CommonText.str20middleStyles[0]);
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();

        if (sliderControl != null)
        {
            sliderControl.DrawFlashingArrow(false);
        }

        // 绘制列表右侧相应信息
        if (iCurSelectIndex != -1 && listPlayEntrance[iCurSelectIndex] != null)
        {
            // The panel reads iCurSelectIndex, not iWanToSelectIndex, so it shows the accepted
            // selection.
            GUI.DrawTexture(guiRes.rects[(int)GuiGrids.NameColorBarRect], guiRes.images[(int)GuiImages.BarNameBG]);
            MyGUI.Label(guiRes.rects[(int)GuiGrids.NameRect], listPlayEntrance[iCurSelectIndex].strName, CommonText.str26middleStyles[10]);

            GUI.Label(guiRes.rects[(int)GuiGrids.DesRect], listPlayEntrance[iCurSelectIndex].strDes, CommonText.str18upperleftStyles[10]);

            GUI.DrawTexture(guiRes.rects[(int)GuiGrids.RewardBGRect], guiRes.images[(int)GuiImages.BarRewardBG]);
            // The reward row is drawn only for a non-empty array. Until SetRewards supplies one,
            // only the bar background appears.
            if (listPlayEntrance[iCurSelectIndex].aRewards != null && listPlayEntrance[iCurSelectIndex].aRewards.Length > 0)
            {
                GUI.Label(guiRes.rects[(int)GuiGrids.RewardTextRect], "可能获得奖励", CommonText.str22middleStyles[10]);

                for (int i = 0; i < listPlayEntrance[iCurSelectIndex].aRewards.Length; i++)
                {
                    if (listPlayEntrance[iCurSelectIndex].aRewards[i] == null)
                        continue;

                    // Each reward sits one RewardListBtnRect width further right, so the reward at
                    // i=2 starts two widths from RewardListRect.x. Null elements are skipped but
                    // still keep their slot, because the offset uses i.
                    float offx = i * guiRes.rects[(int)GuiGrids.RewardListBtnRect].width;
                    Rect equipRect = new Rect(guiRes.rects[(int)GuiGrids.RewardListRect].x + offx,
                        guiRes.rects[(int)GuiGrids.RewardListRect].y,
                        guiRes.rects[(int)GuiGrids.RewardListRect].width, guiRes.rects[(int)GuiGrids.RewardListRect].height);

                    Graphics.DrawRewardInfo(equipRect, listPlayEntrance[iCurSelectIndex].aRewards[i], false);

                    if (GUI.Button(equipRect, string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        // The clicked reward is kept in curSelectReward, and event close+5 passes
                        // it to the package manager's viewer.
                        curSelectReward = listPlayEntrance[iCurSelectIndex].aRewards[i];
                        GUIEvent((int)GuiEventEnum.close + 5);
                    }
                }
            }

            // Sends the same close+4 event as a list click. When the wanted and current indices
            // match, as they do after an accepted selection, this goes to the entering branch.
            if (MyGUI.Button(guiRes.rects[(int)GuiGrids.JumpBtnRect], "进入", CommonStyle.buttonStyle))
            {
                GUIEvent((int)GuiEventEnum.close + 4);
            }
        }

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

    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the GUI manager before the focus and guide checks, so it
        // is set even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        //聚焦锁的效果已经在此处实现
        if ((!gdata.isFocus) || (!Control.inputManager.GetState()))
        {
            // Without focus or input state the event is dropped, which also leaves iCurSelectIndex
            // unchanged after a list click.
            return;
        }

        // 引导期间屏蔽UI按钮响应
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }

        if (eventType != (int)GuiEventEnum.close)
        {
            // Every event except close plays the click sound.
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
        }

        if (eventType == (int)GuiEventEnum.close)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_PlayEntranceGUI);
        }
        else if (eventType == (int)GuiEventEnum.close+4)
        {
            // 在此触发具体执行入口
            if (iWanToSelectIndex != iCurSelectIndex)
            {
                // A different entrance only becomes current and has its rewards requested; it is
                // not entered on this click.
                iCurSelectIndex = iWanToSelectIndex;
                InitSelectFuncReward();
            }
            else
            {
                // On a repeat click, a -1 level shows a not-open tip, a reached level switches the
                // fight GUI to the entry's func as an int, and anything else shows a tip naming
                // the required level.
                if (curSelectEntrance.iNeedLevel < 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, curSelectEntrance.strName + "暂未开放，敬请期待！",
                                    CommonText.textColors[(int)ColorsEnum.yellow], false));
                }
                else if (curSelectEntrance.iNeedLevel <= PlayerManager.player.iLevel)
                {
                    Control.fightGUI.SwitchModule((int)curSelectEntrance.func);
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("角色达到{0}级开启", curSelectEntrance.iNeedLevel),
                                     CommonText.textColors[(int)ColorsEnum.yellow], false));
                }
            }
        }
        else if (eventType == (int)GuiEventEnum.close + 5)
        {
            Control.packageManager.ViewReward(curSelectReward);
        }
    }

    /// <summary>
    /// 根据选择的功能入口不同优先从本地获取奖励信息
    /// </summary>
    private void InitSelectFuncReward()
    {
        // Rewards are requested only while the entry has none. rewardDes must hold an integer
        // string for int.Parse, and it is passed along with the show type that matches func; a
        // func outside this chain requests nothing.
        if (curSelectEntrance.aRewards == null)
        {
            if (curSelectEntrance.func == BtnFunc.zuduifuben)
                Control.dailyLoginManager.GetRewardsShowInfo(true, (int)DailyLoginManager.EnumRewardShow.zuduifuben, int.Parse(curSelectEntrance.rewardDes));
            else if (curSelectEntrance.func == BtnFunc.yongzheshilian)
                Control.dailyLoginManager.GetRewardsShowInfo(true, (int)DailyLoginManager.EnumRewardShow.yongzheshilian, int.Parse(curSelectEntrance.rewardDes));
            else if (curSelectEntrance.func == BtnFunc.jiqingtafang)
                Control.dailyLoginManager.GetRewardsShowInfo(true, (int)DailyLoginManager.EnumRewardShow.jiqingtafang, int.Parse(curSelectEntrance.rewardDes));
            else if (curSelectEntrance.func == BtnFunc.baguazhenfa)
                Control.dailyLoginManager.GetRewardsShowInfo(true, (int)DailyLoginManager.EnumRewardShow.baguazhenfa, int.Parse(curSelectEntrance.rewardDes));
            else if (curSelectEntrance.func == BtnFunc.quanminleitai)
                Control.dailyLoginManager.GetRewardsShowInfo(true, (int)DailyLoginManager.EnumRewardShow.quanminleitai, int.Parse(curSelectEntrance.rewardDes));
            else if (curSelectEntrance.func == BtnFunc.zhanduijingji)
                Control.dailyLoginManager.GetRewardsShowInfo(true, (int)DailyLoginManager.EnumRewardShow.zhanduijingji, int.Parse(curSelectEntrance.rewardDes));
            else if (curSelectEntrance.func == BtnFunc.wuziyayun)
                Control.dailyLoginManager.GetRewardsShowInfo(true, (int)DailyLoginManager.EnumRewardShow.wuziyayun, int.Parse(curSelectEntrance.rewardDes));
        }
    }


    public void SetFoucs(bool ok)
    {
        // Focus is also forwarded to the slider so both respond to the same state.
        gdata.isFocus = ok;

        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// 释放入口图标
    /// </summary>
    void FreeIcons()
    {
        // Nothing to free if Init never built the list.
        if (listPlayEntrance == null)
            return;

        for (int i = 0; i < listPlayEntrance.Count; i++)
        {
            if (listPlayEntrance[i] == null)
                continue;
            // The icon is released by name and the texture reference cleared, so Draw skips
            // drawing it.
            Resource.FreeIcon(listPlayEntrance[i].strIcon);
            listPlayEntrance[i].texIcon = null;
        }
    }

    /// <summary>
    /// One grid entry: its table data, its button for the notify count and any rewards received. It
    /// is ordered by required level through both comparer interfaces.
    /// </summary>
    private class PlayEntrance : IComparer<PlayEntrance>, IComparable<PlayEntrance>
    {
        public int id;
        public string strName;
        public string strIcon;
        public Texture2D texIcon;
        public int iNeedLevel;

        public string strDes;                 // 功能描述
        public string rewardDes;        // 判断是否有某奖励库  要不要去服务器获取
        public Reward[] aRewards;       // 获得奖励

        public BtnFunc func;
        public BtnItem btnItem;

        /// <summary>
        /// Orders by ascending required level, with -1 treated as last: levels 30, -1 and 10 sort
        /// to 10, 30, -1. Equal levels, including two -1 entries, return 0, and List.Sort is not
        /// stable, so such entries have no fixed order between them.
        /// </summary>
        public int Compare(PlayEntrance p1, PlayEntrance p2)
        {
            if (p1.iNeedLevel == p2.iNeedLevel)
                return 0;

            if (p1.iNeedLevel == -1)
                return 1;

            if (p2.iNeedLevel == -1)
                return -1;

            if (p1.iNeedLevel > p2.iNeedLevel)
                return 1;
            else if (p1.iNeedLevel < p2.iNeedLevel)
                return -1;
            return 0;
        }

        public int CompareTo(PlayEntrance p)
        {
            // Delegates to Compare so List.Sort without a comparer uses the same order.
            return Compare(this, p);
        }
    }
}
