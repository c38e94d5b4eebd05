/// <summary>
/// Answer kinds; the only one declared is Answer_Cancel, with value 0.
/// </summary>
public enum EAnswerType
{
	Answer_Cancel = 0,
}
