using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J22-J27: attributes, bag, warehouse, equipment, strengthening and gems, extraction settings, in the
/// world of world.txt with the bag and answers of character.txt.
/// </summary>
public class CharacterTests
{
	static GameRun World(string world = null, string character = null)
	{
		GameRun game = new GameRun((world ?? GameRun.Replies("world.txt")) + (character ?? GameRun.Replies("character.txt")));
		// The bag and the worn equipment live in static fields; an earlier test's role lets go of
		// them as the game does when a role is left (ActorManager.FreeData).
		Control.packageManager.Reset();
		Control.equipmentManager.Reset();
		game.EnterWorld();
		return game;
	}

	/// <summary>The HUD's portrait opens the role screen: equipment left, attributes right.</summary>
	static void OpenAttributes(GameRun game)
	{
		Host.Click(60, 40);
		Assert.True(game.Sees("角色属性"), GameRun.Drawn());
	}

	/// <summary>The role screen's bag tab (beside the equipment slots) puts the bag on the right.</summary>
	static void OpenBag(GameRun game)
	{
		OpenAttributes(game);
		Host.Click(590, 295);
		Assert.True(game.Sees("仓库"), GameRun.Drawn());
		Assert.True(game.Received("1300 INIT_PACKAGE byte:1"), game.Log);
		game.Frames(2);
	}

	/// <summary>Clicks bag slot i (from 0, four a row) and waits for the item window to show name.</summary>
	static void ClickBagSlot(GameRun game, int i, string name)
	{
		// A tip of the last action holds the focus until it fades; input waits for awaited answers.
		Assert.True(game.Until(() => Control.guiManager.GetCurrentGUI() is FullScreenGUI && Control.inputManager.GetState()), GameRun.Drawn());
		Host.Click(795 + i % 4 * 100, 145 + i / 4 * 100);
		Assert.True(game.Sees(name), GameRun.Drawn());
	}

	static int Count(string text)
	{
		return Host.LastFrame.Count(d => d.Text == text);
	}

	[Fact]
	public void J22_AttributesShowTheRoleAndReputationAndAnotherPlayerComparesWithIt()
	{
		using (GameRun game = World())
		{
			OpenAttributes(game);
			Assert.Contains("攻　　击：100", game.Texts);
			game.Click("威\n望");
			Assert.True(game.Received("1012 INIT_SHENGWANG_LEVEL byte:0"), game.Log);
			Assert.True(game.Sees("1.初出茅庐"), GameRun.Drawn());
			Assert.Contains("20/100", game.Texts);

			Control.guiManager.CloseAllGUI();
			Control.playerManager.RequestOtherPlayerData(true, 20002);
			Assert.True(game.Received("1014 OTHER_PLAYER_DATA int:20002"), game.Log);
			Assert.True(game.Sees("查看玩家"), GameRun.Drawn());
			Assert.Contains("Lv30 风行者", game.Texts);
			Assert.Contains("Lv10 测试角色", game.Texts);
		}
	}

	[Fact]
	public void J23_UsingStackedBoxesAsksHowManyAndTheBagShowsWhatIsLeft()
	{
		// The boxes expire 3 s after they are read (with the bag, and again with the change after
		// using them); the server answers an expiry with 0 and guid -1, no item of the bag.
		string character = GameRun.Replies("character.txt")
			.Replace("short:5 short:99 int:10 int:0 short:0 int:-1", "short:5 short:99 int:10 int:0 short:0 int:3")
			.Replace("short:3 short:99 int:10 int:0 short:0 int:-1", "short:3 short:99 int:10 int:0 short:0 int:3")
			+ "\n1207 -> 11207 short:0 long:-1 int:0\n";
		using (GameRun game = World(null, character))
		{
			OpenBag(game);
			Assert.Equal(1, Count("5"));
			ClickBagSlot(game, 1, "铜宝箱");
			game.Click("开启");
			Assert.True(game.Sees("请输入使用数量"), GameRun.Drawn());
			game.Click("2");
			game.Click("确定");
			Assert.True(game.Received("1205 USE_TREASURE_BOX long:1002 short:2"), game.Log);
			Assert.True(game.Until(() => Count("5") == 0 && Count("3") == 2), GameRun.Drawn());

			// The change's entry took the place of the boxes read with the bag, timer and all: the
			// expiry is asked once, and the answer that names no bag item still tells of it.
			Props boxes = PackageManager.PackageProps[1];
			Assert.True(game.Until(() => boxes.limitTimeEvent.GetSurplusTime() == 0), game.Log);
			game.Frames(30);
			Assert.True(game.Until(() => Shows("您的物品已过期.")), GameRun.Drawn());
			Assert.True(1 == game.Log.Split("1207 PROPS_TIME_OUT long:1002").Length - 1, game.Log);
		}
	}

