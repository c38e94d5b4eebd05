using UnityEngine;

/// <summary>
/// Slow motion after a dungeon stage is cleared: the game runs slowed for the interval, then at
/// normal speed again and, for a finished stage, the completion window opens.
/// </summary>
public class FubenSlowMotionTimer : EventTimer
{
	private bool finish;

	public FubenSlowMotionTimer(bool finish, float interval) : base(interval, true)
	{
		this.finish = finish;
		Time.timeScale = 0.3f;
	}

	public override void Process()
	{
		Time.timeScale = 1f;
		if (finish)
		{
			Control.guiManager.OpenGUI(CompleteFubenGUI.Instance());
		}
	}
}
