/*
 * Shows a small centred helper menu in battle scenes, offering only the buttons that the current
 * scene's limits allow. Init builds the button list once, then sizes the scroll area from it.
 * Action closes the menu on a click outside it and otherwise reads the scroll offset from the
 * slider. Draw lays the buttons out in a clipped group shifted by that offset. Each press goes
 * through GUIEvent, which checks focus, input state and the guide manager, requests this menu's
 * close, and then runs the chosen action.
 */
using System.Collections.Generic;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// 小助手战斗界面
/// </summary>
public class HelperFightingGUI : IGUI
{
    /// <summary>
    /// Holds the menu's id, position, size and show/focus flags. Close sets it to null, so Action
    /// checks for null, but Draw, SetFoucs and GUIEvent expect Init to have run.
    /// </summary>
    private GuiData gdata;

    private GUIResource guiRes;

    /// <summary>
    /// The menu's screen rectangle; a left click outside it closes the menu.
    /// </summary>
    private Rect rectClose;

    private SliderControl sliderControl;

    /// <summary>
    /// Vertical scroll offset from the slider, applied to the inner button group in Window.
    /// </summary>
    private float fSliderY;

    /// <summary>
    /// Scrollable content height passed to SliderUpDown; left at zero if listBtns is null.
    /// </summary>
    private float fTotalHeight;

    List<HelperBtns> listBtns;

    int currentclientbtnIndex = -1;

    /// <summary>
    /// Pairs a button label with the event GUIEvent dispatches when it is pressed.
    /// </summary>
    private class HelperBtns
    {
        public BtnEvent iEvent;

        public string strBtnName;
    }

    public enum BtnEvent
    {
        CloseGUI,
        ExitFuBen,
        OutOfTrap,
        TakePet,
        RideHorse,
        OpenStore,
        SystemSetting,
        ScreenShot
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_HelperFightingGUI;

        guiRes = new GUIResource("HelperFightingGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Centres the menu, e.g. a 1280-wide screen and a 400-wide menu give x = 440.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;
        rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

        // Must run before fTotalHeight is computed below, because it creates and fills listBtns.
        InitCurSceneData();

        // rects[1] is the scroll viewport in menu-local coordinates; adding the menu origin gives
        // the screen rectangle the slider tests input against.
        Rect rectSlider = new Rect(gdata.x + guiRes.rects[1].x, gdata.y + guiRes.rects[1].y, guiRes.rects[1].width, guiRes.rects[1].height);
        sliderControl = new SliderControl(rectSlider, Control.inputManager, gdata);
        if (listBtns != null)
        {
            // Row count times row height, plus the gap from the viewport top to the first row;
            // e.g. 5 buttons of 80 with a gap of 10 give 410.
            fTotalHeight = listBtns.Count * guiRes.rects[2].height + (guiRes.rects[2].y - guiRes.rects[1].y);
        }
    }

