/*
 * Number-pad handler for splitting a stack. The count ranges from 1 to one less than the stack
 * size, so at least one item stays behind. OK sends the split for the item's package or warehouse
 * slot.
 */
using UnityEngine;

public class InputSplitNum : INumPadEvent
{
    /// <summary>
    /// Starts as an empty Props so the bounds and OK can run before SetProps. SetProps ignores null
    /// and keeps the previous target.
    /// </summary>
    private Props targetProps = new Props();

    public  void ProcessOK(int inputNum)
    {
        // Items from any other origin send no request.
        if (targetProps.iFromWhere == EnumManager.EnumFromWhere.Package)
        {
            Control.packageManager.SplitProps(true, 1, targetProps.iWeiZhi, inputNum);
        }
        else if (targetProps.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
        {
            Control.packageManager.SplitProps(true, 2, targetProps.iWeiZhi, inputNum);
        }
    }
    public  void ProcessCancel() { }
    public void SetProps(Props p)
    {
        if (p != null)
        {
            targetProps = p;
        }
    }

    public  int CalculationMax()
    {
        // For example, a stack of 5 allows splits of 1 to 4.
        return targetProps.iCurStack - 1;
    }
    public  int CalculationMin()
    {
        return 1;
    }
}
