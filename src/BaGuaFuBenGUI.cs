/*
 * Shows the eight-trigram instance window: a disc with eight labelled slots, the rewards held in
 * MagicWeaponManager.listFuBenRewards, refresh buttons built from
 * MagicWeaponManager.listRefreshCost, and an enter button. Action runs the timed spin and advances
 * the two rotation angles that Draw uses. Draw, through ShowWindow, reads the manager's lists
 * every frame and turns clicks into event ids passed to GUIEvent. GUIEvent blocks everything
 * except closing while the spin plays, and sends refresh ids through HandleRefreshBaGuaQuestion.
 * StartPlaying hides the rewards until AlreadyGetResult is called and the spin has ended.
 */
using UnityEngine;

public class BaGuaFuBenGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    /// <summary>
    /// Window bounds in the same scaled screen space as the mouse position; a left click outside it
    /// closes the window in Action.
    /// </summary>
    private Rect rectCloseWindow;

    /// <summary>
    /// The eight slot rectangles around the disc. Slot i shows aBaGuaNames[i] and, once results are
    /// visible, reward i, so both arrays must keep the same length and order.
    /// </summary>
    private Rect[] rectProps;
    private string[] aBaGuaNames;
    /// <summary>
    /// Item id of the reward slot clicked last; ShowWindow sets it just before raising the
    /// ConformToAnimal event, which reads it in GUIEvent.
    /// </summary>
    private int iSelectPropsID;
    /// <summary>
    /// Set while the free-refresh entry is handled. The paid entry that shares the same button and
    /// label rectangles is drawn only while this is false. Because it is a field, an entry that
    /// comes before the free entry in listRefreshCost sees the value from the previous frame.
    /// </summary>
    private bool isDrawFreeBtn;

    /// <summary>
    /// Two frames of the corner marker for needed items; ShowWindow alternates them every quarter
    /// second and Free unloads them.
    /// </summary>
    private Texture2D[] texNew;

    /// <summary>
    /// 点击是否成功开始
    /// </summary>
    private bool isGetResult = true;

    /// <summary>
    /// UE展示播放时间
    /// </summary>
    private float fPlayUETime = 4f;
    /// <summary>
    /// 开始播放时间
    /// </summary>
    private float fStarPlayUETime;
    /// <summary>
    /// UE是否正在展示
    /// </summary>
    private bool isPlayingUE;

    /// <summary>
    /// 最小转动速度
    /// </summary>
    private float fMinSpeed = 2f;
    /// <summary>
    /// 最大转动速度
    /// </summary>
    private float fMaxSpeed = 20f;
    /// <summary>
    /// 当前转动速度
    /// </summary>
    private float fCurSpeed = 2;
    /// <summary>
    /// 是否转动到最大速度
    /// </summary>
    private bool isReachTheMaxSpeed;
    /// <summary>
    /// 转盘动态角度1
    /// </summary>
    private float ra1;
    /// <summary>
    /// 转盘动态角度2
    /// </summary>
    private float ra2;

    public BaGuaFuBenGUI()
    {

    }

    /// <summary>
    /// Adds the resource created in Init, so Init must run before this.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        // gdata starts hidden, and Open only sets isShow.
        gdata = new GuiData();
        gdata.isShow = false;
        // Close calls CloseGUI(GUIDef.GUI_BaGuaFuBenGUI) with this id, so the two values have to stay the same.
        gdata.id = GUIDef.GUI_BaGuaFuBenGUI;

        guiRes = new GUIResource("BaGuaFuBenGUI");

        // Window position and size come from the layout resource, and rectCloseWindow copies them
        // below.
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        //左右角标
        texNew = new Texture2D[2];
        texNew[0] = (Texture2D)Resources.Load("UI/ui_new_001", typeof(Texture2D));
        texNew[1] = (Texture2D)Resources.Load("UI/ui_new_002", typeof(Texture2D));

        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        // Slots are taken from the layout in this fixed order (entries 9, 27, 25, 24, 23, 22, 21,
        // 20) so that rectProps[i] sits under the name aBaGuaNames[i]. Entry 26 is drawn as a
        // background in ShowWindow instead.
        rectProps = new Rect[8];
        rectProps[0] = guiRes.rects[9];
        rectProps[1] = guiRes.rects[11 + 16];
        rectProps[2] = guiRes.rects[11 + 14];
        rectProps[3] = guiRes.rects[11 + 13];
        rectProps[4] = guiRes.rects[11 + 12];
        rectProps[5] = guiRes.rects[11 + 11];
        rectProps[6] = guiRes.rects[11 + 10];
        rectProps[7] = guiRes.rects[11 + 9];

        aBaGuaNames = new string[] { "乾", "巽", "坎", "艮", "坤", "震", "离", "兑" };

        // Called without a refresh type and without starting the spin, unlike the typed call in
        // HandleRefreshBaGuaQuestion.
        MagicWeaponManager.InitFuBenReward();
    }

    /// <summary>
    /// Clearing gdata makes Action and Draw return early afterwards; the layout resource and both
    /// marker textures are released as well.
    /// </summary>
    private void Free()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        //释放图片资源
        for (int i = 0; i < texNew.Length; i++)
        {
            Resources.UnloadAsset(texNew[i]);
        }
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        // Close releases everything instead of only hiding, so the object needs Init again before
        // Open can be used.
        Free();
    }

    public void Action()
    {
        if (gdata == null)
        {
            return;
        }
        // Clicks and the spin are processed only while SetFoucs has given this window focus.
        if (!gdata.isFocus)
        {
            return;
        }

        #region 点击关闭窗口
        // A left click outside the window closes it and skips the animation step for this call.
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Vector2 cur_Position = Control.inputManager.ScaledScreenMousePosition;
            if (!rectCloseWindow.Contains(cur_Position))
            {
                GUIEvent((byte)GUIEventType.Close);
                return;
            }
        }
        #endregion

        // The rate of change is (fMaxSpeed - fMinSpeed) * 2 / fPlayUETime per second: (20 - 2) * 2
        // / 4 = 9. The speed therefore climbs from 2 to 20 in 2 seconds and falls back to 2 in the
        // other 2, which fills the 4-second play time. When time is up, isPlayingUE is cleared and
        // the speed stays wherever it ended.
        if (isPlayingUE)
        {
            if (Time.time - fStarPlayUETime >= fPlayUETime)
            {
                isPlayingUE = false;
            }

            else
            {
                // The switch to slowing down is tested before this call's change, so the speed can
                // go one step past fMaxSpeed before it starts to fall.
                if (!isReachTheMaxSpeed)
                {
                    if (fCurSpeed >= fMaxSpeed)
                    {
                        isReachTheMaxSpeed = true;
                    }
                }

                //0.4改变转数 : 2与20求差 乘以 2倍的 Delta时间
                if (!isReachTheMaxSpeed)
                {
                    //先加速
                    fCurSpeed += (Time.deltaTime * ((fMaxSpeed - fMinSpeed) * 2 / fPlayUETime));//修改加速度
                }
                else
                {
                    //再减速
                    if (fCurSpeed > fMinSpeed)
                    {
                        //0.3变化速度,根据播放时间不断变化
                        fCurSpeed -= (Time.deltaTime * ((fMaxSpeed - fMinSpeed) * 2 / fPlayUETime));//修改加速度
                    }
                    else
                    {
                        // A decrement can undershoot fMinSpeed for one call; the next call clamps
                        // it back.
                        fCurSpeed = fMinSpeed;
                    }
                }
            }
        }

        // The angles grow by the current speed on every call, with no time scaling. They keep
        // growing after the spin ends, so the disc and the slot markers keep turning at the last
        // speed, in opposite directions.
        ra1 += fCurSpeed;
        ra2 += (-fCurSpeed);
    }

    /// <summary>
    /// Nothing is drawn before Open or after Free. The group makes the layout rectangles relative
    /// to the window origin.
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
    /// 显示界面
    /// </summary>
    /// <param name="iWindowID"></param>
    private void ShowWindow(int iWindowID)
    {
        //显示背景
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        GUI.DrawTexture(guiRes.rects[18 + 8], guiRes.images[18 + 8]);

        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

        //显示文字
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.Label(guiRes.rects[36], "八卦阵法", CommonText.str24middleStyles[0]);

        #region 绘制八卦盘及文字
        // The disc and every slot marker use the same image, but ra1 and ra2 change with opposite
        // signs, so the markers counter-rotate against the disc.
        Graphics.DrawRotateTexture(guiRes.rects[1], ra1, guiRes.images[1]);
        //动态按钮
        for (int i = 0; i < rectProps.Length; i++)
        {
            Graphics.DrawRotateTexture(rectProps[i], ra2, guiRes.images[1]);//八卦点
            //动态显示文字
            GUI.Label(rectProps[i], aBaGuaNames[i], CommonText.str28middleStyles[10]);
        }
        #endregion

        #region 显示获取到的奖励
        //滚动完成后才进行其它操作
        if (isGetResult && (!isPlayingUE) && MagicWeaponManager.listFuBenRewards != null && MagicWeaponManager.listFuBenRewards.Count > 0)
        {
            // Rewards appear only when the spin has ended and AlreadyGetResult has confirmed the
            // result; StartPlaying clears isGetResult.
            for (int i = 0; i < MagicWeaponManager.listFuBenRewards.Count; i++)
            {
                // Only the first eight rewards get a slot. Null entries and ids of zero or less
                // leave their slot showing just the trigram name.
                if (i >= rectProps.Length || MagicWeaponManager.listFuBenRewards[i] == null || MagicWeaponManager.listFuBenRewards[i].iPropsId <= 0)
                {
                    continue;
                }

                //构造物品显示区域
                if (MagicWeaponManager.listFuBenRewards[i].texIcon != null)
                {
                    GUI.DrawTexture(rectProps[i], MagicWeaponManager.listFuBenRewards[i].texIcon);
                    // The quality ring is drawn over the icon, indexed directly by iQuality; when
                    // the icon is missing the ring is skipped too.
                    GUI.DrawTexture(rectProps[i], CommonTexture2.PropsColorBGCircle[MagicWeaponManager.listFuBenRewards[i].iQuality]);
                }

                //右上角new图片区分新获得的物品 
                if (MagicWeaponManager.listFuBenRewards[i].isNeed)
                {
                    // Time.time % 0.5 is below 0.25 for the first half of each half second, so the
                    // two marker frames swap every 0.25 seconds.
                    if (Time.time % 0.5f < 0.25f)
                    {
                        GUI.DrawTexture(rectProps[i], texNew[0]);
                    }
                    else
                    {
                        GUI.DrawTexture(rectProps[i], texNew[1]);
                    }
                }

                //注册点击事件
                if (GUI.Button(rectProps[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    // The id is stored first because GUIEvent receives only the event type.
                    iSelectPropsID = MagicWeaponManager.listFuBenRewards[i].iPropsId;
                    GUIEvent((byte)GUIEventType.ConformToAnimal);
                }
            }
        }
        #endregion

        #region 显示刷新按钮、金额
        // Each cost entry is matched by iType to its own label and button rectangles; entries of
        // other types draw nothing. Every paid type follows the same pattern. Below the required
        // player level, a gray button shows the unlock level and its click result is ignored.
        // Otherwise the button shows the cost and a currency icon chosen by iCostMoneyType. A
        // click when iLeftTime is 0 sends the matching ButNoTime event instead of a refresh.
        if (MagicWeaponManager.listRefreshCost != null)
        {
            for (int i = 0; i < MagicWeaponManager.listRefreshCost.Count; i++)
            {
                if (MagicWeaponManager.listRefreshCost[i].iType == (byte)EnumBaGuaButtonType.WanMeiShenBing)
                {
                    GUI.Label(guiRes.rects[45], string.Format("必出<color={0}>粉色</color>残片，剩余刷新<color={1}>{2}</color>次", CommonText.strTextColors[6], CommonText.strTextColors[1], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        GUI.Button(guiRes.rects[10], string.Format("{0}级开放", MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonStyle.buttonGrayStyle);
                    }

                    else
                    {
                        if (GUI.Button(guiRes.rects[10], "　" + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle5))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((byte)GUIEventType.RefreshWanMeiShenBingButNoTime);
                            }

                            else
                            {
                                GUIEvent((byte)GUIEventType.RefreshWanMeiShenBing);
                            }
                        }

                        GUI.DrawTexture(guiRes.rects[35 + 32], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    // Drawn at every player level, unlike the currency icon, which appears only on
                    // an unlocked button.
                    GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);
                }

                if (MagicWeaponManager.listRefreshCost[i].iType == (byte)EnumBaGuaButtonType.QianKunShenBing)
                {
                    GUI.Label(guiRes.rects[46], string.Format("必出<color={0}>金色</color>残片，剩余刷新<color={1}>{2}</color>次", CommonText.strTextColors[5], CommonText.strTextColors[1], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        GUI.Button(guiRes.rects[11], string.Format("{0}级开放", MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonStyle.buttonGrayStyle);
                    }

                    else
                    {
                        if (GUI.Button(guiRes.rects[11], "　" + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle5))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((byte)GUIEventType.RefreshQianKunShenBingButNoTime);
                            }

                            else
                            {
                                GUIEvent((byte)GUIEventType.RefreshQianKunShenBing);
                            }
                        }

                        GUI.DrawTexture(guiRes.rects[34 + 32], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    GUI.DrawTexture(guiRes.rects[16], guiRes.images[15]);
                }

                if (MagicWeaponManager.listRefreshCost[i].iType == (byte)EnumBaGuaButtonType.ChiXiaoShenBing)
                {
                    GUI.Label(guiRes.rects[47], string.Format("必出<color={0}>橙色</color>残片，剩余刷新<color={1}>{2}</color>次", CommonText.strTextColors[4], CommonText.strTextColors[1], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        GUI.Button(guiRes.rects[12], string.Format("{0}级开放", MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonStyle.buttonGrayStyle);
                    }

                    else
                    {
                        if (GUI.Button(guiRes.rects[12], "　" + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle5))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((byte)GUIEventType.RefreshChiXiaoShenBingButNoTime);
                            }

                            else
                            {
                                GUIEvent((byte)GUIEventType.RefreshChiXiaoShenBing);
                            }
                        }

                        GUI.DrawTexture(guiRes.rects[33 + 32], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    GUI.DrawTexture(guiRes.rects[17], guiRes.images[15]);
                }

                if (MagicWeaponManager.listRefreshCost[i].iType == (byte)EnumBaGuaButtonType.ZiYanShenBing)
                {
                    GUI.Label(guiRes.rects[48], string.Format("必出<color={0}>紫色</color>残片，剩余刷新<color={1}>{2}</color>次", CommonText.strTextColors[3], CommonText.strTextColors[1], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        GUI.Button(guiRes.rects[3], string.Format("{0}级开放", MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonStyle.buttonGrayStyle);
                    }

                    else
                    {
                        if (GUI.Button(guiRes.rects[3], "　" + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle5))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((byte)GUIEventType.RefreshZiYanShenBingButNoTime);
                            }

                            else
                            {
                                GUIEvent((byte)GUIEventType.RefreshZiYanShenBing);
                            }
                        }

                        GUI.DrawTexture(guiRes.rects[32 + 32], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                    GUI.DrawTexture(guiRes.rects[18], guiRes.images[15]);
                }


                // While free uses remain, the free entry takes the place of the paid all-parts
                // refresh. It draws on the same rectangles, 49 and 13, and sets isDrawFreeBtn so
                // the paid entry stays hidden.
                if (MagicWeaponManager.listRefreshCost[i].iType == (byte)EnumBaGuaButtonType.MianFei)
                {
                    if (MagicWeaponManager.listRefreshCost[i].iLeftTime > 0)
                    {
                        isDrawFreeBtn = true;
                        GUI.Label(guiRes.rects[49], string.Format("所有部位品质随机刷新\n剩余免费<color={0}>{1}</color>次", CommonText.strTextColors[1], MagicWeaponManager.listRefreshCost[i].iLeftTime), CommonText.str20leftStyles[10]);
                        if (GUI.Button(guiRes.rects[13], "免费刷新", CommonStyle.buttonStyle5))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((byte)GUIEventType.RefreshMianFeiButNoTime);
                            }
                            else
                            {
                                GUIEvent((byte)GUIEventType.RefreshMianFei);
                            }
                        }

                    }
                    else
                    {
                        isDrawFreeBtn = false;
                    }
                }

                // Drawn only when no free refresh is showing; see isDrawFreeBtn for how list order
                // decides which frame this reacts in.
                if (!isDrawFreeBtn && MagicWeaponManager.listRefreshCost[i].iType == (byte)EnumBaGuaButtonType.FeiDangJueSeDengJiJinBi)
                {
                    GUI.Label(guiRes.rects[49], "所有部位品质随机刷新", CommonText.str20leftStyles[10]);
                    if (MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel > PlayerManager.player.iLevel)
                    {
                        GUI.Button(guiRes.rects[13], string.Format("{0}级开放", MagicWeaponManager.listRefreshCost[i].iNeedPlayerLevel), CommonStyle.buttonGrayStyle);
                    }

                    else
                    {
                        if (GUI.Button(guiRes.rects[13], "　" + MagicWeaponManager.listRefreshCost[i].iCostValue, CommonStyle.buttonStyle5))
                        {
                            if (MagicWeaponManager.listRefreshCost[i].iLeftTime == 0)
                            {
                                GUIEvent((byte)GUIEventType.RefreshFeiDangJueSeDengJiJinBiButNoTime);
                            }
                            else
                            {
                                GUIEvent((byte)GUIEventType.RefreshFeiDangJueSeDengJiJinBi);
                            }
                        }

                        GUI.DrawTexture(guiRes.rects[29 + 32], CommonTexture2.EconomicIcon[MagicWeaponManager.listRefreshCost[i].iCostMoneyType]);
                    }
                }
            }
        }
        #endregion

        #region 显示开始闯阵
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[15]);
        // The remaining entry count is shown whether or not entry is currently possible.
        GUI.Label(guiRes.rects[51], string.Format("剩余闯阵次数：<color={0}>{1}</color>次", CommonText.strTextColors[1], MagicWeaponManager.iEnterFuBenTime), CommonText.str20leftStyles[10]);
        // Entry is clickable only when no spin is playing, rewards exist and the manager holds a
        // positive instance id. Otherwise a gray button is drawn and its click does nothing.
        if ((!isPlayingUE) && MagicWeaponManager.listFuBenRewards != null && MagicWeaponManager.listFuBenRewards.Count > 0 && MagicWeaponManager.iBaGuaFuBenID > 0)
        {
            if (GUI.Button(guiRes.rects[4], "闯阵", CommonStyle.buttonStyle))
            {
                GUIEvent((byte)GUIEventType.EnterBaGuaFuBen);
            }
        }
        else
        {
            GUI.Button(guiRes.rects[4], "闯阵", CommonStyle.buttonGrayStyle);
        }
        #endregion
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

    /// <summary>
    /// The event type is recorded on the GUI manager even when focus or input state then stops it
    /// from being handled.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            // The sound plays before the spin check, so events blocked during the spin still
            // click.
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);

            //如果在UE播放中，打开其他界面(不是关闭界面)会提示
            if (isPlayingUE && eventType != (byte)GUIEventType.Close)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "正在布阵，请稍安勿躁！", false));
                return;
            }

            // Closing goes through the GUI manager with this window's id rather than calling Close
            // directly.
            if (eventType == (byte)GUIEventType.Close)
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_BaGuaFuBenGUI);
            }

            #region 请求刷新
            else if (eventType == (byte)GUIEventType.RefreshWanMeiShenBing)
            {
                HandleRefreshBaGuaQuestion((byte)EnumBaGuaButtonType.WanMeiShenBing);
            }

            else if (eventType == (byte)GUIEventType.RefreshQianKunShenBing)
            {
                HandleRefreshBaGuaQuestion((byte)EnumBaGuaButtonType.QianKunShenBing);
            }

            else if (eventType == (byte)GUIEventType.RefreshChiXiaoShenBing)
            {
                HandleRefreshBaGuaQuestion((byte)EnumBaGuaButtonType.ChiXiaoShenBing);
            }

            else if (eventType == (byte)GUIEventType.RefreshZiYanShenBing)
            {
                HandleRefreshBaGuaQuestion((byte)EnumBaGuaButtonType.ZiYanShenBing);
            }

            else if (eventType == (byte)GUIEventType.RefreshMianFei)
            {
                HandleRefreshBaGuaQuestion((byte)EnumBaGuaButtonType.MianFei);
            }

            else if (eventType == (byte)GUIEventType.RefreshFeiDangJueSeDengJiJinBi)
            {
                HandleRefreshBaGuaQuestion((byte)EnumBaGuaButtonType.FeiDangJueSeDengJiJinBi);
            }

            else if (eventType == (byte)GUIEventType.RefreshWanMeiShenBingButNoTime || eventType == (byte)GUIEventType.RefreshQianKunShenBingButNoTime
                || eventType == (byte)GUIEventType.RefreshChiXiaoShenBingButNoTime || eventType == (byte)GUIEventType.RefreshZiYanShenBingButNoTime
                || eventType == (byte)GUIEventType.RefreshMianFeiButNoTime || eventType == (byte)GUIEventType.RefreshFeiDangJueSeDengJiJinBiButNoTime)
            {
                // All six no-uses events share one tip.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "剩余刷新次数不足！", CommonText.textColors[7], false));
            }
            #endregion

            else if (eventType == (byte)GUIEventType.EnterBaGuaFuBen)
            {
                // Enters the instance whose id the manager holds; the enter button is disabled
                // when that id is not positive.
                FubenManager.HandleLoginCheckpoint(true, MagicWeaponManager.iBaGuaFuBenID);
            }

            else if (eventType == (byte)GUIEventType.ConformToAnimal)
            {
                // Opens the item view for the slot chosen in ShowWindow, using iSelectPropsID.
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, iSelectPropsID);
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus gates both Action and the handling in GUIEvent.
        gdata.isFocus = ok;
    }
    /// <summary>
    /// 启动UE
    /// </summary>
    public void StartPlaying()
    {
        // Clearing isGetResult hides the rewards until AlreadyGetResult is called. The speed
        // restarts at the minimum and the accelerating phase starts again, while ra1 and ra2 keep
        // their current angles.
        isPlayingUE = true;
        isGetResult = false;
        fStarPlayUETime = Time.time;
        //设定最小速度
        fCurSpeed = fMinSpeed;
        isReachTheMaxSpeed = false;
    }

    /// <summary>
    /// 确认获取结果，准备画图
    /// </summary>
    public void AlreadyGetResult()
    {
        // Rewards are shown only once the spin has also ended.
        isGetResult = true;
    }

    private void HandleRefreshBaGuaQuestion(byte _Type)
    {
        // With no rewards listed, the refresh starts at once: the spin begins and the manager is
        // asked for rewards of this type. Otherwise a confirmation dialog is opened that carries
        // the type in a RefreshBaGuaQuestion, and nothing starts here.
        if (MagicWeaponManager.listFuBenRewards == null || MagicWeaponManager.listFuBenRewards.Count <= 0)
        {
            //如果一开始就没有点出奖励物品则可以刷新并播动画
            StartPlaying();
            MagicWeaponManager.InitFuBenReward(_Type);
            return;
        }

        else
        {
            RefreshBaGuaQuestion action = new RefreshBaGuaQuestion();
            action.SetData(_Type);
            QuestionGUI question = new QuestionGUI("是否重新布阵？", action);
            Control.guiManager.OpenGUI(question);
        }
    }
}
