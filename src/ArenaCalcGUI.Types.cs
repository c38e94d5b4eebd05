/// <summary>
/// Two named choices, CloseWindow (0) and ExitCalc (1), as plain integers.
/// </summary>
public enum OnCalc
{
	CloseWindow = 0,
	ExitCalc = 1,
}
