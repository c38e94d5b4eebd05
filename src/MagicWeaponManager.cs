/*
 * Keeps the client's magic weapon state in static lists and handles each server exchange as a
 * request/reply pair. Every network method takes isReq: when true it builds a Message with its
 * opcode (1800 to 1805) and sends it; when false it parses the reply, reading a short result code
 * first. Init fills the slots, the summoned weapon id, the weapons with their pieces and
 * attributes, and the baptize requirements. Baptize, Equip, Summon and Feed then update those
 * lists in place, matching entries by id or slot. The BaGua reward section keeps its reward and
 * refresh-cost lists, which FreeFuBenData and Reset release.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class MagicWeaponManager : MonoBehaviour {

	#region property

	/// <summary>
	/// Null until the first successful 1805 reply, which replaces it with a new list; FreeFuBenData
	/// sets it back to null.
	/// </summary>
	public static List<MagicWeaponManager.FuBenReward> listFuBenRewards;//八卦阵法副本的奖励
	/// <summary>
	/// Replaced only when a successful reply has type 0; replies of other types only decrement
	/// iLeftTime on matching entries.
	/// </summary>
	public static List<MagicWeaponManager.RefreshCost> listRefreshCost;//抽奖消耗
	
	/// <summary>
	/// Set from a byte in a successful 1805 reply; FreeFuBenData resets it to 0.
	/// </summary>
	public static int iEnterFuBenTime;
	public static int iBaGuaFuBenID;
	/// <summary>
	/// Handle returned by PlaySound when the 1805 request is sent, so a failure reply can stop that
	/// sound.
	/// </summary>
	public static int iBaGuaUISound;
	
	#endregion

	#region class

	/// <summary>
	/// One reward decoded from a 1805 reply. texIcon is loaded from strIcon, and Resource.FreeIcon
	/// releases it before the list is replaced.
	/// </summary>
	public class FuBenReward
	{
		public int iBuWei;
		public int iPropsId;
		public int iPropsSecondType;
		public int iNum;
		public int iQuality;
		public string strIcon;
		
		public Texture2D texIcon;
		
		public bool isNeed;//是否需求法宝碎片
		
	}
	
	/// <summary>
	/// One row of the refresh-cost table. Rows are matched to the reply type byte through iType.
	/// </summary>
	public class RefreshCost
	{
		public int iType;
		public int iCostMoneyType;
		public int iCostValue;
		public int iQuality;
		public int iLeftTime;
		public int iNeedPlayerLevel;
	}
	
	#endregion
	
	/// <summary>
	/// A slot whose magic_weapon_id is -1 holds no weapon; Equip writes -1 when it empties a slot.
	/// </summary>
	public static List<MagicWeaponSlot> magic_weapon_slots		= new List<MagicWeaponSlot>();
	public static List<MagicWeapon> magic_weapons				= new List<MagicWeapon>();
	public static List<BaptizeReq> baptize_requires				= new List<BaptizeReq>();
	
	/// <summary>
	/// -1 means no weapon is summoned. Init sets it from the server, and Summon sets it after a
	/// reply.
	/// </summary>
	public static int current_summoned_weapon					= -1;
	
    /// <summary>
    /// Clears the weapons, baptize requirements and BaGua data, but keeps the slots and the
    /// summoned id. Emptying magic_weapons lets the next Init(true) send its request again.
    /// </summary>
    public static void Reset()
	{
		magic_weapons.Clear();
		baptize_requires.Clear();
		FreeFuBenData();
    }
	
	public static void Init(bool isReq, Message msg = null)
	{
		if (isReq)
		{
			// Once weapons are loaded, later init requests are skipped and the cached lists are
			// used.
			if (magic_weapons.Count > 0)
			{
				return;
			}
			msg = new Message(1800);
			msg.Send();
		}
		else 
		{
			// Each field is read in sequence, so the order and width of every Get call must match
			// the server's layout exactly.
			short rs = msg.GetShort();

			switch (rs)
			{
				case 0:
					break;
				case -1:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化法宝失败(错误码:-1)", Color.red, false));
					return;
				case -2:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化法宝失败,服务器错误(错误码:-2)", Color.red, false));
					return;
				case -3:
					// -3 returns with no tip and leaves all lists untouched.
					return;
			}

			// The lists are cleared only after a 0 result, so failure codes keep the old data.
			magic_weapon_slots.Clear();
			
			short cnt = msg.GetShort();
			for (short i = 0; i < cnt; i++)
			{
				MagicWeaponSlot slot = new MagicWeaponSlot();
				slot.slot_id = msg.GetByte();
				slot.lock_flag = msg.GetByte();
				slot.unlock_lv_req = msg.GetShort();
				slot.magic_weapon_id = msg.GetInt();
				magic_weapon_slots.Add(slot);
			}
			
			current_summoned_weapon = msg.GetInt();
			
			magic_weapons.Clear();
			cnt = msg.GetShort();
			for (short i = 0; i < cnt; i++)
			{
				MagicWeapon weapon		= new MagicWeapon();
				weapon.id				= msg.GetInt();
				weapon.name				= msg.GetString();
				weapon.desc				= msg.GetString();
				weapon.icon_file		= msg.GetString();
				weapon.model_file		= msg.GetString();
				weapon.level			= msg.GetShort();
				weapon.upgrade_lv_req	= msg.GetShort();
				weapon.skill_cd			= msg.GetInt();
				weapon.activated = msg.GetByte() == 1;
				
				short pic_cnt			= msg.GetShort();
				weapon.pieces 			= new List<MagicWeaponPiece>();
				for (short j = 0; j < pic_cnt; j++)
				{
					MagicWeaponPiece piece = new MagicWeaponPiece();
					piece.slot = msg.GetByte();
					piece.prop_id = msg.GetInt();
					piece.icon_file	= msg.GetString();
					piece.level = msg.GetShort();
					piece.fed_count = msg.GetInt();
					piece.max_need = msg.GetInt();
					weapon.pieces.Add(piece);
				}
								
				short ai_cnt			= msg.GetShort();
				weapon.attis 			= new List<MagicWeaponAtti>();
				for (short j = 0; j < ai_cnt; j++)
				{
					MagicWeaponAtti atti = new MagicWeaponAtti();
					atti.slot_id = msg.GetByte();
					atti.activate_lv_req = msg.GetShort();
					atti.type = msg.GetShort();
					atti.value = msg.GetInt();
					atti.quality = msg.GetByte();
					atti.max_quality = msg.GetByte();
					weapon.attis.Add(atti);
				}
				
				// Counts the attributes unlocked at the weapon's level. For example, level 3 with
				// requirements 1, 3 and 5 gives 2.
				List<MagicWeaponAtti> tmpAttis = weapon.attis.FindAll(item => item.activate_lv_req <= weapon.level);
				weapon.activated_attis = tmpAttis == null? 0 : tmpAttis.Count;

				magic_weapons.Add(weapon);
			}
			
			baptize_requires.Clear();
            short bpzReq_cnt = msg.GetShort();
			for (short i = 0; i < bpzReq_cnt; i++)
			{
				BaptizeReq bpzReq = new BaptizeReq();
				bpzReq.lock_num = msg.GetByte();
				bpzReq.prop_id = msg.GetInt();
				bpzReq.prop_name = msg.GetString();
				bpzReq.icon_file = msg.GetString();
				bpzReq.prop_quality = msg.GetByte();
				bpzReq.prop_count = msg.GetShort();
				baptize_requires.Add(bpzReq);
			}
		}
	}
	
	public static void Baptize(bool isReq, int magic_weapon_id, byte[] locked_slot, Message msg = null)
	{
		if (isReq)
		{
			// The request carries the weapon id, the locked-slot count as a short, and then one
			// byte per locked slot.
			msg = new Message(1801);
			msg.PutInt(magic_weapon_id);
			
			msg.PutShort((short)locked_slot.Length);
			for (short i = 0; i < locked_slot.Length; i++)
			{
				msg.PutByte(locked_slot[i]);
			}			
			
			msg.Send();
			MessageHandler.EnableSendingStatus(11801);
		}
		else 
		{
			short rs = msg.GetShort();

			switch (rs)
			{
				case 0:
					break;
				case -1:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "血炼失败(错误码:-1)", Color.red, false));
					return;
				case -2:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "血炼失败,服务器错误(错误码:-2)", Color.red, false));
					return;
				case -3:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "血炼失败,道具不足", Color.red, false));
					return;
				case -4:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "血炼失败,错误的属性槽", Color.red, false));
					return;
				case -5:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "血炼失败,法宝未装备", Color.red, false));
					return;
			}
			
			// The reply repeats the weapon id, which overwrites the parameter. That parameter is
			// unused on the reply path.
			magic_weapon_id = msg.GetInt();
			MagicWeapon current = magic_weapons.Find(
					item => item.id == magic_weapon_id
					);
			if (current == null)
			{
				Debuger.LogError("法宝血炼,客户端本地未找到法宝数据 法宝ID:" + magic_weapon_id);
				return;
			}
			
			// All five fields are read even when no attribute matches, so the stream stays aligned
			// for the next entry.
			short ai_cnt = msg.GetShort();
			for (short i = 0; i < ai_cnt; i++)
			{
				byte slot_id = msg.GetByte();
				
				short type = msg.GetShort();
				
				int value = msg.GetInt();
				
				byte quality = msg.GetByte();
				
				byte max_quality = msg.GetByte();
				
				MagicWeaponAtti atti = current.attis.Find(
								item => item.slot_id == slot_id
								);
				if (atti == null)
				{
					Debuger.LogError("法宝血炼,客户端本地未找到法宝属性数据 法宝ID:"+magic_weapon_id+" 属性槽ID:"+slot_id);
				}
				else
				{
					atti.type = type;
					atti.value = value;
					atti.quality = quality;
					atti.max_quality = max_quality;
				}
			}
			
			// Only type, value and quality change during baptize, so this recount uses the
			// unchanged level.
			List<MagicWeaponAtti> tmpAttis = current.attis.FindAll(item => item.activate_lv_req <= current.level);
			current.activated_attis = tmpAttis == null ? 0 : tmpAttis.Count;
		}
	}
	
	public static void Equip(bool isReq, byte op, byte slot_id, int weapon_id, Message msg = null)
	{
		if (isReq)
		{
			// op 0 removes the weapon from slot_id; any other value equips it there.
			msg = new Message(1802);
			msg.PutByte(op);
			msg.PutByte(slot_id);
			msg.PutInt(weapon_id);
			msg.Send();
		}
		else 
		{
			short rs = msg.GetShort();

            switch (rs)
			{
				case 0:
					break;
				case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "驾驭失败(错误码:-1)", Color.red, false));
                    return;
				case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "驾驭失败,服务器错误(错误码:-2)", Color.red, false));
                    return;
				case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "驾驭失败,卡槽未开启", Color.red, false));
                    return;
				case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "驾驭失败,法宝未装备", Color.red, false));
                    return;
				case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "驾驭失败,法宝不存在", Color.red, false));
                    return;
				case -6:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "驾驭失败,卡槽已满", Color.red, false));
                    return;
			}
			
			op = msg.GetByte();
			slot_id = msg.GetByte();
			weapon_id = msg.GetInt();
			
            // Clears whatever slot currently holds the weapon, so it is never listed in two slots.
            // For example, if weapon 7 sits in slot 1 and is equipped to slot 2, slot 1 becomes -1
            // and slot 2 becomes 7.
            MagicWeaponSlot start_space = magic_weapon_slots.Find(
                        item => item.magic_weapon_id == weapon_id
                        );
            if (start_space != null)
            {
                start_space.magic_weapon_id = -1;
            }
            MagicWeaponSlot end_space = magic_weapon_slots.Find(
                        item => item.slot_id == slot_id
                        );
            // If the target slot is missing, the source slot has already been cleared above.
            if (end_space == null)
            {
                Debuger.LogError("驾驭法宝,客户端本地未找到法宝驾驭数据 法宝ID:" + weapon_id + " 驾驭槽ID:" + slot_id);
                return;
            }

            if (op == 0)
            {
                end_space.magic_weapon_id = -1;
            }
            else
            {
                end_space.magic_weapon_id = weapon_id;
            }
        }
	}
	
	public static void Summon(bool isReq, int weapon_id, byte op, Message msg = null)
	{
		if (isReq)
		{
			// op 0 recalls the weapon; any other value summons weapon_id.
			msg = new Message(1803);
			msg.PutInt(weapon_id);
			msg.PutByte(op);
			msg.Send();
		}
		else 
		{
			short rs = msg.GetShort();
			
			switch (rs)
			{
				case 0:
					break;
				case -1:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "召唤失败(错误码:-1)", Color.red, false));
					return;
				case -2:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "召唤失败,服务器错误(错误码:-2)", Color.red, false));
					return;
				case -3:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "召唤失败,未驾驭此法宝", Color.red, false));
					return;
			}
			
			op = msg.GetByte();
			weapon_id = msg.GetInt();
			if (op == 0)
			{
				current_summoned_weapon = -1;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "法宝已收回!", false));
			}
			else
			{
				current_summoned_weapon = weapon_id;
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "法宝召唤成功!", false));
			}
			
			// After a recall the id is -1, so the lookup fails unless some weapon has id -1. The
			// model is then cleared with SetModel(null, -1).
			MagicWeapon current = magic_weapons.Find(
					item => item.id == current_summoned_weapon
					);
			ComponentEngine.MagicWeaponComponent mComponent = ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.GetComponent<ComponentEngine.MagicWeaponComponent> () ;
            // If the local player has no MagicWeaponComponent, only the stored id and the tip
            // change.
            if (mComponent)
            {
            	if (current != null)
				{
					mComponent.SetModel(current.model_file, current.level);
				}
				else
				{
					mComponent.SetModel(null, -1);
				}
            }
		}
	}
	
	public static void Feed(bool isReq, int magic_weapon_id, byte slot_id, int piece_count, Message msg = null)
	{
		if (isReq)
		{
			// Sends the weapon id, the piece slot and how many pieces to feed.
			msg = new Message(1804);
			msg.PutInt(magic_weapon_id);
			msg.PutByte(slot_id);
			msg.PutInt(piece_count);
			msg.Send();
		}
		else 
		{
			short rs = msg.GetShort();
			
			switch (rs)
			{
				case 0:
					// The success tip is shown first; parsing then continues with the break.
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "吞噬成功!", false));
					break;
				case -1:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "吞噬失败(错误码:-1)", Color.red, false));
					return;
				case -2:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "吞噬失败,服务器错误(错误码:-2)", Color.red, false));
					return;
				case -3:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "吞噬失败,道具不足", Color.red, false));
					return;
				case -4:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "吞噬失败,没有此法宝", Color.red, false));
					return;
				case -5:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "吞噬失败,已达满阶", Color.red, false));
					return;
				case -6:
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "吞噬失败,角色等级不足", Color.red, false));
					return;
			}
			
			magic_weapon_id = msg.GetInt();
			MagicWeapon weapon = magic_weapons.Find(
					item => item.id == magic_weapon_id
					);
			if (weapon == null)
			{
				Debuger.LogError("法宝吞噬,客户端本地未找到法宝数据 法宝ID:" + magic_weapon_id);
				return;
			}

			// A successful reply rebuilds the weapon's pieces and attributes entirely, reusing the
			// existing lists when they are present.
			weapon.upgrade_lv_req = msg.GetShort();
			
			// The weapon level becomes the lowest piece level, starting from 99. Piece levels 2, 3
			// and 2 give 2; with no pieces the level stays 99.
			short weaponLvl = 99;
			short all_piece_activated = 0;
			
			short pic_cnt = msg.GetShort();
            if (weapon.pieces !=null)
            {
                weapon.pieces.Clear();

            }
            else
            {
                weapon.pieces = new List<MagicWeaponPiece>();
            }
           
			for (short i = 0; i < pic_cnt; i++)
			{
				MagicWeaponPiece piece = new MagicWeaponPiece();
				piece.slot = msg.GetByte();
				piece.prop_id = msg.GetInt();
				piece.icon_file	= msg.GetString();
				piece.level = msg.GetShort();
				piece.fed_count = msg.GetInt();
				piece.max_need = msg.GetInt();
				weapon.pieces.Add(piece);
				if (piece.level > 0)
				{
					all_piece_activated++;
				}
				weaponLvl = (short)Mathf.Min(piece.level, weaponLvl);
			}
			// Sets activated only when every piece has level above 0; this method never sets it
			// back to false. With zero pieces, 0 equals 0, so activated becomes true.
			if (all_piece_activated == pic_cnt)
			{
				weapon.activated = true;
			}
			
			short ai_cnt = msg.GetShort();
            if (weapon.attis != null)
            {
                weapon.attis.Clear();
            }
            else {
                
                weapon.attis = new List<MagicWeaponAtti>();
            }
			
			for (short i = 0; i < ai_cnt; i++)
			{
				MagicWeaponAtti atti = new MagicWeaponAtti();
				atti.slot_id = msg.GetByte();
				atti.activate_lv_req = msg.GetShort();
				atti.type = msg.GetShort();
				atti.value = msg.GetInt();
				atti.quality = msg.GetByte();
				atti.max_quality = msg.GetByte();
				weapon.attis.Add(atti);
			}
			
			// The old level is compared before the assignment below. Only a change, such as 2 to
			// 3, triggers the attribute recount and, when this weapon is summoned, a model refresh
			// at the new level.
			if (weapon.level != weaponLvl)
			{
				List<MagicWeaponAtti> tmpAttis = weapon.attis.FindAll(item => item.activate_lv_req <= weaponLvl);
				weapon.activated_attis = tmpAttis == null? 0 : tmpAttis.Count;
				if (current_summoned_weapon == weapon.id)
				{
					ComponentEngine.MagicWeaponComponent mComponent = ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.GetComponent<ComponentEngine.MagicWeaponComponent> () ;
					if (mComponent)
					{
						if (weapon != null)
						{
							mComponent.SetModel(weapon.model_file, weaponLvl);
						}
						else
						{
							mComponent.SetModel(null, -1);
						}
					}
				}
			}
            // Assigned last so the comparison above still sees the previous level.
            weapon.level = weaponLvl;
		}
	}
	
	/// <summary>
	/// 法宝是否需求该碎片
	/// </summary>
	/// <param name="slot">法宝槽编号</param>
	/// <param name="level">法宝等阶</param>
	public static bool NeedPiece(int slot, short level)
	{
		// Returns true when any weapon has a piece at slot - 1 whose level is below the given
		// level. For example, slot 3 with level 2 matches a piece with slot 2 and level 1.
		for (int i = 0; i < magic_weapons.Count; i++) 
		{
			for (int j = 0; j < magic_weapons[i].pieces.Count; j++) 
			{
				if (magic_weapons[i].pieces[j].slot == slot -1 && level > magic_weapons[i].pieces[j].level)
				{
					return true;
				}
			}
		}	
		return false;
	}
	
	public static int CheckPieceCanFeed()
	{
		// Counts each weapon piece whose prop is in the package (GetPropsNumByID with 1 above 0).
		// It then shows that count on the fabao button. A prop listed in several pieces is counted
		// once per piece.
		int count = 0;
		for (int i = 0; i < magic_weapons.Count; i++) 
		{
			for (int j = 0; j < magic_weapons[i].pieces.Count; j++) 
			{
				if (Control.packageManager.GetPropsNumByID(magic_weapons[i].pieces[j].prop_id, 1) > 0)
				{
					count++;
				}
			}
		}
		
		Control.fightGUI.SetNotifyNum(BtnFunc.fabao, 0, count);
		
		return count;
	}
	
	#region  副本奖励

	/// <summary>
	/// Requests the BaGua rewards: type 0 loads them with the full refresh-cost table, any other
	/// type refreshes them that way.
	/// </summary>
	public static void InitFuBenReward(byte bType = 0)
	{
		InitFuBenReward(true, bType);
	}

	/// <summary>
	/// 八卦阵法的副本奖励
	/// </summary>
	public static void InitFuBenReward( bool isReq, byte bType, Message msg = null) 
	{
		if (isReq) 
		{
			// Sends the request type and starts the BaGua UI sound at the same time.
			msg = new Message(1805);
			msg.PutByte(bType);
			msg.Send();
			
			iBaGuaUISound = Control.audioManager.PlaySound("yx_ui_baguazhensx", 0f, 0f);
			
		} 
		else 
		{
			string strTip = null;
			short rs = msg.GetShort();
			// The type byte comes before the result branch and is always read; the -5 case uses it
			// to find a money type.
			byte bReplyType = msg.GetByte();
			
			// The BaGua GUI is told a result arrived whether the reply succeeded or failed.
			BaGuaFuBenGUI diu = (BaGuaFuBenGUI)Control.guiManager.FindGUI(GUIDef.GUI_BaGuaFuBenGUI);
			if (diu != null)
				diu.AlreadyGetResult();

			switch (rs) 
			{
				case 0:
				{
					iEnterFuBenTime = msg.GetByte();
					byte bEconomicType = msg.GetByte();
					int iCost = msg.GetInt();
					// A positive cost is deducted locally by passing its negative, in the currency
					// given by the type byte.
					if (iCost > 0)
					{
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)bEconomicType, -iCost, 1);
					}
					
					iBaGuaFuBenID = msg.GetInt(); // 法宝副本ID
					
					// Frees the icons of the previous rewards before the list is replaced; entries
					// without a texture are skipped.
					if (listFuBenRewards != null) 
					{
						foreach (FuBenReward one in listFuBenRewards) 
						{
							if (one == null || one.texIcon == null)
								continue;

							Resource.FreeIcon(one.strIcon);
						}
					}
					
					listFuBenRewards = new List<FuBenReward>();
					short cntReward = msg.GetShort();
					for (int i = 0; i < cntReward; i++) 
					{
						FuBenReward stuOne = new FuBenReward();
						
						stuOne.iBuWei = msg.GetByte();
						stuOne.iPropsId = msg.GetInt();
						stuOne.iPropsSecondType = msg.GetByte();
						stuOne.iNum = msg.GetShort();
						stuOne.iQuality = msg.GetByte();
						stuOne.strIcon = msg.GetString();
						stuOne.texIcon = Resource.GetIcon(stuOne.strIcon, 1, 1, false, false);
						// isNeed is computed only for the second type in entry 4 of the table.
						// iBuWei is passed as the slot and iQuality as the level. Every other
						// reward keeps false.
						if (stuOne.iPropsSecondType == EnumManager.iEnumDaoJuSecondType[4])
						{
							stuOne.isNeed = NeedPiece(stuOne.iBuWei, (short)stuOne.iQuality);
						}
						
						listFuBenRewards.Add(stuOne);
					}
					
					// bReplyType 0 carries the full refresh-cost table. Any other type sends no table,
					// so the local entry for that type has one use subtracted, never going below
					// 0.
					if (bReplyType == 0)
					{
						listRefreshCost = new List<RefreshCost>();
						short costCount = msg.GetShort();
						
						for (int i = 0; i < costCount; i++)
						{
							RefreshCost stuCost = new RefreshCost();
							
							stuCost.iType = msg.GetByte();
							stuCost.iCostMoneyType = msg.GetByte();
							stuCost.iCostValue = msg.GetInt();
							stuCost.iQuality = msg.GetByte();
							stuCost.iLeftTime = msg.GetShort();
							stuCost.iNeedPlayerLevel = msg.GetShort();
							
							listRefreshCost.Add(stuCost);
						}
					}
					else
					{
						if (listRefreshCost != null)
						{
							for (int i = 0; i < listRefreshCost.Count; i++) 
							{
								if (listRefreshCost[i] != null && listRefreshCost[i].iType == bReplyType && listRefreshCost[i].iLeftTime > 0)
								{
									listRefreshCost[i].iLeftTime--;
								}
							}
						}
					}
					
					break;
				}
				case -1:
					strTip = "获取八卦阵法奖励，操作失败！（错误码：-1）";
					break;
				case -2:
					strTip = "获取八卦阵法奖励，服务器错误！（错误码：-2）";
					break;
				case -3:
					strTip = "角色等级不足！";
					break;
				case -4:
					strTip = "刷新次数不足！";
					break;
				case -5:
					// The money type is taken from the last cost row whose iType matches the reply
					// type. If no row matches, or the list is null, it stays 0 and the generic
					// text is used.
					int iMoneyType = 0;
					if (listRefreshCost != null)
					{
						for (int i = 0; i < listRefreshCost.Count; i++) 
						{
							if (listRefreshCost[i] != null && listRefreshCost[i].iType == bReplyType)
							{
								iMoneyType = listRefreshCost[i].iCostMoneyType;
							}
						}
					}
					if (iMoneyType != 0)
					{
                        strTip = string.Format("{0}不足！", EnumManager.strEnumEconomicValue[iMoneyType]);
                    }
					else
					{
						strTip = "需求货币不足！";
					}
					break;
			}

			// Only the listed failure codes set a tip. In that case the sound started by the
			// request is stopped and the tip is shown; other codes end silently.
			if (strTip != null)
			{
				Control.audioManager.StopSound(iBaGuaUISound);
				Control.guiManager.OpenGUI(new TipsInfoGUI(2f, strTip, CommonText.textColors[7], false));
			}
		}
	}
	
	public static void FreeFuBenData() 
	{
		// 副本奖励数据
		if (listFuBenRewards != null) 
		{
			// With both lists null, later non-zero replies skip the iLeftTime decrement, and a -5
			// reply falls back to the generic currency text.
			listFuBenRewards.Clear();
			listFuBenRewards = null;
		}
		
		if (listRefreshCost != null)
		{
			listRefreshCost.Clear();
			listRefreshCost = null;
		}
		
		iEnterFuBenTime = 0;
	}
	
	#endregion
}
