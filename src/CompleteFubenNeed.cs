/// <summary>
/// One completion requirement: type, value, completion flag, text and stars.
/// </summary>
public class CompleteFubenNeed
{
	public byte type;
	public int value;
	public bool isComplete;
	public string strComplete;
	public int iStar;
	
}
