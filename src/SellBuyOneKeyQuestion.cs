using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Confirm handler for one-key selling or storing. SetOperateType picks 0 for selling to the NPC or
/// 1 for storing, along with the list of item guids. OK sends the request with -1 as the
/// single-item id and then closes. Cancel closes and reopens the extract config window in the same
/// mode.
/// </summary>
public class SellBuyOneKeyQuestion : IGUIEvent
{    
    private int iOperateType;
    private List<long> listRemoveGuid = null;    

    public SellBuyOneKeyQuestion()
    {
        
    }
    public void ProcessOK()
    {
        if (iOperateType == 0) //一件出售
        {
            // -1 is passed as the single-item id, so the request carries only the guid list.
            Control.businessManager.SoldToNPC(true, -1, listRemoveGuid);
        }
        else if (iOperateType == 1) //一键储存
        {
            Control.packageManager.PropsExtract(true, -1, listRemoveGuid);
        }

        // For any other type, OK only closes the prompt.
        Control.guiManager.CloseGUI();
    }
    public void ProcessCancel()
    {  
        Control.guiManager.CloseGUI();

        if (iOperateType == 0)//一件出售
        {            
            // The config window gets false for selling and true for storing.
            Control.guiManager.OpenGUI(new EquipExtractConfigGUI(false));
        }
        else if (iOperateType == 1)//一键储存
        {
            Control.guiManager.OpenGUI(new EquipExtractConfigGUI(true));
        }
    }
    public void SetOperateType(int iType, List<long> listRemove)
    {
        iOperateType = iType;
        listRemoveGuid = listRemove;
    }
}
