/*
 * Shows a settings window whose arrow steppers and tick boxes edit graphics, camera and sound
 * options, plus a row of action buttons that depends on page_type. The constructor copies the
 * current Config values into fields through LoadConfig. Init then builds the layout from the
 * "SettingGUI" resource and loads the arrow and tick textures, and Close frees them all. On each
 * pass Draw renders through Window, which turns clicks into event codes for GUIEvent. Action sends
 * the close event when the left button is pressed outside the window. All writes to Config happen
 * in GUIEvent, which also opens or closes other windows.
 */
using UnityEngine;
using System;

public class SettingGUI : IGUI
{
    /// <summary>
    /// Event codes passed to GUIEvent, where EVENT_ALL is the filterEvent value that lets every
    /// code through. Codes 1 to 7 come from the action buttons and the outside click. The option
    /// controls use the enumBtnEvent values from 100 up, so the two ranges never collide.
    /// </summary>
    private const int EVENT_ALL = -1;
    private const int EVENT_CUSTOMER_SERVICE = 1;
    private const int EVENT_STUCK = 2;
    private const int EVENT_BACK_ROLE = 3;
    private const int EVENT_BIND_ACCOUNT = 4;
    private const int EVENT_CLOSE = 5;
    private const int EVENT_FOUND_PWD = 6;
    private const int EVENT_MODIFY_PWD = 7;

    GuiData gdata;
    GUIResource guiRes;
    private Texture2D arrowLeftUp;
    private Texture2D arrowLeftDown;
    private Texture2D arrowRightUp;
    private Texture2D arrowRightDown;
    private Texture2D squareTex;
    private Texture2D tickTex;

    /// <summary>
    /// The isMusic, isSoundEffect, isVisualAngle and isShowOtherPlayerEffect pairs each hold a tick
    /// box's value as drawn and the value last written to Config. Window raises an event whenever
    /// the two differ, and GUIEvent then brings the pre copy back in line.
    /// </summary>
    bool isMusic;
    bool preMusic;
    bool isSoundEffect;
    bool preSoundEffect;
    bool isVisualAngle;
    bool preVisualAngle;
    bool isShowPlayer;
    bool preShowPlayer;
    bool isShowOtherPlayerEffect;
    bool preShowOtherPlayerEffect;

    /// <summary>
    /// Stepper positions used as indexes into the label arrays below: qualityValue into
    /// picResoStrs, fovValue into viewStrs, textureValue into textureStrs, shadowValue into
    /// shadowStrs and nopValue into nopStrs. Each must stay between 0 and its array's length minus
    /// one.
    /// </summary>
    int textureValue;
    int shadowValue;
    int fovValue;
    int nopValue;
    int qualityValue;

    /// <summary>
    /// Label texts for the stepper positions, whose lengths set each stepper's upper limit. For
    /// example, shadowStrs has 4 entries, so shadowValue runs from 0 to 3, while textureStrs has 2,
    /// so textureValue is only 0 or 1.
    /// </summary>
    private string[] textureStrs = new string[] { "低", "高" };
    private string[] shadowStrs = new string[] { "关", "低", "中", "高" };
    private string[] viewStrs = new string[] { "低", "中", "大", "极大" };
    private string[] nopStrs = new string[] { "关", "近", "中", "远" };
    private string[] picResoStrs = new string[] { "低", "中", "高", "极高" };
    /// <summary>
    /// Window bounds in screen coordinates, copied from gdata in Init and used by Action to detect
    /// clicks outside the window.
    /// </summary>
    private Rect rectClose;
    /// <summary>
    /// Set once the texture setting is stepped, so that closing the window opens a TipsInfoGUI
    /// notice first; nothing in this class clears it again.
    /// </summary>
    bool isNeedWarn = false;
    //0游戏菜单界面 ； 1 登陆界面
    private int page_type = 0;

    /// <summary>
    /// Event codes for the option controls. Each stepper has a pair whose first member lowers its
    /// value and whose second raises it: 100/101 quality, 102/103 shadow, 104/105 field of view,
    /// 106/107 nopValue and 108/109 texture. 110, 111, 113 and 114 belong to the four tick boxes.
    /// </summary>
    private enum enumBtnEvent
    {
        HuaZhiJiangDi = 100,
        HuaZhiTiSheng = 101,
        YinYingJiangDi = 102,
        YinYingTiSheng = 103,
        JingTouJiangDi = 104,
        JingTouTiSheng = 105,
        WanJiaJiangDi = 106,
        WanJiaTiSheng = 107,
        WenLiJiangDi = 108,
        WenLiTiSheng = 109,
        TaRenTeXiao = 110,
        ShiJiao = 111,
        YinYue = 113,
        YinXiao = 114,
    };

