/// <summary>
/// Kind of hint box IGUI.DrawHintBox draws; no window draws one, so it has no kinds yet.
/// </summary>
public enum HintType
{
}
