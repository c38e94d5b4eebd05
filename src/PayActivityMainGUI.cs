/*
 * Runs the welfare window: a scrolling column of activity buttons built from
 * Control.rechargeAwardsManager, next to one child panel per activity type. OpenSonGUI builds the
 * panel for an activity type when it is first needed and stores that type in currentAct. Each
 * frame, Action and Draw forward only to the panel that matches currentAct, but focus changes go
 * to every panel that exists. A button click goes through GUIEvent(3), which either passes the
 * type to rechargeAwardsManager.Init or calls OpenSonGUI. Init must run before Draw, because it
 * loads the textures and builds the slider; Close frees everything, including every child panel.
 */
using System;
using UnityEngine;
/// <summary>
/// 活动福利
/// </summary>
public class PayActivityMainGUI : IGUI
{
    /// <summary>
    /// Layout source. Rects and images are always read by fixed index: 8 is the scrolling list
    /// area, 5 supplies the row height and 6 is the child panel area.
    /// </summary>
    private GUIResource guiRes;
    private GuiData gdata;
    private SliderControl sliderControl;
    /// <summary>
    /// Used as the y of the list's inner drawing group; Action refreshes it from SliderUpDown.
    /// </summary>
    private float sliderY = 0;
    /// <summary>
    /// Total height of the list content: one rects[5] row for each actBtnList entry, plus the gap
    /// between the list top and the first row. Computed in Init.
    /// </summary>
    private float sideHeight;
    //初始化时，打开第一个充值奖励列表
    public int selectType = 0;
    /// <summary>
    /// Row index of the last click. It is copied into selectType only after GUIEvent(3) accepts the
    /// click.
    /// </summary>
    public int tempSelectType = 0;
    /// <summary>
    /// Scroll amount that OpenSonGUI works out for the selected row. Init hands it to the slider,
    /// negated, only when it is above zero.
    /// </summary>
    public float tempSliderY = 0;
    //以下是子界面
    public FirstPayGUI firstPayGUI;
    public SinglePayGUI singlePayGUI;
    public DailyFirstPayGUI dailyFirstPayGUI;
    public MultiDayPayGUI multiDayPayGUI;
    public DailyAccumulatedPayGUI dailyAccumulatedPayGUI;
    public AccumulatedPayGUI accumulatedPayGUI;
    public ConsumedGiftGUI consumedGiftGUI;
    public ConsumedRankingGUI consumedRankingGUI;
    public DigTreasureGUI relicDiggerGUI;
    public RechargeRankingGUI rechargeRankingGUI;
    public MysteryShopGUI mysteryShopGUI;
    public PrerogativeFuBenGUI prerogativeFuBenGUI;
    public WulinPartyGUI wulinPartyGUI;
    public KillMonstersGUI killMonstersGUI;
    public CollectionActivityGUI collectionActivityGUI;
    public MonthCardGUI monthCardGUI;
    public InvestAtivityGUI investAtivityGUI;
    public RankActivityGUI rankActivityGUI;

