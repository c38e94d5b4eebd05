using UnityEngine;

/// <summary>
/// A list of strings kept in an asset bundle, e.g. a costume part's bone names.
/// </summary>
public class StringHolder : ScriptableObject
{
	public string[] content;
}
