/*
 * Runs scripted tutorial guides: guide definitions are read once from a data file into a static
 * table, and a guide starts when DoStroy or a matching TriggerGuide call passes its play-count and
 * condition checks. Its steps then run one at a time; each click step converts a design-space
 * rectangle to screen space, points an arrow and a tag panel at it, and masks the rest of the
 * screen with four rectangles. Update must run every frame to count down step delays and the
 * exit-button lock, and Draw must run in the GUI pass. CanTriggerUiEvent is what other UI asks
 * before handling input, and a click inside the highlighted area advances the guide. The running
 * flag, the guide table, the remaining-play counts and the GUI to open on exit are static and
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;
public class MyGuideManager
{
    /// <summary>
    /// Static, so the data file is read at most once per process; LoadGuideDataFromDat sets it even
    /// when the file is missing or parsing throws.
    /// </summary>
    public static bool hadLoadAllGuideData = false;
    /// <summary>
    /// The four mask rectangles tile the screen around the highlighted area; InitMarskWindow
    /// rebuilds them for each click step and FreeData empties them.
    /// </summary>
    private Rect windowLeft;//窗口 左侧
    private Rect windowRight;
    private Rect windowTop;
    private Rect windowButtom;
    

    #region 新手指引
    /// <summary>
    /// Static: while true, DoStroy refuses to start any other guide from any instance.
    /// </summary>
    private static bool isDoingStroy = false;
    private MyGuideStep currStep;
    private List<MyGuideStep> currAllSteps;

    /// <summary>
    /// When not null, ExitStroyMode opens this GUI and clears it; FreeData drops it without opening
    /// it.
    /// </summary>
    private static IGUI toOpenGUI;

    /// <summary>
    /// DoStep sets this to EClickUIArea for every step, whatever the step's own type.
    /// </summary>
    private MyGuideType uiType;

    /// <summary>
    /// Seconds left before the exit button is drawn and an exit click is accepted; InitClickUIStep
    /// sets it to 5 and ExitStroyMode to -1.
    /// </summary>
    private float fCurStepDuration;
    #region 新手指引表

    /// <summary>
    /// Index into currAllSteps of the step on screen; DisplayStroy moves it past null entries and
    /// FinishCurrSubStep moves it past finished steps.
    /// </summary>
    private int iStroyIndex = 0; //第几个故事
    #endregion

    #region 在屏幕上剧情框框内的绘制参数

    #region EClickUI
    //clickType = EClickUI, story text bg
    private Texture2D clickBgTex;
    private Texture2D tagBgTex;
    /// <summary>
    /// Integer value of the step's texAxix, passed to Graphics.DrawGuidArrow to choose the arrow
    /// direction.
    /// </summary>
    private int dir;
    private Rect clickFlagRect;
    private Rect exitRect;
    /// <summary>
    /// Only clicks inside this rectangle reach the game UI while a click step runs; it is a copy of
    /// the scaled clickRect, and the mask is built around it.
    /// </summary>
    private Rect canReciveInputRect;
    private Rect clickRect;
    /// <summary>
    /// True when the step's tag text asks for a double click; CanTriggerUiEvent then needs two
    /// clicks within 0.3 seconds.
    /// </summary>
    private bool isDoubleClick;
    private float lastClickTime;
    private Rect tagRect;
    private Rect tagBgRect;
    private string strTag;
    #endregion

    #endregion
    #endregion

    public bool IsGuiding
    {
        get { return isDoingStroy; }
    }

    /// <summary>
    /// Stops the guide and empties the mask. currStep and currAllSteps are left as they are, but
    /// the cleared flag makes Update, Draw and CanTriggerUiEvent ignore them.
    /// </summary>
    public void FreeData()
    {
        isDoingStroy = false;
        windowButtom = new Rect();
        windowLeft = new Rect();
        windowRight = new Rect();
        windowTop = new Rect();
        toOpenGUI = null;
    }

    //功能引导完成状态
    private static Dictionary<int, int> guideState = new Dictionary<int, int>();
    /// <summary>
    /// 检测功能引导是否可以执行
    /// </summary>
    /// <param name="guide">功能引导ID</param>
    /// <returns>是否可以执行</returns>
    public bool CanDoGuide(int guide)
    {
        // Without a loaded table or a definition for this id, the guide can't run.
        if (stroyInfo == null || stroyInfo.ContainsKey(guide) == false)
        {
            return false;
        }
        int time = stroyInfo[guide].iTime;
        // An iTime of -1 means the guide may run any number of times.
        if (time == -1)
        {
            return true;
        }
        // guideState holds the remaining plays for an id, and each successful check uses one up: a
        // count of 2 allows two runs and then returns false. Ids with no entry pass without a
        // limit.
        if (guideState.ContainsKey(guide))
        {
            if (guideState[guide] > 0)
            {
                guideState[guide]--;
                return true;
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// 根据条件触发功能引导
    /// </summary>
    /// <param name="trigger">条件类型</param>
    /// <param name="parm">条件参数</param>
    /// <returns>是否成功执行引导</returns>
    public bool TriggerGuide(MyGuide.ETrigger trigger, string parm)
    {
        // Guides are tried in dictionary order. The first one whose trigger type and first
        // parameter both match and whose DoStroy succeeds is started; a match that fails DoStroy
        // lets the search go on.
        if (stroyInfo != null)
        {
            foreach (MyGuide guide in stroyInfo.Values)
            {
                if (guide.Trigger == null)
                {
                    continue;
                }
                if (guide.Trigger.Type == trigger && guide.Trigger.Fir_parm == parm)
                {
                    if (DoStroy(guide.iStroyId))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    #region Load And Save
    /// <summary>
    /// Record layout: a short row count, then for each row an int id, the step, trigger and
    /// condition strings in that order, and a short play count. The reads must stay in this order
    /// to match the file.
    /// </summary>
    public void LoadGuideDataFromDat()
    {
        if (hadLoadAllGuideData)
        {
            return;
        }
        FileIO f = new FileIO("ti_yindao.dat", true);
        if (f.CheckFile())
        {
            try
            {
                // The table is created only when the file exists; otherwise stroyInfo stays null
                // and CanDoGuide rejects every guide.
                stroyInfo = new Dictionary<int, MyGuide>();
                short row = f.GetShort();
                Debuger.LogWarning("ti_yindao count =  " + row);
                for (int i = 0; i < row; i++)
                {
                    MyGuide guide = new MyGuide();
                    guide.iStroyId = f.GetInt();
                    guide.ComputeSteps(f.GetString());
                    guide.ComputeTrigger(f.GetString());
                    guide.ComputeConditions(f.GetString());
                    guide.iTime = f.GetShort();
                    // Negative ids are dropped, and a repeated id keeps the later row. Id 0 is
                    // stored, but DoStroy never starts it.
                    if (guide.iStroyId >= 0)
                    {
                        if (stroyInfo.ContainsKey(guide.iStroyId))
                        {
                            stroyInfo[guide.iStroyId] = guide;
                        }
                        else
                        {
                            stroyInfo.Add(guide.iStroyId, guide);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the load early, and the rows read before it stay in the table.
                Debuger.Log(e.ToString());
            }
        }
        f.Close();
        // The data is marked loaded even after a failure, so the file is not read again.
        hadLoadAllGuideData = true;
    }
    #endregion

    #region 新手引导
    private static Dictionary<int, MyGuide> stroyInfo = null;
    private int iCurrGuide;
    private MyGuide currGuide;
    #region 故事剧情引导
    /// <summary>
    /// The checks run in this order, so CanDoGuide uses up a counted play before MeetTheConditions
    /// is asked; a guide that then fails its conditions still loses that play.
    /// </summary>
    public bool DoStroy(int task)
    {
        if (task <= 0 || isDoingStroy) return false;

        if (!CanDoGuide(task))
        {
            return false;
        }

        iCurrGuide = task;
        currGuide = stroyInfo[iCurrGuide];
        if (!currGuide.MeetTheConditions())
        {
            return false;
        }
        // The steps are copied into a new list because ExitStroyMode clears currAllSteps, which
        // must not empty the guide's own list. The step objects are shared, and their delay and
        // state fields change while they run.
        currAllSteps = new List<MyGuideStep>();
        if (currGuide.AllSteps != null)
        {
            foreach (MyGuideStep step in currGuide.AllSteps)
            {
                currAllSteps.Add(step);
            }
        }
        InitToStroyMode();
        return true;
    }
    #region Procedure Method
    private void InitToStroyMode()
    {
        Debuger.LogError(" -----------InitToStroyMode----------  " + currGuide.iStroyId);

        // The flag is set before DisplayStroy, because a guide with no steps exits at once and
        // ExitStroyMode must be able to clear it.
        isDoingStroy = true;
        iStroyIndex = 0;
        DisplayStroy();
    }
    private void ExitStroyMode()
    {
        isDoingStroy = false;
        currAllSteps.Clear();
        currGuide = null;

        fCurStepDuration = -1f;
        if (toOpenGUI != null)
        {
            Control.guiManager.OpenGUI(toOpenGUI);
            toOpenGUI = null;
        }
    }
    #endregion
    #region 剧情循环
    public void Update()
    {
        if (!isDoingStroy)
        {
            return;
        }
        if (currStep == null)
        {
            return;
        }
        // fDelay is one countdown used for both delays: when it runs out, a start delay makes the
        // step active, and an end delay marks it finished and calls DisplayStroy.
        if (currStep.fDelay > 0)
        {
            currStep.fDelay -= Time.deltaTime;
            if (currStep.fDelay <= 0f)
            {
                //step time up!!
                currStep.fDelay = -1f;
                if (currStep.isStartDelay)
                {
                    currStep.isStartDelay = false;
                    currStep.isStart = true;
                }
                else if (currStep.isEndDelay)
                {
                    currStep.isEndDelay = false;
                    currStep.isFinish = true;

                    DisplayStroy();
                }
            }
        }
       
        // A step still in its start delay takes no input.
        if (!currStep.isStart)
        {
            return;
        }
        switch (uiType)
        {
            case MyGuideType.EClickUIArea:
                {
                    UpdateClickUIArea();
                }
                break;
        }
    }
    #region ClickUIArea
    /// <summary>
    /// While the lock is running it only counts down, stopping at 0. After that, releasing the left
    /// mouse button inside exitRect ends the whole guide.
    /// </summary>
    private void UpdateClickUIArea()
    {
        if (fCurStepDuration > 0)
        {
            fCurStepDuration -= Time.deltaTime;
            if (fCurStepDuration <= 0f)
            {
                fCurStepDuration = 0f;
            }
        }
        else
        {
            if (Control.inputManager.GetMouseButtonUp(0))
            {
                if (exitRect.Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    ExitStroyMode();
                }
            }
        }
    }
    #endregion

    #endregion

    #region Draw
    /// <summary>
    /// The empty, style-less buttons take the clicks that land outside the highlighted area, and
    /// the alpha overlay then darkens the same four rectangles.
    /// </summary>
    public void DrawMarskWindow()
    {
        GUI.Button(windowLeft, string.Empty, GUIStyle.none);
        GUI.Button(windowRight, string.Empty, GUIStyle.none);
        GUI.Button(windowTop, string.Empty, GUIStyle.none);
        GUI.Button(windowButtom, string.Empty, GUIStyle.none);
        FadeInOut.DrawAlpha(windowLeft, -1);
        FadeInOut.DrawAlpha(windowRight, -1);
        FadeInOut.DrawAlpha(windowTop, -1);
        FadeInOut.DrawAlpha(windowButtom, -1);
    }
    public void Draw()
    {
        if (!isDoingStroy)
        {
            return;
        }
        ShowWindow();
    }
    private void ShowWindow()
    {
        // Nothing is drawn until the current step has passed its start delay.
        if (currStep == null || !currStep.isStart)
        {
            return;
        }

        DrawMarskWindow();
        switch (uiType)
        {
            case MyGuideType.EClickUIArea:
                {
                    DrawClickUIArea();
                }
                break;
        }
    }
    #region EClickUIArea
    private void DrawClickUIArea()
    {
        Graphics.DrawGuidArrow(clickFlagRect, dir);
        // The tag panel and its text are drawn only when the step has tag text.
        if (strTag != string.Empty)
        {
            Graphics.DrawTextureWithPixBorder(tagBgRect, CommonTexture2.GuideTagBgTex, 10);
            GUI.Label(tagRect, strTag, CommonText.str20leftStyles[13]);
        }
        // The exit button waits for the same lock as the mouse-up check in UpdateClickUIArea.
        if (fCurStepDuration <= 0f)
        {
            if (MyGUI.Button(exitRect, string.Empty, CommonStyle.buttonStyle60))
            {
                ExitStroyMode();
            }
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// Runs the first non-null step from iStroyIndex onward, or ends the guide when none is left.
    /// With steps [null, A] and index 0, the index moves to 1 and A runs; with [null], the index
    /// reaches 1 and the guide exits.
    /// </summary>
    public void DisplayStroy()
    {
        while (currAllSteps.Count > iStroyIndex)
        {
            currStep = currAllSteps[iStroyIndex];
            if (currStep == null) //非法步骤
            {
                iStroyIndex++;
                continue;
            }
            DoStep(currStep);
            break;
        }
        if (currAllSteps.Count <= iStroyIndex)
        {
            ExitStroyMode();
        }
    }
    #region 屏蔽UI事件
    public bool CanTriggerUiEvent()
    {
        // With no guide running, all UI events pass.
        if (!isDoingStroy)
        {
            return true;
        }
        // During a step's start delay, all UI events are blocked.
        if (currStep != null && (!currStep.isStart))
        {
            return false;
        }
        switch (uiType)
        {
            case MyGuideType.EClickUIArea:
                {
                    Vector2 pos = Control.inputManager.ScaledScreenMousePosition;

                    if (canReciveInputRect.Contains(pos))
                    {
                        // On a double-click step, a click more than 0.3 seconds after the last one
                        // only records its time and is blocked. For example, a click at 10.0 s is
                        // blocked, and a second click at 10.2 s (0.2 ≤ 0.3) finishes the step and
                        // passes.
                        if (isDoubleClick)
                        {
                            if (Time.realtimeSinceStartup - lastClickTime <= 0.3)
                            {
                                FinishCurrSubStep();
                                return true;
                            }
                            else
                            { 
                                lastClickTime = Time.realtimeSinceStartup;
                            }
                        }
                        else
                        {
                            FinishCurrSubStep();
                            return true;
                        }
                    }
                    return false;
                }
            // A move step lets input through inside its area but never advances the guide.
            case MyGuideType.EMoveUIArea:
                {
                    Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
                    if (canReciveInputRect.Contains(pos))
                    {
                        return true;
                    }
                    return false;
                }
        }
        return true;
    }
    #endregion
    #region 执行指引指令,一步

    private void DoStep(MyGuideStep step)
    {
        if (step == null)
        {
            return;
        }
        // A positive start delay hides the step and gives it no input until Update's countdown
        // makes it active; with no delay the step is active at once.
        if (step.fStartDelay > 0f)
        {
            step.fDelay = step.fStartDelay;
            step.isStartDelay = true;
            step.isStart = false;
        }
        else
        {
            step.isStart = true;
        }
        uiType = MyGuideType.EClickUIArea;
        switch (step.type)
        {
            case MyGuideType.EClickUIArea:
                {
                    InitClickUIStep(step);
                }
                break;
        }
        // The step's sound plays when it is set up, even if its start delay is still running.
        Control.audioManager.PlaySound(step.strSoundAsset, 0f, 0f);
    }
    //步完成
    public void FinishCurrSubStep()
    {
        // Calls while no step is set up are ignored.
        if (currStep == null)
        {
            return;
        }
        // A second finish request during the end delay is ignored, so one step cannot advance the
        // index twice.
        if (currStep.isEndDelay)
        {
            return;
        }
        // With an end delay, Update later marks the step finished; otherwise the index moves on
        // and the next step runs at once.
        if (currStep.fEndDelay > 0f)
        {
            currStep.isEndDelay = true;
            currStep.fDelay = currStep.fEndDelay;
        }
        else
        {
            currStep.isFinish = true;
            iStroyIndex++;
            DisplayStroy();
        }
    }
    /// <summary>
    /// Converts the step's rectangle from the 1280x720 design space to screen pixels, then places
    /// the arrow, tag panel, tag text, exit button and mask around it.
    /// </summary>
    private void InitClickUIStep(MyGuideStep step)
    { 
        strTag = step.strTag;
        clickRect = step.clickRect;
        dir = (int)step.texAxix;

        float scaleX = GUIManager.scaleUIX;
        float scaleY = GUIManager.scaleUIY;
        // Without normal scale, each coordinate is anchored to its nearer screen edge. With
        // fightGUIScale 1.5 and a 1920-wide screen, x = 1000 becomes 1920 - 1.5 × 280 = 1500, and
        // x = 200 becomes 300.
        if (!step.isNormalScale)
        {
            scaleX = Utils.fightGUIScale;
            scaleY = Utils.fightGUIScale;
            if (clickRect.x > 640f)
            {
                clickRect.x = Screen.width - Utils.fightGUIScale * (1280f - clickRect.x);
            }
            else 
            {
                clickRect.x *= scaleX;
            }
            if (clickRect.y > 360)
            {
                clickRect.y = Screen.height - Utils.fightGUIScale * (720f - clickRect.y);
            }
            else
            {
                clickRect.y *= scaleY;
            }
            clickRect.width *= scaleX;
            clickRect.height *= scaleY;
        }
        else
        {
            clickRect.x *= scaleX;
            clickRect.y *= scaleY;
            clickRect.width *= scaleX;
            clickRect.height *= scaleY;
            // On a 4:3 screen, the scaled 1280x720 area is centred by adding half of the leftover
            // width and height.
            if (GUIManager.is43Screen)
            {
                clickRect.x += (Screen.width - 1280f * scaleX) * 0.5f;
                clickRect.y += (Screen.height - 720f * scaleY) * 0.5f;
            }
        }

        // The arrow is sized to one third of the GuidArrowFrame texture's width and height, times
        // the image scale.
        clickFlagRect.width = CommonTexture2.GuidArrowFrame.width * Utils.imageScaleX / 3f;
        clickFlagRect.height = CommonTexture2.GuidArrowFrame.height * Utils.imageScaleY / 3f;

        // The arrow is placed around the centre of the click area by texAxix. For EBottom, the
        // arrow's bottom edge sits on the centre and it is centred across; any other axis value
        // keeps the previous step's position.
        switch (step.texAxix)
        {
            case MyGuideStep.EAxis.EBottom:
                {
                    clickFlagRect.y = clickRect.y + clickRect.height * 0.5f - clickFlagRect.height;
                    clickFlagRect.x = clickRect.x + clickRect.width * 0.5f - clickFlagRect.width * 0.5f;
                }
                break;
            case MyGuideStep.EAxis.ELeft:
                {
                    clickFlagRect.y = clickRect.y + clickRect.height * 0.5f - clickFlagRect.height * 0.5f;
                    clickFlagRect.x = clickRect.x + clickRect.width * 0.5f;
                }
                break;
            case MyGuideStep.EAxis.ERight:
                {
                    clickFlagRect.y = clickRect.y + clickRect.height * 0.5f - clickFlagRect.height * 0.5f;
                    clickFlagRect.x = clickRect.x + clickRect.width * 0.5f - clickFlagRect.width;
                }
                break;
            case MyGuideStep.EAxis.ETop:
                {
                    clickFlagRect.y = clickRect.y + clickRect.height * 0.5f;
                    clickFlagRect.x = clickRect.x + clickRect.width * 0.5f - clickFlagRect.width * 0.5f;
                }
                break;
        }

        tagBgRect.width = CommonTexture2.GuideTagBgTex.width * scaleX;
        tagBgRect.height = CommonTexture2.GuideTagBgTex.height * scaleY;

        // The tag panel is placed next to the arrow on the side that desAxix gives; any other
        // value keeps the previous position.
        switch (step.desAxix)
        {
            case MyGuideStep.EAxis.ERight:
                {
                    tagBgRect.x = clickFlagRect.x + clickFlagRect.width;
                    tagBgRect.y = clickFlagRect.y + clickFlagRect.height * 0.5f - tagBgRect.height;
                }
                break;
            case MyGuideStep.EAxis.ELeft:
                {
                    tagBgRect.x = clickFlagRect.x - tagBgRect.width;
                    tagBgRect.y = clickFlagRect.y + clickFlagRect.height * 0.5f - tagBgRect.height;
                }
                break;
            case MyGuideStep.EAxis.EBottom:
                {
                    tagBgRect.x = clickFlagRect.x + clickFlagRect.width * 0.5f - tagBgRect.width * 0.5f;
                    tagBgRect.y = clickFlagRect.y + clickFlagRect.height;
                }
                break;
            case MyGuideStep.EAxis.ETop:
                {
                    tagBgRect.x = clickFlagRect.x + clickFlagRect.width * 0.5f - tagBgRect.width * 0.5f;
                    tagBgRect.y = clickFlagRect.y - tagBgRect.height;
                }
                break;
        }

        // The text box and exit button sit at fixed design offsets inside the panel, so with
        // scaleX 1.5 the exit button is 90 pixels wide and starts 105 pixels right of the panel's
        // left edge.
        tagRect = new Rect(0, 0, 288f * scaleX, 114f * scaleY);
        exitRect = new Rect(0, 0, 60f * scaleX, 60f * scaleY);
        tagRect.x = tagBgRect.x + 105f * scaleX;
        tagRect.y = tagBgRect.y + 40f * scaleY;
        exitRect.x = tagBgRect.x + 70f * scaleX;
        exitRect.y = tagBgRect.y + 138f * scaleY;

        // The tag text itself decides whether this step needs a double click.
        isDoubleClick = strTag.Contains("双击");
        lastClickTime = Time.time;
        canReciveInputRect = clickRect;

        // The exit button stays hidden and exit clicks are ignored for the first 5 seconds of each
        // click step.
        fCurStepDuration = 5f;
        InitMarskWindow();
    }
    private void InitMarskWindow()
    {
        // Left and right span the full screen height on each side of the input area; top and
        // bottom only span the area's width above and below it.
        windowLeft = new Rect(0, 0, canReciveInputRect.x, Screen.height);
        windowRight = new Rect(canReciveInputRect.x + canReciveInputRect.width, 0, Screen.width - canReciveInputRect.width - canReciveInputRect.x, Screen.height);
        windowTop = new Rect(canReciveInputRect.x, 0, canReciveInputRect.width, canReciveInputRect.y);
        windowButtom = new Rect(canReciveInputRect.x, canReciveInputRect.y + canReciveInputRect.height, canReciveInputRect.width, Screen.height - canReciveInputRect.y - canReciveInputRect.height);
    }
    #endregion
    #endregion
    #endregion
}
