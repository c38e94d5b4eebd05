/*
 * Number-pad handler for a purchase count. The allowed range is 1 up to the value set through
 * SetMaxInput. On OK it sends the purchase, then updates the count shown in whichever shop window
 * matches the source.
 */
using UnityEngine;

public class InputBuyNum : INumPadEvent
{
    private int iMaxInput;
    /// <summary>
    /// In ProcessOK, 1 selects the store window and 0 selects the NPC shop window. Any other value
    /// only sends the purchase.
    /// </summary>
    private int iFromWhere;

    public  void ProcessOK(int inputNum)
    {
        // The purchase is sent before either window is looked up, so it goes out even if no shop
        // window is open.
        Control.businessManager.HandleBuyFromNPCAndStore(iFromWhere, inputNum);

        if (iFromWhere == 1)
        {
            StoreBusinessGUI store = (StoreBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI);

            if (store != null)
            {
                store.SetBuyFenShu(inputNum);
            }
        }
        else if (iFromWhere == 0)
        {
            NPCBusinessGUI npc = (NPCBusinessGUI)Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);

            if (npc != null)
            {
                npc.SetBuyFenShu(inputNum);
            }
        }
    }
    public  void ProcessCancel() { }
    public void SetMaxInput(int iMax)
    {
        iMaxInput = iMax;
    }

    public  int CalculationMax()
    {
        return iMaxInput;
    }
    public  int CalculationMin()
    {
        return 1;
    }

    public void SetBuyWhere(int iFrom)
    {
        iFromWhere = iFrom;
    }
}
