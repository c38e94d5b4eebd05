/// <summary>
/// 社交对象: a friend, blacklisted, enemy, nearby or mail role.
/// </summary>
public class SocialBody
{
	public int id;
	public string name;
	public short level;
	public byte profession;
	public short vip_level;
	public int force;				//战力
	public byte camp;
	public bool online;
	public string scene_name;
	public short friendliness;		//好友度
	public bool already_bless;		//今日已祝福
	public short kill_count;
	public short be_kill_count;
	public SocialType social_type;
	public int order;				//列表排序, 越新越靠前
}