	[Fact]
	public void J23_SplitThrowAwayAndSellSendTheChosenItems()
	{
		// The token expires 3 s after it is read with the bag.
		string character = GameRun.Replies("character.txt")
			.Replace("byte:4 short:1 short:1 int:0 int:0 short:0 int:-1", "byte:4 short:1 short:1 int:0 int:0 short:0 int:3");
		using (GameRun game = World(null, character))
		{
			OpenBag(game);
			ClickBagSlot(game, 1, "铜宝箱");
			game.Click("拆分");
			Assert.True(game.Sees("输入拆分数量"), GameRun.Drawn());
			game.Click("9");
			Assert.Contains("输入超出限制！", game.Texts);
			Assert.True(game.Sees("4"), GameRun.Drawn());
			game.Click("退格");
			game.Click("2");
			game.Click("确定");
			Assert.True(game.Received("1302 SPLIT_PROPS byte:1 short:2 short:2"), game.Log);
			Assert.True(game.Until(() => Count("2") == 1 && Count("3") == 2), GameRun.Drawn());

			PropsLimitTimeEvent token = PackageManager.PackageProps[3].limitTimeEvent;
			ClickBagSlot(game, 3, "师门信物");
			game.Click("销毁");
			Assert.True(game.Sees("确定"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("1201 THROW_PROPS byte:1 int:4"), game.Log);
			Assert.True(game.Sees("销毁成功"), GameRun.Drawn());

			ClickBagSlot(game, 4, "Lv10皮甲");
			game.Click("出售");
			game.Click("确定");
			Assert.True(game.Received("3302 PROPS_SELL short:1 hex:00000000000003ED"), game.Log);
			Assert.True(game.Sees("出售成功，获得120银币！"), GameRun.Drawn());

			// The thrown token's timer went with it: its time running out asks the server nothing.
			Assert.True(game.Until(() => token.GetSurplusTime() == 0), GameRun.Drawn());
			game.Frames(30);
			Assert.DoesNotContain("1207 PROPS_TIME_OUT", game.Log);
		}
	}

	[Fact]
	public void J23_ArrangeAndExpandTheBagExpandingPastTheDiamondsAsksToRecharge()
	{
		using (GameRun game = World())
		{
			OpenBag(game);
			game.Click("整理");
			Assert.True(game.Received("1304 ARRANGE_PACKAGE byte:1"), game.Log);
			// The sorted bag comes again as 11300; the button counts down before it sorts again.
			Assert.True(game.Until(() => game.Log.Split("-> 11300").Length == 4 && !game.Texts.Contains("整理")), GameRun.Drawn());

			// 4 locked slots follow the 16 open ones; each costs 30 of the role's 100 diamonds.
			Host.Click(1095, 545);
			Assert.True(game.Sees("您的钻石数量不足，是否马上充值？"), GameRun.Drawn());
			game.Click("取消");
			Host.Click(795, 545);
			Assert.True(game.Sees("是否花费30钻石扩容至17格？"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("1301 EXPAND_PACKAGE byte:1 int:17"), game.Log);
			Assert.True(game.Sees("背包扩容成功！"), GameRun.Drawn());
			Assert.Equal(17, PackageManager.PackageProps.Length);
			Assert.Equal(70, PlayerManager.player.iDiamond);
		}
	}

	[Fact]
	public void J24_TheWarehouseOpensBesideTheBagAndTakesAnItemIn()
	{
		using (GameRun game = World())
		{
			OpenBag(game);
			game.Click("仓库");
			Assert.True(game.Sees("随\n身\n仓\n库"), GameRun.Drawn());
			Assert.Contains(Host.LastFrame, d => d.Text == "2" && d.Rect.x < 620);
			ClickBagSlot(game, 2, "红宝石");
			game.Click("放入仓库");
			Assert.True(game.Received("1303 MOVE_PROPS byte:1 short:3"), game.Log);
			Assert.True(game.Until(() => Host.LastFrame.Any(d => d.Text == "3" && d.Rect.x < 620)), GameRun.Drawn());
			Assert.DoesNotContain(Host.LastFrame, d => d.Text == "3" && d.Rect.x > 660);

			Host.Click(135, 145);
			Assert.True(game.Sees("蓝宝石"), GameRun.Drawn());
			game.Click("取回背包");
			Assert.True(game.Received("1303 MOVE_PROPS byte:2 short:1"), game.Log);
		}
	}

	/// <summary>Puts the sword of bag slot 1 on and opens its strengthening panel from the weapon slot.</summary>
	static void PutOnTheSword(GameRun game)
	{
		OpenBag(game);
		ClickBagSlot(game, 0, "Lv10青锋剑");
		game.Click("装备");
		Assert.True(game.Received("1100 CHANGE_EQUIPMENT short:6 long:1001"), game.Log);
		game.Frames(5);
		Host.Click(500, 370);
		Assert.True(game.Sees("已装备"), GameRun.Drawn());
		// The panel asks for the star stone adding a star costs; input waits for the answer.
		Assert.True(game.Until(() => game.Log.Contains("-> 11200") && Control.inputManager.GetState()), game.Log);
	}

	[Fact]
	public void J25_PuttingOnTheSwordFillsTheWeaponSlotAndTakingItOffReturnsIt()
	{
		using (GameRun game = World())
		{
			PutOnTheSword(game);
			Assert.Contains("Lv.10青锋剑", game.Texts);
			Assert.Equal(1001, EquipmentManager.DressEquip[5].id);
			game.Click("卸下");
			Assert.True(game.Received("1100 CHANGE_EQUIPMENT short:6 long:-1"), game.Log);
			Assert.True(game.Sees("仓库"), GameRun.Drawn());
			Assert.Equal(1001, PackageManager.PackageProps[0].id);
			Assert.True(EquipmentManager.DressEquip[5].id <= 0);
		}
	}

	[Fact]
	public void J26_StrengtheningTheWornSwordAndComposingThreeRubies()
	{
		using (GameRun game = World())
		{
			PutOnTheSword(game);
			Assert.Contains("当前强化：0级", game.Texts);
			Assert.Contains("1000", game.Texts);
			game.Click("强化");
			Assert.True(game.Received("1101 STRONG_EQUIPMENT byte:6"), game.Log);
			Assert.True(game.Sees("当前强化：1级"), GameRun.Drawn());
			Assert.Equal(4000, PlayerManager.player.iYinBi);

			Control.guiManager.CloseAllGUI();
			OpenBag(game);
			ClickBagSlot(game, 2, "红宝石");
			game.Click("合成");
			Assert.True(game.Sees("宝石合成"), GameRun.Drawn());
			game.Click("一键选择");
			game.Click("合成");
			Assert.True(game.Received("1105 STONES_COMPOSE long:1003 long:1003 long:1003"), game.Log);
			// Pressed again right after the reply, while the used gems still fill the slots.
			Assert.True(game.Until(() => game.Log.Contains("-> 11105") && Control.inputManager.GetState()), game.Log);
			game.Click("合成");
			Assert.True(game.Sees("获得：二级红宝石"), GameRun.Drawn());
			Assert.True(1 == game.Log.Split("1105 STONES_COMPOSE").Length - 1, game.Log);
		}
	}

	/// <summary>
	/// World() with role data (604) that holds, in place of world.txt's none, a develop record of the
	/// weapon slot (6): strengthen 0/20, stars 0/10 with the next at 80%; spirit holes 0 (nothing
	/// gathered), 1 (open) and 2 (opens at level 20); gem holes 1 (a sapphire, max HP +100) to 4
	/// (empty). Gathering a spirit was done 0 times today and costs 100 gold.
	/// </summary>
	static GameRun DevelopWorld()
	{
		string none = "short:0 short:0 int:0 short:0 short:5";
		string world = GameRun.Replies("world.txt");
		Assert.Contains(none, world);
		string hole = " int:0 short:0 string:\"\" string:\"\" string:\"\" short:0";
		string record = "short:0 short:0 int:100 short:1 byte:6 short:0 short:20 short:0 short:10 float:0.8"
			+ " short:3 byte:0 short:0 short:0 int:0 byte:0 short:0 short:0 byte:1 short:1 short:0 int:0 byte:0 short:0 short:10"
			+ " byte:2 short:20 short:0 int:0 byte:0 short:0 short:10"
			+ " short:4 byte:1 int:20100002 short:1 string:\"蓝宝石\" string:icon_lanbaoshi string:\"镶嵌后提升生命\" short:1 byte:4 int:100"
			+ " byte:2" + hole + " byte:3" + hole + " byte:4" + hole + " short:5";
		return World(world.Replace(none, record));
	}

	static bool Shows(string part)
	{
		return Host.LastFrame.Any(d => d.Text != null && d.Text.Contains(part));
	}

	[Fact]
	public void J26_AddingAStarSpendsTheStarStoneAndShowsTheNextStarsCost()
	{
		using (GameRun game = DevelopWorld())
		{
			PutOnTheSword(game);
			game.Click("烙\n星");
			Assert.True(game.Until(() => Shows("成功率：80.00%") && Shows("1/1")), GameRun.Drawn());
			Assert.Contains("2000", game.Texts);
			game.Click("烙星");
			Assert.True(game.Received("1102 HIT_STARS byte:6"), game.Log);
			// Star 2 needs 2 star stones and 4000 silver, at 60%.
			Assert.True(game.Until(() => Shows("成功率：60.00%") && Shows("0/2")), GameRun.Drawn());
			Assert.Contains("4000", game.Texts);
			Assert.Equal(3000, PlayerManager.player.iYinBi);
			Assert.Equal(1, EquipmentManager.DressEquip[5].iCurStarsLevel);
		}
	}

	[Fact]
	public void J26_ARubyGoesIntoTheFirstEmptyHoleAndTheSapphireComesOutForItsLevelsSilver()
	{
		using (GameRun game = DevelopWorld())
		{
			PutOnTheSword(game);
			game.Click("宝\n石");
			Assert.True(game.Until(() => Shows("生命上限")), GameRun.Drawn());
			game.Click("镶嵌");
			Assert.True(game.Received("1103 INSERT_STONES byte:6 byte:2 long:1003"), game.Log);
			Assert.True(game.Sees("宝石镶嵌成功！"), GameRun.Drawn());
			Assert.True(game.Until(() => Shows("攻　　击")), GameRun.Drawn());
			Assert.Equal(2, PackageManager.PackageProps[2].iCurStack);

			// The sapphire's hole (1); removing a level 1 gem costs 500 silver (ti_baoshi_zhaichu).
			Assert.True(game.Until(() => Control.guiManager.GetCurrentGUI() is FullScreenGUI && Control.inputManager.GetState()), GameRun.Drawn());
			Rect name = Host.LastFrame.First(d => d.Text == "Lv.10青锋剑").Rect;
			Host.Click(name.x - 60, name.y + 153);
			Assert.True(game.Sees("500"), GameRun.Drawn());
			game.Click("摘除");
			Assert.True(game.Received("1104 STONES_REMOVED byte:6 byte:1"), game.Log);
			Assert.True(game.Sees("宝石摘除成功！"), GameRun.Drawn());
			Assert.True(game.Until(() => !Shows("生命上限")), GameRun.Drawn());
			Assert.Equal(4500, PlayerManager.player.iYinBi);
		}
	}

	[Fact]
	public void J26_AGatheredSpiritIsSealedIntoTheOpenHole()
	{
		using (GameRun game = DevelopWorld())
		{
			PutOnTheSword(game);
			game.Click("封\n灵");
			Assert.True(game.Until(() => Shows("今日已聚灵")), GameRun.Drawn());
			Assert.Contains("角色达到20级开放", game.Texts);
			Assert.Contains("100", game.Texts);
			game.Click("聚灵");
			Assert.True(game.Received("1108 EQUIP_JULING byte:6"), game.Log);
			// A quality 2 spirit refines into 20 spirit energy (ti_fengling_pinzhi).
			Assert.True(game.Sees("提炼获得灵气："), GameRun.Drawn());
			Assert.Contains("防　　御：30", game.Texts);
			Assert.Contains("20", game.Texts);
			Assert.Equal(900, PlayerManager.player.iJinBi);
			game.Click("封灵");
			Assert.True(game.Received("1110 EQUIP_FENGLING byte:6 byte:1"), game.Log);
			Assert.True(game.Sees("1/10"), GameRun.Drawn());
			Assert.Contains("防　　御：30", game.Texts);
			Assert.Contains("升级", game.Texts);
			Assert.True(Shows("今日已聚灵"), GameRun.Drawn());
		}
	}

	[Fact]
	public void J27_ExtractionSettingsFilterByQualityAndExtractWhatIsLeft()
	{
		using (GameRun game = World())
		{
			OpenBag(game);
			game.Click("提炼");
			Assert.True(game.Sees("装备|宠物蛋提炼"), GameRun.Drawn());
			Assert.Contains("50", game.Texts);
			Assert.Contains("青锋剑", game.Texts);
			game.Click("橙色及以下装备");
			game.Click("绿色及以下装备");
			Assert.True(game.Until(() => !game.Texts.Contains("青锋剑")), GameRun.Drawn());
			Assert.Contains("皮甲", game.Texts);
			Assert.Contains("20", game.Texts);
			game.Click("提炼");
			Assert.True(game.Sees("重新配置"), GameRun.Drawn());
			game.Click("提炼");
			Assert.True(game.Received("1306 PROPS_EXTRACT short:1 hex:00000000000003ED"), game.Log);
			Assert.True(game.Sees("提炼成功，获得金币30；"), GameRun.Drawn());
		}
	}
}
