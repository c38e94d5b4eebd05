/// <summary>
/// GUI event holding a chat string; OK and Cancel both just close the current GUI.
/// </summary>
public class CSChatEvent : IGUIEvent
{
    string content = string.Empty;

    public CSChatEvent(string content)
    {
        this.content = content;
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
