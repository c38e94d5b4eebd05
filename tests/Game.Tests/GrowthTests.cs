using UnityEngine;
using Xunit;

/// <summary>J28 fashion, J29 hero souls and skills, J30 magic weapons, J31 mounts, J32 pets, J33 stamina, J34 honor titles.</summary>
public class GrowthTests
{
	static GameRun InWorld(string from = null, string to = null)
	{
		string replies = GameRun.Replies("growth.txt");
		if (from != null)
		{
			Assert.Contains(from, replies);
			replies = replies.Replace(from, to);
		}
		GameRun game = new GameRun(GameRun.Replies("world.txt") + replies);
		// What quitting a role frees of these jobs' data (static, and tests share one process).
		PlayerManager.mountManager.FreeData();
		PlayerManager.petManager.FreeData();
		MagicWeaponManager.Reset();
		HonorManager.Reset();
		PlayerManager.dicBuyShuZhiInfo = null;
		PlayerManager.playerSkills = null;
		game.EnterWorld();
		game.Asset("a/zq_wuzhui");
		game.Asset("a/cw_huohu");
		game.Asset("a/fb_qiankunquan");
		return game;
	}

	[Fact]
	public void SkillButtonOpensTheSkillsAndUpgradesTheSelectedOne()
	{
		using (GameRun game = InWorld())
		{
			// The skill button lies beside 更多, not under it.
			game.ClickHud(BtnFunc.jineng);
			Assert.True(game.Received("1600 HEROSOUL_INIT"), game.Log);
			Assert.True(game.Sees("烈焰斩"), GameRun.Drawn());
			Assert.Contains("(Lv.1)", game.Texts);
			Assert.Contains("造成100%伤害", game.Texts);
			game.Click("升级");
			Assert.True(game.Received("1018 SKILL_UPGRADE int:200"), game.Log);
			Assert.True(game.Sees("(Lv.2)"));
			Assert.Contains("造成120%伤害", game.Texts);
		}
	}

	[Fact]
	public void MagicWeaponButtonShowsTheWornWeaponAndSummonsIt()
	{
		using (GameRun game = InWorld())
		{
			GameRun.Menu(BtnFunc.fabao);
			Assert.True(game.Received("1800 MAGICWEAPON_INIT"), game.Log);
			Assert.True(game.Sees("乾坤圈"), GameRun.Drawn());
			Assert.Contains("上古神器，攻守兼备", game.Texts);
			game.Click("召唤");
			Assert.True(game.Received("1803 MAGICWEAPON_SUMMON int:101 byte:1"), game.Log);
			Assert.True(game.Sees("法宝召唤成功!"));
			Assert.Equal(101, MagicWeaponManager.current_summoned_weapon);
		}
	}

	[Fact]
	public void MountButtonShowsTheMountAndStrengthensItWithGold()
	{
		const string train = "4201 -> 14201 short:0 int:500 int:2 int:10 int:200 short:2 byte:4 float:120 float:140 byte:5 float:12 float:14";
		// A summon card (4204): max level 10, mount 2 with 1 form needing an item of type 2, 1 bonus: 50 HP.
		const string card = "4204 -> 14204 short:0 int:10 int:2 string:\"赤兔\" string:zq_wuzhui string:\"\" float:1.5 string:\"\" byte:0 int:-1 byte:0 short:1 byte:1 byte:1 string:\"\" float:-1 string:\"\" string:\"\" short:0 short:1 int:2 int:6001 string:\"坐骑强化丹\" string:\"\" int:1 short:1 byte:4 float:50";
		using (GameRun game = InWorld(train, train + "\n" + card))
		{
			GameRun.Menu(BtnFunc.zuoqi);
			Assert.True(game.Received("4200 MOUNT_INIT_DATA"), game.Log);
			Assert.True(game.Sees("踏雪乌骓"), GameRun.Drawn());
			Assert.Contains("1/10", game.Texts);
			Assert.Contains("1.5", game.Texts);
			game.Click("金币强化");
			Assert.True(game.Received("4201 MOUNT_TRAIN"), game.Log);
			Assert.True(game.Sees("2/10"), GameRun.Drawn());
			// Closing the window destroys the form previews cloned from the mount's model.
			Assert.True(game.Until(() => PlayerManager.mountManager.allMount[0].visualizeModel != null));
			GameObject[] forms = PlayerManager.mountManager.allMount[0].visualizeModel;
			Control.guiManager.CloseGUI(GUIDef.GUI_MountGUI);
			game.Frames(2);
			Assert.Single(forms);
			Assert.True(forms[0] == null);
			// A requirement of another type is skipped whole, so the card's HP bonus is still read.
			float hp = PlayerManager.mountManager.fTemporaryHP;
			PlayerManager.mountManager.HandleUseCard(true, 1L, null);
			Assert.True(game.Received("4204 MOUNT_USE_EGG long:1"), game.Log);
			Assert.True(game.Sees("获得新坐骑赤兔"), GameRun.Drawn());
			Assert.Equal(hp + 50, PlayerManager.mountManager.fTemporaryHP);
		}
	}

