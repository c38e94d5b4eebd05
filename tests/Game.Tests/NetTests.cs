using System;
using System.IO;
using UnityEngine;
using Xunit;

public class NetTests
{
	[Fact]
	public void LoginThroughTheServerStandInOpensTheServerChoice()
	{
		string root = GameRun.Root;
		PlayerLoop.Setup(Path.Combine(root, "Resources"), Path.Combine(Path.GetTempPath(), "NetTests-" + Guid.NewGuid().ToString("N")));
		StandIn.GameServer server = new StandIn.GameServer(Path.Combine(root, "stubs", "GameServer", "replies", "login.txt"), null);
		int port = server.Listen(0);
		try
		{
			new GameObject("Control").AddComponent<Control>();
			for (int i = 0; i < 300 && Control.gameStatus != Control.STATUS_LOGO; i++)
			{
				Host.Frames(1);
			}
			// After LoadStart read Config.txt: the login server is the stand-in on its free port.
			MessageHandler.loginHost = "127.0.0.1";
			MessageHandler.loginPort = port;

			// As UserLoginGUI does: the typed account is kept, then sent.
			PlayerManager.strLoginAccount = "test";
			PlayerManager.strLoginPwd = "secret";
			Control.messageHandler.Login("test", "secret");
			for (int i = 0; i < 300 && Control.guiManager.FindGUI(64) == null; i++)
			{
				Host.Frames(1);
			}

			// replies/login.txt: two servers on the game port; MessageEvents.OnServerList opens the choice.
			Assert.Equal(2, MessageHandler.serverList.GetAllServer().Length);
			Assert.Equal("二区 白虎", MessageHandler.serverList.GetServerByID(2).name);
			Assert.IsType<ServerFirstChoiceGUI>(Control.guiManager.FindGUI(64));
			Assert.Equal(10001L, NetManager.userid);
		}
		finally
		{
			Control.netManager.CloseConnect();
			server.Stop();
		}
	}
}
