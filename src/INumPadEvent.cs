/// <summary>
/// Number-pad callbacks: supply the minimum and maximum, then receive either the confirmed number
/// or a cancel.
/// </summary>
public interface INumPadEvent
{
	int		CalculationMax();
	int		CalculationMin();
	void	ProcessOK( int inputNum );
	void	ProcessCancel();
}
