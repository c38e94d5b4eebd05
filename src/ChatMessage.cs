using UnityEngine;
using System.Text;

/// <summary>
/// 聊天消息: one chat line of a channel. The ...String methods write the links a line may carry:
/// TAG_HEAD, the fields (numbers in hex, a '-' before negative ones, text as is) joined by ',',
/// TAG_END, then the link's signature as eight hex digits, as ChatSystemGUI.AnalyseHyperlink reads
/// them back.
/// </summary>
public class ChatMessage
{
	public const string TAG_PLAYER_HEAD = "<player>";
	public const string TAG_PLAYER_END = "</player>";
	public const string TAG_PROP_HEAD = "<prop>";
	public const string TAG_PROP_END = "</prop>";
	public const string TAG_PET_HEAD = "<pet>";
	public const string TAG_PET_END = "</pet>";
	public const string TAG_COLOR_HEAD = "<clr>";
	public const string TAG_COLOR_END = "</clr>";
	public const string TAG_GUILD_HEAD = "<guild>";
	public const string TAG_GUILD_END = "</guild>";
	public const string TAG_GUILD_RESPONSE_HEAD = "<guildresp>";
	public const string TAG_GUILD_RESPONSE_END = "</guildresp>";
	public const string TAG_TEAM_HEAD = "<team>";
	public const string TAG_TEAM_END = "</team>";
	public const string TAG_COORD_HEAD = "<coord>";
	public const string TAG_COORD_END = "</coord>";

	public static string str_sign_seed = "chat_link";

	public ChatMessageChannel channel;
	public long senderID;
	public string senderName;
	public byte senderProfession;
	public int senderServerID = -1;		//-1为本服
	public long recverID;
	public string recverName;
	public int recvTime;
	public string messageText;
	public byte billBoardLevel;			//0不上公告栏

	/// <summary>
	/// Signature of a link's text (FNV-1a over the seed's then the text's bytes).
	/// </summary>
	public static uint GenSign(byte[] data, string seed)
	{
		uint hash = 2166136261;
		foreach (byte b in Encoding.UTF8.GetBytes(seed))
		{
			hash = (hash ^ b) * 16777619;
		}
		foreach (byte b in data)
		{
			hash = (hash ^ b) * 16777619;
		}
		return hash;
	}

	static string Hex(long value)
	{
		return value < 0 ? "-" + (-value).ToString("x") : value.ToString("x");
	}

	static string Link(string head, string end, long id, string name, params int[] values)
	{
		StringBuilder sb = new StringBuilder(head);
		sb.Append(Hex(id)).Append(',').Append(name);
		foreach (int value in values)
		{
			sb.Append(',').Append(Hex(value));
		}
		sb.Append(end);
		string link = sb.ToString();
		return link + GenSign(Encoding.UTF8.GetBytes(link), str_sign_seed).ToString("x8");
	}

	public static string PlayerString(long role_id, string name, int profession = 0, int server_id = -1)
	{
		return Link(TAG_PLAYER_HEAD, TAG_PLAYER_END, role_id, name, profession, server_id);
	}

	public static string PropString(long guid, string name, int props_id, int quality, int owner_id = -1)
	{
		return Link(TAG_PROP_HEAD, TAG_PROP_END, guid, name, props_id, quality, owner_id);
	}

	public static string PetString(int pet_id, string name, int owner_id, int quality)
	{
		return Link(TAG_PET_HEAD, TAG_PET_END, pet_id, name, owner_id, quality);
	}

	//rgba: 0xFFFF00FF is yellow
	public static string ColorString(uint rgba, string text)
	{
		return Link(TAG_COLOR_HEAD, TAG_COLOR_END, rgba, text);
	}

	public static string ColorString(Color color, string text)
	{
		Color32 c = color;
		return ColorString((uint)(c.r << 24 | c.g << 16 | c.b << 8 | c.a), text);
	}

	public static string GuildString(long guild_id, string guild_name)
	{
		return Link(TAG_GUILD_HEAD, TAG_GUILD_END, guild_id, guild_name);
	}

	public static string GuildResponseString(long guild_id)
	{
		return Link(TAG_GUILD_RESPONSE_HEAD, TAG_GUILD_RESPONSE_END, guild_id, "点击响应");
	}

	public static string TeamString(int team_id, int scene_id, string tip)
	{
		return Link(TAG_TEAM_HEAD, TAG_TEAM_END, team_id, tip, scene_id);
	}

	//"desc|x|y|z", as SendCoordinateHyperlinkEvent reads it
	public static string CoordinateString(int scene_id, string scene_name, Vector3 position)
	{
		return Link(TAG_COORD_HEAD, TAG_COORD_END, scene_id, string.Format("{0}|{1}|{2}|{3}", scene_name, position.x, position.y, position.z));
	}
}
