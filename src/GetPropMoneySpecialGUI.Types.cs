/// <summary>
/// Index into CommonTexture2.PropsColorBGSquare.
/// </summary>
public enum EnumColor
{
	White = 0,
}
