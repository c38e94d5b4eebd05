/// <summary>
/// Base of the editor elements ElemShiftConverter writes as {"func": type name, fields...}.
/// </summary>
public class BaseElem
{
	public virtual ComponentEngine.ElemImplement CreateImplemention(ComponentEngine.DomeUnitCore unit)
	{
		return null;
	}
}
