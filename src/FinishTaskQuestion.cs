/// <summary>
/// Confirmation for paying to finish a task at once (pay flag 1).
/// </summary>
public class FinishTaskQuestion : IGUIEvent
{
	private int taskId;

	public FinishTaskQuestion(int taskId)
	{
		this.taskId = taskId;
	}

	public void ProcessOK()
	{
		Control.taskManager.FinishTask(true, taskId, 1);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}
