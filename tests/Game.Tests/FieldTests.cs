using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>J17 map and flight, J18 NPCs and story dialogs, J19 fights, J20 auto battle, J21 drops.</summary>
public class FieldTests
{
	static GameRun InWorld(string more = "")
	{
		GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("field.txt") + more);
		game.EnterWorld();
		return game;
	}

	static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	/// <summary>The HUD's minimap (FightGUI draws it with a button over it that opens the map).</summary>
	static void ClickMinimap(GameRun game)
	{
		Rect r = Field<Rect[]>(Control.fightGUI, "otherRects")[4];
		Host.Click(r.center.x, r.center.y);
		game.Frames(3);
	}

	[Fact]
	public void TheMapListsTheTownAndTheWorldMapFliesToAnotherTownForSilver()
	{
		using (GameRun game = InWorld())
		{
			ClickMinimap(game);
			Assert.True(game.Sees("领航员："), string.Join(" | ", game.Texts));
			game.Click("停泊点");
			Assert.True(game.Sees("　新手村码头"), string.Join(" | ", game.Texts));
			game.Click("跳转点");
			Assert.True(game.Sees("　新手村出口"), string.Join(" | ", game.Texts));
			game.Click("世界");
			Assert.True(game.Sees("新手村码头：从这里可以飞往各地。"), string.Join(" | ", game.Texts));
			Host.Click(480, 115);
			Assert.True(game.Sees("青石镇：江湖人士聚集的小镇。"), string.Join(" | ", game.Texts));
			game.Click("前往");
			Assert.True(game.Sees("是否花费【银币 x 100】进行传送？"), string.Join(" | ", game.Texts));
			game.Click("确定");
			Assert.True(game.Received("2003 GATE_TRANSMIT int:10001001 int:10002001"), game.Log);
			Assert.True(game.Until(() => SceneManager.sceneCore.iBaseId == 2 && Control.gameStatus == Control.STATUS_GAMELOOP), game.Log);
			Assert.True(game.Sees("青石镇"));
			Assert.Equal(4900, PlayerManager.player.iYinBi);
		}
	}
}
