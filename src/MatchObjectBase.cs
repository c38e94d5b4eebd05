/// <summary>
/// Abstract base for objects held by MatchNode, carrying an id and name.
/// </summary>
public abstract class MatchObjectBase
{
	public long id;
	public string name;
}
