/// <summary>
/// Arena state byte the server sends with the arena info (AthleticsGUI.fightFlag).
/// </summary>
public enum AthleticsStatus
{
	NONATHLETIC = 0,		//非战斗时间
	READY = 1,				//排位赛
	OVER = 2,				//排位赛已结束
	PROMOTIONCOMBAT = 3,	//晋级赛
	PROMOTIONCOMPLETE = 4,	//晋级赛已结束
}
