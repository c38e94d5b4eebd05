/// <summary>
/// Confirmation for accepting a task whose accepts are limited.
/// </summary>
public class AcceptTaskQuestion : IGUIEvent
{
	private int taskId;

	public AcceptTaskQuestion(int taskId)
	{
		this.taskId = taskId;
	}

	public void ProcessOK()
	{
		Control.taskManager.AcceptTask(true, taskId);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}
