/*
 * Number-pad handler for an auction price. OK passes the value to the open auction window, and the
 * min and max come from the shared auction search info.
 */
using UnityEngine;

public class InputOnePrice : INumPadEvent
{
    public void ProcessOK(int inputNum)
    {
        //记录拍卖价格
        AuctionMainGUI gui = (AuctionMainGUI) Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
        // If the auction window is not open, the chosen price is dropped.
        if (gui != null)
        {
            gui.SetPrice(inputNum);
        }
    }
    public void ProcessCancel() { }

    public int CalculationMax()
    {
        // Both bound methods create the shared search info on first use, whichever of them runs
        // first, so the bounds can always be read.
        if (BusinessManager.AuctionSerchInfo == null)
        {
            BusinessManager.AuctionSerchInfo = new BusinessManager.AuctionSerch();
        }
        return BusinessManager.AuctionSerchInfo.iMaxPrice;
    }
    public int CalculationMin()
    {
        if (BusinessManager.AuctionSerchInfo == null)
        {
            BusinessManager.AuctionSerchInfo = new BusinessManager.AuctionSerch();
        }
        return BusinessManager.AuctionSerchInfo.iMinPrice;
    }
}
