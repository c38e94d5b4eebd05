/*
 * Handles tower status updates from the battle stream and fetches tower information on request.
 * Status updates are queued as frame-stamped sync entries, except id -1, which opens a prompt, and
 * towers listed in selfTowers also produce a system chat warning. GetAllTowerInfoDate sends the
 * info request and, on the reply, passes a successful message to TowerGUI or shows an error tip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ComponentEngine;
using flatmsg.battlemsg;

public class TowerManager
{
    /// <summary>
    /// Tower ids belonging to the local side; only these produce the base-damage chat warnings.
    /// </summary>
    public static List<int> selfTowers = new List<int>();

    public  void HandleTowerStatusSync(ref List<FrameSync> list,FrameUpdateResTowerStatus reMsg,int frameNumber)
    {
	    int towerId	= reMsg.Refid;
	    byte status = (byte)reMsg.Status;

        // Id -1 carries a fight prompt instead of a tower, and any prompt already open is closed
        // first so only one is shown.
        if (towerId == -1)
        {
            if (Control.guiManager.FindGUI(GUIDef.GUI_TowerFightingPromptGUI) != null)
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_TowerFightingPromptGUI);
            }
            Control.guiManager.OpenGUI(new TowerFightingPromptGUI(status));
            return;
        }

	    // Stamped with the frame number so it is applied in frame order with the other entries in
	    // the caller's list.
	    FrameStatusSync statusSync = new FrameStatusSync(towerId,(uint)frameNumber,status);
	    list.Add(statusSync);
	
	    // Status 1, 2 and 3 each give their own warning; other values only queue the sync entry.
	    if(selfTowers.Contains(towerId))
	    {
		    switch(status)
		    {
		    case 1:
			    ChatSystemManager.HandleLoaclMessage("主基地已经被毁坏!",ChatMessageChannel.EMSGTYPE_SYSTEM);
			    break;
		    case 2:
			    ChatSystemManager.HandleLoaclMessage("主基地已严重毁坏!",ChatMessageChannel.EMSGTYPE_SYSTEM);
			    break;
		    case 3:
			    ChatSystemManager.HandleLoaclMessage("主基地正在被攻击!",ChatMessageChannel.EMSGTYPE_SYSTEM);
			    break;
		    default:
			    break;
		    }
	    }
    }

    public void GetAllTowerInfoDate(bool isReq,Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(2014);
            msg.Send();
            // Marks the reply code as awaited in MessageHandler right after sending.
            MessageHandler.EnableSendingStatus(12014);
        }
        else
        {
            //0成功 	-1：没有人物信息	-2：依赖的数据缺失  
            int result = reMsg.GetShort();

            switch (result)
            {
                case 0:
                    // TowerGUI parses the rest of the message statically, and then an open tower
                    // window refreshes its display.
                    TowerGUI.InitAllTowerInfo(reMsg, result);
                    TowerGUI towerGui = (TowerGUI)Control.guiManager.FindGUI(GUIDef.GUI_TowerGUI);
                    if (towerGui != null)
                    {
                        towerGui.InitTrialsInfo();
                    }
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取塔防信息失败!(错误码：-1)", CommonText.textColors[7]));
                    break;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取塔防信息，服务器错误!(错误码：-2)", CommonText.textColors[7]));
                    break;
                default:
                    break;
            }

        }
    }
}
