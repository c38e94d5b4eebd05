/*
 * Drives the lucky-draw store window in Unity's immediate-mode GUI: Draw paints a ring of 24
 * reward slots from BusinessManager.LuckyStoreProps, the luck meter and the cost selectors, and
 * turns clicks into GUIEvent codes. A draw click marks a range of slots as shaking, starts the
 * monster's attack animation and calls StartLuckyLottery. UpdateLuckyLottery later records the
 * reply. Action, run each frame, waits for both that reply and a 2-second minimum before launching
 * the fly-to effect, then after 1.2 seconds either sends the next auto-roll request or returns to
 * idle. The flags isPassWaitTime, isLuckyGetResult, isIconoFlying and isAutoRoll carry this state
 * between those methods; Init must run before Draw, and Close frees the resources so the window
 * stops drawing.
 */
using UnityEngine;

public class LuckyStoreGUI : IGUI
{
    /// <summary>
    /// Seconds elapsed in the current package-button flash; FlashTheBtnName advances it by
    /// Time.deltaTime and resets it to 0 when a flash starts or ends.
    /// </summary>
    private float fStartFlashTime;

    private GUIResource guiRes;
    private GuiData gdata;
    
    /// <summary>
    /// Number of reward slots on the board; it sizes both rect arrays and is the wrap length for
    /// the 1-based shaking range, so it must match the 24 REWARD rects copied in Init.
    /// </summary>
    private int iLuckyRewardCount = 24;
    private Rect[] rectLuckyRewards;
    private Rect[] rectLuckyRewardNames;

    /// <summary>
    /// Passed to StartLuckyLottery as currency code 0 when true and 1 when false, and drawn as
    /// which checkbox is ticked.
    /// </summary>
    private bool isSelectDiamond; //默认为 false,钻石为 true
    private Texture2D texSelect;
    private Texture2D texUnSelect;

    /// <summary>
    /// Null until SetModelToShow runs; ShowWindow and FreeModelView check it before use.
    /// </summary>
    private ModelView modelView;
    private GameObject monster;

    private GUIStyle packageBtStyle;
    
    /// <summary>
    /// Set when a filled slot is clicked, just before the VIEW event passes it to InitSelectProps.
    /// </summary>
    private int iSelectPropsID;

    /// <summary>
    /// 1-based inclusive range of slots that shake during a draw; when iMinShakingPos is larger
    /// than iMaxShakingPos the range wraps past slot 24 back to slot 1 (see the DRAW case in
    /// GUIEvent).
    /// </summary>
    private int iMinShakingPos;
    private int iMaxShakingPos;
    private bool isShakingIcon;

    private Props stopPosProps = new Props();

    /// <summary>
    /// Result of the last lottery reply and its luck multiplier, stored by UpdateLuckyLottery and
    /// read by Action when the fly effect starts.
    /// </summary>
    private bool isProtocolSuccess;
    private float fGetYuanNengCrit;
    /// <summary>
    /// Time.time of the last single-draw click; Action lets isPassWaitTime become true only once
    /// luckyWaitTime seconds have passed since it, unless auto-roll is on.
    /// </summary>
    private float luckyStoreClickTime;
    private float luckyWaitTime = 2.0f;
    /// <summary>
    /// Starts true so the window accepts clicks before any draw; isGUIEnable refuses every event
    /// while it is false.
    /// </summary>
    private bool isPassWaitTime = true;
    private bool isLuckyGetResult;

    /// <summary>
    /// Marks when Action launched the fly effect; after fIconFlyTime seconds the draw cycle ends or
    /// the next auto-roll request goes out.
    /// </summary>
    private float fBeginFlyTime;
    private float fIconFlyTime = 1.2f;
    private bool isIconoFlying;

    /// <summary>
    /// Ten-draw state: luckyAutoCountLeft counts down from luckyAutoCount, one step per request
    /// sent, and the ten-draw button shows luckyAutoCount minus it as the current draw number.
    /// </summary>
    private bool isAutoRoll;
    private int luckyAutoCount = 10;
    private int luckyAutoCountLeft;

    private string strLuckyTips;
    private string strLuckyDes;

    /// <summary>
    /// The package-button flash lasts fFlashTime seconds, split into slots of fFlashSpace; five
    /// 0.15-second slots fill the 0.75 seconds, alternating pressed and normal backgrounds.
    /// </summary>
    private bool isFlashing;
    private float fFlashTime = 0.75f;
    private float fFlashSpace = 0.15f;

    public LuckyStoreGUI()
    {

    }

