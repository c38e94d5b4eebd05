/*
 * Holds request and reply codes for two features, each reply being the request plus 10000. Only
 * C2S_BUY_SHILIAN (1401) has no matching S2C constant.
 */
using UnityEngine;

public class MessageInfo7  {
	#region 4:GameService,9:copy ->2014
	public const short C2S_GET_ALL_TAFANG_INFO = 2014;
	
	public const short S2C_GET_ALL_TAFANG_INFO = 12014;
	#endregion
	
	#region  1400-1403
	
	public const short C2S_GET_SHILIAN = 1400;
	public const short C2S_BUY_SHILIAN = 1401;
	public const short C2S_REFRESH_SHILIAN = 1402;
	public const short C2S_START_SHILIAN = 1403;
	
	public const short S2C_GET_SHILIAN = 11400;
	/// <summary>
	/// 11401 is not declared, so this list jumps from 11400 to 11402.
	/// </summary>
	public const short S2C_REFRESH_SHILIAN = 11402;
	public const short S2C_START_SHILIAN = 11403;
	#endregion
	
}
