/*
 * Shows a three-tab player window (prestige, title, attributes), drawing each tab from its own
 * GUIResource layout and reading live values from PlayerManager.player and
 * HonorManager.activated_honor. Init must run first: it builds gdata, the three layouts and the
 * title-tab slide, after which SetGUIResourceList can register the layouts and Open can show the
 * window. Each frame, Draw calls showWindow, which draws the tab picked by iStoreSelectGrid and
 * then the tab grid. A new grid choice is routed through GUIEvent(1), which commits it only while
 * the window has focus and input is accepted. Close frees the layouts and nulls gdata, so Draw
 * draws nothing afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttributeGUI : IGUI {
    /// <summary>
    /// Main layout: window background, tab grid at rects[12] and every element of the attribute
    /// tab; its origin and size also set the window bounds in gdata.
    /// </summary>
    private GUIResource guiRes;
    /// <summary>
    /// Layout for the prestige tab, used only by DrawShengWang.
    /// </summary>
    private GUIResource guiRes_SW;
    /// <summary>
    /// Layout for the title tab; its rects[7] is the scrolling viewport the slide is bound to.
    /// </summary>
    private GUIResource guiRes_CH;
    private GuiData gdata;
    /// <summary>
    /// Set by the constructor and passed to all three GUIResource constructors in Init, so all
    /// layouts share one origin.
    /// </summary>
    private int startpositionX;
    private int startpositionY;
    /// <summary>
    /// Grid labels; the index of each entry is the tab id tested in showWindow, GetCurTitle and
    /// GUIEvent (0 prestige, 1 title, 2 attributes).
    /// </summary>
    private string[] selStrings = new string[3] { "威\n望", "称\n号", "属\n性" };
    /// <summary>
    /// Tab actually drawn. iSelectGrid holds the grid's latest return value, and the two differ
    /// only until GUIEvent(1) copies it across.
    /// </summary>
    private int iStoreSelectGrid;
    private int iSelectGrid;
    /// <summary>
    /// Vertical scroller for the title tab content; updated in Action, its range set in
    /// DrawChengHao, enabled in step with focus by SetFoucs.
    /// </summary>
    private Slide slide;
    private Honor curShowHonor;
    private FullScreenGUI fullGUI;
    /// <summary>
    /// Background behind the honor effects list. It is drawn before its size is recomputed, so each
    /// frame uses the size from the previous frame, and the first frame draws an empty rect.
    /// </summary>
    private Rect effects_bg_rect = new Rect();

    /// <summary>
    /// isRight places the window at x 660, otherwise at x 0; y is 0 either way. Init reads these
    /// values, so the constructor must run before it.
    /// </summary>
    public PlayerAttributeGUI(bool isRight) {
        if (isRight) {
            this.startpositionX = 660;
            this.startpositionY = 0;
        }
        else {
            this.startpositionX = 0;
            this.startpositionY = 0;
        }
    }

    /// <summary>
    /// Adds the three layouts to the shared resource list; it reads the fields as they are, so it
    /// must be called after Init has built them.
    /// </summary>
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add(this.guiRes);
        Control.guiManager.guiResources.Add(this.guiRes_SW);
        Control.guiManager.guiResources.Add(this.guiRes_CH);
    }

    /// <summary>
    /// 打开此UI
    /// </summary>
    public void Open() {
        // Requires Init, since it writes to gdata.
        this.gdata.isShow = true;
        if (this.fullGUI == null) {
            // The full-screen GUI is looked up only on the first Open and cached for later calls.
            this.fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        }
    }

    /// <summary>
    /// 关闭此UI
    /// </summary>
    public void Close() {
        // After this, gdata is null, so Draw stops drawing and GetGUIData returns null.
        this.Free();
    }

    /// <summary>
    /// 初始化GUI数据结构,初始化界面相关数据
    /// </summary>
    public void Init() {
        // The window starts hidden; Open sets isShow.
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = GUIDef.GUI_PlayerAttributeGUI;

        this.guiRes = new GUIResource("PlayerAttributeGUI", true, this.startpositionX, this.startpositionY);
        // Window bounds are taken from the main layout's origin and size, not from
        // startpositionX/Y directly.
        this.gdata.x = (int)this.guiRes.ox;
        this.gdata.y = (int)this.guiRes.oy;
        this.gdata.width = this.guiRes.width;
        this.gdata.height = this.guiRes.height;
        this.guiRes_SW = new GUIResource("PlayerAttributeGUI_SW", true, this.startpositionX, this.startpositionY);
        this.guiRes_CH = new GUIResource("PlayerAttributeGUI_CH", true, this.startpositionX, this.startpositionY);

        // The slide is bound to the title tab's viewport rect, which is also the clip group in
        // DrawChengHao.
        this.slide = new Slide(this.guiRes_CH.rects[7], Control.inputManager, -1f, SlideType.UpDown, 1000f);

        // Both the grid value and the committed tab start at 2, so the window opens on the
        // attribute tab with no pending switch.
        this.iSelectGrid = 2;
        this.iStoreSelectGrid = 2;

        // Called once each time the window is built.
        Control.playerManager.CheckModifyNameCost();
    }

    /// <summary>
    /// Follows the committed tab, not the grid's live value, so the title changes only once
    /// GUIEvent(1) accepts the switch; any other value gives the generic fallback.
    /// </summary>
    public string GetCurTitle() {
        if (iStoreSelectGrid == 0) {
            return "角色威望";
        }
        else if (iStoreSelectGrid == 1) {
            return "角色称谓";
        }
        else if (iStoreSelectGrid == 2) {
            return "角色属性";
        }
        return "标题";
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    private void Free() {
        // 称号特效卸载
        if (HonorManager.activated_honor != null) {
            // activated_honor is shared global state, not owned by this window, and it is freed
            // here as well.
            HonorManager.activated_honor.Free();
        }

        // 卸载事件图片释放空间
        if (this.guiRes != null) {
            // Each layout is freed and then nulled, so a repeated Free skips the ones already
            // released.
            this.guiRes.Free();
            this.guiRes = null;
        }
        if (this.guiRes_SW != null) {
            this.guiRes_SW.Free();
            this.guiRes_SW = null;
        }
        if (this.guiRes_CH != null) {
            this.guiRes_CH.Free();
            this.guiRes_CH = null;
        }
        this.gdata = null;
    }

    /// <summary>
    /// Only the title tab scrolls, so slide input is processed only while that tab is committed.
    /// </summary>
    public void Action() {
        if (iStoreSelectGrid == 1) {
            this.slide.Update();
        }
        return;
    }

    /// <summary>
    /// 绘画事件
    /// </summary>
    public void Draw() {
        // The null check covers the time before Init and after Close.
        if (this.gdata != null && this.gdata.isShow == true)
            this.showWindow(this.gdata.id);
    }

    /// <summary>
    /// 绘画界面
    /// </summary>
    private void showWindow(int windowID) {
        // The window background goes first so the tab content and the grid draw on top of it.
        GUI.DrawTexture(this.guiRes.rects[3], this.guiRes.images[3]);
        if (iStoreSelectGrid == 0) {
            this.DrawShengWang();
        }
        else if (iStoreSelectGrid == 1) {
            this.DrawChengHao();
        }
        else if (iStoreSelectGrid == 2) {
            this.DrawAttr();
        }

        // The previous enabled state is saved so that the restore after the grid limits the focus
        // gating to the grid alone.
        bool tempEnableState = GUI.enabled;
        if (this.gdata != null) {
            // GUI控件响应事件条件：GUI激活了（弹起到最上层了），InputManager响应了
            GUI.enabled = tempEnableState && this.gdata.isFocus && Control.inputManager.GetState();
        }
        this.iSelectGrid = MyGUI.SelectionGrid(this.guiRes.rects[12], this.iSelectGrid, this.selStrings, 1, CommonStyle.buttonStyle3);
        GUI.enabled = tempEnableState;
        // A changed selection is not applied here; GUIEvent(1) plays the tab sound and commits it,
        // and the return ends this frame's drawing.
        if (this.iSelectGrid != this.iStoreSelectGrid) {
            this.GUIEvent(1);
            return;
        }
        return;
    }

    /// <summary>
    /// Draws the attribute tab: portrait, name, profession, rename button, level, experience bar,
    /// HP and energy rows and the stat list.
    /// </summary>
    private void DrawAttr() {
        GUI.DrawTexture(this.guiRes.rects[45], this.guiRes.images[45]);
        GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[9]);
        GUI.DrawTexture(this.guiRes.rects[17], this.guiRes.images[17]);
        if (PlayerManager.player.texPhoto != null) {
            // The player photo is drawn over the frame texture in the same rect when one is
            // loaded.
            GUI.DrawTexture(this.guiRes.rects[17], PlayerManager.player.texPhoto);
        }
        GUI.Label(this.guiRes.rects[16], "" + PlayerManager.player.strName, CommonText.str26leftStyles[0]);
        GUI.Label(this.guiRes.rects[15], PlayerManager.player.strProfessionName, CommonText.str20leftStyles[10]);
        // Rename goes through GUIEvent(0), so it opens only when focused and input is accepted.
        if (MyGUI.Button(this.guiRes.rects[6], "改名", CommonStyle.buttonStyle31)) {
            this.GUIEvent(0);
        }
        string strLv = "Lv." + PlayerManager.player.iLevel;
        // The level text is drawn four times in style 16, shifted 1.5 px left, up, right and down,
        // then once unshifted in style 5, which gives the text an outline.
        float setX = 1.5f;
        GUI.Label(new Rect(this.guiRes.rects[18].x - setX, this.guiRes.rects[18].y, this.guiRes.rects[18].width, this.guiRes.rects[18].height), strLv, CommonText.str22leftStyles[16]);
        GUI.Label(new Rect(this.guiRes.rects[18].x, this.guiRes.rects[18].y - setX, this.guiRes.rects[18].width, this.guiRes.rects[18].height), strLv, CommonText.str22leftStyles[16]);
        GUI.Label(new Rect(this.guiRes.rects[18].x + setX, this.guiRes.rects[18].y, this.guiRes.rects[18].width, this.guiRes.rects[18].height), strLv, CommonText.str22leftStyles[16]);
        GUI.Label(new Rect(this.guiRes.rects[18].x, this.guiRes.rects[18].y + setX, this.guiRes.rects[18].width, this.guiRes.rects[18].height), strLv, CommonText.str22leftStyles[16]);
        GUI.Label(this.guiRes.rects[18], strLv, CommonText.str22leftStyles[5]);
        GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
        // With iUpdateExp at 0 or below the bar is skipped and "0/0" is shown, which also avoids a
        // division by zero.
        if (PlayerManager.player.iUpdateExp > 0) {
            // Fill ratio, capped at 1: for example 30 of 120 gives 0.25, so the clip group is a
            // quarter of rects[8]'s width.
            float expRate = (PlayerManager.player.iCurExp / (float)PlayerManager.player.iUpdateExp);
            if (expRate >= 1) {
                expRate = 1;
            }
            // The texture is drawn at full width inside a narrower group, so the bar is cut off
            // rather than stretched.
            GUI.BeginGroup(new Rect(this.guiRes.rects[8].x, this.guiRes.rects[8].y,
                expRate * this.guiRes.rects[8].width, this.guiRes.rects[8].height));
            GUI.DrawTexture(new Rect(0, 0, guiRes.rects[8].width, guiRes.rects[8].height), this.guiRes.images[8]);
            GUI.EndGroup();
            MyGUI.Label(this.guiRes.rects[19], PlayerManager.player.iCurExp + "/" + PlayerManager.player.iUpdateExp, CommonText.str20middleStyles[0]);
        }
        else {
            MyGUI.Label(this.guiRes.rects[19], "0/0", CommonText.str20middleStyles[0]);
        }
        GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[2]);
        GUI.DrawTexture(this.guiRes.rects[5], this.guiRes.images[5]);
        // HP and energy rows share a pattern: a name label, a frame texture, a bar texture and a
        // value label. The energy frame reuses images[46] in rects[47].
        GUI.Label(this.guiRes.rects[22], EnumManager.strEnumAttrName[4], CommonText.str22leftStyles[14]);
        GUI.DrawTexture(this.guiRes.rects[46], this.guiRes.images[46]);
        GUI.DrawTexture(this.guiRes.rects[49], this.guiRes.images[49]);
        MyGUI.Label(this.guiRes.rects[51], PlayerManager.player.iMaxHp + "/" + PlayerManager.player.iMaxHp, CommonText.str16middleStyles[0]);

        GUI.Label(this.guiRes.rects[20], EnumManager.strEnumAttrName[3], CommonText.str22leftStyles[14]);
        GUI.DrawTexture(this.guiRes.rects[47], this.guiRes.images[46]);
        GUI.DrawTexture(this.guiRes.rects[50], this.guiRes.images[50]);
        MyGUI.Label(this.guiRes.rects[52], PlayerManager.player.iMaxEnergy + "/" + PlayerManager.player.iMaxEnergy, CommonText.str16middleStyles[0]);

        // Each stat line is built by GetAttrString from the attribute type and the player value,
        // with the name part colored by strTextColors[14].
        GUI.Label(this.guiRes.rects[21], EnumManager.GetAttrString(EnumManager.EnumAttrType.iAttack, PlayerManager.player.iAttack, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[24], EnumManager.GetAttrString(EnumManager.EnumAttrType.iDefense, PlayerManager.player.iDefense, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[25], EnumManager.GetAttrString(EnumManager.EnumAttrType.iPoFang, PlayerManager.player.iPoFang, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[26], EnumManager.GetAttrString(EnumManager.EnumAttrType.iHit, PlayerManager.player.iHit, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[27], EnumManager.GetAttrString(EnumManager.EnumAttrType.iDodge, PlayerManager.player.iDodge, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[28], EnumManager.GetAttrString(EnumManager.EnumAttrType.iCrit, PlayerManager.player.iCrit, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[29], EnumManager.GetAttrString(EnumManager.EnumAttrType.iTenacity, PlayerManager.player.iTenacity, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[30], EnumManager.GetAttrString(EnumManager.EnumAttrType.iRecoveryHp, PlayerManager.player.iRecoveryHp, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[31], EnumManager.GetAttrString(EnumManager.EnumAttrType.fAttackRecHp, PlayerManager.player.fAttackRecHp, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[32], EnumManager.GetAttrString(EnumManager.EnumAttrType.iRecEnergy, PlayerManager.player.iRecEnergy, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[33], EnumManager.GetAttrString(EnumManager.EnumAttrType.iAttackRecEnergy, PlayerManager.player.iAttackRecEnergy, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[34], EnumManager.GetAttrString(EnumManager.EnumAttrType.fCritHurtRate, PlayerManager.player.fCritHurtRate, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[35], EnumManager.GetAttrString(EnumManager.EnumAttrType.fHarmAddRate, PlayerManager.player.fHarmAddRate, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[36], EnumManager.GetAttrString(EnumManager.EnumAttrType.fHarmRedRate, PlayerManager.player.fHarmRedRate, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[37], EnumManager.GetAttrString(EnumManager.EnumAttrType.fReduceSkillCold, PlayerManager.player.fReduceSkillCold, true, false, CommonText.strTextColors[14]), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[38], EnumManager.GetAttrString(EnumManager.EnumAttrType.fMoveSpeed, PlayerManager.player.fMoveSpeed, true, false, CommonText.strTextColors[14], null, true), CommonText.str20leftStyles[0]);
        // The score lines use rich-text color tags: the caption in color 14, the number in color
        // 5.
        GUI.Label(this.guiRes.rects[39], string.Format("<color={0}>装备战力：</color><color={1}>{2}</color>", CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.player.iEuqipScore), CommonText.str20leftStyles[0]);
        GUI.Label(this.guiRes.rects[40], string.Format("<color={0}>时装战力：</color><color={1}>{2}</color>", CommonText.strTextColors[14], CommonText.strTextColors[5], PlayerManager.player.iFashionDressScore), CommonText.str20leftStyles[0]);
    }

    /// <summary>
    /// Draws the title tab: details of the activated honor inside a scrolling viewport, then fixed
    /// buttons outside it.
    /// </summary>
    private void DrawChengHao() {
        GUIResource gres = this.guiRes_CH;
        if (HonorManager.activated_honor != null) {
            // The outer group clips to the viewport. The inner group cancels the viewport origin
            // and adds the scroll offset, so child rects keep layout coordinates. With rects[7] at
            // (100,200) and CurrSlidePos -50, the inner group sits at (-100,-250) inside the outer
            // one, so a child at layout y 300 appears at y 250.
            GUI.BeginGroup(gres.rects[7]);
            float offsetX = -gres.rects[7].x;
            float offsetY = slide.CurrSlidePos - gres.rects[7].y;
            // The inner group is enlarged by the absolute offsets so content shifted by scrolling
            // is not clipped by the inner group itself.
            GUI.BeginGroup(new Rect(offsetX, offsetY, gres.rects[7].width + Mathf.Abs(offsetX), gres.rects[7].height + Mathf.Abs(offsetY)));
            // 标题、图标边框
            Graphics.DrawTextureWithPixBorder(gres.rects[17], gres.images[17], 10);
            Graphics.DrawTextureWithPixBorder(gres.rects[29], gres.images[17], 10);

            // The Unity object test falls back to the honor name as text when no icon texture is
            // loaded.
            if (HonorManager.activated_honor.icon) {
                GUI.DrawTexture(gres.rects[2], HonorManager.activated_honor.icon);
            }
            else {
                MyGUI.Label(gres.rects[2], HonorManager.activated_honor.name, CommonText.str30middleStyles[4]);
            }

            GUI.Label(gres.rects[30], "获取条件:", CommonText.str24leftStyles[12]);
            GUI.Label(gres.rects[4], HonorManager.activated_honor.desc, CommonText.str20leftStyles[0]);
            GUI.Label(gres.rects[5], "属性加成:", CommonText.str24leftStyles[12]);
            Rect attrRect = new Rect(gres.rects[21]);
            // Attributes fill two columns: i % 2 picks the column and i / 2 the row, so i = 3
            // lands in column 1, row 1.
            for (int i = 0; i < HonorManager.activated_honor.attris.Count; ++i) {
                attrRect.x = gres.rects[21].x + i % 2 * attrRect.width;
                attrRect.y = gres.rects[21].y + i / 2 * attrRect.height;
                GUI.Label(attrRect, EnumManager.GetAttrString((EnumManager.EnumAttrType)HonorManager.activated_honor.attris[i].type, HonorManager.activated_honor.attris[i].value, true, false, null), CommonText.str22leftStyles[4]);
            }

            if (HonorManager.activated_honor.effects.Count > 0) {
                // 计算描述文本的高度
                float centerHeight = 0;
                // Drawn before the effect labels so it stays behind them, using the size stored on
                // the previous frame.
                Graphics.DrawTextureWithPixBorder(this.effects_bg_rect, gres.images[17], 10);
                // Fixed padding below the text: the part of rects[18]'s height that rects[41] does
                // not cover.
                float bottomHeight = gres.rects[18].height - gres.rects[41].height;
                attrRect.x = gres.rects[41].x;
                attrRect.y = gres.rects[41].y;
                attrRect.width = gres.rects[41].width;
                attrRect.height = 0;
                for (int i = 0; i < HonorManager.activated_honor.effects.Count; i++) {
                    // 计算每行之间的间距
                    centerHeight += attrRect.height = CommonText.str20upperleftStyles[10].CalcHeight(new GUIContent(HonorManager.activated_honor.effects[i]), attrRect.width);
                    GUI.Label(attrRect, HonorManager.activated_honor.effects[i], CommonText.str20upperleftStyles[10]);
                    attrRect.y += attrRect.height;
                }
                // Background height is the summed text height plus the padding, and the slide
                // range runs from the viewport top to the bottom of that background.
                this.effects_bg_rect = new Rect(gres.rects[18].x, gres.rects[18].y, gres.rects[18].width, centerHeight + bottomHeight);
                slide.MaxLength = this.effects_bg_rect.yMax - gres.rects[7].y;
            }
            else {
                // Without effects, the scroll range ends at the bottom of the rects[29] frame.
                slide.MaxLength = gres.rects[29].yMax - gres.rects[7].y;
            }

            // The two EndGroup calls close the inner and the outer group in that order.
            GUI.EndGroup();
            GUI.EndGroup();
        }
        else {
            GUI.Label(gres.rects[28], "当前未激活称号", CommonText.str24middleStyles[9]);
        }
        // Everything from here on is drawn outside the groups, in window coordinates, and does not
        // scroll.
        GUI.DrawTexture(gres.rects[6], gres.images[6]);
        if (MyGUI.Button(gres.rects[25], "称号激活", CommonStyle.buttonStyle)) {
            Control.guiManager.OpenGUI(new HonorGUI());
        }
        if (MyGUI.Button(gres.rects[39], "称号显示", CommonStyle.buttonStyle)) {
            Control.guiManager.OpenGUI(new HonorShowGUI());
        }
    }

    /// <summary>
    /// Draws the prestige tab: level and points, shop icon, progress bar, current and next-level
    /// attribute columns, and links to four activities.
    /// </summary>
    private void DrawShengWang() {
        GUI.DrawTexture(this.guiRes_SW.rects[47], this.guiRes_SW.images[47]);
        GUI.DrawTexture(this.guiRes_SW.rects[48], this.guiRes_SW.images[48]);

        MyGUI.Label(this.guiRes_SW.rects[18], "威望等级：", CommonText.str24leftStyles[14]);
        MyGUI.Label(this.guiRes_SW.rects[16], "" + PlayerManager.player.iShengWangLevel + "." + PlayerManager.player.strShengWangName, CommonText.str26leftStyles[4]);

        MyGUI.Label(this.guiRes_SW.rects[33], "可用威望值：", CommonText.str18leftStyles[14]);
        MyGUI.Label(this.guiRes_SW.rects[20], "" + PlayerManager.player.iShengWang, CommonText.str18leftStyles[0]);

        GUI.DrawTexture(this.guiRes_SW.rects[6], this.guiRes_SW.images[6]);
        // An invisible circular button over the icon sends event 200, which opens the prestige
        // shop.
        if (GUI.Button(this.guiRes_SW.rects[6], "", CommonStyle.circleEmptyButtonStyle)) {
            this.GUIEvent(200);
        }

        GUI.DrawTexture(this.guiRes_SW.rects[7], this.guiRes_SW.images[7]);
        // The fill texture's width is scaled by the ratio, so 40 of 160 draws a quarter-width bar.
        // At 0 or below the tab shows "0/0" and treats the player as max level.
        if (PlayerManager.player.iUpdateShengWang > 0) {
            GUI.DrawTexture(new Rect(this.guiRes_SW.rects[8].x, this.guiRes_SW.rects[8].y, (PlayerManager.player.iCurShengWang / (float)PlayerManager.player.iUpdateShengWang) * this.guiRes_SW.rects[8].width, this.guiRes_SW.rects[8].height), this.guiRes_SW.images[8]);
            MyGUI.Label(this.guiRes_SW.rects[19], PlayerManager.player.iCurShengWang + "/" + PlayerManager.player.iUpdateShengWang, CommonText.str16middleStyles[0]);
        }
        else {
            MyGUI.Label(this.guiRes_SW.rects[19], "0/0", CommonText.str16middleStyles[0]);
        }

        GUI.DrawTexture(this.guiRes_SW.rects[17], this.guiRes_SW.images[17]);
        GUI.Label(this.guiRes_SW.rects[36], "当前属性", CommonText.str20middleStyles[14]);
        if (PlayerManager.player.iUpdateShengWang <= 0) {
            GUI.Label(this.guiRes_SW.rects[37], "已满级", CommonText.str20middleStyles[7]);
        }
        else {
            GUI.Label(this.guiRes_SW.rects[37], "下一级属性", CommonText.str20middleStyles[14]);
        }
        // Only entries with a non-null text and a known name get a row; ti counts drawn rows only,
        // so skipped entries leave no gaps. Each row is offset by rects[24].height.
        if (PlayerManager.player.curShengWangAttr != null && PlayerManager.player.curShengWangAttr.Count > 0) {
            int ti = 0;
            foreach (KeyValuePair<byte, int> pair in PlayerManager.player.curShengWangAttr) {
                string text = EnumManager.GetAttrString((EnumManager.EnumAttrType)pair.Key, pair.Value, false, true, null);
                if (text != null&&EnumManager.strEnumAttrName.ContainsKey(pair.Key)) {
                    float diff = ti * this.guiRes_SW.rects[24].height;
                    GUI.Label(new Rect(this.guiRes_SW.rects[38].x, this.guiRes_SW.rects[38].y + diff, this.guiRes_SW.rects[38].width, this.guiRes_SW.rects[38].height), EnumManager.strEnumAttrName[pair.Key], CommonText.str20leftStyles[14]);
                    GUI.Label(new Rect(this.guiRes_SW.rects[46].x, this.guiRes_SW.rects[46].y + diff, this.guiRes_SW.rects[46].width, this.guiRes_SW.rects[46].height), text, CommonText.str20leftStyles[10]);
                    // At max level there is no next level, so the current value is also drawn in
                    // the next-level column.
                    if (PlayerManager.player.iUpdateShengWang <= 0) {
                        GUI.DrawTexture(new Rect(this.guiRes_SW.rects[22].x, this.guiRes_SW.rects[22].y + diff, this.guiRes_SW.rects[22].width, this.guiRes_SW.rects[22].height), this.guiRes_SW.images[22]);
                        GUI.Label(new Rect(this.guiRes_SW.rects[35].x, this.guiRes_SW.rects[35].y + diff, this.guiRes_SW.rects[35].width, this.guiRes_SW.rects[35].height), text, CommonText.str20leftStyles[4]);
                    }
                    ti++;
                }
            }
        }
        // Next-level values go in the right column; at level 0 the left column shows each
        // attribute name with "0" as its current value.
        if (PlayerManager.player.nextShengWangAttr != null && PlayerManager.player.nextShengWangAttr.Count > 0) {
            int i = 0;
            foreach (KeyValuePair<byte, int> pair in PlayerManager.player.nextShengWangAttr) {
                string text = EnumManager.GetAttrString((EnumManager.EnumAttrType)pair.Key, pair.Value, false, true, null);
                if (text != null && EnumManager.strEnumAttrName.ContainsKey(pair.Key)) {
                    float diff = i * this.guiRes_SW.rects[24].height;
                    if (PlayerManager.player.iShengWangLevel == 0) {
                        GUI.Label(new Rect(this.guiRes_SW.rects[38].x, this.guiRes_SW.rects[38].y + diff, this.guiRes_SW.rects[38].width, this.guiRes_SW.rects[38].height), EnumManager.strEnumAttrName[pair.Key], CommonText.str20leftStyles[14]);
                        GUI.Label(new Rect(this.guiRes_SW.rects[46].x, this.guiRes_SW.rects[46].y + diff, this.guiRes_SW.rects[46].width, this.guiRes_SW.rects[46].height), "0", CommonText.str20leftStyles[10]);
                    }
                    GUI.DrawTexture(new Rect(this.guiRes_SW.rects[22].x, this.guiRes_SW.rects[22].y + diff, this.guiRes_SW.rects[22].width, this.guiRes_SW.rects[22].height), this.guiRes_SW.images[22]);
                    GUI.Label(new Rect(this.guiRes_SW.rects[35].x, this.guiRes_SW.rects[35].y + diff, this.guiRes_SW.rects[35].width, this.guiRes_SW.rects[35].height), text, CommonText.str20leftStyles[4]);
                    i++;
                }
            }
        }
        // The four activity buttons use events 201 to 204, so they are subject to the same focus
        // and input check in GUIEvent.
        if (MyGUI.Button(this.guiRes_SW.rects[25], "竞技", CommonStyle.buttonStyle)) {
            this.GUIEvent(201);
        }
        if (MyGUI.Button(this.guiRes_SW.rects[27], "擂台", CommonStyle.buttonStyle)) {
            this.GUIEvent(202);
        }
        if (MyGUI.Button(this.guiRes_SW.rects[39], "塔防", CommonStyle.buttonStyle)) {
            this.GUIEvent(203);
        }
        if (MyGUI.Button(this.guiRes_SW.rects[44], "任务", CommonStyle.buttonStyle)) {
            this.GUIEvent(204);
        }
        GUI.Label(this.guiRes_SW.rects[56], "说明：获取一定数量的威望值可自动提高威望等级，提高威望等级可以增强角色属性。", CommonText.str18upperleftStyles[14]);
    }

    /// <summary>
    /// 当前鼠标点击的按钮ID
    /// </summary>
    public int CurrentClickButton() {
        // Returns 0 on every call.
        return 0;
    }

    /// <summary>
    /// 绘制提示框
    /// </summary>
    /// <param name="targetposition"></param>
    /// <param name="showme"></param>
    /// <param name="type"></param>
    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {

    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <returns></returns>
    public GuiData GetGUIData() {
        // Null before Init and after Close.
        return this.gdata;
    }

    /// <summary>
    /// Records the event type on the GUI manager on every call, but plays sounds and acts only
    /// while focused and input is accepted.
    /// </summary>
    public void GUIEvent(int eventType) {
        Control.guiManager.currentGUIEventType = eventType;
        if (this.gdata.isFocus && Control.inputManager.GetState()) {
            // Tab switches get their own sound; every other event plays the generic click.
            if (eventType == 1) {
                Control.audioManager.PlaySound("yx_ui_tabqiehuan");
            }
            else {
                Control.audioManager.PlaySound("yx_ui_dianji");
            }
            if (eventType == 0) {
                Control.guiManager.OpenGUI(new ChangeRoleNameGUI());
            }
            else if (eventType == 1) {
                // Commits the pending tab. Switching to prestige loads the level data when either
                // attribute map is missing, so the tab has something to draw.
                this.iStoreSelectGrid = this.iSelectGrid;
                if (this.iStoreSelectGrid == 0) {
                    if (PlayerManager.player.curShengWangAttr == null || PlayerManager.player.nextShengWangAttr == null) {
                        Control.playerManager.InitShengWangLevel(true, null);
                    }
                }
            }
            else if (eventType == 100) {
                Control.guiManager.OpenGUI(new HonorGUI());
            }
            else if (eventType == 101) {
                Control.guiManager.OpenGUI(new HonorShowGUI());
            }
            else if (eventType == 200) {
                Control.guiManager.OpenGUI(new NPCBusinessGUI(10401, "威望商店"));
            }
            else if (eventType == 201) {
                // Each activity opens only if the module check passes; then all GUIs are closed
                // before the target window opens.
                if (Control.fightGUI.OpenModule(BtnFunc.zhanduijingji)) {
                    Control.guiManager.CloseAllGUI();
                    Control.guiManager.OpenGUI(new AthleticsGUI());
                }
            }
            else if (eventType == 202) {
                if (Control.fightGUI.OpenModule(BtnFunc.quanminleitai)) {
                    Control.guiManager.CloseAllGUI();
                    Control.guiManager.OpenGUI(new ArenaGUI());
                }
            }
            else if (eventType == 203) {
                if (Control.fightGUI.OpenModule(BtnFunc.jiqingtafang)) {
                    Control.guiManager.CloseAllGUI();
                    Control.guiManager.OpenGUI(new TowerGUI());
                }
            }
            else if (eventType == 204) {
                // The task window opens without a module check.
                Control.guiManager.CloseAllGUI();
                Control.guiManager.OpenGUI(new TaskGUI(2));
            }
        }
        return;
    }

    /// <summary>
    /// 设置界面焦点
    /// </summary>
    /// <param name="ok"></param>
    public void SetFoucs(bool ok) {
        // Ties scrolling to focus, so the title list scrolls only while this window has focus; it
        // needs gdata, so it must follow Init.
        this.slide.Enable = ok;
        this.gdata.isFocus = ok;
    }
}
