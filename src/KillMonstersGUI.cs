/*
 * Shows the kill-monster activity page inside the child area of a parent PayActivityMainGUI. Init
 * builds the layout from a GUIResource, places a SliderControl relative to the parent and asks the
 * activity manager to prepare the activity. UpdateData then takes the manager's killMonster, sizes
 * the scroll content, loads task icons and turns drawing on. Each frame, Action moves the scroll
 * offset and counts down leftTime, and Draw renders one row per task inside a clipped, scrolled
 * group. Buttons route through GUIEvent, which acts only while the page has focus. Close releases
 * the resource, the slider, the icons and the parent link.
 */
using System;
using UnityEngine;
public class KillMonstersGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    public KillMonster killMonster;
    /// <summary>
    /// Task whose button was pressed most recently; GUIEvent reads it for GET and AWARDCLICK, so
    /// Draw sets it just before raising those events.
    /// </summary>
    private KillMonster.KillMonsterTask selectKillMonsterTask;
    private SliderControl sliderControl;
    /// <summary>
    /// Vertical scroll offset returned by the slider, used as the y of the inner group so that the
    /// task rows move under the fixed viewport.
    /// </summary>
    private float fSliderY;
    /// <summary>
    /// Scrollable content height: task count times the row height in rects[25], for example 4 tasks
    /// with 120-pixel rows gives 480, or 0 when there are no tasks.
    /// </summary>
    private float fTotalHeight;
    private PayActivityMainGUI pam;
    /// <summary>
    /// Stays false until UpdateData finds activity data, so Draw shows nothing before then.
    /// </summary>
    public bool drawFlag = false;
    private int fontSize;
    /// <summary>
    /// Screen offset of the parent's child area; the slider rect is built with it because the
    /// slider works outside the GUI groups that Draw opens.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;
    public KillMonstersGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }
    public void SetGUIResourceList()
    {
        // Registers the layout resource with the GUI manager; guiRes is only created in Init, so
        // Init must run first.
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init()
    {
        drawFlag = false;
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        // This id is also what GUIEvent passes to CloseGUI for the close button.
        this.gdata.id = (int)UIBASE.KILL_MONSTER_GIFT;
        guiRes = new GUIResource("KillMonstersGUI", true);
        this.gdata.width = guiRes.width;
        this.gdata.height = guiRes.height;
        this.gdata.x = guiRes.ox;
        this.gdata.y = guiRes.oy;
        // Absolute x is the parent window x plus the child-area x; with a parent at 100 and a
        // child area at 20, TEMP_X is 120, and a viewport rect at x 30 puts the slider at 150.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;
        sliderControl = new SliderControl(new Rect(guiRes.rects[27].x + TEMP_X, guiRes.rects[27].y + TEMP_Y, guiRes.rects[27].width, guiRes.rects[27].height), Control.inputManager, pam.GetGUIData());
        // Drawing stays off after this; it is UpdateData that picks up the manager's killMonster
        // and sets drawFlag.
        Control.prerogativeActivityManager.HandleKillMonstersInit(true, null);
    }

    public void UpdateData()
    {
        if (Control.prerogativeActivityManager.killMonster != null)
        {
            killMonster = Control.prerogativeActivityManager.killMonster;
            // Null entries still count toward the height, because Draw places rows by array index
            // and leaves an empty slot where a task is null.
            this.fTotalHeight = killMonster.killMonsterTasks != null ? killMonster.killMonsterTasks.Length * guiRes.rects[25].height : 0f;
            // Icons are loaded before drawFlag is set, so the first drawn frame already has
            // textures to show.
            LoadIcon();
            drawFlag = true;
        }
    }
    private void LoadIcon()
    {
        if (killMonster == null)
        {
            return;
        }
        if (killMonster.killMonsterTasks != null && killMonster.killMonsterTasks.Length > 0)
        {
            for (int i = 0; i < killMonster.killMonsterTasks.Length; i++)
            {
                if (killMonster.killMonsterTasks[i] == null)
                {
                    continue;
                }
                killMonster.killMonsterTasks[i].iconTex = Resource.GetIcon(killMonster.killMonsterTasks[i].iconName, 1, 1);
            }
        }
    }
    private void FreeIcon()
    {
        if (killMonster == null)
        {
            return;
        }
        if (killMonster.killMonsterTasks != null && killMonster.killMonsterTasks.Length > 0)
        {
            for (int i = 0; i < killMonster.killMonsterTasks.Length; i++)
            {
                if (killMonster.killMonsterTasks[i] == null)
                {
                    continue;
                }
                // Frees by the same iconName that LoadIcon used, skipping null tasks just as
                // loading did.
                Resource.FreeIcon(killMonster.killMonsterTasks[i].iconName);
            }
        }
    }
    private void Free()
    {
        if (guiRes != null)
        {
            // The resource is freed once and the field cleared, so a second Close skips this step.
            guiRes.Free();
            guiRes = null;
        }
        this.gdata = null;
        sliderControl = null;
        // killMonster itself is not cleared, so FreeIcon can still walk the task list after the
        // layout is gone.
        FreeIcon();
        // With pam cleared, Draw stops at its pam check, and because gdata is null, Draw and
        // Action skip their work on later frames.
        pam = null;
    }
    public void Open()
    {
        // gdata is created in Init, so Open must follow Init and must not follow Close.
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
    }

    public void Close()
    {
        Free();
    }
    public void Action()
    {
        if (this.gdata != null)
        {
            if (this.gdata.isShow && this.gdata.isFocus)
            {
                if (sliderControl != null)
                {
                    // The scroll offset only updates while the page is shown and focused;
                    // otherwise fSliderY keeps its last value.
                    fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0f, false);
                }
            }
        }
        if (killMonster == null)
        {
            return;
        }
        // Countdown in seconds per frame; the clamp stops it below zero, e.g. 0.01 left minus a
        // 0.016 frame gives 0 instead of -0.006.
        if (killMonster.leftTime > 0)
        {
            killMonster.leftTime -= Time.deltaTime;
            killMonster.leftTime = Mathf.Clamp(killMonster.leftTime, 0, 10000000);
        }
    }
    public void Draw()
    {
        if (this.gdata != null)
        {
            if (this.gdata.isShow)
            {
                if (drawFlag)
                {
                    if (pam != null)
                    {
                        // All layout rects are drawn relative to the parent's child area, while
                        // the slider arrow is drawn after the group closes, in absolute
                        // coordinates.
                        GUI.BeginGroup(pam.SonGUIRect);
                        Window();
                        GUI.EndGroup();
                        if (sliderControl != null)
                        {
                            sliderControl.DrawFlashingArrow(false);
                        }
                    }
                }
            }
        }
    }
    private void Window()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[18], guiRes.images[18], 10);
        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[1], guiRes.images[1]);
        MyGUI.Label(guiRes.rects[9], "活动时间:", CommonText.str20leftStyles[4]);
        MyGUI.Label(guiRes.rects[6], "活动说明:", CommonText.str20leftStyles[4]);
        if (killMonster != null)
        {
            MyGUI.Label(guiRes.rects[7], killMonster.activityTime, CommonText.str20leftStyles[11]);
            MyGUI.Label(guiRes.rects[8], killMonster.activityDesc, CommonText.str20leftStyles[10]);
            if (killMonster.killMonsterTasks != null && killMonster.killMonsterTasks.Length > 0)
            {
                // The outer group clips to the viewport rects[27]; the inner group is shifted by
                // fSliderY and is fTotalHeight tall, which makes the rows scroll.
                GUI.BeginGroup(guiRes.rects[27]);
                GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[27].width, fTotalHeight));
                for (int i = 0; i < killMonster.killMonsterTasks.Length; i++)
                {
                    if (killMonster.killMonsterTasks[i] == null)
                    {
                        continue;
                    }
                    // Layout rects are in page coordinates, so each one is shifted back by the
                    // viewport origin and down by one row height per index; with the viewport at y
                    // 200, a row rect at y 210 and 100-pixel rows, row 2 lands at 210 in the inner
                    // group.
                    float tempx = -guiRes.rects[27].x;
                    float tempy = -guiRes.rects[27].y + i * guiRes.rects[25].height;
                    Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[25].x + tempx, guiRes.rects[25].y + tempy, guiRes.rects[25].width, guiRes.rects[25].height),
                     guiRes.images[18], 10);
                    GUI.Label(new Rect(guiRes.rects[10].x + tempx, guiRes.rects[10].y + tempy, guiRes.rects[10].width, guiRes.rects[10].height), killMonster.killMonsterTasks[i].title, CommonText.str20middleStyles[10]);

                    // The frame, the task icon and an invisible button share one rect, so clicking
                    // the icon opens the reward view.
                    GUI.DrawTexture(new Rect(guiRes.rects[4].x + tempx, guiRes.rects[4].y + tempy, guiRes.rects[4].width, guiRes.rects[4].height),
                      guiRes.images[4]);
                    GUI.DrawTexture(new Rect(guiRes.rects[4].x + tempx, guiRes.rects[4].y + tempy, guiRes.rects[4].width, guiRes.rects[4].height),
                                                                     killMonster.killMonsterTasks[i].iconTex);
                    if (GUI.Button(new Rect(guiRes.rects[4].x + tempx, guiRes.rects[4].y + tempy, guiRes.rects[4].width, guiRes.rects[4].height),
                        string.Empty, CommonStyle.rectEmptyButtonStyle))
                    {
                        // Every list button acts only when sliderControl.IsClick is true, in
                        // addition to GUI.Button reporting a press.
                        if (sliderControl.IsClick)
                        {
                            selectKillMonsterTask = killMonster.killMonsterTasks[i];
                            GUIEvent((int)GUIBUTTON.AWARDCLICK);
                        }
                    }

                    // Type 1 and type 2 tasks each get their own badge; any other type draws no
                    // badge.
                    if (killMonster.killMonsterTasks[i].type == 1)
                    {
                        GUI.DrawTexture(new Rect(guiRes.rects[30].x + tempx, guiRes.rects[30].y + tempy, guiRes.rects[30].width, guiRes.rects[30].height), guiRes.images[30]);
                    }
                    else if (killMonster.killMonsterTasks[i].type == 2)
                    {

                        GUI.DrawTexture(new Rect(guiRes.rects[53].x + tempx, guiRes.rects[53].y + tempy, guiRes.rects[53].width, guiRes.rects[53].height), guiRes.images[53]);
                    }
                    GUI.DrawTexture(new Rect(guiRes.rects[28].x + tempx, guiRes.rects[28].y + tempy, guiRes.rects[28].width, guiRes.rects[28].height),
                        guiRes.images[28]);
                    GUI.Label(new Rect(guiRes.rects[29].x + tempx, guiRes.rects[29].y + tempy, guiRes.rects[29].width, guiRes.rects[29].height),
                        "x1", CommonText.str16middleStyles[10]);
                    // A positive serverLeftCount selects the server-wide count layout, where the
                    // claim button depends only on isCanGet; otherwise the daily count layout is
                    // drawn.
                    if (killMonster.killMonsterTasks[i].serverLeftCount > 0)
                    {
                        GUI.Label(new Rect(guiRes.rects[33].x + tempx, guiRes.rects[33].y + tempy, guiRes.rects[33].width, guiRes.rects[33].height), "全服：",
                        CommonText.str16leftStyles[10]);
                        GUI.Label(new Rect(guiRes.rects[34].x + tempx, guiRes.rects[34].y + tempy, guiRes.rects[34].width, guiRes.rects[34].height), killMonster.killMonsterTasks[i].serverLeftCount.ToString(),
                        CommonText.str18rightStyles[1]);
                        if (isCanGet(killMonster.killMonsterTasks[i]))
                        {
                            if (MyGUI.Button(new Rect(guiRes.rects[5].x + tempx, guiRes.rects[5].y + tempy, guiRes.rects[5].width, guiRes.rects[5].height),
                           "领取", CommonStyle.buttonStyle35))
                            {
                                if (sliderControl.IsClick)
                                {
                                    selectKillMonsterTask = killMonster.killMonsterTasks[i];
                                    GUIEvent((int)GUIBUTTON.GET);
                                }
                            }
                        }
                        else
                        {
                            // The grey button's return value is ignored, so pressing it does
                            // nothing.
                            MyGUI.Button(new Rect(guiRes.rects[5].x + tempx, guiRes.rects[5].y + tempy, guiRes.rects[5].width, guiRes.rects[5].height),
                           "领取", CommonStyle.buttonGrayStyle);
                        }
                    }
                    else
                    {
                        GUI.Label(
                            new Rect(guiRes.rects[23].x + tempx, guiRes.rects[23].y + tempy, guiRes.rects[23].width, guiRes.rects[23].height),
                            "每天", CommonText.str16leftStyles[10]);
                        // Both branches print the same count text; only the style differs, style 1
                        // while claims remain and style 7 when leftCount is zero or less.
                        if (killMonster.killMonsterTasks[i].leftCount > 0)
                        {
                            GUI.Label(
                                new Rect(guiRes.rects[24].x + tempx, guiRes.rects[24].y + tempy, guiRes.rects[24].width, guiRes.rects[24].height),
                                string.Format("({0}/{1})", killMonster.killMonsterTasks[i].leftCount, killMonster.killMonsterTasks[i].totalCount),
                                CommonText.str18rightStyles[1]);
                        }
                        else
                        {
                            GUI.Label(
                                new Rect(guiRes.rects[24].x + tempx, guiRes.rects[24].y + tempy, guiRes.rects[24].width, guiRes.rects[24].height),
                                string.Format("({0}/{1})", killMonster.killMonsterTasks[i].leftCount, killMonster.killMonsterTasks[i].totalCount),
                                CommonText.str18rightStyles[7]);
                        }


                        // In the daily layout, claiming is possible only when serverLeftCount is
                        // exactly -1, leftCount is positive and every monster goal is met; a
                        // serverLeftCount of 0 always shows the grey button.
                        if (killMonster.killMonsterTasks[i].serverLeftCount == -1)
                        {
                            if (killMonster.killMonsterTasks[i].leftCount > 0 && isCanGet(killMonster.killMonsterTasks[i]))
                            {
                                if (MyGUI.Button(new Rect(guiRes.rects[5].x + tempx, guiRes.rects[5].y + tempy, guiRes.rects[5].width, guiRes.rects[5].height),
                               "领取", CommonStyle.buttonStyle35))
                                {

                                    if (sliderControl.IsClick)
                                    {
                                        selectKillMonsterTask = killMonster.killMonsterTasks[i];
                                        GUIEvent((int)GUIBUTTON.GET);
                                    }
                                }
                            }
                            else
                            {
                                MyGUI.Button(new Rect(guiRes.rects[5].x + tempx, guiRes.rects[5].y + tempy, guiRes.rects[5].width, guiRes.rects[5].height),
                               "领取", CommonStyle.buttonGrayStyle);
                            }
                        }
                        else
                        {
                            MyGUI.Button(new Rect(guiRes.rects[5].x + tempx, guiRes.rects[5].y + tempy, guiRes.rects[5].width, guiRes.rects[5].height),
                               "领取", CommonStyle.buttonGrayStyle);
                        }

                    }
                    GUI.Label(
                            new Rect(guiRes.rects[12].x + tempx, guiRes.rects[12].y + tempy, guiRes.rects[12].width, guiRes.rects[12].height),
                            "所需条件:", CommonText.str18leftStyles[9]);
                    if (killMonster.killMonsterTasks[i].monsters != null && killMonster.killMonsterTasks[i].monsters.Length > 0)
                    {
                        // A nested group holds the monster goal lines, positioned with the same
                        // offset method, using rects[31] as the origin and the height of rects[32]
                        // per line.
                        GUI.BeginGroup(new Rect(guiRes.rects[31].x + tempx, guiRes.rects[31].y + tempy, guiRes.rects[31].width, guiRes.rects[31].height));
                        for (int j = 0; j < killMonster.killMonsterTasks[i].monsters.Length; j++)
                        {
                            if (killMonster.killMonsterTasks[i].monsters[j] == null)
                            {
                                continue;
                            }

                            float tempx2 = -guiRes.rects[31].x;
                            float tempy2 = -guiRes.rects[31].y + j * guiRes.rects[32].height;
                            GUI.Label(new Rect(guiRes.rects[14].x + tempx2, guiRes.rects[14].y + tempy2, guiRes.rects[14].width, guiRes.rects[14].height),
                                 killMonster.killMonsterTasks[i].monsters[j].des, CommonText.str16leftStyles[10]);
                            // A finished goal (current count at or above total) uses style 1, an
                            // unfinished one style 7.
                            if (killMonster.killMonsterTasks[i].monsters[j].currentCount >= killMonster.killMonsterTasks[i].monsters[j].totalCount)
                            {

                                GUI.Label(new Rect(guiRes.rects[26].x + tempx2, guiRes.rects[26].y + tempy2, guiRes.rects[26].width, guiRes.rects[26].height),
                                 string.Format("({0}/{1})", killMonster.killMonsterTasks[i].monsters[j].currentCount, killMonster.killMonsterTasks[i].monsters[j].totalCount),
                                 CommonText.str18leftStyles[1]);
                            }
                            else
                            {
                                GUI.Label(new Rect(guiRes.rects[26].x + tempx2, guiRes.rects[26].y + tempy2, guiRes.rects[26].width, guiRes.rects[26].height),
                                 string.Format("({0}/{1})", killMonster.killMonsterTasks[i].monsters[j].currentCount, killMonster.killMonsterTasks[i].monsters[j].totalCount),
                                 CommonText.str18leftStyles[7]);
                            }

                            // The invisible button is as wide as the task's textLength, so only
                            // the description text is clickable, and it sends that monster's
                            // fubenID to FubenManager.
                            if (GUI.Button(new Rect(guiRes.rects[14].x + tempx2, guiRes.rects[14].y + tempy2, killMonster.killMonsterTasks[i].monsters[j].textLength, guiRes.rects[14].height),
                               string.Empty, CommonStyle.rectEmptyButtonStyle))
                            {
                                if (sliderControl.IsClick)
                                {
                                    FubenManager.HandleLoginCheckpoint(true, killMonster.killMonsterTasks[i].monsters[j].fubenID);
                                }
                            }
                        }
                        GUI.EndGroup();
                    }

                }
                // Closes the scrolled inner group and then the viewport group, in the reverse
                // order in which they were opened.
                GUI.EndGroup();
                GUI.EndGroup();
            }
        }
    }
    /// <summary>
    /// Returns true only when the task has at least one monster goal and every goal has
    /// currentCount at or above totalCount; a null task or null or empty monsters gives false, and
    /// goals of 3/3 and 1/2 give false.
    /// </summary>
    private bool isCanGet(KillMonster.KillMonsterTask task)
    {
        if (task == null)
        {
            return false;
        }
        if (task.monsters == null)
        {
            return false;
        }
        if (task.monsters.Length > 0)
        {
            for (int i = 0; i < task.monsters.Length; i++)
            {
                if (task.monsters[i].currentCount < task.monsters[i].totalCount)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the GUI manager before the focus check, so it is stored
        // even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        // Events act only while the page has focus and inputManager.GetState() returns true.
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            if (eventType == (int)GUIBUTTON.CLOSE)
            {
                Control.guiManager.CloseGUI((int)UIBASE.KILL_MONSTER_GIFT);
            }
            else if (eventType == (int)GUIBUTTON.GET)
            {
                // Sends a claim for the selected task's id under the kill-monster activity type.
                Control.prerogativeActivityManager.HandleGetAwards(true, (int)ACTIVITYTYPE.KILLMONSTERACTIVITY, selectKillMonsterTask.id);
            }
            else if (eventType == (int)GUIBUTTON.AWARDCLICK)
            {
                // Opens a reward viewer with the selected task's award list, titled with the task
                // title plus a suffix.
                Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(selectKillMonsterTask.award, selectKillMonsterTask.title + "奖励"));
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        // gdata must exist here, so focus can only be set between Init and Close.
        this.gdata.isFocus = ok;
        if (sliderControl != null)
        {
            // Focus is passed on to the slider.
            sliderControl.SetFoucs(ok);
        }
    }

    public int CurrentClickButton()
    {
        // Always returns 0, whatever was clicked.
        return 0;
    }


    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
   
    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }
    /// <summary>
    /// Values passed as ints to GUIEvent; Draw raises GET and AWARDCLICK.
    /// </summary>
    public enum GUIBUTTON
    {
        CLOSE = 0,
        GET = 1,
        AWARDCLICK = 2,

    }


}
