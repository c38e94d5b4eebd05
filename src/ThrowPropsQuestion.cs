using UnityEngine;

/// <summary>
/// Confirm handler for discarding an item. SetData maps the item's origin to a package code and
/// keeps its slot. OK sends the discard and closes the prompt.
/// </summary>
public class ThrowPropsQuestion : IGUIEvent
{
    private int iPackage;
    private int iWeiZhi;

    public void ProcessOK()
    {
        Control.packageManager.ThrowProps(true, iPackage, iWeiZhi);
        Control.guiManager.CloseGUI();
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
    public void SetData(Props targetProps)
    {
        // Null leaves the previous package and slot in place.
        if (targetProps == null)
        {
            return;
        }

        //询问对话框
        if (targetProps.iFromWhere == EnumManager.EnumFromWhere.Package)
        {
            iPackage = EnumManager.iEnumPackage[1];//包裹
        }
        else if (targetProps.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
        {
            iPackage = EnumManager.iEnumPackage[2];//仓库
        }
        // Items from any other origin keep the previous package value, zero if never set, but
        // still record their slot.
        iWeiZhi = targetProps.iWeiZhi;  
    }
}