    /// <summary>
    /// Activity type (act_type) of the clicked row. MainWindow stores it here because GUIEvent
    /// takes only the event code.
    /// </summary>
    public int tempInt = 0;
    /// <summary>
    /// Activity type of the panel now shown; ActionSonGUI and DrawSonGUI dispatch on it. It stays 0
    /// until OpenSonGUI runs, and 0 falls into the default branch, which acts only if a rank
    /// activity panel exists.
    /// </summary>
    public int currentAct = 0;
    private Texture2D[] texNew;
    /// <summary>
    /// X_1..Y_3 hold the positions of rects 2, 9 and 10 (row button, count badge, new marker)
    /// relative to rects[8]. They are relative because the rows are drawn inside a group that
    /// starts at rects[8].
    /// </summary>
    private float X_1;
    private float X_2;
    private float X_3;
    private float Y_1;
    private float Y_2;
    private float Y_3;
    /// <summary>
    /// Width handed to SliderControl, scaled horizontally by Utils.scaleX.
    /// </summary>
    private float W_1 = 8 * Utils.scaleX;
    public PayActivityMainGUI()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        // This id is what CloseGUI(GUIDef.GUI_PayActivityMainGUI) refers to.
        gdata.id = GUIDef.GUI_PayActivityMainGUI;
        guiRes = new GUIResource("PayActivityMainGUI", true, -1, -1);
        // The window's position and size come from the resource's origin and dimensions.
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }
    /// <summary>
    /// Adds guiRes to the GUI manager's resource list; nothing in this class calls it.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Shows the panel for activity type index and syncs the list highlight. Types 1 to 17 each
    /// have a fixed field: that panel is built, initialised, opened and focused only the first
    /// time, and later calls reuse it untouched. Panels of other types stay alive but are no longer
    /// drawn or updated. Every other index, 0 included, takes the rank activity branch.
    /// </summary>
    public void OpenSonGUI(int index)
    {
        // Set before the switch, so a rank type with no matching activity still becomes current,
        // and the panel area then shows nothing.
        currentAct = index;
        switch (index)
        {
            case 1://首充
                if (firstPayGUI == null)
                {
                    firstPayGUI = new FirstPayGUI(this);
                    firstPayGUI.Init();
                    firstPayGUI.Open();
                    firstPayGUI.SetFoucs(true);
                }
                break;
            case 2://单日充值
                if (singlePayGUI == null)
                {
                    singlePayGUI = new SinglePayGUI(this);
                    singlePayGUI.Init();
                    singlePayGUI.Open();
                    singlePayGUI.SetFoucs(true);
                }
                break;
            case 3://充值达标
                if (accumulatedPayGUI == null)
                {
                    accumulatedPayGUI = new AccumulatedPayGUI(this);
                    accumulatedPayGUI.Init();
                    accumulatedPayGUI.Open();
                    accumulatedPayGUI.SetFoucs(true);
                }
                break;
            case 4://每日首冲
                if (dailyFirstPayGUI == null)
                {
                    dailyFirstPayGUI = new DailyFirstPayGUI(this);
                    dailyFirstPayGUI.Init();
                    dailyFirstPayGUI.Open();
                    dailyFirstPayGUI.SetFoucs(true);
                }
                break;
            case 5://每日累积充值
                if (dailyAccumulatedPayGUI == null)
                {
                    dailyAccumulatedPayGUI = new DailyAccumulatedPayGUI(this);
                    dailyAccumulatedPayGUI.Init();
                    dailyAccumulatedPayGUI.Open();
                    dailyAccumulatedPayGUI.SetFoucs(true);
                }
                break;
            case 6://连续充值活动
                if (multiDayPayGUI == null)
                {
                    multiDayPayGUI = new MultiDayPayGUI(this);
                    multiDayPayGUI.Init();
                    multiDayPayGUI.Open();
                    multiDayPayGUI.SetFoucs(true);
                }
                break;
            case 7://消费送礼包
                if (consumedGiftGUI == null)
                {
                    consumedGiftGUI = new ConsumedGiftGUI(this);
                    consumedGiftGUI.Init();
                    consumedGiftGUI.Open();
                    consumedGiftGUI.SetFoucs(true);
                }
                break;
            case 8://消费排行
                if (consumedRankingGUI == null)
                {
                    consumedRankingGUI = new ConsumedRankingGUI(this);
                    consumedRankingGUI.Init();
                    consumedRankingGUI.Open();
                    consumedRankingGUI.SetFoucs(true);
                }
                break;
            case 9://挖宝藏
                if (relicDiggerGUI == null)
                {
                    relicDiggerGUI = new DigTreasureGUI(this);
                    relicDiggerGUI.Init();
                    relicDiggerGUI.Open();
                    relicDiggerGUI.SetFoucs(true);
                }
                break;
            case 10://充值排行
                if (rechargeRankingGUI == null)
                {
                    rechargeRankingGUI = new RechargeRankingGUI(this);
                    rechargeRankingGUI.Init();
                    rechargeRankingGUI.Open();
                    rechargeRankingGUI.SetFoucs(true);
                }
                break;
            case 11:
                if (mysteryShopGUI == null)
                {
                    // The mystery shop panel comes from MysteryShopGUI.Instance rather than a
                    // constructor, unlike the other panels.
                    mysteryShopGUI = MysteryShopGUI.Instance(this);
                    mysteryShopGUI.Init();
                    mysteryShopGUI.Open();
                    mysteryShopGUI.SetFoucs(true);
                }
                break;
            case 12:
                if (prerogativeFuBenGUI == null)
                {
                    prerogativeFuBenGUI = new PrerogativeFuBenGUI(this);
                    prerogativeFuBenGUI.Init();
                    prerogativeFuBenGUI.Open();
                    prerogativeFuBenGUI.SetFoucs(true);
                }
                break;
            case 15:
                if (wulinPartyGUI == null)
                {
                    wulinPartyGUI = new WulinPartyGUI(this);
                    wulinPartyGUI.Init();
                    wulinPartyGUI.Open();
                    wulinPartyGUI.SetFoucs(true);
                }
                break;
            case 13:
                if (killMonstersGUI == null)
                {
                    killMonstersGUI = new KillMonstersGUI(this);
                    killMonstersGUI.Init();
                    killMonstersGUI.Open();
                    killMonstersGUI.SetFoucs(true);
                }
                break;
            case 14:
                if (collectionActivityGUI == null)
                {
                    collectionActivityGUI = new CollectionActivityGUI(this);
                    collectionActivityGUI.Init();
                    collectionActivityGUI.Open();
                    collectionActivityGUI.SetFoucs(true);
                }
                break;
            case 16:
                if (monthCardGUI == null)
                {
                    monthCardGUI = new MonthCardGUI(this);
                    monthCardGUI.Init();
                    monthCardGUI.Open();
                    monthCardGUI.SetFoucs(true);
                }
                break;
            case 17:
                if (investAtivityGUI == null)
                {
                    investAtivityGUI = new InvestAtivityGUI(this);
                    investAtivityGUI.Init();
                    investAtivityGUI.Open();
                    investAtivityGUI.SetFoucs(true);
                }
                break;

            default:

                // The rank activity panel is always rebuilt. The old one is closed first because
                // it is bound to a single RankActivity, and a different type may be requested.
                if (rankActivityGUI != null)
                {
                    rankActivityGUI.Close();
                    rankActivityGUI = null;
                }
                // Looks up the rank activity whose type equals index. If none exists,
                // rankActivityGUI stays null and nothing is drawn for this type.
                RankActivity activity = RankManager.AllRankAcitivies.Find(item => item.type == index);
                
                if (activity != null)
                {
                    rankActivityGUI = new RankActivityGUI(activity, this);
                    rankActivityGUI.InitRankActivityStr();
                    rankActivityGUI.Init();
                    rankActivityGUI.Open();
                    rankActivityGUI.SetFoucs(true);
                }
                break;
        }
        // Finds the row whose act_type equals index, highlights it and works out a scroll amount.
        // The loop bounds come from strTitles but it reads actBtnList at the same index. If no row
        // matches, selectType and tempSliderY keep their old values.
        for (int i = 0; i < Control.rechargeAwardsManager.strTitles.Length; i++)
        {
            if (Control.rechargeAwardsManager.actBtnList[i].act_type == index)
            {
                selectType = i;
                // Only a row whose bottom edge lies below the visible height gets a new scroll
                // value. A row that already fits leaves tempSliderY as it was.
                if ((i + 1) * guiRes.rects[5].height > guiRes.rects[8].height)
                {
                    // Example with row height 50, view height 200 and 10 titles, selecting row 5:
                    // (5+1)*50 = 300 > 200; then (10-6)*50 = 200 is not below 200, so the else
                    // branch sets tempSliderY = 5*50 = 250.
                    if ((Control.rechargeAwardsManager.strTitles.Length - (i + 1)) * guiRes.rects[5].height < guiRes.rects[8].height)
                    {
                        tempSliderY = (Control.rechargeAwardsManager.strTitles.Length - i) * guiRes.rects[5].height;
                    }
                    else
                    {
                        tempSliderY = i * guiRes.rects[5].height;
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Closes and clears every child panel that exists, not just the current one.
    /// </summary>
    public void FreeSonGUI()
    {
        if (firstPayGUI != null)
        {
            firstPayGUI.Close();
            firstPayGUI = null;
        }
        if (singlePayGUI != null)
        {
            singlePayGUI.Close();
            singlePayGUI = null;
        }
        if (accumulatedPayGUI != null)
        {
            accumulatedPayGUI.Close();
            accumulatedPayGUI = null;
        }
        if (dailyFirstPayGUI != null)
        {
            dailyFirstPayGUI.Close();
            dailyFirstPayGUI = null;
        }
        if (dailyAccumulatedPayGUI != null)
        {
            dailyAccumulatedPayGUI.Close();
            dailyAccumulatedPayGUI = null;
        }
        if (multiDayPayGUI != null)
        {
            multiDayPayGUI.Close();
            multiDayPayGUI = null;
        }
        if (consumedGiftGUI != null)
        {
            consumedGiftGUI.Close();
            consumedGiftGUI = null;
        }
        if (consumedRankingGUI != null)
        {
            consumedRankingGUI.Close();
            consumedRankingGUI = null;
        }
        if (relicDiggerGUI != null)
        {
            relicDiggerGUI.Close();
            relicDiggerGUI = null;
            // Closing the dig-treasure panel also informs digTreasureManager through
            // HandleExitDig(true).
            Control.digTreasureManager.HandleExitDig(true);
        }
        if (rechargeRankingGUI != null)
        {
            rechargeRankingGUI.Close();
            rechargeRankingGUI = null;
        }
        if (mysteryShopGUI != null)
        {
            mysteryShopGUI.Close();
            mysteryShopGUI = null;
        }
        if (prerogativeFuBenGUI != null)
        {
            prerogativeFuBenGUI.Close();
            prerogativeFuBenGUI = null;
        }
        if (wulinPartyGUI != null)
        {
            wulinPartyGUI.Close();
            wulinPartyGUI = null;
        }
        if (killMonstersGUI != null)
        {
            killMonstersGUI.Close();
            killMonstersGUI = null;
        }
        if (collectionActivityGUI != null)
        {
            collectionActivityGUI.Close();
            collectionActivityGUI = null;
        }
        if (monthCardGUI != null)
        {
            monthCardGUI.Close();
            monthCardGUI = null;
        }
        if (investAtivityGUI != null)
        {
            investAtivityGUI.Close();
            investAtivityGUI = null;
        }
        if (rankActivityGUI != null)
        {
            rankActivityGUI.Close();
            rankActivityGUI = null;
        }
    }
    /// <summary>
    /// Per-frame update for the panel of type index only; a null panel is skipped. Indexes outside
    /// 1 to 17 go to the rank activity panel.
    /// </summary>
    void ActionSonGUI(int index)
    {
        switch (index)
        {
            case 1://首充
                if (firstPayGUI != null)
                {
                    firstPayGUI.Action();
                }
                break;
            case 2://单日充值
                if (singlePayGUI != null)
                {
                    singlePayGUI.Action();
                }
                break;
            case 3://充值达标
                if (accumulatedPayGUI != null)
                {
                    accumulatedPayGUI.Action();
                }
                break;
            case 4://每日首冲
                if (dailyFirstPayGUI != null)
                {
                    dailyFirstPayGUI.Action();
                }
                break;
            case 5://每日累积充值
                if (dailyAccumulatedPayGUI != null)
                {
                    dailyAccumulatedPayGUI.Action();
                }
                break;
            case 6://连续充值活动
                if (multiDayPayGUI != null)
                {
                    multiDayPayGUI.Action();
                }
                break;
            case 7://消费送礼包
                if (consumedGiftGUI != null)
                {
                    consumedGiftGUI.Action();
                }
                break;
            case 8://消费排行
                if (consumedRankingGUI != null)
                {
                    consumedRankingGUI.Action();
                }
                break;
            case 9://挖宝藏
                if (relicDiggerGUI != null)
                {
                    relicDiggerGUI.Action();
                }
                break;
            case 10://充值排行
                if (rechargeRankingGUI != null)
                {
                    rechargeRankingGUI.Action();
                }
                break;
            case 11:
                if (mysteryShopGUI != null)
                {
                    mysteryShopGUI.Action();
                }
                break;
            case 12:
                if (prerogativeFuBenGUI != null)
                {
                    prerogativeFuBenGUI.Action();
                }
                break;
            case 15:
                if (wulinPartyGUI != null)
                {
                    wulinPartyGUI.Action();
                }
                break;
            case 13:
                if (killMonstersGUI != null)
                {
                    killMonstersGUI.Action();
                }
                break;
            case 14:
                if (collectionActivityGUI != null)
                {
                    collectionActivityGUI.Action();
                }
                break;
            case 16:
                if (monthCardGUI != null)
                {
                    monthCardGUI.Action();
                }
                break;
            case 17:
                if (investAtivityGUI != null)
                {
                    investAtivityGUI.Action();
                }
                break;

            default:
                if (rankActivityGUI != null)
                {
                    rankActivityGUI.Action();
                }
                break;
        }
    }
    /// <summary>
    /// Draws only the panel for index. Other live panels stay in memory but are not drawn.
    /// </summary>
    void DrawSonGUI(int index)
    {
        switch (index)
        {
            case 1://首充
                if (firstPayGUI != null)
                {
                    firstPayGUI.Draw();
                }
                break;
            case 2://单日充值
                if (singlePayGUI != null)
                {
                    singlePayGUI.Draw();
                }
                break;
            case 3://充值达标
                if (accumulatedPayGUI != null)
                {
                    accumulatedPayGUI.Draw();
                }
                break;
            case 4://每日首冲
                if (dailyFirstPayGUI != null)
                {
                    dailyFirstPayGUI.Draw();
                }
                break;
            case 5://每日累积充值
                if (dailyAccumulatedPayGUI != null)
                {
                    dailyAccumulatedPayGUI.Draw();
                }
                break;
            case 6://连续充值活动
                if (multiDayPayGUI != null)
                {
                    multiDayPayGUI.Draw();
                }
                break;
            case 7://消费送礼包
                if (consumedGiftGUI != null)
                {
                    consumedGiftGUI.Draw();
                }
                break;
            case 8://消费排行
                if (consumedRankingGUI != null)
                {
                    consumedRankingGUI.Draw();
                }
                break;
            case 9://挖宝藏
                if (relicDiggerGUI != null)
                {
                    relicDiggerGUI.Draw();
                }
                break;
            case 10://充值排行
                if (rechargeRankingGUI != null)
                {
                    rechargeRankingGUI.Draw();
                }
                break;
            case 11:
                if (mysteryShopGUI != null)
                {
                    mysteryShopGUI.Draw();
                }
                break;
            case 12:
                if (prerogativeFuBenGUI != null)
                {
                    prerogativeFuBenGUI.Draw();
                }
                break;
            case 15:
                if (wulinPartyGUI != null)
                {
                    wulinPartyGUI.Draw();
                }
                break;
            case 13:
                if (killMonstersGUI != null)
                {
                    killMonstersGUI.Draw();
                }
                break;
            case 14:
                if (collectionActivityGUI != null)
                {
                    collectionActivityGUI.Draw();
                }
                break;
            case 16:
                if (monthCardGUI != null)
                {
                    monthCardGUI.Draw();
                }
                break;
            case 17:
                if (investAtivityGUI != null)
                {
                    investAtivityGUI.Draw();
                }
                break;

            default:
                if (rankActivityGUI != null)
                {
                    rankActivityGUI.Draw();
                }
                break;
        }
    }
    /// <summary>
    /// Unlike Action and Draw, focus reaches every live child panel, not just the current one.
    /// </summary>
    void SetSonGUIFoucs(bool ok)
    {
        if (firstPayGUI != null)
        {
            firstPayGUI.SetFoucs(ok);
        }
        if (singlePayGUI != null)
        {
            singlePayGUI.SetFoucs(ok);
        }
        if (accumulatedPayGUI != null)
        {
            accumulatedPayGUI.SetFoucs(ok);
        }
        if (dailyFirstPayGUI != null)
        {
            dailyFirstPayGUI.SetFoucs(ok);
        }
        if (dailyAccumulatedPayGUI != null)
        {
            dailyAccumulatedPayGUI.SetFoucs(ok);
        }
        if (multiDayPayGUI != null)
        {
            multiDayPayGUI.SetFoucs(ok);
        }
        if (consumedGiftGUI != null)
        {
            consumedGiftGUI.SetFoucs(ok);
        }
        if (consumedRankingGUI != null)
        {
            consumedRankingGUI.SetFoucs(ok);
        }
        if (relicDiggerGUI != null)
        {
            relicDiggerGUI.SetFoucs(ok);
        }
        if (rechargeRankingGUI != null)
        {
            rechargeRankingGUI.SetFoucs(ok);
        }
        if (mysteryShopGUI != null)
        {
            mysteryShopGUI.SetFoucs(ok);
        }
        if (prerogativeFuBenGUI != null)
        {
            prerogativeFuBenGUI.SetFoucs(ok);
        }
        if (wulinPartyGUI != null)
        {
            wulinPartyGUI.SetFoucs(ok);
        }
        if (killMonstersGUI != null)
        {
            killMonstersGUI.SetFoucs(ok);
        }
        if (collectionActivityGUI != null)
        {
            collectionActivityGUI.SetFoucs(ok);
        }
        if (monthCardGUI != null)
        {
            monthCardGUI.SetFoucs(ok);
        }
        if (investAtivityGUI != null)
        {
            investAtivityGUI.SetFoucs(ok);
        }
        if (rankActivityGUI != null)
        {
            rankActivityGUI.SetFoucs(ok);
        }
    }
    /// <summary>
    /// Returns rects[6] unchanged, in window-local coordinates, since all guiRes rects are drawn
    /// inside the window group.
    /// </summary>
    public Rect SonGUIRect
    {
        get
        {
            return guiRes.rects[6];
        }
    }

    private Texture2D btnIndicator;
    /// <summary>
    /// Loads textures, caches the row offsets and builds the slider. It reads guiRes and gdata, so
    /// it cannot run after Close.
    /// </summary>
    public void Init()
    {
        btnIndicator = (Texture2D)Resources.Load("UI/ui_biankuangxiaoguo1", typeof(Texture2D));

        X_1 = guiRes.rects[2].x - guiRes.rects[8].x;
        Y_1 = guiRes.rects[2].y - guiRes.rects[8].y;

        X_2 = guiRes.rects[9].x - guiRes.rects[8].x;
        Y_2 = guiRes.rects[9].y - guiRes.rects[8].y;

        X_3 = guiRes.rects[10].x - guiRes.rects[8].x;
        Y_3 = guiRes.rects[10].y - guiRes.rects[8].y;

        // The slider gets screen coordinates (rects[8] plus the window origin), while drawing uses
        // window-local rects.
        sliderControl = new SliderControl(new Rect(guiRes.rects[8].x + gdata.x,
                                                     guiRes.rects[8].y + gdata.y,
                                                      guiRes.rects[8].width,
                                                       guiRes.rects[8].height),
                                                            Control.inputManager, gdata, W_1);
        // Example: 12 buttons, row height 50 and the first row 10 below the list top give 12*50 +
        // 10 = 610.
        sideHeight = (Control.rechargeAwardsManager.actBtnList.Count * guiRes.rects[5].height) + (guiRes.rects[5].y - guiRes.rects[8].y);
        sliderY = 0;
        // Applies a scroll that an OpenSonGUI call made before Init computed. It is negated before
        // it reaches the slider, and sliderY is set from the slider only in the next focused
        // Action.
        if (tempSliderY > 0)
        {
            sliderControl.SetSlideValue = -tempSliderY;
        }

        // The two frames of the blinking new marker.
        texNew = new Texture2D[2];
        texNew[0] = (Texture2D)Resources.Load("UI/ui_new_001", typeof(Texture2D));
        texNew[1] = (Texture2D)Resources.Load("UI/ui_new_002", typeof(Texture2D));
    }

    /// <summary>
    /// Releases, in order, the layout, window data, textures and slider, then every child panel.
    /// Afterwards gdata is null, which is why Action and Draw test gdata before using it.
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        Resources.UnloadAsset(btnIndicator);
        btnIndicator = null;
        for (int i = 0; i < texNew.Length; i++)
        {
            Resources.UnloadAsset(texNew[i]);
            texNew[i] = null;
        }
        texNew = null;
        sliderControl = null;
        FreeSonGUI();
    }
    /// <summary>
    /// Only makes the window visible; focus is set separately through SetFoucs.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }
    /// <summary>
    /// Closing has no separate hide step: it frees all resources and child panels.
    /// </summary>
    public void Close()
    {
        Free();
    }
    /// <summary>
    /// Both steps run only while the window has focus. The current child panel updates first, then
    /// the list offset is refreshed using sideHeight.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isFocus)
        {
            ActionSonGUI(currentAct);
        }
        if (sliderControl != null && gdata != null && gdata.isFocus)
        {
            sliderY = sliderControl.SliderUpDown(sideHeight, 0);
        }
    }
    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            // Everything MainWindow draws uses window-local rects inside this group.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            this.MainWindow(gdata.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draw order is: background, return button, current child panel, title, divider lines, button
    /// list, recharge and VIP buttons, then the scroll bar. A press on the return, recharge or VIP
    /// button calls GUIEvent and returns at once, skipping the rest of that frame's drawing.
    /// </summary>
    void MainWindow(int windowID)
    {

        Graphics.DrawTextureWithPixBorder(guiRes.rects[17], guiRes.images[17], 10);

        if (GUI.Button(guiRes.rects[38], "", CommonStyle.returnButtonStyle))
        {
            GUIEvent(0);
            return;
        }

        //画子界面
        DrawSonGUI(currentAct);

        //右上绘制福利字样
        MyGUI.Label(guiRes.rects[65], "福利", CommonText.str30leftStyles[4]);

        //画中间竖线
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        //画底部横线
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[4]);
        // The outer group clips to the list area. The inner group shifts the whole list by sliderY
        // and is sideHeight tall, so every row stays inside it.
        GUI.BeginGroup(guiRes.rects[8]);
        GUI.BeginGroup(new Rect(0, sliderY, guiRes.rects[8].width, sideHeight));

        // Runs over strTitles but reads actBtnList at the same index, so actBtnList needs at least
        // as many entries as strTitles.
        for (int i = 0; i < Control.rechargeAwardsManager.strTitles.Length; i++)
        {
            // Row i sits i row heights below the first row. A press counts only if
            // sliderControl.IsClick is also true, and clicking the row that is already highlighted
            // does nothing.
            if (MyGUI.Button(new Rect(X_1, Y_1 + i * guiRes.rects[5].height, guiRes.rects[2].width, guiRes.rects[2].height), Control.rechargeAwardsManager.strTitles[i], CommonStyle.buttonStyle32) && sliderControl.IsClick)
            {
                tempSelectType = i;
                if (tempSelectType != selectType)
                {
                    tempInt = Control.rechargeAwardsManager.actBtnList[i].act_type;
                    // GUIEvent(3) reads the tempInt and tempSelectType set just above.
                    GUIEvent(3);

                }
            }
            // The highlight follows selectType, which changes only when GUIEvent accepts a click
            // or OpenSonGUI finds a matching row.
            if (selectType == i)
            {
                GUI.DrawTexture(new Rect(X_1, Y_1 + i * guiRes.rects[5].height, guiRes.rects[2].width, guiRes.rects[2].height), btnIndicator);
            }

            //若该选项有数量，显示
            int times = Control.rechargeAwardsManager.actBtnList[i].times;
            // The badge and count appear only for a positive times value; zero or below hides
            // both.
            if (times > 0)
            {
                GUI.DrawTexture(new Rect(X_2, Y_2 + i * guiRes.rects[5].height, guiRes.rects[9].width, guiRes.rects[9].height), guiRes.images[9]);
                GUI.Label(new Rect(X_2, Y_2 + i * guiRes.rects[5].height, guiRes.rects[9].width, guiRes.rects[9].height), times.ToString(), CommonText.str16middleStyles[0]);
            }

            if (Control.rechargeAwardsManager.actBtnList[i].isNeedShowNewer)
            {
                // Time.time % 0.5 splits each half second into two quarter-second phases. At
                // Time.time 3.1 the remainder is 0.1, so texNew[0] is drawn; at 3.4 it is 0.4, so
                // texNew[1] is drawn.
                if (Time.time % 0.5 < 0.25)
                {
                    GUI.DrawTexture(new Rect(X_3, Y_3 + i * guiRes.rects[5].height, guiRes.rects[10].width, guiRes.rects[10].height), texNew[0]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(X_3, Y_3 + i * guiRes.rects[5].height, guiRes.rects[10].width, guiRes.rects[10].height), texNew[1]);
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();


        //充值按钮
        if (GUI.Button(guiRes.rects[12], "", CommonStyle.rechargeBtnStyle))
        {
            GUIEvent(4);
            return;
        }

        //画特权按钮
        if (FightGUI.isNeedShowVIP && GUI.Button(guiRes.rects[27], "", CommonStyle.vipBtnStyle))
        {
            GUIEvent(5);
            return;
        }

        // Drawn last so the bar sits above the list.
        if (sliderControl != null && sliderControl.IsNeedDrawBar)
            GUI.Label(sliderControl.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);

    }

    /// <summary>
    /// Returns 0 whatever was clicked.
    /// </summary>
    public int CurrentClickButton()
    {
        return 0;
    }


    /// <summary>
    /// Has no body, so calls to it through IGUI have no effect.
    /// </summary>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }


    /// <summary>
    /// Hands out the live GuiData reference; it is null after Close.
    /// </summary>
    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Event codes: 0 exits, 3 switches activity, 4 starts recharge, 5 opens the VIP page. The code
    /// is stored in currentGUIEventType before the focus and input check, so it is recorded even
    /// when the event is then ignored.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        // Closes any open tips window before the event is handled.
        Control.guiManager.CloseGUI(GUIDef.GUI_TipsInfoGUI);
        if (eventType == 0)	//退出
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_PayActivityMainGUI);
        }
        else if (eventType == 3)
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            // Types 1 to 8, 10, 0 and below, and 18 to 49 go to rechargeAwardsManager.Init. Types
            // 9, 11 to 17 and 50 or more open a child panel here. For example, tempInt 10 reaches
            // the final else branch, not OpenSonGUI.
            if (tempInt > 0 && tempInt < 9)
            {
                Control.rechargeAwardsManager.Init(true, tempInt);
                selectType = tempSelectType;
            }
            else
            {
                if (tempInt == 9 ||
                    tempInt == 11 ||
                    tempInt == 12 ||
                    tempInt == 13 ||
                    tempInt == 14 ||
                    tempInt == 15 ||
                    tempInt == 16 ||
                    tempInt == 17 ||
                    tempInt >= 50)
                {
                    OpenSonGUI(tempInt);
                    // OpenSonGUI has already set selectType from the matching row; this line sets
                    // it to the clicked row.
                    selectType = tempSelectType;
                }
                else
                {
                    Control.rechargeAwardsManager.Init(true, tempInt);
                    selectType = tempSelectType;
                }


            }
        }
        else if (eventType == 4)
        {
            // Recharge and VIP both close every GUI, this window included, before acting.
            Control.guiManager.CloseAllGUI();
            Control.playerManager.HandleRecharge();
        }
        else if (eventType == 5)
        {
            Control.guiManager.CloseAllGUI();
            Control.guiManager.OpenGUI(new VIPDesGUI());
        }
    }

    /// <summary>
    /// Focus passes to the slider and to every live child panel. While it is false, Action and
    /// GUIEvent do nothing. It reads gdata, so it cannot run after Close.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
        SetSonGUIFoucs(ok);
    }
}
