using UnityEngine;

/// <summary>
/// Confirm handler for using a gate. OK closes all windows and sends the linker's id and target id.
/// Cancel closes only the top window.
/// </summary>
public class TransmitQuestion : IGUIEvent
{
    private TransmitTargetLinker ttl;

    public TransmitQuestion(TransmitTargetLinker ttl)
    {
        this.ttl = ttl;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseAllGUI();
        TransmitManager.GateTransmit(true, ttl.id, ttl.target_id);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
