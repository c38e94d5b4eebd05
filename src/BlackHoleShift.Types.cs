using System;

/// <summary>
/// Editor name and display order of a shift type or of one of its fields.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
public class NameAttribute : Attribute
{
	public string name;
	public int order;

	public NameAttribute(string name, int order)
	{
		this.name = name;
		this.order = order;
	}
}
