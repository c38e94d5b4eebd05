/// <summary>
/// 活动公告管理: Control builds it; nothing is asked of it yet.
/// </summary>
public class EventNoticeManager
{
}
