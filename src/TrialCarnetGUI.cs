/*
 * Shows a trial score panel: a reward strip of seven slots that slides sideways, fixed labels, and
 * a row of star icons that rises into place. Init reads the layout sizes and takes the task list
 * that TrialsGUI.GetAward returns. That is the same list object TrialsGUI holds, so the star count
 * follows the last trial data it parsed. Action moves the stars upward each frame and updates the
 * strip offset. Window and DrawStarMethod then draw using those values. Close frees the resources
 * and the slider and sets gData to null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class TrialCarnetGUI : IGUI
{
    private GuiData gData;
    private GUIResource guiRes;
    private float starY1;
    private float speed;
    private float canMoveStarY;
    private float starWidth;
    private Rect nowStar;
    private List<TaskData> allTask;
    private Rect oriRectWupin;
    private float oriRectGap;
    private SliderControl sliderControl;
    private float sideWidth1;
    private int TEMP_X;
    private int TEMP_Y;
    private float sliderX;
 	public TrialCarnetGUI tcarnetGui;
    public TrialCarnetGUI()
	{
	}

    /**
     * 
     **/
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /**
	 * 
	 **/
    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_TrialCarnetGUI;
        guiRes = new GUIResource("TrialCarnetGUI", true, -1, -1);
        gData.width = guiRes.width;
        gData.height = guiRes.height;
        oriRectGap = guiRes.rects[4].width;
        oriRectWupin = guiRes.rects[17];

        sliderX = 0;
        // The strip is exactly seven slot gaps wide, matching the seven slots drawn in Window. For
        // example, a gap of 80 gives 560.
        sideWidth1 = 7 * oriRectGap;
        canMoveStarY = guiRes.rects[13].height;
        speed = 150;//下落速度
        nowStar = guiRes.rects[39];
        // The stars start lower than their resting line by the height of rects[13], and Action
        // lifts them from there.
        starY1 = guiRes.rects[39].y + canMoveStarY;   //初始位置
        starWidth = guiRes.rects[14].width;
        allTask = TrialsGUI.GetAward();
        // TEMP_X and TEMP_Y shift the slider's touch area away from rects[12].
        sliderControl = new SliderControl(new Rect(guiRes.rects[12].x + TEMP_X, guiRes.rects[12].y + TEMP_Y, guiRes.rects[12].width, guiRes.rects[12].height), Control.inputManager, null);
    }

    /**
     * 打开界面
     **/
    public void Open()
    {
        gData.isShow = true;
    }

    /**
     * 关闭界面
     * 
     **/
    public void Close()
    {
        gData.isShow = false;
        tcarnetGui = null;
        gData = null;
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

    /**
	 * 逻辑处理
	 **/
    public void Action()
    {
        // The stars rise by speed × deltaTime while they are still at or below rects[34].y. At 150
        // and 0.02 s per frame, that is 3 units per frame. Movement stops once they pass that
        // line, so the last step can overshoot by up to one frame's move.
        if (starY1 >= guiRes.rects[34].y)
        {
            starY1 -= Time.deltaTime * speed;
        }

        // A Fire1 press snaps the stars to the target line. The next Action still meets the >=
        // test, so they move one more step.
        if (Input.GetButtonDown("Fire1"))
        {
            starY1 = guiRes.rects[34].y ;  
        }
        if (sliderControl != null && gData != null && gData.isFocus)
        {
            // The returned offset becomes the x origin of the inner group in Window. sideWidth1 is
            // passed as the strip's length.
            sliderX = sliderControl.SliderLeftRight(sideWidth1, 0, false);
        }
    }

    /**
	 * 
	 **/
    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    /**
     * 
     * 绘制每个窗口，GUI.Window调用委托
     **/
    private void Window(int windowId)
    {
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        GUI.DrawTexture(guiRes.rects[3], guiRes.images[2]);

        int tag6 = 0;
        GUI.BeginGroup(guiRes.rects[12]);
        // The inner group slides by sliderX, and the outer rects[12] group clips it to the visible
        // window.
        GUI.BeginGroup(new Rect(sliderX, 0, sideWidth1, guiRes.rects[12].height));
        for (int i = 0; i < 7; i++)
        {
            GUI.DrawTexture(new Rect(tag6 * oriRectGap, 0, oriRectWupin.width, oriRectWupin.height), CommonTexture2.PropsBGSquare);
            GUI.DrawTexture(new Rect(tag6 * oriRectGap, 0, oriRectWupin.width, oriRectWupin.height), CommonTexture2.PropsColorBGSquare[3]);
            tag6++;
        }
        GUI.EndGroup();
        GUI.EndGroup(); 

        GUI.DrawTexture(guiRes.rects[31], guiRes.images[31]);
        GUI.Label(guiRes.rects[38], "副本总评分：", CommonText.str22middleStyles[0]);
        GUI.Label(guiRes.rects[45], "通关奖励", CommonText.str22middleStyles[4]);
        GUI.Label(guiRes.rects[44], "点击关闭评分界面", CommonText.str22middleStyles[4]);
        // Returning right after the close event stops any further drawing from guiRes, which Close
        // frees.
        if (GUI.Button(guiRes.rects[44], string.Empty, GUIStyle.none))
        {
            GUIEvent(1);
            return;
        }
        DrawStarMethod();
    }

    private void DrawStarMethod()
    {
        float copystarWidth;
        copystarWidth = guiRes.rects[39].x;
        foreach (TaskData taskdata in allTask)
        {
            // All tasks share one running x position, so the stars form a single row that grows
            // leftward from rects[39].x. For example, tasks with 2 and 3 stars draw five stars at
            // x, x-w, x-2w, x-3w and x-4w.
            for (int getStar = 0; getStar < taskdata.banding_guangqia; getStar++)
            {
                GUI.DrawTexture(new Rect(copystarWidth, starY1, guiRes.rects[39].width, guiRes.rects[39].height), guiRes.images[34]);
                copystarWidth -= starWidth;
            }
        }
    }

    /**
	 * 
	 **/
    public int CurrentClickButton()
    {
        return (int)ComponentEngine.EGuideUIEvent.None;
    }

    /**
	 * 
	 **/
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    /**
	 * 
	 **/
    public GuiData GetGUIData()
    {
        return gData;
    }
    
    /**
     * 
     **/
    public void GUIEvent(int eventType)
    {
        if (!gData.isFocus || !Control.inputManager.GetState())
            return;

        switch (eventType)
        {
            //关闭
            case 1:
                Control.guiManager.CloseGUI();
                break;
            default:
                break;
        }
    }

    /**
     * 
     **/
    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
    }
}
