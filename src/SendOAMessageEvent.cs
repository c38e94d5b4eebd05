/// <summary>
/// GUI event holding an activity id; OK and Cancel both just close the current GUI.
/// </summary>
public class SendOAMessageEvent : IGUIEvent
{
    int id = -1;

    public SendOAMessageEvent(int id)
    {
        this.id = id;
    }

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}
