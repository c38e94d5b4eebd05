using UnityEngine;

/// <summary>
/// Confirm handler for listing an item for sale. SetData stores the item guid, price and buyer
/// fields. OK closes the prompt and sends them, and cancel only closes.
/// </summary>
public class PutOnTheShelfQuestion : IGUIEvent
{
    private long lGuid;
    private int iPrice;
    private string strBuyer;
    private int iBuyer;

    public PutOnTheShelfQuestion()
    {
        
    }
    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.businessManager.PutOnTheShelf(true, lGuid, iPrice, strBuyer, iBuyer); 
    }
    public void ProcessCancel()
    {  
        Control.guiManager.CloseGUI();  
    }
    /// <summary>
    /// Must run before ProcessOK. Otherwise the guid and price are sent as zero and the buyer name
    /// as null.
    /// </summary>
    public void SetData(long guid, int price, string strBuyer, int iBuyer)
    {
        lGuid = guid;
        this.iPrice = price;
        this.strBuyer = strBuyer;
        this.iBuyer = iBuyer;
    }
}
