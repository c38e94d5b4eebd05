/// <summary>
/// Time limit of a task: when it runs out, the task is dropped.
/// </summary>
public class TaskTimeEvent : EventTimer
{
	private int taskId;

	public TaskTimeEvent(float interval, bool once, int taskId) : base(interval, once)
	{
		this.taskId = taskId;
	}

	public override void Process()
	{
		Control.taskManager.DelTask(taskId);
	}
}
