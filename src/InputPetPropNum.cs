/*
 * Number-pad handler for how many of one item to use on a pet. The count ranges from 0 up to the
 * number given at construction.
 */
using UnityEngine;

public class InputPetPropNum : INumPadEvent
{
    public int iPetId;
    public int iPropId;
    public int iMaxNumber;

    public InputPetPropNum(int petid, int propid, int number)
    {
        iPetId = petid;
        iPropId = propid;
        iMaxNumber =  number;
    }
    /// <summary>
    /// The count is cast to short before it is sent, so the max passed in must fit in a short.
    /// </summary>
    public  void ProcessOK(int inputNum)
    {
        //server
        PlayerManager.petManager.HandleUseProp(true, iPetId, iPropId, (short)inputNum);
    }
    public  void ProcessCancel() { }

    public  int CalculationMax()
    {
        return iMaxNumber;
    }
    public  int CalculationMin()
    {
        return 0;
    }
}
