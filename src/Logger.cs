/// <summary>
/// Static entry points that take a module object, a function name and a message.
/// </summary>
public class Logger
{
    public static void E(object mod, string fun, string info)
    {
    }

    public static void I(object mod, string fun, string info)
    {
        // The module is converted with ToString, so this gives "Net:Send:ok".
        string showstr = mod + ":" + fun + ":" + info;
    }

    public static void W(object mod, string fun, string info)
    {
    }
}
