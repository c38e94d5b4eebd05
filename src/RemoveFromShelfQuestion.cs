using UnityEngine;

/// <summary>
/// Confirm handler for taking a listing off the shelf. SetData stores the listing number, and OK
/// closes the prompt and sends the removal. Cancel only closes.
/// </summary>
public class RemoveFromShelfQuestion : IGUIEvent
{
    private int iBianHao;

    public RemoveFromShelfQuestion()
    {
        
    }
    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.businessManager.RemovedFromTheShelf(true, iBianHao); 
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();  
    }
    public void SetData(int bianhao)
    {
        this.iBianHao = bianhao;
    }
}
