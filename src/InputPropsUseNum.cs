/*
 * Number-pad handler for opening several of one treasure box. SetPropsGuid must run first to
 * choose the item and its max count. OK then sends the use request with the chosen count, which is
 * at least 1.
 */
using UnityEngine;

public class InputPropsUseNum : INumPadEvent
{
    private long lPropsGuid;
    private int iMaxCount;

    public  void ProcessOK(int inputNum)
    {
        Control.packageManager.UseTreasureBox(true, lPropsGuid, inputNum);
    }
    public  void ProcessCancel() { }
    public void SetPropsGuid(long guid, int iMaxCount)
    {
        lPropsGuid = guid;
        this.iMaxCount = iMaxCount;
    }

    public  int CalculationMax()
    {
        return iMaxCount;
    }
    public  int CalculationMin()
    {
        return 1;
    }
}
