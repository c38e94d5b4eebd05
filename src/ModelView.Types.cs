/// <summary>
/// Layer names ModelView renders on; the names are Unity's built-in layers (UI is layer 5).
/// </summary>
public enum LayerType
{
    UI = 5,
}
