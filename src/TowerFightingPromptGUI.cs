/*
 * Shows a centred banner for tower-defence and guild-robber events. The banner stays fully visible
 * for two seconds, fades out, then asks the GUI manager to close it. It is built either from a
 * status code, turned into text in Init according to the current scene type, or from ready text,
 * optionally with a fixed heading above it. Init creates the GUI resource and the style and must
 * come before SetGUIResourceList, Draw and Action. Action drives the hold and fade timers, and
 * ShowWindow applies the fade as alpha while drawing.
 */
using UnityEngine;
using System;
using ComponentEngine;

public class TowerFightingPromptGUI : IGUI
{
    private GuiData gData;
    private GUIResource guiRes;
    private float fDuration;
    private bool isTimeClose;
    private int iStatus;
    /// <summary>
    /// Alpha for the whole banner, falling from 1 to 0 during the fade.
    /// </summary>
    private float speed=1;
    private Color storeColor=GUI.color;
    private string strTips;
    private GUIStyle tipStyle;
    private bool isDouble;
	
    /// <summary>
    /// In tower scenes, status 0 gives the start message, -1, -2 and -3 give end messages, and any
    /// other value is shown as a wave number. Guild-robber scenes only tell 0 apart from wave
    /// numbers.
    /// </summary>
    public TowerFightingPromptGUI(int status)
    {
        iStatus = status;    
    }
    public TowerFightingPromptGUI(string tips,bool _double=false)
    {
        strTips=tips;
        isDouble = _double;
    }
    public void SetGUIResourceList()
    {
        // guiRes is created in Init, so this call is meaningful only after Init.
        Control.guiManager.guiResources.Add(guiRes);
    }
	
	public void Init()
	{
		gData=new GuiData();
        gData.isShow=false;
        gData.id = GUIDef.GUI_TowerFightingPromptGUI;
        gData.isSingleUI = true;
		
        guiRes=new GUIResource("TowerFightingPromptGUI",true,-1,-1);
		
		gData.x=(int)guiRes.ox;
		gData.y=(int)guiRes.oy;
		gData.width=guiRes.width;
		gData.height=guiRes.height;

        // Halves the resource's vertical origin, which raises the banner toward the top of the
        // screen.
        gData.y *= 0.5f;

        tipStyle = new GUIStyle();
        tipStyle.font = CommonFont.commonFont;
        tipStyle.fontSize = CommonFont.Size30 * 2;
        tipStyle.alignment = TextAnchor.MiddleCenter;
        tipStyle.wordWrap = true;
        tipStyle.normal.textColor = CommonText.textColors[4];
        // With a heading, the main style is sized from the horizontal scale instead of twice the
        // 30-point size.
        if (isDouble) tipStyle.fontSize = (int)(Utils.scaleX * 58f);

        fDuration = 2;
        // Text is built only when none was passed. For scene types other than the two handled
        // here, strTips stays null.
        if (strTips == null || strTips.Length < 1)
        {
            switch (DomeSceneCore.Instance.eSceneType)
            {
                case ESceneType.ETower:
                    switch (iStatus)
                    {
                        case 0:
                            strTips = "任务开始！请守护好能量水晶";
                            break;
                        case -1:
                            strTips = "任务失败,我方主基地被摧毁!";
                            break;
                        case -2:
                            strTips = "消灭所有怪物,任务成功!";
                            break;
                        case -3:
                            strTips = "攻破敌方主基地,任务成功!";
                            break;
                        default:
                            strTips = string.Format("第{0}波怪即将来袭..", iStatus);
                            break;
                    }
                    break;

                case ESceneType.EGuildRobber:
                    switch (iStatus)
                    {
                        case 0:
                            strTips = "任务开始！请守护好家圆";
                            break;
                        default:
                            strTips = string.Format("第{0}波强盗即将来袭..", iStatus);
                            break;
                    }
                    break;
            }
        }
	}
	
	public void Open()
	{
		gData.isShow=true;
	}
	
	public void Close()
	{
		gData.isShow=false;
        if(guiRes!=null)
        {
             guiRes.Free();
             guiRes=null;
        }
		gData=null;
	}
	
	public void Action()
	{
        if (gData == null || !gData.isShow)
            return;

        // Hold phase: two seconds counted down by frame time, after which the fade begins.
        if (fDuration > 0)
        {
            fDuration -= Time.deltaTime;
            if (fDuration <= 0)
            {
                fDuration = 0;
                isTimeClose = true;
            }
        }

        if (isTimeClose)
        {
            if (speed > 0)
            {
                // Fades at half a unit per second, so the fade lasts two seconds. The close event
                // fires on the frame where speed first reaches zero or below; after that the speed
                // > 0 check stops further calls.
                speed -= Time.deltaTime * 0.5f;
                if (speed <= 0)
                {
                    GUIEvent(1);
                }
            }
        }
	}
	
    public void Draw()
    {     
        if(gData!=null&&gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x,gData.y,gData.width,gData.height));
		    ShowWindow(gData.id);
            GUI.EndGroup();
        }
    }
	
	void ShowWindow(int winId)
	{
        // Saves the current GUI colour and restores it at the end, so the fade alpha does not
        // reach GUI drawn afterwards.
        storeColor = GUI.color;
        GUI.color = new Color(1,1,1,speed);
		GUI.DrawTexture(guiRes.rects[65], guiRes.images[65]);
        GUI.DrawTexture(guiRes.rects[66], guiRes.images[66]);
        GUI.DrawTexture(guiRes.rects[67], guiRes.images[66]);

        if (isDouble)
        {
            GUI.Label(guiRes.rects[2], "任务开始", tipStyle);
            GUI.Label(guiRes.rects[3], strTips, CommonText.str30middleStyles[0]);
        }
        else
        {
            GUI.Label(guiRes.rects[69], strTips, tipStyle);
        }
        GUI.color = storeColor;
     
	}
	
	public int CurrentClickButton()
    {
        return -1;
    }
	
	
	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        
    }
	
	
	public GuiData GetGUIData()
    {
        return gData;
    }
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        // Events are ignored while this GUI lacks focus or the input manager's state is false.
        if (!gData.isFocus || !Control.inputManager.GetState())
            return;

        switch (eventType)
        {
            case 1:
                Control.guiManager.CloseGUI();
                break;
            default:
                break;
        }

    }

    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
    }

}