    /// <summary>
    /// page_type picks the action buttons Window draws; 0 and 1 have buttons and any other value
    /// draws none. Config is read here, before Init, so the window shows the values that were
    /// current when it was constructed.
    /// </summary>
    public SettingGUI(int page_type)
    {
        this.page_type = page_type;
        LoadConfig();
    }

    /// <summary>
    /// guiRes is only created in Init, so this must run after Init to register the real resource
    /// rather than null.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
    /// <summary>
    /// Only the field of view is clamped here; the other stepper values come from Config as they
    /// are and are used directly as array indexes in Window. Example: a stored field of view of 5
    /// becomes 3, the last index of viewStrs, while -2 becomes 0.
    /// </summary>
    void LoadConfig()
    {
      
        isMusic = preMusic = Config.GetIsMusic();
        isSoundEffect = preSoundEffect = Config.GetIsSoundEffect();
        isVisualAngle = preVisualAngle = Config.GetIsLockedVisualAngle();
        isShowPlayer = preShowPlayer = Config.IsHideOtherPlayerInScene;
        isShowOtherPlayerEffect = preShowOtherPlayerEffect = Config.ShowOtherPlayerSkillEffect;
        textureValue = Config.TextureValue;
        shadowValue = Config.ShadowValue;
        fovValue = Mathf.Clamp( Config.GetFieldOfView(), 0, viewStrs.Length - 1);
        nopValue = Config.NopValue;
        qualityValue = Config.QualityValue;
    }

    /// <summary>
    /// Takes the window's origin and size from the resource, then loads the six textures used for
    /// the steppers and tick boxes.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_SystemSetupGUI;

        guiRes = new GUIResource("SettingGUI", true, -1, -1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        
        arrowLeftUp = Resources.Load("UI/ui_jiantouzuo_up", typeof(Texture2D)) as Texture2D;
        arrowLeftDown = Resources.Load("UI/ui_jiantouyzuo_down", typeof(Texture2D)) as Texture2D;
        arrowRightUp = Resources.Load("UI/ui_jiantouyou_up", typeof(Texture2D)) as Texture2D;
        arrowRightDown = Resources.Load("UI/ui_jiantouyou_down", typeof(Texture2D)) as Texture2D;
        squareTex = Resources.Load("UI/ui_quanquandikuang", typeof(Texture2D)) as Texture2D;
        tickTex = Resources.Load("UI/ui_gou", typeof(Texture2D)) as Texture2D;
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Releases everything Init created and unloads each texture that was loaded. After gdata is
    /// set to null, Draw and Action return at once.
    /// </summary>
    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        textureStrs = null;
        shadowStrs = null;
        viewStrs = null;
        nopStrs = null;
        picResoStrs = null;
        if (arrowLeftUp != null) { Resources.UnloadAsset(arrowLeftUp); arrowLeftUp = null; }
        if (arrowLeftDown != null) { Resources.UnloadAsset(arrowLeftDown); arrowLeftDown = null; }
        if (arrowRightUp != null) { Resources.UnloadAsset(arrowRightUp); arrowRightUp = null; }
        if (arrowRightDown != null) { Resources.UnloadAsset(arrowRightDown); arrowRightDown = null; }
        if (squareTex != null) { Resources.UnloadAsset(squareTex); squareTex = null; }
        if (tickTex != null) { Resources.UnloadAsset(tickTex); tickTex = null; }
    }

