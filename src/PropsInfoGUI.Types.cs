/// <summary>
/// Button PropsInfoGUI reports as clicked; it reports none.
/// </summary>
public enum EnumPressed
{
    None = 0,
}
