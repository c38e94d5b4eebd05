/*
 * Number-pad handler that stores the chosen value, from 1 to 99, as HangUpGUI's auto-use HP
 * percentage.
 */
using UnityEngine;

public class InputHPPercent: INumPadEvent
{
    public void ProcessOK(int inputNum)
    {
        HangUpGUI.iAutoUseHPPercent = inputNum;
    }
    public void ProcessCancel() { }

    public int CalculationMax()
    {
        return 99;
    }
    public int CalculationMin()
    {
        return 1;
    }
}
