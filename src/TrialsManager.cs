/*
 * Handles the trial feature's request and reply pairs and draws the kill-progress banner. When
 * isReq is true, each network method sends a request. When false, it reads the short result code
 * from the reply and shows a tip for known failure codes. A successful StartTrial reply sets the
 * static trial state: tip text, task type, kill target, and the kill count reset to zero. DrawTips
 * reads that state on each GUI pass and shows the killed-to-target progress in trial scenes.
 */
using UnityEngine;
/// <summary>
/// 试炼  逻辑层
/// </summary>
public class TrialsManager
{

    public static int iCurrType = 0;//1-杀怪  0-非杀怪
    public static int iKillCount = 0;//击杀数量
    /// <summary>
    /// Reset to 0 by StartTrial. DrawTips shows nothing while it is 0.
    /// </summary>
    public static int iHadKillCount = 0;//已经击杀的数量
    public static string tips = string.Empty;

    /// <summary>
    /// Screen rectangles for the banner background and its inset text area.
    /// </summary>
    private static Rect tipBgRect;
    private static Rect tipRect;
    private static bool hadInit;

    public TrialsManager()
    {
    }
    public void GetAllTowerInfoDate(bool isReq = true, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(1400);
            msg.Send();
            MessageHandler.EnableSendingStatus(11400);
        }
        else
        {
            // On success the rest of the reply goes to the open trials window. If that window is
            // not open, the reply is left unread.
            int code = reMsg.GetShort();
            switch (code)
            {
                case 0:
                    {
                        TrialsGUI trialsGUI = (TrialsGUI)Control.guiManager.FindGUI(GUIDef.GUI_TrialsGUI);
                        if (trialsGUI != null)
                        {
                            trialsGUI.InitTrialsTaskData(reMsg, code);
                        }
                        
                    }
                    break;
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "获取试练任务信息失败！(错误码：-1)", CommonText.textColors[7], false));
                    }
                    break;
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "获取试练任务信息服务器错误！(错误码：-2)", CommonText.textColors[7], false));
                    }
                    break;
                default:
                    break;
            }
        }
    }

    //刷新试炼任务
    //Message:task_new----【刷新试炼任务】
    // 参数：none
    //返回：short,0，成功，-1，失败 -2,服务器错误， -3,你的余额不足 -4,玩家等级不足,没有刷新的任务。
    public static void RefeshTrialsTask(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(1402);
            msg.Send();
            MessageHandler.EnableSendingStatus(11402);
        }
        else
        {
            int code = reMsg.GetShort();
            switch (code)
            {
                case 0:
                    {     
                        // On success the refresh price, taken from TrialsGUI's cost_type and
                        // cost_value, is subtracted locally.
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)TrialsGUI.cost_type, -TrialsGUI.cost_value, 1);
                    }
                    break;
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "刷新试炼任务失败！(错误码：-1)", CommonText.textColors[7], false));
                    }
                    break;
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "刷新试炼任务，服务器错误！(错误码：-2)", CommonText.textColors[7], false));
                    }
                    break;
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "余额不足!", CommonText.textColors[7], false));
                    }
                    break;
                case -4:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "等级不足,没有试炼任务!", CommonText.textColors[7], false));
                    }
                    break;
                default:
                    break;
            }
        }
    }
    public static void DrawTips()
    {
        // Draws only in a trial scene, only for kill tasks (iCurrType 1), and only while the kill
        // count is between 1 and the target.
        if (SceneManager.sceneCore == null)
        {
            return;
        }

        if (SceneManager.sceneCore.eSceneType != ComponentEngine.ESceneType.ETrial)
        {
            return;
        }

        //非杀怪类型任务
        if (iCurrType != 1)
        {
            return;
        }

        if (!hadInit)
        {
             // Example with screen width 1280 and both scales at 1: the background is x 440, y
             // 100, 400 by 40. The text rect is inset 20 on each side and 2 top and bottom, which
             // gives x 460, y 102, 360 by 36.
             tipBgRect = new Rect((Screen.width * 0.5f) - 200 * Utils.scaleX, 100 * Utils.scaleY, 400 * Utils.scaleX, 40 * Utils.scaleY);
             tipRect = tipBgRect;

            tipRect.x += 20;
            tipRect.y += 2;
            tipRect.width -= 40;
            tipRect.height -= 4;
        }

        // Example with target 10: killed 0 hides the banner, killed 3 shows 3/10, and killed 11
        // hides it again.
        if (iHadKillCount <= 0||iHadKillCount>iKillCount)
        {
            return;
        }

        if (CommonTexture2.TipsInfoBG != null)
        {
            // The background is drawn only when its texture is loaded; the label is drawn either
            // way.
            Graphics.DrawTextureWithPixBorder(tipBgRect, CommonTexture2.TipsInfoBG, 20);
        }


        GUI.Label(tipRect, string.Format("试炼进度:{0}/{1}", iHadKillCount, iKillCount), CommonText.str24middleStyles[12]);
    }
    public static void StartTrial(bool isReq, int task_id, Message reMsg = null)
    {
        if (isReq)
        {
            // Sends the task id. A success reply must then be read in order: tip string, type
            // byte, kill target int.
            Message msg = new Message(1403);
            msg.PutInt(task_id);
            msg.Send();
        }
        else
        {
            int code = reMsg.GetShort();
            switch (code)
            {
                case 0:
                    {
                        tips = reMsg.GetString();
                        // Progress is reset before the new type and target are read.
                        iHadKillCount = 0;
                        iCurrType = reMsg.GetByte();
                        iKillCount = reMsg.GetInt();
                    }
                    break;
                case -1:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "开始试练失败！(错误码：-1)", CommonText.textColors[7], false));
                    }
                    break;
                case -2:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "开始试练服务器错误！(错误码：-2)", CommonText.textColors[7], false));
                    }
                    break;
                case -3:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "试炼次数不足!", CommonText.textColors[7], false));
                    }
                    break;
                case -4:
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "没有此任务!", CommonText.textColors[7], false));
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
