/// <summary>
/// Has no fields or behavior, and its one constructor does nothing.
/// </summary>
public class UnitState
{
	public UnitState()
	{

	}
}