	[Fact]
	public void PetButtonListsThePetsAndSendsOneToBattle()
	{
		// With 1 pet prop: an attack aptitude pill (type 2, aptitude 1), 10 uses of +20.
		using (GameRun game = InWorld("short:0 short:0 float:0.8", "short:0 short:1 int:2 byte:1 int:6002 string:\"攻击资质丹\" string:\"\" int:10 int:20 float:0.8"))
		{
			GameRun.Menu(BtnFunc.chongwu);
			Assert.True(game.Received("2900 PET_GET_ALL"), game.Log);
			Assert.True(game.Sees("小火狐"), GameRun.Drawn());
			game.Click("参战");
			Assert.True(game.Received("2905 PET_SET_STATE int:1 byte:1"), game.Log);
			Assert.True(game.Sees("休息"), GameRun.Drawn());
			// The training tab shows the pill chosen on opening with the aptitude it raises.
			game.Click("培\n养");
			Assert.True(game.Sees("攻击资质丹"), GameRun.Drawn());
			Assert.Contains("攻击资质:", game.Texts);
			// Without the refining item the question offers the pet store, which stays open.
			game.Click("属\n性");
			game.Click("洗练");
			Assert.True(game.Sees("确定"), GameRun.Drawn());
			game.Click("确定");
			game.Frames(2);
			Assert.NotNull(Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI));
		}
	}

	[Fact]
	public void StaminaPlusBuysStaminaWithDiamonds()
	{
		using (GameRun game = InWorld())
		{
			Control.fightGUI.GUIEvent(203);
			Assert.True(game.Received("1022 GET_BUY_SHUZHI_INFO"), game.Log);
			Assert.True(game.Sees("补充体力"), GameRun.Drawn());
			Assert.Contains("剩余次数：3/5", game.Texts);
			game.Click("补充体力");
			Assert.True(game.Received("1008 BUY_SHUZHI byte:10"), game.Log);
			Assert.True(game.Sees("剩余次数：2/5"), GameRun.Drawn());
			Assert.Contains("40", game.Texts);
			Assert.Equal(80, PlayerManager.player.iDiamond);
		}
	}

	[Fact]
	public void HonorWindowListsTheTitlesAndWearsOne()
	{
		using (GameRun game = InWorld())
		{
			Control.fightGUI.GUIEvent(200);
			game.Click("称\n号");
			game.Click("称号激活");
			Assert.True(game.Received("2800 HONOR_INIT"), game.Log);
			Assert.True(game.Sees("初出茅庐"), GameRun.Drawn());
			Assert.Contains("一代宗师", game.Texts);
			game.Click("激活");
			Assert.True(game.Received("2801 HONOR_WEAR int:1 byte:1"), game.Log);
			Assert.True(game.Sees("卸下"), GameRun.Drawn());
			Assert.Equal(1, HonorManager.activated_honor_id);
		}
	}

	[Fact]
	public void FashionWindowStrengthensTheHeadwear()
	{
		const string strengthen = "1702 -> 11702 byte:1 short:0 int:1 short:1 int:5 int:20 int:40 byte:12 int:200 short:1";
		// Wearing (1703): state 0, slot 1, fashion 401.
		using (GameRun game = InWorld(strengthen, strengthen + "\n1703 -> 11703 short:0 byte:1 int:401"))
		{
			// The fashion page as NPC functions and item jumps open it (equipment on the left).
			Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(GUIDef.GUI_FashionStrengthenGUI, "0"));
			Assert.True(game.Received("1700 GET_FASHION_INFO"), game.Log);
			game.Click("强\n化");
			Assert.True(game.Sees("当前强化等级.0"), GameRun.Drawn());
			game.Click("强化");
			Assert.True(game.Received("1702 STRENGTHEN_FASHION byte:1"), game.Log);
			Assert.True(game.Sees("当前强化等级.1"), GameRun.Drawn());
			Assert.Equal(900, PlayerManager.player.iJinBi);
			// Worn, the made headwear is put on the player's model (a queued model change, made at once).
			game.Click("兑\n换");
			game.Click("装备");
			Assert.True(game.Received("1703 CHANGE_FASHION byte:1 int:401"), game.Log);
			Assert.True(game.Sees("卸下"), GameRun.Drawn());
			Assert.True(game.Until(() => GameRun.Field<System.Collections.ICollection>(Control.assetManager, "actorBornQueue").Count == 0));
		}
	}

	[Fact]
	public void MountGoldStrengthenNeedsMoreGoldThanItCosts()
	{
		// The player has 1000 gold; one strengthen costs 1000, and the window asks for more.
		using (GameRun game = InWorld("int:1 int:500 int:10", "int:1 int:1000 int:10"))
		{
			GameRun.Menu(BtnFunc.zuoqi);
			Assert.True(game.Sees("踏雪乌骓"), GameRun.Drawn());
			Assert.Contains("0次", game.Texts);
			game.Click("金币强化");
			game.Frames(20);
			Assert.DoesNotContain("4201 MOUNT_TRAIN", game.Log);
		}
	}

	[Fact]
	public void FashionStrengthenBeforeAnyFashionIsMadeShowsTheTip()
	{
		// The headwear is owned but not made (flag -1), so the slot's attribute level stays 0.
		using (GameRun game = InWorld("float:0 short:1 int:1", "float:0 short:-1 int:1"))
		{
			Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(GUIDef.GUI_FashionStrengthenGUI, "0"));
			Assert.True(game.Received("1700 GET_FASHION_INFO"), game.Log);
			game.Click("强\n化");
			game.Click("强化");
			Assert.True(game.Sees("属性等级大于0才可以强化"), GameRun.Drawn());
			Assert.DoesNotContain("1702 STRENGTHEN_FASHION", game.Log);
		}
	}
}
