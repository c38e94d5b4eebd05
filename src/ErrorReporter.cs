/// <summary>
/// Control keeps one in Control.errorReporter; nothing is reported through it.
/// </summary>
public class ErrorReporter
{
}
