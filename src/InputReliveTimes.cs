/*
 * Number-pad handler that stores the chosen value as HangUpGUI's automatic relive count, from 0 up
 * to the current scene's limit.
 */
using UnityEngine;

public class InputReliveTimes : INumPadEvent
{
    public  void ProcessOK(int inputNum)
    {
        HangUpGUI.iAutoReliveTime = inputNum;
    }
    public  void ProcessCancel() { }

    public  int CalculationMax()
    {
        // Falls back to 99 when the current scene has no relive info.
        if(Control.sceneManager.curSceneReliveInfo != null)
            return Control.sceneManager.curSceneReliveInfo.iMaxTimes;
        else
            return 99;
    }
    public  int CalculationMin()
    {
        return 0;
    }
}