    /// <summary>
    /// Only a left-button press counts, and only while the window has focus. A press outside
    /// rectClose sends EVENT_CLOSE, and a press inside is left to the buttons drawn in Window.
    /// </summary>
    public void Action()
    {
        if (gdata == null || !gdata.isShow)
            return;
        if (gdata.isFocus)
        {
            Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown((int)EnumMouseButton.MOUSE_BUTTON_LEFT))
            {
                if (!rectClose.Contains(pos))
                {
                    GUIEvent(EVENT_CLOSE);
                    return;
                }
            }
        }
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
            return;
        // Inside this group, the guiRes.rects used by Window are read relative to the window's
        // top-left corner.
        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        Window(gdata.id);
        GUI.EndGroup();
    }

    /// <summary>
    /// Each stepper follows one pattern. At 0 the left arrow shows its down texture with no button;
    /// otherwise a transparent button over the arrow sends the lower event. The right arrow does
    /// the same at the array's last index. This keeps every value GUIEvent can produce inside its
    /// label array: for example, qualityValue 3 shows the last of four labels and offers only the
    /// left button.
    /// </summary>
    private void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 80);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        MyGUI.Label(guiRes.rects[9], "系统设置", CommonText.str30middleStyles[0], 1f);
        GUI.DrawTexture(guiRes.rects[44], guiRes.images[44]);
        GUI.Label(guiRes.rects[12], "画面效果：", CommonText.str26middleStyles[(int)EnumContentColor.Yellow]);
        GUI.Label(guiRes.rects[13], "画面质量", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        if (qualityValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[3], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[3], arrowLeftUp);
            if (GUI.Button(guiRes.rects[3], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.HuaZhiJiangDi);
            }
        }
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        GUI.Label(guiRes.rects[2], picResoStrs[qualityValue], CommonText.str20middleStyles[(int)EnumContentColor.Yellow]);
        if (qualityValue >= picResoStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[8], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[8], arrowRightUp);
            if (GUI.Button(guiRes.rects[8], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.HuaZhiTiSheng);
            }
        }

        GUI.Label(guiRes.rects[14], "镜头角度", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        if (fovValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[21], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[21], arrowLeftUp);
            if (GUI.Button(guiRes.rects[21], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.JingTouJiangDi);
            }
        }
        // Every value box reuses images[2], the background of the quality box, under its own rect.
        GUI.DrawTexture(guiRes.rects[20], guiRes.images[2]);
        GUI.Label(guiRes.rects[20], viewStrs[fovValue], CommonText.str20middleStyles[(int)EnumContentColor.Yellow]);
        if (fovValue >= viewStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[22], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[22], arrowRightUp);
            if (GUI.Button(guiRes.rects[22], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.JingTouTiSheng);
            }
        }


        GUI.Label(guiRes.rects[15], "纹理质量", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        if (textureValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[27], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[27], arrowLeftUp);
            if (GUI.Button(guiRes.rects[27], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.WenLiJiangDi);
            }
        }
        GUI.DrawTexture(guiRes.rects[26], guiRes.images[2]);
        GUI.Label(guiRes.rects[26], textureStrs[textureValue], CommonText.str20middleStyles[(int)EnumContentColor.Yellow]);
        if (textureValue >= textureStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[32], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[32], arrowRightUp);
            if (GUI.Button(guiRes.rects[32], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.WenLiTiSheng);
            }
        }
        // A red note is drawn next to the texture stepper only; texture changes also set
        // isNeedWarn, which adds a notice when the window closes.
        GUI.Label(guiRes.rects[45], "（重启生效）", CommonText.str18leftStyles[(int)EnumContentColor.Red]);

        GUI.Label(guiRes.rects[34], "阴影质量", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        if (shadowValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[29], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[29], arrowLeftUp);
            if (GUI.Button(guiRes.rects[29], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.YinYingJiangDi);
            }
        }
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[2]);
        GUI.Label(guiRes.rects[28], shadowStrs[shadowValue], CommonText.str20middleStyles[(int)EnumContentColor.Yellow]);
        if (shadowValue >= shadowStrs.Length-1)
        {
            GUI.DrawTexture(guiRes.rects[30], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[30], arrowRightUp);
            if (GUI.Button(guiRes.rects[30], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.YinYingTiSheng);
            }
        }

        GUI.Label(guiRes.rects[35], "显示玩家", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        if (nopValue <= 0)
        {
            GUI.DrawTexture(guiRes.rects[49], arrowLeftDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[49], arrowLeftUp);
            if (GUI.Button(guiRes.rects[49], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.WanJiaJiangDi);
            }
        }
        GUI.DrawTexture(guiRes.rects[48], guiRes.images[2]);
        GUI.Label(guiRes.rects[48], nopStrs[nopValue], CommonText.str20middleStyles[(int)EnumContentColor.Yellow]);
        if (nopValue >= nopStrs.Length - 1)
        {
            GUI.DrawTexture(guiRes.rects[50], arrowRightDown);
        }
        else
        {
            GUI.DrawTexture(guiRes.rects[50], arrowRightUp);
            if (GUI.Button(guiRes.rects[50], string.Empty, GUIStyle.none))
            {
                GUIEvent((int)enumBtnEvent.WanJiaTiSheng);
            }
        }

        GUI.Label(guiRes.rects[16], "他人特效", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        // Each tick box draws the empty square, then the tick on top when the value is true, and
        // finally an invisible Toggle over the same rect that flips the value on click.
        GUI.DrawTexture(guiRes.rects[10], squareTex);
        if (isShowOtherPlayerEffect) GUI.DrawTexture(guiRes.rects[10], tickTex);
        isShowOtherPlayerEffect = GUI.Toggle(guiRes.rects[10], isShowOtherPlayerEffect, string.Empty, GUIStyle.none);
        // A change is detected by comparing the value with its pre copy rather than by the click
        // itself. If GUIEvent returns before its case runs, the pre copy stays behind and the
        // event is raised again on the next Draw.
        if (isShowOtherPlayerEffect != preShowOtherPlayerEffect)
        {
            GUIEvent((int)enumBtnEvent.TaRenTeXiao);
        }

        GUI.Label(guiRes.rects[36], "视角锁定", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        GUI.DrawTexture(guiRes.rects[24], squareTex);
        if (isVisualAngle) GUI.DrawTexture(guiRes.rects[24], tickTex);
        isVisualAngle = GUI.Toggle(guiRes.rects[24], isVisualAngle, string.Empty, GUIStyle.none);
        if (isVisualAngle != preVisualAngle)
        {
            GUIEvent((int)enumBtnEvent.ShiJiao);
        }

        GUI.Label(guiRes.rects[17], "音效：", CommonText.str26middleStyles[(int)EnumContentColor.Yellow]);
        GUI.Label(guiRes.rects[18], "背景音乐", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        GUI.DrawTexture(guiRes.rects[52], squareTex);
        if (isMusic) GUI.DrawTexture(guiRes.rects[52], tickTex);
        isMusic = GUI.Toggle(guiRes.rects[52], isMusic, string.Empty, GUIStyle.none);
        if (isMusic != preMusic)
        {
            GUIEvent((int)enumBtnEvent.YinYue);
        }

        GUI.Label(guiRes.rects[37], "游戏音效", CommonText.str24leftStyles[(int)EnumContentColor.Yellow]);
        GUI.DrawTexture(guiRes.rects[54], squareTex);
        if (isSoundEffect) GUI.DrawTexture(guiRes.rects[54], tickTex);
        isSoundEffect = GUI.Toggle(guiRes.rects[54], isSoundEffect, string.Empty, GUIStyle.none);
        if (isSoundEffect != preSoundEffect)
        {
            GUIEvent((int)enumBtnEvent.YinXiao);
        }

        // Each button that closes or replaces the window returns at once, so nothing else in
        // Window runs in the same pass after the event.
        if (page_type == 0)
        {
            if (MyGUI.Button(guiRes.rects[38], "脱离卡死", CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_STUCK);
                return;
            }
            if (MyGUI.Button(guiRes.rects[40], "联系客服", CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_CUSTOMER_SERVICE);
                return;
            }
            if (MyGUI.Button(guiRes.rects[42], "返回角色", CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_BACK_ROLE);
                return;
            }
            if (MyGUI.Button(guiRes.rects[46], "绑定账号", CommonStyle.buttonGrayStyle))
            {
                GUIEvent(EVENT_BIND_ACCOUNT);
            }
        }
        else if (page_type == 1)
        {
            if (MyGUI.Button(guiRes.rects[38], "找回密码", CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_FOUND_PWD);
                return;
            }
            if (MyGUI.Button(guiRes.rects[40], "修改密码", CommonStyle.buttonStyle))
            {
                GUIEvent(EVENT_MODIFY_PWD);
                return;
            }
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// The checks run in a fixed order: the filterEvent check, recording the code as the manager's
    /// current event type, the guide manager's permission check, then the focus check. The code is
    /// recorded even when a later check stops it. Stepper cases change the value and save it
    /// without checking limits, so a step code should only be sent while the step stays in range,
    /// as Window ensures.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        if (gdata.filterEvent != EVENT_ALL && gdata.filterEvent != eventType)
            return;
        Control.guiManager.currentGUIEventType = eventType;

        if (!Control.myGuideManager.CanTriggerUiEvent())
            return;

        if (!gdata.isFocus)
            return;
        switch (eventType)
        {
            case EVENT_CUSTOMER_SERVICE:
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new FeedbackGUI());
                break;
            case EVENT_STUCK:
                Control.playerManager.HandleDivorceStuck(true, null);
                Control.guiManager.CloseGUI();
                break;
            case EVENT_BACK_ROLE:
                Control.guiManager.CloseGUI();
                Control.playerManager.RoleExitGame(true, null);
                break;
            case EVENT_BIND_ACCOUNT:
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new BindingAccountGUI());
                break;
            // With isNeedWarn set, the notice window is opened before CloseGUI is called;
            // otherwise the window just closes.
            case EVENT_CLOSE:
                if (isNeedWarn)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "修改了纹理质量，请重启游戏生效", Color.red, false));
                    Control.guiManager.CloseGUI();
                }
                else
                {
                    Control.guiManager.CloseGUI();
                }
                break;
            case EVENT_FOUND_PWD:
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new FoundPwdGUI());
                break;
            case EVENT_MODIFY_PWD:
                Control.guiManager.CloseGUI();
                Control.guiManager.OpenGUI(new ModifyPasswordGUI());
                break;
            case (int)enumBtnEvent.HuaZhiJiangDi:
                qualityValue--;
                Config.QualityValue = qualityValue;
                break;
            case (int)enumBtnEvent.HuaZhiTiSheng:
                qualityValue++;
                Config.QualityValue = qualityValue;
                break;
            // The field of view is saved through SaveFieldOfView, while the other steppers assign
            // Config properties directly.
            case (int)enumBtnEvent.JingTouJiangDi:
                fovValue--;
                Config.SaveFieldOfView(fovValue);
                break;
            case (int)enumBtnEvent.JingTouTiSheng:
                fovValue++;
                Config.SaveFieldOfView(fovValue);
                break;
            // Texture changes also set isNeedWarn, so closing the window opens the notice.
            case (int)enumBtnEvent.WenLiJiangDi:
                textureValue--;
                Config.TextureValue = textureValue;
                isNeedWarn = true;
                break;
            case (int)enumBtnEvent.WenLiTiSheng:
                textureValue++;
                Config.TextureValue = textureValue;
                isNeedWarn = true;
                break;
            case (int)enumBtnEvent.YinYingJiangDi:
                shadowValue--;
                Config.ShadowValue = shadowValue;
                break;
            case (int)enumBtnEvent.YinYingTiSheng:
                shadowValue++;
                Config.ShadowValue = shadowValue;
                break;
            case (int)enumBtnEvent.WanJiaJiangDi:
                nopValue--;
                Config.NopValue = nopValue;
                break;
            case (int)enumBtnEvent.WanJiaTiSheng:
                nopValue++;
                Config.NopValue = nopValue;
                break;
            case (int)enumBtnEvent.TaRenTeXiao:
                // Updating the pre copy first stops Window from raising this event again on the
                // next Draw.
                preShowOtherPlayerEffect = isShowOtherPlayerEffect;
                Config.ShowOtherPlayerSkillEffect = isShowOtherPlayerEffect;
                break;
            // The locked flag is saved before setVisualAngle is called.
            case (int)enumBtnEvent.ShiJiao:
                preVisualAngle = isVisualAngle;
                Config.SetIsLockedVisualAngle(isVisualAngle);
                Config.setVisualAngle();
                break;
            // After the setting is saved, the audio manager reloads its sound values; the sound
            // effect case below does the same.
            case (int)enumBtnEvent.YinYue:
                preMusic = isMusic;
                Config.SetIsMusic(isMusic);
                Control.audioManager.LoadSoundValue();
                break;
            case (int)enumBtnEvent.YinXiao:
                preSoundEffect = isSoundEffect;
                Config.SetIsSoundEffect(isSoundEffect);
                Control.audioManager.LoadSoundValue();
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
}
