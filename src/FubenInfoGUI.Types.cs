/// <summary>
/// Eight event codes, numbered 0 to 7 in declaration order, one per action.
/// </summary>
public enum EFubenEvent
{
	EFubenEvent_ClickOutWindow = 0,
	EFubenEvent_Enter = 1,
	EFubenEvent_Team = 2,
	EFubenEvent_MopUp = 3,
	EFubenEvent_AwardPageLeft = 4,
	EFubenEvent_AwardPageRight = 5,
	EFubenEvent_AwardIconClick = 6,
	EFubenEvent_Close = 7,
}