    /// <summary>
    /// Add order is display order. Screenshot and settings are always appended last, so the list is
    /// never empty after this runs.
    /// </summary>
    private void InitCurSceneData()
    {
        listBtns = new List<HelperBtns>();

        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowHelper))
        {
            HelperBtns btnone = new HelperBtns();
            btnone.iEvent = BtnEvent.ExitFuBen;
            btnone.strBtnName = "返回主城";
            listBtns.Add(btnone);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ShowOutOfTrap))
        {
            HelperBtns btntwo = new HelperBtns();
            btntwo.iEvent = BtnEvent.OutOfTrap;
            btntwo.strBtnName = "脱离卡死";
            listBtns.Add(btntwo);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.TakePet))
        {
            HelperBtns btnthree = new HelperBtns();
            btnthree.iEvent = BtnEvent.TakePet;
            btnthree.strBtnName = "更换宠物";
            listBtns.Add(btnthree);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.RideHorse))
        {
            HelperBtns btnfour = new HelperBtns();
            btnfour.iEvent = BtnEvent.RideHorse;
            btnfour.strBtnName = "更换坐骑";
            listBtns.Add(btnfour);
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.OpenPackage))
        {
            HelperBtns btnfive = new HelperBtns();
            btnfive.iEvent = BtnEvent.OpenStore;
            btnfive.strBtnName = "打开商城";
            listBtns.Add(btnfive);
        }

        HelperBtns btnseven = new HelperBtns();
        btnseven.iEvent = BtnEvent.ScreenShot;
        btnseven.strBtnName = "拍照截图";
        listBtns.Add(btnseven);

        HelperBtns btnsix = new HelperBtns();
        btnsix.iEvent = BtnEvent.SystemSetting;
        btnsix.strBtnName = "系统设置";
        listBtns.Add(btnsix);
    }

    public void Open()
    {
        //音效
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0, 0);

        // Action only reacts while isShow is set (and the menu has focus).
        gdata.isShow = true;
    }

    public void Close()
    {
        gdata = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        if (sliderControl != null)
        {
            sliderControl.Free();
            sliderControl = null;
        }
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            // The return keeps the same click from also moving the slider in this frame.
            if (Control.inputManager.GetMouseButtonDown(0) && !rectClose.Contains(mousePos))
            {
                GUIEvent(BtnEvent.CloseGUI);
                return;
            }
            if (sliderControl != null)
            {
                fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
            }
        }
    }

    public void Draw()
    {
        // Opening the group at the menu origin makes every guiRes rectangle menu-local in Window.
        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

        Window(gdata.id);

        GUI.EndGroup();
    }

    void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[26], guiRes.images[26], 60);

        GUI.DrawTexture(guiRes.rects[8], guiRes.images[8]);
        GUI.Label(guiRes.rects[10], "小助手", CommonText.str26middleStyles[4]);

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[3]);
        // Returning before the inner groups open keeps BeginGroup and EndGroup calls balanced.
        if (listBtns == null || listBtns.Count <= 0)
        {
            return;
        }
        GUI.BeginGroup(guiRes.rects[1]);
        // Content group as tall as all rows, shifted by fSliderY; only the part inside rects[1] is
        // visible.
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[1].width, fTotalHeight));
        for (int i = 0; i < listBtns.Count; ++i)
        {
            if (listBtns[i] == null)
            {
                continue;
            }
            // rects[7] is menu-local, so the viewport origin is subtracted; each row then drops by
            // rects[2].height, e.g. viewport y 100, button y 110, row 80, i = 2 gives 170.
            float fx = -guiRes.rects[1].x;
            float fy = -guiRes.rects[1].y + i * (guiRes.rects[2].height);
            // A press counts only when sliderControl.IsClick is also true.
            if (MyGUI.Button(new Rect(guiRes.rects[7].x + fx, guiRes.rects[7].y + fy, guiRes.rects[7].width, guiRes.rects[7].height), listBtns[i].strBtnName, CommonStyle.buttonStyle24) && sliderControl.IsClick)
            {
                GUIEvent(listBtns[i].iEvent);
                // The event has closed this panel and freed its layout.
                GUI.EndGroup();
                GUI.EndGroup();
                return;
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // Drawn after both groups close, so it sits in menu coordinates over the list area,
        // reusing image 3.
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[3]);
    }

    public int CurrentClickButton()
    {
        return currentclientbtnIndex;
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

    }

    public void GUIEvent(BtnEvent eventType)
    {
        // The event type is recorded even when the checks below ignore the event.
        Control.guiManager.currentGUIEventType = (int)eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        if (Control.myGuideManager.CanTriggerUiEvent() == false)
            return;

        //音效
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        // Close is requested before any branch, so each action, and every early return below,
        // happens with this menu closed.
        Control.guiManager.CloseGUI(GUIDef.GUI_HelperFightingGUI);

        if (eventType == BtnEvent.CloseGUI)
        {
            return;
        }
        else if (BtnEvent.ExitFuBen == eventType)
        {
            // Leaving is refused in battle unless the scene allows exiting an instance during
            // battle.
            if (!Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.ExitFubenInBattle)
                && PlayerManager.playerState.IsInBattle)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "战斗状态下，无法脱身！", CommonText.textColors[7], false));
                return;
            }
            HandleExitFuBen();
            return;
        }
        else if (BtnEvent.OutOfTrap == eventType)
        {
            // Unlike ExitFuBen, no scene limit lifts the battle check here.
            if (PlayerManager.playerState.IsInBattle)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "战斗状态下，无法脱身！", CommonText.textColors[7], false));
                return;
            }
            Control.playerManager.HandleDivorceStuck(true, null);
            return;
        }
        else if (BtnEvent.TakePet == eventType)
        {
            // Pet and horse switch the fight GUI to modules 2 and 3 instead of opening a new
            // window.
            Control.fightGUI.SwitchModule(2);
            return;
        }
        else if (BtnEvent.RideHorse == eventType)
        {
            Control.fightGUI.SwitchModule(3);
            return;
        }
        else if (BtnEvent.OpenStore == eventType)
        {
            Control.guiManager.OpenGUI(new StoreBusinessGUI(BusinessManager.EnumStoreTab.Normal));
            return;
        }
        else if (BtnEvent.ScreenShot == eventType)
        {
            Control.guiManager.OpenGUI(PrintScreenGUI.Instance());
            return;
        }
        else if (BtnEvent.SystemSetting == eventType)
        {
            Control.guiManager.OpenGUI(new SettingGUI(2));
            return;
        }
    }

    /// <summary>
    /// Focus is forwarded to the slider as well, when there is one.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Asks for confirmation through a QuestionGUI whose answer is handled by ExitFubenQuestion.
    /// The stronger warning text is used only when the instance is incomplete and the scene type is
    /// checkpoint, trial or BaGua.
    /// </summary>
    private void HandleExitFuBen()
    {
        string strText = "是否返回主城?";

        //未完成副本
        if (!SceneManager.isCompleteFuBen)
        {
            if (SceneManager.sceneCore.eSceneType == ESceneType.ECheckpoint ||
                SceneManager.sceneCore.eSceneType == ESceneType.ETrial ||
                SceneManager.sceneCore.eSceneType == ESceneType.EBaGuaFuben)
            {
                strText = "您尚未完成此关卡，返回主城将丢失任务进度和掉落物品！\n是否确定离开？";
            }
        }
        Control.guiManager.OpenGUI(new QuestionGUI(strText, new ExitFubenQuestion(), false, -1f, true));
    }
}
