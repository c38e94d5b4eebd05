namespace ComponentEngine
{
	/// <summary>
	/// The scene's combat part; the scene adds it and nothing more is asked of it.
	/// </summary>
	public sealed class CombatManagerComponent : DomeComponent
	{
	}
}
