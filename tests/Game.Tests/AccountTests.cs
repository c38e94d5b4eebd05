using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>J02 update, J03 install, J05-J10 account windows and settings, J15 quitting.</summary>
public class AccountTests : IDisposable
{
	/// <summary>
	/// Statics outlive a run in this process, a fresh client has neither: a run left at the logo
	/// would let the next GameRun think its own start has already reached the logo, and a saved
	/// account would fill the next login window.
	/// </summary>
	public void Dispose()
	{
		Control.gameStatus = Control.STATUS_INIT;
		PlayerManager.userNameAndPwdList.Clear();
	}

	static string Replies() { return GameRun.Replies("login.txt") + GameRun.Replies("account.txt"); }

	/// <summary>Logo → login window → 设置 (the login page of the settings window).</summary>
	static void OpenLoginSettings(GameRun game)
	{
		game.OpenLogin();
		game.Click("设置");
		Assert.True(game.Sees("系统设置"), GameRun.Drawn());
	}

	[Fact]
	public void RegisterSendsTheAccountAndTheSuccessReturnsToLoginWithIt()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			game.OpenLogin();
			game.Click("注册");
			game.Type(1, "newuser1");
			game.Type(2, "secret1");
			game.Type(3, "secret1");
			game.Click("确定注册");
			Assert.True(game.Received("501 REGISTER string:\"newuser1\""), game.Log);
			Assert.True(game.Sees("账号newuser1注册成功！"));
			game.Click("确定");
			Assert.True(game.Sees("newuser1"));
			Assert.IsType<UserLoginGUI>(Control.guiManager.GetCurrentGUI());
			Assert.Equal("newuser1", Config.GetUsernameString());
		}
	}

	[Fact]
	public void RegisterWithMismatchedPasswordsShowsTheTipAndSendsNothing()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			game.OpenLogin();
			game.Click("注册");
			game.Type(1, "newuser1");
			game.Type(2, "secret1");
			game.Type(3, "secret2");
			game.Click("确定注册");
			Assert.True(game.Sees("信息填写不正确！"));
			game.Frames(20);
			Assert.DoesNotContain("REGISTER", game.Log);
		}
	}

	[Fact]
	public void QuickEnterRegistersAGuestAccountAndLogsInWithIt()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			game.OpenLogin();
			game.Click("快速进入");
			game.Type(1, "guest12");
			game.Click("完成注册");
			Assert.True(game.Sees("注册成功"));
			string account = game.Texts.First(t => Regex.IsMatch(t, "^[0-9]{6}[A-Z][0-9]{4}$"));
			game.Click("登录");
			Assert.True(game.Received("501 REGISTER string:\"" + account + "\""), game.Log);
			Assert.True(game.Received("500 LOGIN string:\"" + account + "\""), game.Log);
			Assert.True(game.Sees("一区 青龙"));
		}
	}

	[Fact]
	public void QuickRegisterWithAShortPasswordShowsTheTip()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			game.OpenLogin();
			game.Click("快速进入");
			game.Type(1, "abc");
			game.Click("完成注册");
			Assert.True(game.Sees("密码格式错误！"));
		}
	}

	[Fact]
	public void FindPasswordShowsTheChannelsCustomerServiceContacts()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			OpenLoginSettings(game);
			game.Click("找回密码");
			game.Click("邮箱找回");
			Assert.True(game.Sees("暂未开放"));
			Assert.True(game.Until(() => !game.Texts.Contains("暂未开放")));
			game.Click("联系客服");
			Assert.True(game.Sees("800012345"));
			Assert.Contains("400-000-0000", game.Texts);
		}
	}

	[Fact]
	public void ModifyPasswordSendsTheChangeAndFillsTheLoginWindow()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			OpenLoginSettings(game);
			game.Click("修改密码");
			Assert.True(game.Sees("更改密码"));
			// The window stands in the middle of the screen.
			Assert.Equal(new Vector2(Screen.width / 2f, Screen.height / 2f), Control.guiManager.GetGUIRect().center);
			game.Type(1, "tester1");
			game.Type(2, "oldpwd1");
			game.Type(3, "newpwd1");
			game.Type(4, "newpwd1");
			game.Click("确定更改");
			Assert.True(game.Received("502 MODIFY_PASSWORD string:\"tester1\" string:\"" + Utils.SimpleEncrypt("oldpwd1") + "\" string:\"" + Utils.SimpleEncrypt("newpwd1") + "\""), game.Log);
			Assert.True(game.Sees("密码修改成功！"));
			game.Click("确定");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_ModifyPasswordGUI) == null));
			Assert.True(game.Sees("tester1"));
			Assert.Contains("点击输入密码.", game.Texts);
		}
	}

	[Fact]
	public void ModifyPasswordToTheSamePasswordIsRefusedBeforeSending()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			OpenLoginSettings(game);
			game.Click("修改密码");
			game.Type(1, "tester1");
			game.Type(2, "oldpwd1");
			game.Type(3, "oldpwd1");
			game.Type(4, "oldpwd1");
			game.Click("确定更改");
			Assert.True(game.Sees("新密码和原密码相同，请重新设定！"));
			game.Frames(20);
			Assert.DoesNotContain("MODIFY_PASSWORD", game.Log);
		}
	}

	[Fact]
	public void AnInactiveAccountIsActivatedWithACodeAndLogsInAgain()
	{
		using (GameRun game = new GameRun("500 -> 10500 short:-3\n" + GameRun.Replies("account.txt")))
		{
			Config.enableLoginActive = true;
			game.Login("tester", "secret");
			Assert.True(game.Sees("请输入激活码激活账号"));
			game.Type(1, "ABC123");
			game.Click("激活");
			Assert.True(game.Received("504 LOGIN_ACTIVE string:\"tester\" string:\"ABC123\""), game.Log);
			Assert.True(game.Sees("账号激活成功！"));
			// The activated account logs in again (here the stand-in still answers "not active").
			Assert.True(game.Until(() => Regex.Matches(game.Log, "500 LOGIN").Count == 2), game.Log);
			Assert.True(game.Until(() => Control.guiManager.FindGUI(29) != null));
		}
	}

	[Fact]
	public void SettingsSwitchMusicOffAndRaiseThePictureQuality()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			bool music = Config.GetIsMusic();
			int quality = Config.QualityValue;
			OpenLoginSettings(game);
			Rect musicBox = Host.LastFrame.Last(d => d.Text == "背景音乐").Rect;
			Host.Click(musicBox.x + 150, musicBox.y + 20);
			game.Frames(3);
			Assert.Equal(!music, Config.GetIsMusic());
			Rect qualityBox = Host.LastFrame.Last(d => d.Text == "画面质量").Rect;
			Host.Click(qualityBox.x + 300, qualityBox.y + 20);
			game.Frames(3);
			Assert.Equal(quality + 1, Config.QualityValue);
		}
	}

	static string WorldReplies() { return GameRun.Replies("world.txt") + GameRun.Replies("account.txt"); }

	[Fact]
	public void InTheWorldTheSettingsGetThePlayerUnstuck()
	{
		using (GameRun game = new GameRun(WorldReplies()))
		{
			game.EnterWorld();
			game.ClickHud(BtnFunc.shezhi);
			Assert.True(game.Sees("系统设置"));
			game.Click("脱离卡死");
			Assert.True(game.Received("2301 DIVORCE_STUCK long:1"), game.Log);
			Assert.True(game.Received("12301"));
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_SystemSetupGUI));
		}
	}

	[Fact]
	public void BindingAnEmailSendsItWithTheCodeAndKeepsItAsBound()
	{
		using (GameRun game = new GameRun(WorldReplies()))
		{
			game.EnterWorld();
			game.ClickHud(BtnFunc.shezhi);
			game.Click("绑定账号");
			Assert.True(game.Sees("请输入绑定邮箱"));
			game.Type(1, "me@mail.cn");
			game.Type(2, "123456");
			game.Click("绑定");
			Assert.True(game.Received("510 BINDING_ACCOUNT string:\"me@mail.cn\" string:\"123456\""), game.Log);
			Assert.True(game.Sees("账号绑定成功！"));
			Assert.Equal("me@mail.cn", PlayerManager.strBindingEmail);
		}
	}

	[Fact]
	public void FromTheWorldBackToTheRolesThenOutAndAnotherAccountSeesItsOwnRoles()
	{
		using (GameRun game = new GameRun(WorldReplies()))
		{
			game.EnterWorld();
			game.ClickHud(BtnFunc.shezhi);
			game.Click("返回角色");
			Assert.True(game.Received("2512 ROLE_EXIT_GAME"), game.Log);
			Assert.True(game.Until(() => Control.guiManager.GetCurrentGUI() is SelectRoleGUI && !NetworkReqGUI.isShow), game.Log);
			game.Frames(5);
			Host.Click(60, 40);
			Assert.True(game.Received("506 LOGOUT long:1001"), game.Log);
			Assert.True(game.Until(() => Control.guiManager.GetCurrentGUI() is UserLoginGUI));
			Assert.True(game.Sees("快速进入"));
			Assert.Equal(Control.STATUS_LOGIN, Control.gameStatus);
			// Another account, whose login and game server (a second stand-in) list its own role.
			string replies = Path.Combine(Path.GetTempPath(), "other-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(replies, WorldReplies().Replace("测试角色", "另一角色"));
			int port = GameRun.FreePort();
			StandIn.GameServer other = new StandIn.GameServer(replies, null, port.ToString());
			try
			{
				other.Listen(port);
				MessageHandler.loginPort = other.Listen(0);
				game.Type(1, "other1");
				game.Type(2, "secret");
				game.Click("登录");
				game.Click("确定");
				game.Click("进入游戏");
				Assert.True(game.Sees("另一角色"), GameRun.Drawn());
				Assert.DoesNotContain("测试角色", game.Texts);
				// No role is in play yet: the heartbeat carries none.
				Assert.Equal(0L, NetManager.roleid);
			}
			finally
			{
				other.Stop();
			}
		}
	}

	[Fact]
	public void TheServersLogoutNoticeInTheWorldTakesThePlayerBackToLogin()
	{
		// The account was logged in elsewhere: the game server answers the client's next heartbeat
		// (every 10 s) with the logout notice.
		using (GameRun game = new GameRun(WorldReplies() + "508 -> 10506 short:1\n"))
		{
			game.EnterWorld();
			Assert.True(game.Received("508 HEART_PACKET long:1001", 900), game.Log);
			Assert.True(game.Sees("账号已下线，请重新登录！（1）"));
			game.Click("确定");
			Assert.True(game.Until(() => Control.guiManager.GetCurrentGUI() is UserLoginGUI));
			Assert.True(game.Sees("快速进入"));
			Assert.Equal(Control.STATUS_LOGIN, Control.gameStatus);
		}
	}

	[Fact]
	public void WhenTheGameServerGoesDownInTheWorldItsOKReturnsToLogin()
	{
		using (GameRun game = new GameRun(WorldReplies()))
		{
			game.EnterWorld();
			game.Server.Stop();
			Assert.True(game.Sees("与服务器的连接已断开，请重新登录！"));
			game.Click("确定");
			Assert.True(game.Until(() => Control.guiManager.GetCurrentGUI() is UserLoginGUI));
			Assert.True(game.Sees("快速进入"));
			Assert.Equal(Control.STATUS_LOGIN, Control.gameStatus);
		}
	}

	/// <summary>A copy of Resources whose Config.txt ends with the given lines (a later line wins).</summary>
	static string OwnData(string configLines)
	{
		string dir = Path.Combine(Path.GetTempPath(), "account-" + Guid.NewGuid().ToString("N"));
		string from = Path.Combine(GameRun.Root, "Resources");
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(dir, "Resources", Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		File.AppendAllText(Path.Combine(dir, "Resources", "Config.txt"), "\n" + configLines + "\n");
		return dir;
	}

	/// <summary>Starts the client from Control, without a game server, on that data (the run folder beside it).</summary>
	static void StartOn(string dir)
	{
		PlayerLoop.Setup(Path.Combine(dir, "Resources"), Path.Combine(dir, "run"));
		GameRun.FreshClient();
		new GameObject("Control").AddComponent<Control>();
		// Control's Start sets the first status (the static still holds the last run's).
		Host.Frames(1);
	}

	static bool Sees(string text) { return GameRun.RunUntil(() => Host.LastFrame.Any(d => d.Text == text), 300); }

	/// <summary>The update server: a plain file server of the given files on a free loopback port.</summary>
	static HttpListener FileServer(Dictionary<string, byte[]> files, out string url)
	{
		url = "http://127.0.0.1:" + GameRun.FreePort() + "/";
		HttpListener http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		System.Threading.Tasks.Task.Run(() =>
		{
			while (http.IsListening)
			{
				HttpListenerContext c;
				try { c = http.GetContext(); } catch (Exception) { return; }
				byte[] body;
				c.Response.StatusCode = files.TryGetValue(Uri.UnescapeDataString(c.Request.Url.AbsolutePath.TrimStart('/')), out body) ? 200 : 404;
				if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		});
		return http;
	}

	/// <summary>
	/// Starts on an update server whose resources 1.1 are the one archive res.zip, and takes the
	/// update the check offers; the server runs until the result is disposed.
	/// </summary>
	static HttpListener AcceptedResourceUpdate(byte[] resZip)
	{
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		string url;
		HttpListener http = FileServer(files, out url);
		files["client/android/1/version(1.0.0).txt"] = Encoding.UTF8.GetBytes("{\"client_ver\":\"1.0.0\",\"res_ver\":\"1.1\",\"file_name\":\"moling.apk\",\"file_size\":\"0\",\"md5\":\"\",\"download_url\":\"" + url + "\",\"res_dir\":\"res\",\"sections\":\"0\"}");
		files["res/android/fl_zip.txt"] = Encoding.UTF8.GetBytes("1\n" + resZip.Length + "\nres.zip\n-\n" + resZip.Length + "\n");
		files["res/android/res.zip"] = resZip;
		// Not installed first: an install records only list 0, and 1.0 → 1.1 changes section 1.
		StartOn(OwnData("enableInstall=false\nenableUpdate=true\nupdate_url=" + url));
		Assert.True(GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_CHECKVER));
		Assert.True(Sees("发现新版本资源，请更新！"));
		Host.Click("确定");
		return http;
	}

	[Fact]
	public void UpdateCheckDownloadsTheNewerResourcesAndUnzipsThemIntoTheDataFolder()
	{
		byte[] table = Encoding.UTF8.GetBytes("downloaded table");
		MemoryStream zip = new MemoryStream();
		using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
		{
			using (Stream e = archive.CreateEntry("d/ti_update_test.dat").Open()) e.Write(table, 0, table.Length);
		}
		using (AcceptedResourceUpdate(zip.ToArray()))
		{
			Assert.True(GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_LOGO), GameRun.Drawn());
			string downloaded = Resource.S_DIR + "d/ti_update_test.dat";
			Assert.True(GameRun.RunUntil(() => File.Exists(downloaded) && !File.Exists(Resource.S_DIR + "res.zip")));
			Assert.Equal(table, File.ReadAllBytes(downloaded));
			Assert.Equal("1.1", PlayerPrefs.GetString("resourceVer"));
			Assert.True(Sees("点击屏幕继续"));
		}
	}

	[Fact]
	public void AnUpdateWhoseZipCannotBeUnpackedShowsTheStorageFailureAndKeepsTheOldResourceVersion()
	{
		using (AcceptedResourceUpdate(Encoding.UTF8.GetBytes("not a zip archive")))
		{
			Assert.True(Sees("更新失败！手机容量不足或者储存卡错误！"), GameRun.Drawn());
			Assert.Equal(Control.STATUS_UPDATEVER, Control.gameStatus);
			Assert.NotEqual("1.1", PlayerPrefs.GetString("resourceVer"));
			Host.Click("确定");
			Assert.True(GameRun.RunUntil(() => PlayerLoop.QuitRequested));
		}
	}

	[Fact]
	public void AnUnreachableUpdateServerShowsTheCheckFailureAndItsOKQuitsTheGame()
	{
		string url;
		FileServer(new Dictionary<string, byte[]>(), out url).Close();
		StartOn(OwnData("enableUpdate=true\nupdate_url=" + url));
		Assert.True(Sees("检测更新失败(-3)"));
		Host.Click("确定");
		Assert.True(GameRun.RunUntil(() => PlayerLoop.QuitRequested));
	}

	[Fact]
	public void InTheWorldThePhonesBackKeyAsksAndItsOKQuitsTheGame()
	{
		GameRun game = new GameRun(GameRun.Replies("world.txt"));
		game.EnterWorld();
		Host.Key(KeyCode.Escape);
		Assert.True(game.Sees("确定要离开游戏?"), GameRun.Drawn());
		game.Click("确定");
		Assert.True(GameRun.RunUntil(() => PlayerLoop.QuitRequested));
		Assert.True(game.Received("506 LOGOUT long:1001"), game.Log);
		// The game has ended (OnApplicationQuit freed its data): only the server stand-in is left to stop.
		game.Server.Stop();
	}

	[Fact]
	public void FirstRunInstallsTheBundledResourcesOnceAndGoesOnToTheLogo()
	{
		string dir = OwnData("enableInstall=true");
		// The bundle the game ships: AllRes/fl_0 lists count, total size, then name, md5, size of
		// each file; AllRes/AllRes holds the files back to back.
		string allRes = Path.Combine(dir, "Resources", "AllRes");
		Directory.CreateDirectory(allRes);
		File.WriteAllText(Path.Combine(allRes, "fl_0.txt"), "2\n9\nd/ti_a.dat\n-\n4\nd/ti_b.dat\n-\n5\n");
		File.WriteAllText(Path.Combine(allRes, "AllRes.bytes"), "AAAABBBBB");
		StartOn(dir);
		Assert.True(GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_LOGO));
		Assert.Equal("AAAA", File.ReadAllText(Resource.S_DIR + "d/ti_a.dat"));
		Assert.Equal("BBBBB", File.ReadAllText(Resource.S_DIR + "d/ti_b.dat"));
		Assert.Equal(Config.buildTime, File.ReadAllText(Resource.S_DIR + "client/build.dat").Trim());
		Assert.True(File.Exists(Resource.S_DIR + "client/fl_0.dat"));

		// The next start finds the install done (same build time) and does not install again.
		File.Delete(Resource.S_DIR + "d/ti_a.dat");
		StartOn(dir);
		Assert.True(GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_LOGO || Control.gameStatus == Control.STATUS_INSTALL));
		Assert.Equal(Control.STATUS_LOGO, Control.gameStatus);
		Assert.False(File.Exists(Resource.S_DIR + "d/ti_a.dat"));

		// An empty build.dat names no build, so the start installs again and goes on to the logo.
		File.WriteAllText(Resource.S_DIR + "client/build.dat", "");
		StartOn(dir);
		Assert.True(GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_LOGO));
		Assert.Equal("AAAA", File.ReadAllText(Resource.S_DIR + "d/ti_a.dat"));
	}

	[Fact]
	public void ADownloadedClientNotYetInstalledIsInstalledAtTheNextStart()
	{
		string dir = OwnData("");
		StartOn(dir);
		Assert.True(GameRun.RunUntil(() => Control.gameStatus == Control.STATUS_LOGO));
		// What a finished client download leaves (UpdateManager.Finish) before the package installs.
		PlayerPrefs.SetString("updateClientVer", "1.1.0");
		PlayerPrefs.SetString("clientFileName", "moling.apk");
		StartOn(dir);
		Assert.True(Sees("新版本客户端未安装，需要触发安装！"));
		Assert.Equal(Control.STATUS_INSTALL_APK, Control.gameStatus);
		Host.Click("确定");
		Assert.True(GameRun.RunUntil(() => PlayerLoop.QuitRequested));
	}
}
