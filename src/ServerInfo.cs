/// <summary>
/// 服务器: one game server of the login server's list.
/// </summary>
public class ServerInfo
{
	public int id;
	public string name;
	public string ip;
	public int port;
	public byte type;		//0新服 1火爆
	public byte status;		//0良好 1正常 2爆满 10维护
}
