/*
 * Keeps the client-side social state: friend, blacklist, enemy, recent-contact, recent-teammate
 * and friend-request lists, per-type counts, and the daily bless-and-treasure state. Most public
 * methods come in pairs on one entry point. With isReq true, a method builds and sends a numbered
 * Message. With isReq false, it parses the server reply: it first reads a short result code, shows
 * a tip for known negative codes, then updates the shared static lists and counters. Init, GetList
 * and GetCount fill the state, while Add, Del and the notify handlers change it incrementally, and
 * Reset empties it for a fresh login.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;
public static class SocialManager
{
	/// <summary>
	/// Signature of the public OnGetRoleProfession hook that GetRoleProfession invokes with the
	/// parsed player id and profession byte.
	/// </summary>
	public delegate void GetRoleProfessionDelegate(int player_id, byte profession_id);
	/// <summary>
	/// Signature of the one-shot scene callback stored by a GetRoleScene request and invoked when
	/// its reply is parsed.
	/// </summary>
	public delegate void GetSceneDelegate(int role_id, int scene_id, byte scene_type, string scene_name);
	/// <summary>
	/// Display label for every SocialType, including UnKnow and Nearby, which have no stored list
	/// here.
	/// </summary>
	public static readonly Dictionary<SocialType, string> SocialTypeNames = new Dictionary<SocialType, string>
	{
		{
			SocialType.UnKnow,
			"陌生人"
		},
		{
			SocialType.Friend,
			"好友"
		},
		{
			SocialType.Black,
			"黑名单"
		},
		{
			SocialType.Enemy,
			"仇人"
		},
		{
			SocialType.Contact,
			"最近联系"
		},
		{
			SocialType.Teammate,
			"最近队友"
		},
		{
			SocialType.Apply,
			"好友申请"
		},
		{
			SocialType.Nearby,
			"附近的人"
		}
	};
	/// <summary>
	/// Source for SocialBody.order: it starts at int.MaxValue and is pre-decremented for each
	/// parsed body. The first body therefore gets 2147483646, the next 2147483645, and so on.
	/// Comparison sorts larger orders first, so bodies parsed earlier stay ahead of later ones.
	/// </summary>
	private static int social_body_counter = 2147483647;
	private static List<SocialBody> friends = new List<SocialBody>();
	private static List<SocialBody> blacks = new List<SocialBody>();
	private static List<SocialBody> enemies = new List<SocialBody>();
	private static List<SocialBody> contacts = new List<SocialBody>();
	private static List<SocialBody> teammates = new List<SocialBody>();
	private static List<SocialBody> applies = new List<SocialBody>();
	/// <summary>
	/// Holds the social_type byte of a GetList request still in flight, or 0 when none is pending;
	/// GetList and GetCount replies reset it to 0.
	/// </summary>
	private static byte current_getting_type = 0;
	/// <summary>
	/// Per-type capacity, defaulting to 50 friends and 20 for every other type; an Init reply
	/// overwrites the Friend, Black, Enemy, Contact and Teammate entries.
	/// </summary>
	private static Dictionary<SocialType, byte> socialbody_count_limit = new Dictionary<SocialType, byte>
	{
		{
			SocialType.UnKnow,
			0
		},
		{
			SocialType.Friend,
			50
		},
		{
			SocialType.Black,
			20
		},
		{
			SocialType.Enemy,
			20
		},
		{
			SocialType.Contact,
			20
		},
		{
			SocialType.Teammate,
			20
		},
		{
			SocialType.Apply,
			20
		},
		{
			SocialType.Nearby,
			20
		}
	};
	/// <summary>
	/// Bumped by each Enemy Add request for a role not already in the enemy list; callers may read
	/// or overwrite it through NewEnemyCount.
	/// </summary>
	private static int new_enemy_count = 0;
	/// <summary>
	/// Total entries per type as last reported by GetCount and then adjusted by Add and Del
	/// replies. It can differ from the local list lengths because lists are filled page by page.
	/// </summary>
	private static Dictionary<SocialType, byte> current_socialbody_count = new Dictionary<SocialType, byte>
	{
		{
			SocialType.UnKnow,
			0
		},
		{
			SocialType.Friend,
			0
		},
		{
			SocialType.Black,
			0
		},
		{
			SocialType.Enemy,
			0
		},
		{
			SocialType.Contact,
			0
		},
		{
			SocialType.Teammate,
			0
		},
		{
			SocialType.Apply,
			0
		},
		{
			SocialType.Nearby,
			0
		}
	};
	/// <summary>
	/// Online entries per type, kept the same way as current_socialbody_count and refreshed
	/// wholesale by GetCount.
	/// </summary>
	private static Dictionary<SocialType, byte> online_socialbody_count = new Dictionary<SocialType, byte>
	{
		{
			SocialType.UnKnow,
			0
		},
		{
			SocialType.Friend,
			0
		},
		{
			SocialType.Black,
			0
		},
		{
			SocialType.Enemy,
			0
		},
		{
			SocialType.Contact,
			0
		},
		{
			SocialType.Teammate,
			0
		},
		{
			SocialType.Apply,
			0
		},
		{
			SocialType.Nearby,
			0
		}
	};
	/// <summary>
	/// Prop id read from the Init reply; -1 until Init succeeds and again after Reset.
	/// </summary>
	private static int flower_prop_id = -1;
	private static bool already_collected_precious = false;
	/// <summary>
	/// Bless points received so far; together with precious_bless_point and
	/// already_collected_precious it decides PreciousCanPick.
	/// </summary>
	private static byte current_bless_point = 0;
	private static byte precious_bless_point = 1;
	/// <summary>
	/// Set only by a successful Init reply, so a repeated Init request is skipped until Reset
	/// clears it.
	/// </summary>
	private static bool inited = false;
	/// <summary>
	/// Holds only the callback of the most recent GetRoleScene request. If a second request is sent
	/// before the first reply, both replies go to the second callback.
	/// </summary>
	private static SocialManager.GetSceneDelegate get_scene_callback = null;
	/// <summary>
	/// Public hook; GetRoleProfession replies call it only when it is non-null.
	/// </summary>
	public static SocialManager.GetRoleProfessionDelegate OnGetRoleProfession = null;
	/// <summary>
	/// Each list property hands out the live static list, not a copy, so callers that modify it
	/// change the manager's state directly.
	/// </summary>
	public static List<SocialBody> Friends
	{
		get
		{
			return SocialManager.friends;
		}
	}
	public static List<SocialBody> Blacks
	{
		get
		{
			return SocialManager.blacks;
		}
	}
	public static List<SocialBody> Enemies
	{
		get
		{
			return SocialManager.enemies;
		}
	}
	public static List<SocialBody> Contacts
	{
		get
		{
			return SocialManager.contacts;
		}
	}
	public static List<SocialBody> Teammates
	{
		get
		{
			return SocialManager.teammates;
		}
	}
	public static List<SocialBody> Applies
	{
		get
		{
			return SocialManager.applies;
		}
	}
	public static byte CurrentGettingType
	{
		get
		{
			return SocialManager.current_getting_type;
		}
	}
	public static int NewEnemyCount
	{
		get
		{
			return SocialManager.new_enemy_count;
		}
		set
		{
			SocialManager.new_enemy_count = value;
		}
	}
	public static Dictionary<SocialType, byte> CurrentSocialBodyCount
	{
		get
		{
			return SocialManager.current_socialbody_count;
		}
	}
	public static Dictionary<SocialType, byte> OnlineSocialBodyCount
	{
		get
		{
			return SocialManager.online_socialbody_count;
		}
	}
	public static int FlowerPropID
	{
		get
		{
			return SocialManager.flower_prop_id;
		}
	}
	public static bool AlreadyCollectedPrecious
	{
		get
		{
			return SocialManager.already_collected_precious;
		}
	}
	public static byte CurrentBlessPoint
	{
		get
		{
			return SocialManager.current_bless_point;
		}
	}
	public static byte PreciousBlessPoint
	{
		get
		{
			return SocialManager.precious_bless_point;
		}
	}
	/// <summary>
	/// True when today's treasure is not yet taken and the points reached the threshold. For
	/// example, with 5 current and 5 needed and nothing collected it is true; after collecting, or
	/// at 4 of 5, it is false.
	/// </summary>
	public static bool PreciousCanPick
	{
		get
		{
			return !SocialManager.AlreadyCollectedPrecious && SocialManager.CurrentBlessPoint >= SocialManager.PreciousBlessPoint;
		}
	}
	/// <summary>
	/// Returns the manager to its pre-login state. It empties all six lists, zeroes every counter
	/// except UnKnow, and restores the flower prop id, bless values and order counter. The count
	/// limits, current_getting_type and both callbacks are left as they are.
	/// </summary>
	public static void Reset()
	{
		SocialManager.inited = false;
		SocialManager.friends.Clear();
		SocialManager.blacks.Clear();
		SocialManager.enemies.Clear();
		SocialManager.contacts.Clear();
		SocialManager.teammates.Clear();
		SocialManager.applies.Clear();
		SocialManager.current_socialbody_count[SocialType.Friend] = 0;
		SocialManager.current_socialbody_count[SocialType.Black] = 0;
		SocialManager.current_socialbody_count[SocialType.Enemy] = 0;
		SocialManager.current_socialbody_count[SocialType.Contact] = 0;
		SocialManager.current_socialbody_count[SocialType.Teammate] = 0;
		SocialManager.current_socialbody_count[SocialType.Apply] = 0;
		SocialManager.current_socialbody_count[SocialType.Nearby] = 0;
		SocialManager.online_socialbody_count[SocialType.Friend] = 0;
		SocialManager.online_socialbody_count[SocialType.Black] = 0;
		SocialManager.online_socialbody_count[SocialType.Enemy] = 0;
		SocialManager.online_socialbody_count[SocialType.Contact] = 0;
		SocialManager.online_socialbody_count[SocialType.Teammate] = 0;
		SocialManager.online_socialbody_count[SocialType.Apply] = 0;
		SocialManager.online_socialbody_count[SocialType.Nearby] = 0;
		SocialManager.new_enemy_count = 0;
		SocialManager.flower_prop_id = -1;
		SocialManager.already_collected_precious = false;
		SocialManager.current_bless_point = 0;
		SocialManager.precious_bless_point = 1;
		// Restarting the counter makes orders after a Reset begin again from 2147483646.
		SocialManager.social_body_counter = 2147483647;
	}
	/// <summary>
	/// Request side sends the init message once per session. Reply side rebuilds the friend, black
	/// and enemy lists from bare ids and reads the flower prop id and five list limits. Names,
	/// levels and counts arrive later through GetList and GetCount.
	/// </summary>
	public static void Init(bool isReq, Message msg)
	{
		if (isReq)
		{
			// Already initialised since the last Reset, so no second request is sent.
			if (SocialManager.inited)
			{
				return;
			}
			msg = new Message(3200);
			msg.Send();
			return;
		}
		else
		{
			// Only -1 and -2 abort. Any other code, including positive ones, goes on to parse the
			// body.
			short result = msg.GetShort();
			switch (result)
			{
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化社交失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
				return;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化社交失败(错误码:-1)", UnityEngine.Color.red, false));
				return;
			}
			// Only these three lists are rebuilt here; contacts, teammates and applies keep their
			// entries.
			SocialManager.friends.Clear();
			SocialManager.blacks.Clear();
			SocialManager.enemies.Clear();
			short friendCount = msg.GetShort();
			for (short i = 0; i < friendCount; i += 1)
			{
				// Entries created here carry only an id and no order from social_body_counter; a
				// later GetList for the same id replaces them in place.
				SocialBody item = new SocialBody
				{
					id = msg.GetInt()
				};
				SocialManager.friends.Add(item);
			}
			short blackCount = msg.GetShort();
			for (short i = 0; i < blackCount; i += 1)
			{
				SocialBody blackBody = new SocialBody
				{
					id = msg.GetInt()
				};
				SocialManager.blacks.Add(blackBody);
			}
			short enemyCount = msg.GetShort();
			for (short i = 0; i < enemyCount; i += 1)
			{
				SocialBody enemyBody = new SocialBody
				{
					id = msg.GetInt()
				};
				SocialManager.enemies.Add(enemyBody);
			}
			// The reply fields must be read in this exact order: flower prop id, then the Friend,
			// Black, Enemy, Contact and Teammate limits. The Apply and Nearby limits keep their
			// defaults.
			SocialManager.flower_prop_id = msg.GetInt();
			SocialManager.socialbody_count_limit[SocialType.Friend] = msg.GetByte();
			SocialManager.socialbody_count_limit[SocialType.Black] = msg.GetByte();
			SocialManager.socialbody_count_limit[SocialType.Enemy] = msg.GetByte();
			SocialManager.socialbody_count_limit[SocialType.Contact] = msg.GetByte();
			SocialManager.socialbody_count_limit[SocialType.Teammate] = msg.GetByte();
			SocialManager.inited = true;
		}
	}
	/// <summary>
	/// Request side filters out duplicates for Enemy, Contact and Teammate before sending; Friend
	/// and Black requests are always sent and the server rejects duplicates. Reply side parses the
	/// added body, stores it in the friend or black list, and moves it out of conflicting lists.
	/// </summary>
	public static void Add(bool isReq, string role_name, int role_id, byte social_type, Message msg = null)
	{
		if (isReq)
		{
			SocialType socialType = (SocialType)social_type;
			switch (socialType)
			{
			case SocialType.Enemy:
				if (SocialManager.enemies.Exists((SocialBody item) => item.id == role_id))
				{
					return;
				}
				// Counted only when the enemy is new to the local list, before the server has
				// answered.
				SocialManager.new_enemy_count++;
				break;
			case SocialType.Contact:
				if (SocialManager.contacts.Exists((SocialBody item) => item.id == role_id))
				{
					return;
				}
				break;
			case SocialType.Teammate:
				if (SocialManager.teammates.Exists((SocialBody item) => item.id == role_id))
				{
					return;
				}
				break;
			}
			msg = new Message(3201);
			msg.PutString(role_name);
			msg.PutInt(role_id);
			msg.PutByte((byte)socialType);
			msg.Send();
			return;
		}
		else
		{
			short result = msg.GetShort();
			switch (result)
			{
			case -6:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "添加失败,超过列表上限", UnityEngine.Color.red, false));
				return;
			case -5:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "添加失败,无法添加自己", UnityEngine.Color.red, false));
				return;
			case -4:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "添加失败,已存在于列表中", UnityEngine.Color.red, false));
				return;
			case -3:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "添加失败,没有该角色", UnityEngine.Color.red, false));
				return;
			case -2:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "添加失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
				return;
			case -1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "添加失败(错误码:-1)", UnityEngine.Color.red, false));
				return;
			// A success tip is shown and the code falls through to parse the body. Non-negative
			// codes other than 0 parse silently.
			case 0:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "添加成功!", false));
				break;
			}
			// The type byte from the reply, not the request argument, decides where the body is
			// stored.
			social_type = msg.GetByte();
			SocialBody socialBody = new SocialBody();
			socialBody.online = (msg.GetByte() == 1);
			socialBody.id = msg.GetInt();
			socialBody.name = msg.GetString();
			socialBody.level = msg.GetShort();
			socialBody.scene_name = msg.GetString();
			socialBody.profession = msg.GetByte();
			socialBody.vip_level = msg.GetShort();
			socialBody.force = msg.GetInt();
			socialBody.friendliness = msg.GetShort();
			// A freshly added body starts unblessed; this reply carries no kill counts or camp,
			// unlike GetList entries.
			socialBody.already_bless = false;
			socialBody.order = (SocialManager.social_body_counter -= 1);
			SocialType socialType = (SocialType)social_type;
			// Only Friend and Black replies are stored. Bodies for any other type are parsed and
			// then dropped.
			if (socialType != SocialType.Friend)
			{
				if (socialType == SocialType.Black)
				{
					SocialManager.blacks.Add(socialBody);
					SocialManager.current_socialbody_count[SocialType.Black]++;
					if (socialBody.online)
					{
						SocialManager.online_socialbody_count[SocialType.Black]++;
					}
					// Blacklisting an existing friend removes the friend entry, so a role is never
					// kept in both lists by this path.
					SocialBody oldFriend = SocialManager.friends.Find((SocialBody item) => item.id == socialBody.id);
					if (oldFriend != null)
					{
						SocialManager.friends.Remove(oldFriend);
						SocialManager.current_socialbody_count[SocialType.Friend]--;
						if (socialBody.online)
						{
							SocialManager.online_socialbody_count[SocialType.Friend]--;
						}
					}
					// Re-sorting puts the new entry, which has the smallest order, at the end of
					// the list.
					SocialManager.blacks.Sort(new Comparison<SocialBody>(SocialManager.Comparison));
				}
			}
			else
			{
				SocialManager.friends.Add(socialBody);
				SocialManager.current_socialbody_count[SocialType.Friend]++;
				if (socialBody.online)
				{
					SocialManager.online_socialbody_count[SocialType.Friend]++;
				}
				// Adding a friend clears the same role from the blacklist, enemy list and request
				// list, adjusting their counters, before the friend list is re-sorted.
				SocialBody oldBlack = SocialManager.blacks.Find((SocialBody item) => item.id == socialBody.id);
				if (oldBlack != null)
				{
					SocialManager.blacks.Remove(oldBlack);
					SocialManager.current_socialbody_count[SocialType.Black]--;
					if (socialBody.online)
					{
						SocialManager.online_socialbody_count[SocialType.Black]--;
					}
				}
				SocialBody oldEnemy = SocialManager.enemies.Find((SocialBody item) => item.id == socialBody.id);
				if (oldEnemy != null)
				{
					SocialManager.enemies.Remove(oldEnemy);
					SocialManager.current_socialbody_count[SocialType.Enemy]--;
					if (socialBody.online)
					{
						SocialManager.online_socialbody_count[SocialType.Enemy]--;
					}
				}
				SocialBody oldApply = SocialManager.applies.Find((SocialBody item) => item.id == socialBody.id);
				if (oldApply != null)
				{
					SocialManager.applies.Remove(oldApply);
					SocialManager.current_socialbody_count[SocialType.Apply]--;
					if (socialBody.online)
					{
						SocialManager.online_socialbody_count[SocialType.Apply]--;
					}
				}
				SocialManager.friends.Sort(new Comparison<SocialBody>(SocialManager.Comparison));
			}
			return;
		}
	}
	/// <summary>
	/// Request side sends the role id and type. Reply side removes that role from the matching
	/// local list, or empties the whole list when the reply's role id is -1, and adjusts the
	/// counters to match.
	/// </summary>
	public static void Del(bool isReq, int role_id, byte social_type, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(3202);
			msg.PutInt(role_id);
			msg.PutByte(social_type);
			msg.Send();
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "删除失败,没有该角色", UnityEngine.Color.red, false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "删除失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "删除失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		}
		// Both the id and type are taken from the reply, overwriting the arguments.
		role_id = msg.GetInt();
		social_type = msg.GetByte();
		SocialBody socialBody = null;
		List<SocialBody> list = null;
		SocialType type = SocialType.UnKnow;
		// Types 1, 2, 3 and 6 map to the friend, black, enemy and request lists.
		switch (social_type)
		{
		case 1:
			list = SocialManager.friends;
			type = SocialType.Friend;
			break;
		case 2:
			list = SocialManager.blacks;
			type = SocialType.Black;
			break;
		case 3:
			list = SocialManager.enemies;
			type = SocialType.Enemy;
			break;
		case 6:
			list = SocialManager.applies;
			type = SocialType.Apply;
			break;
		}
		if (role_id != -1)
		{
			socialBody = list.Find((SocialBody item) => item.id == role_id);
			if (socialBody != null)
			{
				list.Remove(socialBody);
				// Counters drop only when the entry was present locally; a missing entry leaves
				// all counts unchanged.
				SocialManager.current_socialbody_count[type]--;
				if (socialBody.online)
				{
					SocialManager.online_socialbody_count[type]--;
				}
			}
		}
		else
		{
			// A role id of -1 clears the whole list and zeroes both counters for that type.
			list.Clear();
			SocialManager.current_socialbody_count[type] = 0;
			SocialManager.online_socialbody_count[type] = 0;
		}
	}
	/// <summary>
	/// Server push for a role logging in or out. It reads id, name and an online byte, updates the
	/// online flag on a matching friend and re-sorts the friend list. It always posts a system chat
	/// line, whether or not the role is a friend.
	/// </summary>
	public static void HandleLoginNotify(Message msg)
	{
		int role_id = msg.GetInt();
		string playerName = msg.GetString();
		bool isOnline = msg.GetByte() == 1;
		SocialBody friend = SocialManager.friends.Find((SocialBody item) => item.id == role_id);
		if (friend != null)
		{
			friend.online = isOnline;
			SocialManager.friends.Sort(new Comparison<SocialBody>(SocialManager.Comparison));
		}
		// The appended text depends on isOnline, so the same path announces both login and logout.
		ChatSystemManager.HandleLoaclMessage(ChatMessage.PlayerString(role_id, playerName, 0, -1) + (isOnline ? "上线了" : "下线了"), ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
	}
	/// <summary>
	/// Pages a list in from the server. The request records the requested type in
	/// current_getting_type. The reply merges each entry into the list chosen by the reply's type
	/// byte, replacing by id or appending, and then sorts.
	/// </summary>
	public static void GetList(bool isReq, byte page_id, byte counter_per_page, byte social_type, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(3204);
			msg.PutByte(page_id);
			msg.PutByte(counter_per_page);
			msg.PutByte(social_type);
			msg.Send();
			SocialManager.current_getting_type = social_type;
			return;
		}
		SocialManager.current_getting_type = 0;
		short result = msg.GetShort();
		switch (result)
		{
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		}
		// Page id and type are re-read from the reply. The page id is not used further, since
		// merging is by role id.
		page_id = msg.GetByte();
		social_type = msg.GetByte();
		List<SocialBody> list = null;
		switch (social_type)
		{
		case 1:
			list = SocialManager.friends;
			break;
		case 2:
			list = SocialManager.blacks;
			break;
		case 3:
			list = SocialManager.enemies;
			break;
		case 4:
			list = SocialManager.contacts;
			break;
		case 5:
			list = SocialManager.teammates;
			break;
		case 6:
			list = SocialManager.applies;
			break;
		}
		// Each entry must be read field by field in this fixed order. Bless flag, kill counts and
		// camp appear here but not in Add replies.
		short count = msg.GetShort();
		for (short i = 0; i < count; i += 1)
		{
			SocialBody socialBody = new SocialBody();
			socialBody.online = (msg.GetByte() == 1);
			socialBody.id = msg.GetInt();
			socialBody.name = msg.GetString();
			socialBody.level = msg.GetShort();
			socialBody.scene_name = msg.GetString();
			socialBody.profession = msg.GetByte();
			socialBody.vip_level = msg.GetShort();
			socialBody.force = msg.GetInt();
			socialBody.friendliness = msg.GetShort();
			socialBody.already_bless = (msg.GetByte() == 1);
			socialBody.kill_count = msg.GetShort();
			socialBody.be_kill_count = msg.GetShort();
			socialBody.camp = msg.GetByte();
			// Every parsed entry, even a replacement, gets a new smaller order. A body refreshed
			// by a later page therefore sorts after bodies that were not refreshed.
			socialBody.order = (SocialManager.social_body_counter -= 1);
			int index = list.FindIndex((SocialBody item) => item.id == socialBody.id);
			if (index != -1)
			{
				// Replacing at the found index keeps one entry per id rather than adding a
				// duplicate.
				list[index] = socialBody;
			}
			else
			{
				list.Add(socialBody);
			}
		}
		list.Sort(new Comparison<SocialBody>(SocialManager.Comparison));
	}
	/// <summary>
	/// Sort comparer that yields descending order on each key in turn: order, then online (true
	/// before false), friendliness, vip level and force. Orders from social_body_counter are
	/// unique, so the later keys only break ties between bodies with equal orders.
	/// </summary>
	public static int Comparison(SocialBody body1, SocialBody body2)
	{
		int result = body2.order.CompareTo(body1.order);
		if (result == 0)
		{
			result = body2.online.CompareTo(body1.online);
		}
		if (result == 0)
		{
			result = body2.friendliness.CompareTo(body1.friendliness);
		}
		if (result == 0)
		{
			result = body2.vip_level.CompareTo(body1.vip_level);
		}
		if (result == 0)
		{
			result = body2.force.CompareTo(body1.force);
		}
		return result;
	}
	/// <summary>
	/// Request side asks for per-type totals. The reply overwrites the total and online counts for
	/// the six list types, in that byte order, then refreshes the social button badge and clears
	/// current_getting_type.
	/// </summary>
	public static void GetCount(bool isReq = true, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(3206);
			msg.Send();
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		}
		SocialManager.current_socialbody_count[SocialType.Friend] = msg.GetByte();
		SocialManager.current_socialbody_count[SocialType.Black] = msg.GetByte();
		SocialManager.current_socialbody_count[SocialType.Enemy] = msg.GetByte();
		SocialManager.current_socialbody_count[SocialType.Contact] = msg.GetByte();
		SocialManager.current_socialbody_count[SocialType.Teammate] = msg.GetByte();
		SocialManager.current_socialbody_count[SocialType.Apply] = msg.GetByte();
		SocialManager.online_socialbody_count[SocialType.Friend] = msg.GetByte();
		SocialManager.online_socialbody_count[SocialType.Black] = msg.GetByte();
		SocialManager.online_socialbody_count[SocialType.Enemy] = msg.GetByte();
		SocialManager.online_socialbody_count[SocialType.Contact] = msg.GetByte();
		SocialManager.online_socialbody_count[SocialType.Teammate] = msg.GetByte();
		SocialManager.online_socialbody_count[SocialType.Apply] = msg.GetByte();
		// Badge value is pending requests plus one if the treasure can be picked plus unread mail.
		// For example, 3 requests, a pickable treasure and 2 new mails show 6.
		Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, SocialManager.CurrentSocialBodyCount[SocialType.Apply] + (SocialManager.PreciousCanPick ? 1 : 0) + MailManager.NewMailCount);
		SocialManager.current_getting_type = 0;
	}
	/// <summary>
	/// Server push that another role added this player as a friend. It marks a matching local
	/// friend with friendliness 1, posts a system chat line, and tells an open SocialGUI. It then
	/// sends a GetCount request so the counters and badge catch up.
	/// </summary>
	public static void HandleAdded(Message msg)
	{
		int role_id = msg.GetInt();
		string playerName = msg.GetString();
		string notice = string.Format("您被{0}添加为好友", ChatMessage.PlayerString(role_id, playerName, 0, -1));
		SocialBody socialBody = SocialManager.friends.Find((SocialBody item) => item.id == role_id);
		if (socialBody != null)
		{
			socialBody.friendliness = 1;
		}
		ChatSystemManager.HandleLoaclMessage(notice, ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
		SocialGUI socialGUI = Control.guiManager.FindGUI(GUIDef.GUI_SocialGUI) as SocialGUI;
		if (socialGUI != null)
		{
			socialGUI.OnAddFriendByOther();
		}
		SocialManager.GetCount(true, null);
	}
	/// <summary>
	/// Request side blesses one friend. The reply is handled both for the sender and for the
	/// target, so one message can update either side.
	/// </summary>
	public static void SendBless(bool isReq, int role_id, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(3209);
			msg.PutInt(role_id);
			msg.Send();
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -7:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "祝福失败,对方不在线", UnityEngine.Color.red, false));
			return;
		case -6:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "祝福失败,无法给自己发送祝福", UnityEngine.Color.red, false));
			return;
		case -5:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "祝福失败,必须双方互为好友", UnityEngine.Color.red, false));
			return;
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "祝福失败,已祝福该好友", UnityEngine.Color.red, false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "祝福失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "祝福失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		}
		// Bless count is read only to advance the reader; the value is not used further.
		short blessCount = msg.GetShort();
		int sender_id = msg.GetInt();
		int target_id = msg.GetInt();
		// Sender path: a target id of -1 marks every local friend as blessed, otherwise only the
		// matching friend.
		if (sender_id == PlayerManager.player.id)
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "祝福成功", UnityEngine.Color.green, false));
			if (target_id != -1)
			{
				SocialBody socialBody = SocialManager.friends.Find((SocialBody item) => item.id == target_id);
				if (socialBody != null)
				{
					socialBody.already_bless = true;
				}
			}
			else
			{
				for (int i = 0; i < SocialManager.friends.Count; i++)
				{
					SocialManager.friends[i].already_bless = true;
				}
			}
		}
		// The three treasure bytes follow only when the local player is the target. A reply for
		// someone else's bless leaves them unread.
		if (target_id == PlayerManager.player.id)
		{
			SocialManager.already_collected_precious = (msg.GetByte() == 1);
			SocialManager.current_bless_point = msg.GetByte();
			SocialManager.precious_bless_point = msg.GetByte();
			if (SocialManager.PreciousCanPick)
			{
				// Chat notice and badge refresh happen only once the points reach the threshold
				// and the treasure is still uncollected.
				ChatSystemManager.HandleLoaclMessage("您的好友祝福已满,快去开宝箱吧!", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
				Control.fightGUI.SetNotifyNum(BtnFunc.haoyou, 0, SocialManager.CurrentSocialBodyCount[SocialType.Apply] + (SocialManager.PreciousCanPick ? 1 : 0) + MailManager.NewMailCount);
			}
		}
	}
	/// <summary>
	/// Request side fetches today's treasure state. The reply overwrites the collected flag,
	/// current points and required points, in that byte order.
	/// </summary>
	public static void InitPrecious(bool isReq, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(3210);
			msg.Send();
			MessageHandler.EnableSendingStatus(13210);
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化宝藏失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化宝藏失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		}
		SocialManager.already_collected_precious = (msg.GetByte() == 1);
		SocialManager.current_bless_point = msg.GetByte();
		SocialManager.precious_bless_point = msg.GetByte();
	}
	/// <summary>
	/// Request side claims the daily treasure. The reply carries a list of economic rewards, each
	/// applied to the player as a type byte and amount.
	/// </summary>
	public static void CollectPrecious(bool isReq, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(3211);
			msg.Send();
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -4:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "领取宝藏失败,祝福不足", UnityEngine.Color.red, false));
			return;
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "领取宝藏失败,您今日已领取", UnityEngine.Color.red, false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "领取宝藏失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "领取宝藏失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		}
		short rewardCount = msg.GetShort();
		for (short i = 0; i < rewardCount; i += 1)
		{
			byte type = msg.GetByte();
			int count = msg.GetInt();
			// Set inside the loop, so a successful reply with zero rewards leaves the collected
			// flag unchanged.
			SocialManager.already_collected_precious = true;
			PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)type, count, EnumManager.AddOrReduceEconomicReasonEnum.EAOREO_GM);
		}
	}
	/// <summary>
	/// Looks up which scene a role is in. The request stores the callback, and the reply passes id,
	/// scene id, scene type and scene name to it. Error replies show a tip and never call it.
	/// </summary>
	public static void GetRoleScene(bool isReq, int role_id, Message msg, SocialManager.GetSceneDelegate callback = null)
	{
		if (isReq)
		{
			msg = new Message(3212);
			msg.PutInt(role_id);
			msg.Send();
			SocialManager.get_scene_callback = callback;
			MessageHandler.EnableSendingStatus(13212);
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -4:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取玩家所在场景失败,玩家不在线", UnityEngine.Color.red, false));
			return;
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取玩家所在场景失败,不存在该玩家", UnityEngine.Color.red, false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取玩家所在场景失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取玩家所在场景失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		}
		role_id = msg.GetInt();
		int scene_id = msg.GetInt();
		byte scene_type = msg.GetByte();
		string scene_name = msg.GetString();
		// The stored callback is not cleared after use, so it stays set for later replies until
		// the next request replaces it.
		if (SocialManager.get_scene_callback != null)
		{
			SocialManager.get_scene_callback(role_id, scene_id, scene_type, scene_name);
		}
	}
	/// <summary>
	/// Request side gives flowers to a role. A successful reply carries the role id, the count and
	/// the new friendliness, and the friendliness is copied onto the matching local friend.
	/// </summary>
	public static void SendFlower(bool isReq, int role_id, short flower_count, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(3213);
			msg.PutInt(role_id);
			msg.PutShort(flower_count);
			msg.Send();
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -4:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "赠送失败,必须双方互为好友", UnityEngine.Color.red, false));
			return;
		case -2:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "赠送失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
			return;
		case -1:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "赠送失败(错误码:-1)", UnityEngine.Color.red, false));
			return;
		// Code 0 shows the success tip and falls through to parse the body; negative codes end the
		// reply before parsing.
		case 0:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "赠送成功", UnityEngine.Color.green, false));
			break;
		case -3:
			Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "赠送失败,道具不足", UnityEngine.Color.red, false));
			return;
		}
		role_id = msg.GetInt();
		flower_count = msg.GetShort();
		short friendliness = msg.GetShort();
		SocialBody socialBody = SocialManager.friends.Find((SocialBody item) => item.id == role_id);
		if (socialBody != null)
		{
			socialBody.friendliness = friendliness;
		}
	}
	/// <summary>
	/// Reports a kill event to the server; the reply only writes a debug log line, and no local
	/// state changes.
	/// </summary>
	public static void CollectKill(bool isReq, int role_id, byte kill_flag, Message msg)
	{
		if (isReq)
		{
			msg = new Message(3214);
			msg.PutInt(role_id);
			msg.PutByte(kill_flag);
			msg.Send();
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -2:
			Debuger.Log("收集击杀失败信息,服务器错误");
			return;
		case -1:
			Debuger.Log("收集击杀失败信息");
			return;
		case 0:
			Debuger.Log("收集击杀成功信息");
			return;
		default:
			return;
		}
	}
	/// <summary>
	/// Asks for a player's profession. The reply hands id and profession to OnGetRoleProfession;
	/// failures are only logged.
	/// </summary>
	public static void GetRoleProfession(bool isReq, int player_id, Message msg = null)
	{
		if (isReq)
		{
			msg = new Message(1024);
			msg.PutInt(player_id);
			msg.Send();
			return;
		}
		short result = msg.GetShort();
		switch (result)
		{
		case -2:
			Debuger.Log("获取玩家职业失败,服务器错误(错误码:-2)");
			return;
		case -1:
			Debuger.Log("获取玩家职业失败(错误码:-1)");
			return;
		}
		player_id = msg.GetInt();
		byte profession_id = msg.GetByte();
		if (SocialManager.OnGetRoleProfession != null)
		{
			SocialManager.OnGetRoleProfession(player_id, profession_id);
		}
	}
	/// <summary>
	/// Rebuilds the nearby-player list from all units in the current scene. The caller's list is
	/// reused if given and created if null.
	/// </summary>
	public static void CollectNears(ref List<SocialBody> nears)
	{
		if (nears == null)
		{
			nears = new List<SocialBody>();
		}
		nears.Clear();
		Dictionary<int, DomeComponentManager>.ValueCollection allUnits = SceneManager.sceneCore.GetAllUnits();
		foreach (DomeUnitCore current in allUnits)
		{
			DomeUnitCore unit = current;
			// Keeps only player units, skipping the local player, id 0 and ids already collected,
			// so each nearby player appears once.
			if (unit.iBaseId != PlayerManager.player.id && unit.iBaseId != 0 && unit.uType == EUnitType.EPlayer && !nears.Exists((SocialBody item) => item.id == unit.iBaseId))
			{
				SocialBody socialBody = new SocialBody();
				socialBody.id = unit.iBaseId;
				socialBody.name = unit.strName;
				socialBody.level = (short)unit.iLevel;
				socialBody.profession = (byte)unit.bProfession;
				socialBody.vip_level = unit.bVipLevel;
				socialBody.camp = (byte)unit.bCamp;
				socialBody.online = true;
				// A role known from any social list passes its social type on, and its force may
				// be taken from the stored body. Otherwise the force is computed from the scene
				// unit.
				SocialBody knownBody = SocialManager.GetSocialBody(socialBody.id);
				if (knownBody != null)
				{
					socialBody.social_type = knownBody.social_type;
					if (socialBody.force > 0)
					{
						socialBody.force = knownBody.force;
					}
					else
					{
						socialBody.force = Control.playerManager.CalculatePlayerZhanLi(unit);
					}
				}
				else
				{
					socialBody.social_type = SocialType.UnKnow;
					socialBody.force = Control.playerManager.CalculatePlayerZhanLi(unit);
				}
				nears.Add(socialBody);
			}
		}
	}
	/// <summary>
	/// Returns the first list that holds the role, checked in this order: friends, blacklist,
	/// requests, contacts, enemies, teammates. UnKnow is returned when none match.
	/// </summary>
	public static SocialType GetSocialType(int role_id)
	{
		SocialType result = SocialType.UnKnow;
		if (SocialManager.Friends.Find((SocialBody item) => item.id == role_id) != null)
		{
			result = SocialType.Friend;
		}
		else if (SocialManager.Blacks.Find((SocialBody item) => item.id == role_id) != null)
		{
			result = SocialType.Black;
		}
		else if (SocialManager.Applies.Find((SocialBody item) => item.id == role_id) != null)
		{
			result = SocialType.Apply;
		}
		else if (SocialManager.Contacts.Find((SocialBody item) => item.id == role_id) != null)
		{
			result = SocialType.Contact;
		}
		else if (SocialManager.Enemies.Find((SocialBody item) => item.id == role_id) != null)
		{
			result = SocialType.Enemy;
		}
		else if (SocialManager.Teammates.Find((SocialBody item) => item.id == role_id) != null)
		{
			result = SocialType.Teammate;
		}
		return result;
	}
	/// <summary>
	/// Same lookup order as GetSocialType, but it returns the stored body itself and writes the
	/// matched type into its social_type field. It returns null when no list holds the role.
	/// </summary>
	public static SocialBody GetSocialBody(int role_id)
	{
		SocialBody socialBody = null;
		if ((socialBody = SocialManager.Friends.Find((SocialBody item) => item.id == role_id)) != null)
		{
			socialBody.social_type = SocialType.Friend;
		}
		else if ((socialBody = SocialManager.Blacks.Find((SocialBody item) => item.id == role_id)) != null)
		{
			socialBody.social_type = SocialType.Black;
		}
		else if ((socialBody = SocialManager.Applies.Find((SocialBody item) => item.id == role_id)) != null)
		{
			socialBody.social_type = SocialType.Apply;
		}
		else if ((socialBody = SocialManager.Contacts.Find((SocialBody item) => item.id == role_id)) != null)
		{
			socialBody.social_type = SocialType.Contact;
		}
		else if ((socialBody = SocialManager.Enemies.Find((SocialBody item) => item.id == role_id)) != null)
		{
			socialBody.social_type = SocialType.Enemy;
		}
		else if ((socialBody = SocialManager.Teammates.Find((SocialBody item) => item.id == role_id)) != null)
		{
			socialBody.social_type = SocialType.Teammate;
		}
		return socialBody;
	}
	/// <summary>
	/// Builds the context-menu labels for a role from its social type, found with the same lookup
	/// order as GetSocialType. Each case returns a new array.
	/// </summary>
	public static string[] GenMenuItem(int role_id)
	{
		SocialType socialType = SocialType.UnKnow;
		if (SocialManager.Friends.Find((SocialBody item) => item.id == role_id) != null)
		{
			socialType = SocialType.Friend;
		}
		else if (SocialManager.Blacks.Find((SocialBody item) => item.id == role_id) != null)
		{
			socialType = SocialType.Black;
		}
		else if (SocialManager.Applies.Find((SocialBody item) => item.id == role_id) != null)
		{
			socialType = SocialType.Apply;
		}
		else if (SocialManager.Contacts.Find((SocialBody item) => item.id == role_id) != null)
		{
			socialType = SocialType.Contact;
		}
		else if (SocialManager.Enemies.Find((SocialBody item) => item.id == role_id) != null)
		{
			socialType = SocialType.Enemy;
		}
		else if (SocialManager.Teammates.Find((SocialBody item) => item.id == role_id) != null)
		{
			socialType = SocialType.Teammate;
		}
		switch (socialType)
		{
		case SocialType.Friend:
			return new string[]
			{
				"查看",
				"聊天",
				"邮件",
				"删除好友",
				"黑名单",
				"复制名称"
			};
		case SocialType.Black:
			return new string[]
			{
				"查看",
				"添加好友",
				"复制名称"
			};
		case SocialType.Apply:
			return new string[]
			{
				"查看",
				"聊天",
				"邮件",
				"添加好友",
				"复制名称"
			};
		case SocialType.Contact:
			return new string[]
			{
				"查看",
				"聊天",
				"邮件",
				"添加好友",
				"复制名称"
			};
		case SocialType.Enemy:
			return new string[]
			{
				"查看",
				"聊天",
				"邮件",
				"移除仇人",
				"添加好友",
				"黑名单",
				"复制名称"
			};
		case SocialType.Teammate:
			return new string[]
			{
				"查看",
				"聊天",
				"邮件",
				"添加好友",
				"黑名单",
				"复制名称"
			};
		default:
			// Roles in no list get an extra guild-invite entry only when PlayerDuty evaluates true
			// and its authorities include InvitePlayer.
			if (GuildManager.PlayerDuty && GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.InvitePlayer))
			{
				return new string[]
				{
					"查看",
					"聊天",
					"邮件",
					"添加好友",
					"黑名单",
					"邀请入会",
					"复制名称"
				};
			}
			return new string[]
			{
				"查看",
				"聊天",
				"邮件",
				"添加好友",
				"黑名单",
				"复制名称"
			};
		}
	}
}
