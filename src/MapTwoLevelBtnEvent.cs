/*
 * Handles the map's two-level button list. First-level clicks do nothing. A second-level click is
 * routed by its first-level id: track an NPC, go to a dock's NPC, walk to a transmit point, or
 * walk to a monster spot. The map window closes only when a target is found. Otherwise a red tip
 * shows for two seconds and the map stays open.
 */
using UnityEngine;

public class MapTwoLevelBtnEvent : ITwoLevelBtnEvent
{
    public void ClickFirstLevelBtn(int iFirstLevelBtnID)
    {
    }

    public void ClickSecondLevelBtn(int iFirstLevelBtnID, int iSecondLevelBtnID)
    {
        // iSecondLevelBtnID is an NPC id in case 1 and a lookup id in cases 2 to 4. Unknown
        // first-level ids do nothing.
        switch (iFirstLevelBtnID)//1=npc,2=停泊点
        {
            case 1:
            {                
                Control.guiManager.CloseGUI(GUIDef.GUI_MapGUI);
                // Case 1 does no lookup, so the map closes whatever NPC id was clicked.
                Control.npcManager.TrackNPC(iSecondLevelBtnID, true);
            }
                break;
            case 2:
            {
                TransmitPoint tp = TransmitManager.GetTransmitPoint(iSecondLevelBtnID);
                if (tp != null)
                {
                    Control.guiManager.CloseGUI(GUIDef.GUI_MapGUI);
                    // A dock is reached by tracking the NPC stored on the transmit point, not by
                    // walking to its position.
                    Control.npcManager.TrackNPC(tp.npc, true);
                }
                else
                {
                    TipsInfoGUI gui = new TipsInfoGUI(2f, "寻找停泊点失败", Color.red,false);
                    Control.guiManager.OpenGUI(gui);
                }
            }
                break;

            case 3:// 传送点
            {
                TransmitPoint tp = TransmitManager.GetTransmitPoint(iSecondLevelBtnID);
                if (tp != null)
                {
                    Control.guiManager.CloseGUI(GUIDef.GUI_MapGUI);                                                            
                    // Unlike case 2, this case walks straight to the point's position.
                    Control.playerManager.WaypontToGoal(tp.position);
                }
                else
                {
                    TipsInfoGUI gui = new TipsInfoGUI(2f, "寻找跳转点失败", Color.red,false);
                    Control.guiManager.OpenGUI(gui);
                }
            }
                break;
            case 4:
            {
                // Monster spots come from a separate lookup table, and the player walks to the
                // stored position.
                MonsterTrack mt = TransmitManager.GetMonsterTrack(iSecondLevelBtnID);
                if (mt != null)
                {
                    Control.guiManager.CloseGUI(GUIDef.GUI_MapGUI);
                    Control.playerManager.WaypontToGoal(mt.position);
                }
                else
                {
                    TipsInfoGUI gui = new TipsInfoGUI(2f, "追踪怪物失败", Color.red,false);
                    Control.guiManager.OpenGUI(gui);
                }
            }
                break;
        	default:break;
        }
    }
}
