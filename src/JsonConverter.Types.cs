/// <summary>
/// Base of the editor elements ElemShiftConverter writes as {"func": type name, fields...}: an
/// element a hit puts on the unit it reaches, lasting time seconds (as BaseShift for shifts).
/// </summary>
public class BaseElem
{
	public float time;

	public virtual ComponentEngine.ElemImplement CreateImplemention(ComponentEngine.DomeUnitCore unit)
	{
		return new ComponentEngine.ElemImplement(unit, time);
	}
}
