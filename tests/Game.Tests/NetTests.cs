using Xunit;

public class NetTests
{
	[Fact]
	public void LoginThroughTheServerStandInOpensTheServerChoice()
	{
		using (GameRun game = new GameRun(GameRun.Replies("login.txt")))
		{
			// As UserLoginGUI does: the typed account is kept, then sent.
			PlayerManager.strLoginAccount = "test";
			PlayerManager.strLoginPwd = "secret";
			Control.messageHandler.Login("test", "secret");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(64) != null));

			// replies/login.txt: two servers; MessageEvents.OnServerList opens the choice.
			Assert.True(game.Received("500 LOGIN string:\"test\""));
			Assert.Equal(2, MessageHandler.serverList.GetAllServer().Length);
			Assert.Equal("二区 白虎", MessageHandler.serverList.GetServerByID(2).name);
			Assert.IsType<ServerFirstChoiceGUI>(Control.guiManager.FindGUI(64));
			Assert.Equal(10001L, NetManager.userid);
		}
	}
}
