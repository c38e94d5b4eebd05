using UnityEngine;
using Xunit;

/// <summary>J01 start, J04 log in, J11 choose a server: the path from Control's start to the server list.</summary>
public class StartTests
{
	static string LoginReplies() { return GameRun.Replies("login.txt").Replace("int:7002", "int:{PORT}"); }

	[Fact]
	public void StartReachesTheLogoAndATapOpensTheLoginWindow()
	{
		using (GameRun game = new GameRun())
		{
			Assert.True(game.Sees("点击屏幕继续", 60));
			Host.Click(640, 360);
			Assert.True(game.Sees("登录"));
			Assert.IsType<UserLoginGUI>(Control.guiManager.GetCurrentGUI());
			Assert.Equal(Control.STATUS_LOGIN, Control.gameStatus);
		}
	}

	[Fact]
	public void LoginSendsTheTypedAccountAndTheTappedOneOfItsServersIsEntered()
	{
		using (GameRun game = new GameRun(LoginReplies()))
		{
			// The client tells the login server from the game server by address: a port of its own.
			MessageHandler.loginPort = game.Server.Listen(0);
			game.Login("tester", "secret");
			Assert.True(game.Received("500 LOGIN string:\"tester\""), game.Log);
			Assert.True(game.Sees("一区 青龙"));
			game.Click("确定");
			game.Click("点击换区");
			Assert.True(game.Sees("二区 白虎"));
			Assert.Contains("一区 青龙", game.Texts);
			// Both are on one address and port: the one tapped is the one entered.
			game.Click("二区 白虎");
			game.Click("进入游戏");
			Assert.True(game.Received("509 SELECT_SERVER long:10001 int:2"), game.Log);
		}
	}

	[Fact]
	public void LoginWithAnEmptyAccountShowsTheTipAndSendsNothing()
	{
		using (GameRun game = new GameRun(LoginReplies()))
		{
			Host.Click(640, 360);
			game.Type(2, "secret");
			game.Click("登录");
			Assert.True(game.Sees("请输入您的账号！"));
			game.Frames(30);
			Assert.DoesNotContain("LOGIN", game.Log);
		}
	}
}
