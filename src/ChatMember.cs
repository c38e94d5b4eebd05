/// <summary>
/// 私聊对象: one role in the private chat room's list.
/// </summary>
public class ChatMember
{
	public int id;
	public string name;
	public byte profession;
	public string social_type_name;
	public int unread_msg;
	public float last_send_time;
}