    public void SetGUIResourceList()
    {
        // Registers the window's resource with the GUI manager; guiRes is created in Init, so this
        // adds a real entry only when called after Init.
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        // The window starts hidden; Open sets isShow, and Draw checks both gdata and isShow.
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_LuckyStoreGUI;

        // Window position and size are taken from the loaded GUI resource.
        guiRes = new GUIResource("LuckyStoreGUI", true);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Package-button style: normal and onNormal use the same up texture and active uses the
        // down texture; FlashTheBtnName swaps normal.background between them, and Free unloads all
        // three.
        packageBtStyle = new GUIStyle();
        packageBtStyle.normal.textColor = CommonText.textColors[(int)TEXT_COLOR.TC_WHITE];
        packageBtStyle.normal.background = (Texture2D)Resources.Load("UI/ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.active.textColor = CommonText.textColors[(int)TEXT_COLOR.TC_BLACK];
        packageBtStyle.active.background = (Texture2D)Resources.Load("UI/ui_anniu23_down", typeof(Texture2D));
        packageBtStyle.onNormal.textColor = CommonText.textColors[(int)TEXT_COLOR.TC_BLACK];
        packageBtStyle.onNormal.background = (Texture2D)Resources.Load("UI/ui_anniu23_up", typeof(Texture2D));
        packageBtStyle.alignment = TextAnchor.MiddleCenter;
        packageBtStyle.font = CommonFont.commonFont;
        packageBtStyle.fontSize = CommonFont.Size20;

        // The checked option is drawn as texSelect on top of texUnSelect.
        texSelect = guiRes.images[(int)LuckyStoreGUIImagePos.SELECT];
        texUnSelect = guiRes.images[(int)LuckyStoreGUIImagePos.UNSELECT_BG];

        strLuckyTips = "正在拼命为您夺取宝物！请耐心等待.";

        strLuckyDes = string.Format("传说在<龙渊古地>的地下深处，有一只世代守护着星界宝库的吞天神兽。\n\n" +
            "若想获得当中的宝物，必须使用[<color={0}>幸运币</color>]或[<color={1}>钻石</color>]驱使神兽进行夺宝。\n\n" +
            "每次夺宝成功可能会额外获得幸运值，幸运暴击时幸运值将" +
            "翻倍！当幸运值爆满时，将激活幸运宝箱获得丰厚奖励！", CommonText.strTextColors[(int)TEXT_COLOR.TC_YELLOW],
            CommonText.strTextColors[(int)TEXT_COLOR.TC_BLUE]);

        // Slot rects are copied in slot order, so index i is slot i+1; that is also the index used
        // into BusinessManager.LuckyStoreProps and equals the 1-based stop position minus one.
        rectLuckyRewards = new Rect[iLuckyRewardCount];
        rectLuckyRewards[0] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD1];
        rectLuckyRewards[1] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD2];
        rectLuckyRewards[2] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD3];
        rectLuckyRewards[3] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD4];
        rectLuckyRewards[4] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD5];
        rectLuckyRewards[5] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD6];
        rectLuckyRewards[6] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD7];
        rectLuckyRewards[7] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD8];
        rectLuckyRewards[8] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD9];
        rectLuckyRewards[9] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD10];
        rectLuckyRewards[10] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD11];
        rectLuckyRewards[11] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD12];
        rectLuckyRewards[12] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD13];
        rectLuckyRewards[13] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD14];
        rectLuckyRewards[14] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD15];
        rectLuckyRewards[15] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD16];
        rectLuckyRewards[16] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD17];
        rectLuckyRewards[17] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD18];
        rectLuckyRewards[18] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD19];
        rectLuckyRewards[19] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD20];
        rectLuckyRewards[20] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD21];
        rectLuckyRewards[21] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD22];
        rectLuckyRewards[22] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD23];
        rectLuckyRewards[23] = guiRes.rects[(int)LuckyStoreGUIRectPos.REWARD24];

        rectLuckyRewardNames = new Rect[iLuckyRewardCount];
        // Each name strip is 20*scaleY high and starts 26*scaleY above the slot's bottom. With
        // scaleY 1, a slot at y 100 with height 80 gets a strip from y 154 to 174, which is 6
        // pixels above the slot's lower edge.
        for (int i = 0; i < iLuckyRewardCount; i++)
        {
            rectLuckyRewardNames[i] = new Rect(rectLuckyRewards[i].x, rectLuckyRewards[i].y +
                rectLuckyRewards[i].height - 26 * Utils.scaleY, rectLuckyRewards[i].width, 20 * Utils.scaleY);
        }

        // Requests the monster model under this GUI's id, with its model name, display label and a
        // size of 0.2.
        ModelViewSync data = new ModelViewSync();
        data.iInGUI = GUIDef.GUI_LuckyStoreGUI;
        data.strModelName = "gw_lieyanmolong";
        data.strName = "守护圣兽";
        data.fSize = 0.2f;

        Control.assetManager.SetActorBornAsset(data);
    }

	//***将模型指向物体
	public void SetModelToShow(GameObject obj)
	{
		// Keeps the given object and starts its looping run animation. It then builds a ModelView
		// that renders the object into a 1024x1024 buffer sized to the MODEL_BG rect, which
		// ShowWindow draws as a texture.
		monster = obj;
        Utils.PlayAniamtion(monster, "gw_lieyanmolong_paobu2", WrapMode.Loop);
        float oX = guiRes.rects[(int)LuckyStoreGUIRectPos.MODEL_BG].x;
        float oY = guiRes.rects[(int)LuckyStoreGUIRectPos.MODEL_BG].y;
        modelView = new ModelView(new Rect(oX, oY, guiRes.rects[(int)LuckyStoreGUIRectPos.MODEL_BG].width, 
            guiRes.rects[(int)LuckyStoreGUIRectPos.MODEL_BG].height), monster, 2.8f, ViewMode.RenderBufferMode, 
            0.5f, 1024, 1024);
	}

    /// <summary>
    /// True plays the looping attack clip while a draw runs; false returns to the looping run clip
    /// that SetModelToShow starts with.
    /// </summary>
    private void PlayAnimation(bool isStart)
    {
        if (isStart)
        {
            Utils.PlayAniamtion(monster, "gw_lieyanmolong_shifa3_dz1", WrapMode.Loop);
        }
        else
        {
            Utils.PlayAniamtion(monster, "gw_lieyanmolong_paobu2", WrapMode.Loop);
        }
    }

    /// <summary>
    /// Frees the render view and destroys the model object; does nothing if SetModelToShow never
    /// ran.
    /// </summary>
    private void FreeModelView()
    {
        if (modelView != null)
        {
            modelView.Free();
            Object.Destroy(monster);
        }
    }

    /// <summary>
    /// Releases what Init and the draw effects acquired: gdata is nulled first so Draw stops
    /// painting, then the GUI resource, the three button textures, the store data held by the
    /// business manager, the fly effects and the model.
    /// </summary>
    private void Free()
    {
        //重要！！释放资源
        gdata = null;

        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        //用完后，释放图片资源
        Resource.FreeIcon("ui_yuanhua_shangcheng");
        Resources.UnloadAsset(packageBtStyle.normal.background);
        Resources.UnloadAsset(packageBtStyle.active.background);
        Resources.UnloadAsset(packageBtStyle.onNormal.background);
        packageBtStyle = null;

        Control.businessManager.FreeLuckyStoreDarta();

        //释放掉特效面板
        Graphics.FreeFlyIconAndString();
        //释放掉模型资源
        FreeModelView();
    }

    public void Open()
    {
        // Only changes visibility; Init must have run first, or gdata is null.
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    //当前游戏状态下的行动逻辑处理.
    public void Action()
    { 
        // During auto-roll the 2-second wait is skipped; otherwise it clears luckyWaitTime seconds
        // after the click. Example: a click at Time.time 10.0 and a reply at 10.5 start the fly
        // effect on the first frame at or after 12.0.
        if (isAutoRoll && isPassWaitTime == false)
        {
            isPassWaitTime = true;
        }
        else if (isPassWaitTime == false && (Time.time - luckyStoreClickTime) >= luckyWaitTime)
        {
            isPassWaitTime = true;
        }

        // Both the wait and the reply are needed before the effect starts; clearing
        // isLuckyGetResult here makes this block run once per reply.
        if (isPassWaitTime == true && isLuckyGetResult == true)
        {
            isLuckyGetResult = false;
            isIconoFlying = true;
            fBeginFlyTime = Time.time;

            if (isProtocolSuccess == true && BusinessManager.luckyStoreBaseData != null && BusinessManager.LuckyStoreProps != null)
            {
                // iCurStopLuckyPos is 1-based, so a stop at slot 5 uses index 4 of both
                // LuckyStoreProps and rectLuckyRewards; the won item's icon flies from its slot to
                // LUCKY_BG.
                int iStopPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos;
                if (iStopPos <= BusinessManager.LuckyStoreProps.Count && BusinessManager.LuckyStoreProps[iStopPos - 1] != null)
                {
                    Graphics.AddIconReadyToFly(rectLuckyRewards[iStopPos - 1], guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKY_BG],
                        BusinessManager.LuckyStoreProps[iStopPos - 1].strPictureName, null, 0.5f, 0.5f, 0.4f, 1.3f);
                }

                // A multiplier above 1 shows the crit text and image; a value of 2 reads 幸运值x2倍,
                // and a value of exactly 1 shows nothing.
                if (fGetYuanNengCrit > 1.0)
                {
                    Graphics.AddStringReadyToFly(string.Format("幸运值x{0}倍", fGetYuanNengCrit), gdata, guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKY_CRIT_TEXT],
                        2.0f, -1, CommonText.str20leftStyles[(int)TEXT_COLOR.TC_ORANGE]);

                    Graphics.AddIconReadyToFly(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKY_CRIT], guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKY_CRIT], 
                        null, guiRes.images[(int)LuckyStoreGUIImagePos.LUCKY_CRIT], 0.8f, 0.1f, 1.5f, 2.0f);
                }
            }
        }

        // The cycle ends after fIconFlyTime (1.2 s). In auto-roll, each pass here spends one count
        // and sends the next request while the count is still at least 0. Ten requests go out in
        // all, at counts 9 (from REPEAT) down to 0, and the pass that drops the count to -1 ends
        // auto-roll.
        if (isIconoFlying == true && Time.time - fBeginFlyTime >= fIconFlyTime)
        {
            isIconoFlying = false;
            if (isAutoRoll == true)
            {
                isShakingIcon = true;

                luckyAutoCountLeft--;
                if (luckyAutoCountLeft >= 0)
                {
                    // Currency code 0 spends diamonds and 1 spends lucky coins, following
                    // isSelectDiamond; the batch id comes from the current base data.
                    if (isSelectDiamond)
                    {
                        Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 0, null);
                    }
                    else
                    {
                        Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 1, null);
                    }
                    PlayAnimation(true);
                }
                else
                {
                    isAutoRoll = false;
                    isShakingIcon = false;

                    PlayAnimation(false);
                }
            }
            else
            {
                isShakingIcon = false;

                PlayAnimation(false);
            }
        }

        // Runs every frame, but only changes the button while a flash started by
        // UpdateLuckyLottery is active.
        FlashTheBtnName((int)LuckyStoreGUIFlashTime.CONTINUOUS);
    }

    public void Draw()
    {
        // gdata is null after Close, so nothing is drawn once the window has been freed.
        if (gdata != null && gdata.isShow == true)
        {
            ShowWindow();
        }
    }

    /// <summary>
    /// Paints from back to front; each GUI.Button call both draws and reports a click in the same
    /// pass, so a click goes straight to GUIEvent.
    /// </summary>
    private void ShowWindow()
    {
        //背景光
        GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.BACKGROUND1], guiRes.images[(int)LuckyStoreGUIImagePos.BACKGROUND1]);
        GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.RANG_BIANSHU], guiRes.images[(int)LuckyStoreGUIImagePos.RANG_BIANSHU]);

        //规则描述
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)LuckyStoreGUIRectPos.DESBG], guiRes.images[(int)LuckyStoreGUIImagePos.DESBG], 20);
        GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.DES], strLuckyDes, CommonText.str20upperleftStyles[(int)TEXT_COLOR.TC_LIGHTWHITE]);

        // After the package event, the rest of the window is skipped for this frame.
        if (MyGUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.PACKAGE], "　背包", packageBtStyle))
        {
            GUIEvent((int)LuckyStoreGUIButtonEvent.HUOBAO);
            return;
        }

        if (MyGUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYLOGBT], "幸运轨迹", CommonStyle.buttonStyle41))
        {
            GUIEvent((int)LuckyStoreGUIButtonEvent.LUCKYLOG);
        }

        GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.MODEL_BG], guiRes.images[(int)LuckyStoreGUIImagePos.MODEL_BG]);
        // Show renders the model, and its RenderTarget is drawn over the background when one
        // exists.
        if (modelView != null)
        {
            modelView.Show();

            if (modelView.RenderTarget)
            {
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.MODEL_BG], modelView.RenderTarget);
            }
        }

        // While a draw is in progress, the angle grows by 400 per second of Time.time.
        if (isShakingIcon == true)
        {
            float iAngle = Time.time * 20 * 20;
            Graphics.DrawRotateTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.WEIHU], iAngle, guiRes.images[(int)LuckyStoreGUIImagePos.WEIHU]);
        }

        // For each slot: an empty frame, then for a filled entry a square colored by iQuality, the
        // icon, the stack count and a shortened name; a transparent button over the whole slot
        // opens the item view.
        for (int i = 0; i < rectLuckyRewards.Length; i++)
        {
            //背景框
            GUI.DrawTexture(rectLuckyRewards[i], guiRes.images[(int)LuckyStoreGUIImagePos.REWARD_BG_TRANS]);

            if (BusinessManager.LuckyStoreProps != null && BusinessManager.LuckyStoreProps[i] != null)
            {
                //先绘制背景色块
                int iPropsColor = BusinessManager.LuckyStoreProps[i].iQuality;
                GUI.DrawTexture(rectLuckyRewards[i], CommonTexture2.PropsColorBGSquare[iPropsColor]);

                //然后绘制道具图标
                if (BusinessManager.LuckyStoreProps[i].texPicture != null)
                {
                    int iShowPos = i + 1;
                    // Tests the 1-based slot number against the shaking range. A plain range such
                    // as 3 to 7 shakes slots 3 through 7. A wrapped range such as 23 to 3 shakes
                    // slots numbered at least 23 or at most 3, i.e. 23, 24, 1, 2, 3.
                    if (iMinShakingPos < iMaxShakingPos)
                    {
                        if (iShowPos >= iMinShakingPos && iShowPos <= iMaxShakingPos && isShakingIcon == true)
                        {
                            Graphics.DrawShockTexture(rectLuckyRewards[i], BusinessManager.LuckyStoreProps[i].texPicture, 0f, 10f);
                            Graphics.DrawFlashTexture(rectLuckyRewards[i], CommonTexture2.SelectFrameSquare);
                        }
                        else
                        {
                            GUI.DrawTexture(rectLuckyRewards[i], BusinessManager.LuckyStoreProps[i].texPicture);
                        }
                    }
                    else
                    {
                        if ((iShowPos >= iMinShakingPos || iShowPos <= iMaxShakingPos) && isShakingIcon == true)
                        {
                            Graphics.DrawShockTexture(rectLuckyRewards[i], BusinessManager.LuckyStoreProps[i].texPicture, 0f, 10f);
                            Graphics.DrawFlashTexture(rectLuckyRewards[i], CommonTexture2.SelectFrameSquare);
                        }
                        else
                        {
                            GUI.DrawTexture(rectLuckyRewards[i], BusinessManager.LuckyStoreProps[i].texPicture);
                        }
                    }
                }

                // A stack count above 1 is drawn twice in gray, offset one pixel up-left and one
                // down-right, then in white on top, which gives the number an outline.
                if (BusinessManager.LuckyStoreProps[i].iCurStack > 1)
                {
                    string strStack = "x" + BusinessManager.LuckyStoreProps[i].iCurStack;
                    GUI.Label(new Rect(rectLuckyRewards[i].x - 1, rectLuckyRewards[i].y - 1, rectLuckyRewards[i].width, rectLuckyRewards[i].height),
                        strStack, CommonText.str22middleStyles[(int)TEXT_COLOR.TC_GRAY]);
                    GUI.Label(new Rect(rectLuckyRewards[i].x + 1, rectLuckyRewards[i].y + 1, rectLuckyRewards[i].width, rectLuckyRewards[i].height),
                        strStack, CommonText.str22middleStyles[(int)TEXT_COLOR.TC_GRAY]);
                    GUI.Label(rectLuckyRewards[i], strStack, CommonText.str22middleStyles[(int)TEXT_COLOR.TC_WHITE]);
                }

                string strName = BusinessManager.LuckyStoreProps[i].strName;
                // Names longer than 5 characters keep their first 4 characters plus two dots, so a
                // 6-character name shows as 4 characters and ".."; a 5-character name is shown
                // whole.
                if (strName.Length > 5)
                {
                    strName = strName.Substring(0, 4);
                    strName += "..";
                }
                
                GUI.DrawTexture(rectLuckyRewards[i], CommonTexture2.NumBG);
                MyGUI.Label(rectLuckyRewardNames[i], strName, CommonText.str14middleStyles[iPropsColor]);
            }

            // Clicks on empty slots are ignored; the props id is stored before the VIEW event
            // reads it.
            if (GUI.Button(rectLuckyRewards[i], string.Empty, CommonStyle.rectEmptyButtonStyle) &&
                BusinessManager.LuckyStoreProps != null && BusinessManager.LuckyStoreProps[i] != null)
            {
                iSelectPropsID = BusinessManager.LuckyStoreProps[i].iPropsId;
                GUIEvent((int)LuckyStoreGUIButtonEvent.VIEW);
            }
        }

        //原能图片
        GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_BG], guiRes.images[(int)LuckyStoreGUIImagePos.YUANENG_BG]);

        if (BusinessManager.luckyStoreBaseData != null)
        {
            // When the meter is full, a shaking trigger button claims the lucky box through
            // LUCKYREWARD; otherwise a small button only previews the box rewards.
            if (BusinessManager.luckyStoreBaseData.iCurYuanNeng >= BusinessManager.luckyStoreBaseData.iMaxYuanNeng)
            {
                Graphics.DrawShockTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENGBT], guiRes.images[(int)LuckyStoreGUIImagePos.YUANENGBT_TRIGGER], 1.5f, 10f);
                if (GUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENGBT], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    GUIEvent((int)LuckyStoreGUIButtonEvent.LUCKYREWARD);
                }
            } 
            else
            {
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENGBT_LITTLE], guiRes.images[(int)LuckyStoreGUIImagePos.YUANENGBT_LITTLE]);
                if (GUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENGBT_LITTLE], string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    GUIEvent((int)LuckyStoreGUIButtonEvent.PICKREWARD);
                }
            }

            //进度条背景
            GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TR_BG], guiRes.images[(int)LuckyStoreGUIImagePos.YUANENG_TR_BG]);

            // Progress fill: the group is clipped to width * fPer while the texture inside keeps
            // its full width, so the bar is cropped rather than squeezed. Example: 30 of 120 gives
            // 0.25 and shows the left quarter.
            float fPer = BusinessManager.luckyStoreBaseData.iCurYuanNeng / (float)BusinessManager.luckyStoreBaseData.iMaxYuanNeng;
            GUI.BeginGroup(new Rect(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TR].x, guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TR].y,
                guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TR].width * fPer, guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TR].height));
            GUI.DrawTexture(new Rect(0, 0, guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TR].width,
                guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TR].height), guiRes.images[(int)LuckyStoreGUIImagePos.YUANENG_TR]);
            GUI.EndGroup();

            //进度条文字说明
            MyGUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.YUANENG_TEXT], BusinessManager.luckyStoreBaseData.iCurYuanNeng + "/" +
                BusinessManager.luckyStoreBaseData.iMaxYuanNeng, CommonText.str22middleStyles[(int)TEXT_COLOR.TC_WHITE]);

            // Three cost layouts. When both a diamond cost and a coin item exist, the two options
            // appear side by side; when only one exists, it is shown in the ALONE rects; when
            // neither exists, no selector is drawn.
            if (BusinessManager.luckyStoreBaseData.iCostDiamond > 0 && BusinessManager.luckyStoreBaseData.costProps != null)
            {
                //钻石
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.DIAMOND_BG], guiRes.images[(int)LuckyStoreGUIImagePos.SELECT_BG]);
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.DIAMOND_CHECKBOX], texUnSelect);
                if (isSelectDiamond == true)
                {
                    GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.DIAMOND_CHECKBOX], texSelect);
                }
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.DIAMOND_ICON], CommonTexture2.EconomicIcon[(int)ECONOMIC_POS.DIAMOND]);

                // The cost turns red when the player's diamonds are below the per-draw cost, e.g.
                // 80 held against a cost of 100.
                if (PlayerManager.player.iDiamond >= BusinessManager.luckyStoreBaseData.iCostDiamond)
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.DIAMOND_NUM],
                        string.Format("{0}/次", BusinessManager.luckyStoreBaseData.iCostDiamond), CommonText.str20middleStyles[(int)TEXT_COLOR.TC_WHITE]);
                }
                else
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.DIAMOND_NUM],
                        string.Format("{0}/次", BusinessManager.luckyStoreBaseData.iCostDiamond), CommonText.str20middleStyles[(int)TEXT_COLOR.TC_RED]);
                }

                if (GUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.DIAMOND_BG], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)LuckyStoreGUIButtonEvent.DIAMOND);
                }

                //幸运币
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYDIAMOND_BG], guiRes.images[(int)LuckyStoreGUIImagePos.SELECT_BG]);
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYDIAMOND_CHECKBOX], texUnSelect);
                if (isSelectDiamond == false)
                {
                    GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYDIAMOND_CHECKBOX], texSelect);
                }

                if (BusinessManager.luckyStoreBaseData.costProps.texPicture != null)
                {
                    GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYDIAMOND_ICON], BusinessManager.luckyStoreBaseData.costProps.texPicture);
                }

                // The coin label shows iMaxStack/iCurStack and turns red when iMaxStack is below
                // iCurStack; UpdateLuckyLottery lowers iMaxStack by iCurStack after each
                // successful coin draw.
                if (BusinessManager.luckyStoreBaseData.costProps.iMaxStack >= BusinessManager.luckyStoreBaseData.costProps.iCurStack)
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYDIAMOND_NUM],
                        BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack,
                        CommonText.str20middleStyles[(int)TEXT_COLOR.TC_WHITE]);
                }
                else
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYDIAMOND_NUM], 
                        BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack,
                        CommonText.str20middleStyles[(int)TEXT_COLOR.TC_RED]);
                }

                if (GUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.LUCKYDIAMOND_BG], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)LuckyStoreGUIButtonEvent.LUCKYDIAMOND);
                }
            }

            if (BusinessManager.luckyStoreBaseData.iCostDiamond > 0 && BusinessManager.luckyStoreBaseData.costProps == null)
            {
                //钻石
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_BG], guiRes.images[(int)LuckyStoreGUIImagePos.SELECT_BG]);
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_CHECKBOX], texUnSelect);
                if (isSelectDiamond == true)
                {
                    GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_CHECKBOX], texSelect);
                }
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_ICON], CommonTexture2.EconomicIcon[(int)ECONOMIC_POS.DIAMOND]);

                if (PlayerManager.player.iDiamond >= BusinessManager.luckyStoreBaseData.iCostDiamond)
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_NUM],
                        BusinessManager.luckyStoreBaseData.iCostDiamond + string.Empty, CommonText.str20middleStyles[(int)TEXT_COLOR.TC_WHITE]);
                }
                else
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_NUM],
                        BusinessManager.luckyStoreBaseData.iCostDiamond + string.Empty, CommonText.str20middleStyles[(int)TEXT_COLOR.TC_RED]);
                }

                if (GUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_BG], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)LuckyStoreGUIButtonEvent.DIAMOND);
                }
            }

            if (BusinessManager.luckyStoreBaseData.iCostDiamond <= 0 && BusinessManager.luckyStoreBaseData.costProps != null)
            {
                //幸运币
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_BG], guiRes.images[(int)LuckyStoreGUIImagePos.SELECT_BG]);
                GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_CHECKBOX], texUnSelect);
                if (isSelectDiamond == false)
                {
                    GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_CHECKBOX], texSelect);
                }

                if (BusinessManager.luckyStoreBaseData.costProps.texPicture != null)
                {
                    GUI.DrawTexture(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_ICON], BusinessManager.luckyStoreBaseData.costProps.texPicture);
                }

                if (BusinessManager.luckyStoreBaseData.costProps.iMaxStack >= BusinessManager.luckyStoreBaseData.costProps.iCurStack)
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_NUM],
                        BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack,
                        CommonText.str20middleStyles[(int)TEXT_COLOR.TC_WHITE]);
                }
                else
                {
                    GUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_NUM],
                        BusinessManager.luckyStoreBaseData.costProps.iMaxStack + "/" + BusinessManager.luckyStoreBaseData.costProps.iCurStack,
                        CommonText.str20middleStyles[(int)TEXT_COLOR.TC_RED]);
                }

                if (GUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.ALONE_BG], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)LuckyStoreGUIButtonEvent.LUCKYDIAMOND);
                }
            }

            //单抽按钮
            if (MyGUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.PICKSINGLEBT], "抽1次", CommonStyle.buttonStyle))
            {
                GUIEvent((int)LuckyStoreGUIButtonEvent.DRAW);
            }

            //10抽按钮
            if(isAutoRoll == true)
            {
                MyGUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.PICKATEN], string.Format("第{0}抽", luckyAutoCount - luckyAutoCountLeft), CommonStyle.buttonGrayStyle);
            }
            else if (MyGUI.Button(guiRes.rects[(int)LuckyStoreGUIRectPos.PICKATEN], "抽10次", CommonStyle.buttonStyle))
            {
                GUIEvent((int)LuckyStoreGUIButtonEvent.REPEAT);
            }

            // A positive iLeftTime shows the closing countdown; otherwise the next-round countdown
            // is shown if it is running. Each label appears only while its timer event reports
            // time left.
            if (BusinessManager.luckyStoreBaseData.iLeftTime > 0)
            {
                if (BusinessManager.luckyStoreBaseData.leftTimeEvent != null && BusinessManager.luckyStoreBaseData.leftTimeEvent.GetSurplusTime() > 0)
                {
                    MyGUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.COUNTDOWN_PASSED], 
                        "距离宝库关闭时间还剩：" + Utils.GetTime2(BusinessManager.luckyStoreBaseData.leftTimeEvent.GetSurplusTime()), 
                        CommonText.str16middleStyles[(int)TEXT_COLOR.TC_WHITE]);
                }
            }
            else
            {
                if (BusinessManager.luckyStoreBaseData.iNextRoundTime > 0 && BusinessManager.luckyStoreBaseData.nextRoundTimeEvent != null &&
                    BusinessManager.luckyStoreBaseData.nextRoundTimeEvent.GetSurplusTime() > 0)
                {
                    MyGUI.Label(guiRes.rects[(int)LuckyStoreGUIRectPos.COUNTDOWN_PASSED],
                        "宝库将于" + Utils.GetTime2(BusinessManager.luckyStoreBaseData.nextRoundTimeEvent.GetSurplusTime()) + "后开启！",
                        CommonText.str16middleStyles[(int)TEXT_COLOR.TC_WHITE]);
                }
            }

            // Fly effects queued by Action are drawn last so they sit on top, and only while base
            // data exists.
            Graphics.DrawFlyIcon();
            Graphics.DrawFlyString();
        }
    }

    /// <summary>
    /// Applies the same focus-and-input check that GUIEvent performs inline.
    /// </summary>
    private bool IsToogleBtnEnable()
    {
        //如果窗口获取焦点,且没有弹出菜单
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            return true;
        }
        return false;
    }

    public int CurrentClickButton()
    {
        return (int)UIButtonEvent.UBTEVENT_NONE;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {}

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Refuses every event while a single draw is within its wait or a ten-draw is running, and
    /// shows a 2-second tip; this keeps a second draw from starting in the middle of an animation.
    /// </summary>
    public bool isGUIEnable()
    {
        if (isPassWaitTime == false || isAutoRoll == true)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, strLuckyTips, CommonText.textColors[(int)TEXT_COLOR.TC_LIGHTRED]));
            return false;
        }

        return true;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded even when the focus or input check then rejects the click.
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            if (isGUIEnable() == false)
            {
                return;
            }

            switch (eventType)
            {
                case (int)LuckyStoreGUIButtonEvent.HUOBAO:
                    PackageGUI packageGui = new PackageGUI(true, 2);
                    PlayerEquipGUI playerEquipGui = new PlayerEquipGUI(0, 0);
                    Control.guiManager.OpenGUI(new FullScreenGUI(playerEquipGui, packageGui));
                    break;
                case (int)UIButtonEvent.UBTEVENT_FINISH:
                    break;
                case (int)LuckyStoreGUIButtonEvent.DIAMOND:
                    isSelectDiamond = true;
                    break;
                case (int)LuckyStoreGUIButtonEvent.LUCKYDIAMOND:
                    isSelectDiamond = false;
                    break;
                case (int)LuckyStoreGUIButtonEvent.DRAW:
                    isLuckyGetResult = false;
                    isPassWaitTime = false;
                    luckyStoreClickTime = Time.time;

                    isShakingIcon = true;

                    // The shaking range starts at the slot after the last stop and spans
                    // iLuckyStoreMaxStep slots, wrapping past 24. Example: a last stop of 22 and a
                    // max step of 5 give 23 to 27, and 27 wraps to 3, so the range is 23-24 then
                    // 1-3; a last stop of 24 starts the range at slot 1.
                    iMinShakingPos = BusinessManager.luckyStoreBaseData.iCurStopLuckyPos + 1;
                    if (iMinShakingPos > iLuckyRewardCount)
                    {
                        iMinShakingPos = 1;
                    }

                    iMaxShakingPos = iMinShakingPos + BusinessManager.luckyStoreBaseData.iLuckyStoreMaxStep - 1;
                    if (iMaxShakingPos > iLuckyRewardCount)
                    {
                        iMaxShakingPos -= iLuckyRewardCount;
                    }
                    Debuger.LogError("抖动区间：" + iMinShakingPos + "--" + iMaxShakingPos);

                    if (isSelectDiamond)
                    {
                        Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 0, null);
                    }
                    else
                    {
                        Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 1, null);
                    }
                    PlayAnimation(true);
                    break;
                // Ten-draw: all 24 slots shake, and the count is set to 10 and spent once for this
                // first request; Action sends the remaining requests.
                case (int)LuckyStoreGUIButtonEvent.REPEAT:
                    isAutoRoll = true;
                    luckyAutoCountLeft = luckyAutoCount;

                    isShakingIcon = true;
                    iMinShakingPos = 1;
                    iMaxShakingPos = 24;

                    luckyAutoCountLeft--;
                    if (isSelectDiamond)
                    {
                        Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 0, null);
                    }
                    else
                    {
                        Control.businessManager.StartLuckyLottery(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, 1, null);
                    }
                    PlayAnimation(true);
                    break;
                case (int)LuckyStoreGUIButtonEvent.PICKREWARD:
                    Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(BusinessManager.aLuckyBoxRewards, "幸运宝箱"));
                    break;
                case (int)LuckyStoreGUIButtonEvent.VIEW:
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,
                        true, -1, iSelectPropsID, -1, null, new EnumMenu[] { });
                    break;
                case (int)LuckyStoreGUIButtonEvent.LUCKYLOG:
                    Control.guiManager.OpenGUI(new LuckyLogGUI());
                    break;
                case (int)LuckyStoreGUIButtonEvent.LUCKYREWARD:
                    Control.businessManager.GetLuckyBox(true, BusinessManager.luckyStoreBaseData.iCurLuckyPiCi, null);
                    break;
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    /// <summary>
    /// Drops the diamond choice when the store has no diamond cost, so later draws use coins, then
    /// loads any slot icons not yet loaded.
    /// </summary>
    public void InitLuckyData()
    {
        if (BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.iCostDiamond <= 0)
        {
            isSelectDiamond = false;
        }

        InitIcons();
    }

    /// <summary>
    /// FIRST only arms the flash; CONTINUOUS, called every frame from Action, advances the clock.
    /// With fFlashTime 0.75 and fFlashSpace 0.15 the background is pressed from 0 to 0.15 s, normal
    /// to 0.3, pressed to 0.45, normal to 0.6 and pressed to 0.75, then the flash ends and the
    /// normal background is restored.
    /// </summary>
    private void FlashTheBtnName(int iFlag)
    {
        if ((LuckyStoreGUIFlashTime)iFlag == LuckyStoreGUIFlashTime.FIRST)
        {
            isFlashing = true;
            fStartFlashTime = 0.0f;
        }
        else if ((LuckyStoreGUIFlashTime)iFlag == LuckyStoreGUIFlashTime.CONTINUOUS)
        {
            if (isFlashing == false)
            {
                return;
            }

            if (fStartFlashTime >= fFlashTime)
            {
                isFlashing = false;
                fStartFlashTime = 0.0f;

                packageBtStyle.normal.background = packageBtStyle.onNormal.background;
            }
            else
            {
                fStartFlashTime += Time.deltaTime;
                if (fStartFlashTime % fFlashTime < fFlashSpace)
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

    /// <summary>
    /// Receives the lottery reply. On success it stores the result for Action, deducts the coin
    /// cost locally when coins were used, and starts the package-button flash. On failure it
    /// releases the wait and stops auto-roll and shaking at once, so Action runs a fly phase with
    /// no icon and then ends the cycle.
    /// </summary>
    public void UpdateLuckyLottery(bool isSuccess, float fYuanNengCrit)
    {
        isProtocolSuccess = isSuccess;
        fGetYuanNengCrit = fYuanNengCrit;
        if (isSuccess == true)
        {
            isLuckyGetResult = true;

            //更新幸运币或钻石消耗
            if (!isSelectDiamond)
            {
                // Only lucky-coin draws change local counts here; diamond totals are left
                // untouched.
                if (BusinessManager.luckyStoreBaseData != null && BusinessManager.luckyStoreBaseData.costProps != null)
                {
                    BusinessManager.luckyStoreBaseData.costProps.iMaxStack -= BusinessManager.luckyStoreBaseData.costProps.iCurStack;
                }
            }

            FlashTheBtnName((int)LuckyStoreGUIFlashTime.FIRST);
        }
        else
        {
            isLuckyGetResult = true;
            isPassWaitTime = true;
            isAutoRoll = false;
            isShakingIcon = false;
            PlayAnimation(false);
        }
        Debuger.LogError("isLuckyGetResult :" + isLuckyGetResult + ", isPassWaitTime =" + isPassWaitTime);
    }

    public void GetLuckyBox()
    {

    }

    /// <summary>
    /// Releases each loaded slot icon by its picture name and clears texPicture, so InitIcons will
    /// load it again.
    /// </summary>
    private void FreeIcons()
    {
        if (BusinessManager.LuckyStoreProps == null)
        {
            return;
        }

        for (int i = 0; i < BusinessManager.LuckyStoreProps.Count; i++)
        {
            if (BusinessManager.LuckyStoreProps[i].texPicture != null)
            {
                Resource.FreeIcon(BusinessManager.LuckyStoreProps[i].strPictureName);
                BusinessManager.LuckyStoreProps[i].texPicture = null;
            }
        }
    }

    /// <summary>
    /// Loads only icons that are still null, so calling it again after a data update does not
    /// reload icons already loaded.
    /// </summary>
    public void InitIcons()
    {
        if (BusinessManager.LuckyStoreProps == null)
        {
            return;
        }

        for (int i = 0; i < BusinessManager.LuckyStoreProps.Count; i++)
        {
            if (BusinessManager.LuckyStoreProps[i].texPicture == null)
            {
                BusinessManager.LuckyStoreProps[i].texPicture = Resource.GetIcon(BusinessManager.LuckyStoreProps[i].strPictureName, 1, 1, false);
            }
        }
    }
}
