using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the client from its start (a GameObject with Control, frames through the engine stand-in's
/// Host), with the game server stand-in answering on a free loopback port. In the replies text,
/// {PORT} stands for that port, so the server list can point the game server at it too.
/// </summary>
public sealed partial class GameRun : IDisposable
{
	public static readonly string Root = FindRoot();
	public readonly StandIn.GameServer Server;
	public readonly int Port;
	readonly string logPath;

	public GameRun(string replies = "")
	{
		string run = Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(run);
		PlayerLoop.Setup(Path.Combine(Root, "Resources"), run);
		string repliesPath = Path.Combine(run, "replies.txt");
		logPath = Path.Combine(run, "server.log");
		Port = FreePort();
		File.WriteAllText(repliesPath, replies);
		Server = new StandIn.GameServer(repliesPath, logPath, Port.ToString());
		Server.Listen(Port);

		FreshClient();
		new GameObject("Control").AddComponent<Control>();
		Host.Frames(1);
		Until(() => Control.gameStatus == Control.STATUS_LOGO);
		// Config.txt names the fixed login port; this run's server listens on its own.
		MessageHandler.loginHost = "127.0.0.1";
		MessageHandler.loginPort = Port;
	}

	public static string Replies(string file)
	{
		return File.ReadAllText(Path.Combine(Root, "stubs", "GameServer", "replies", file));
	}

	public void Frames(int n) { Host.Frames(n); }

	/// <summary>Runs frames until the condition holds (at most max frames); false if it never did.</summary>
	public bool Until(Func<bool> done, int max = 600) { return RunUntil(done, max); }

	/// <summary>Until, for a run without a game server.</summary>
	public static bool RunUntil(Func<bool> done, int max = 600)
	{
		for (int i = 0; i < max; i++)
		{
			if (done()) return true;
			Host.Frames(1);
		}
		return done();
	}

	public List<string> Texts { get { return Host.LastFrame.Select(d => d.Text).ToList(); } }

	/// <summary>What the last frame drew, a control a line (kind, text, rect): for failure messages.</summary>
	public static string Drawn()
	{
		return string.Join("\n", Host.LastFrame.Select(d => d.Kind + " " + d.Text + " " + d.Rect));
	}

	/// <summary>A free loopback port.</summary>
	public static int FreePort()
	{
		System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		free.Start();
		int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		return port;
	}

	public bool Sees(string text, int max = 300) { return Until(() => Texts.Contains(text), max); }

	/// <summary>Waits until a control with that text is drawn, clicks it and runs the two frames of the click.</summary>
	public void Click(string text)
	{
		Assert.True(Sees(text), "not drawn: " + text + "\n" + Drawn());
		Host.Click(text);
		Host.Frames(3);
	}

	public void Type(int field, string text) { Host.Type(field, text); Host.Frames(2); }

	/// <summary>The stand-in's log: one line per request (code, name, fields) and per reply.</summary>
	public string Log { get { return File.Exists(logPath) ? File.ReadAllText(logPath) : ""; } }

	public bool Received(string part, int max = 300) { return Until(() => Log.Contains(part), max); }

	/// <summary>Logo → a tap → the login window.</summary>
	public void OpenLogin()
	{
		Host.Click(640, 360);
		Host.Frames(3);
	}

	/// <summary>Logo → login window → account and password typed → 登录.</summary>
	public void Login(string account = "tester", string password = "secret")
	{
		OpenLogin();
		Type(1, account);
		Type(2, password);
		Click("登录");
	}

	public void Dispose()
	{
		if (Control.netManager != null) Control.netManager.CloseConnect();
		Server.Stop();
		if (Control.actorManager != null) Control.actorManager.FreeData();
	}

	/// <summary>
	/// The game keeps much in statics, which a new process starts without; runs share one test
	/// process, so Dispose frees the run's role data the way leaving a role does, and here what a
	/// fresh client has (no awaited reply, no remembered accounts, no role lists) is put back.
	/// </summary>
	internal static void FreshClient()
	{
		typeof(MessageHandler).GetField("reqState", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, -2);
		NetworkReqGUI.isShow = false;
		// No scene yet (a run may end in a stage), and the chat's mini box shown (a run may end with the chat window over it).
		SceneManager.sceneCore = null;
		ChatMiniGUI.isJustCloseNPCTalkGUI = false;
		ChatMiniGUI.Instance.Open();
		PlayerManager.userNameAndPwdList.Clear();
		PlayerManager.AlreadyCreateRoleList = null;
		PlayerManager.CanCreateRoleList = null;
		PlayerManager.allRoleGameObjDic = null;
		PlayerManager.curShowRoleGameObj = null;
		PlayerManager.playerGameObject = null;
		PlayerManager.playerState = null;
		foreach (ChatMessageChannel channel in ChatSystemManager.LastSendTime.Keys.ToList()) ChatSystemManager.LastSendTime[channel] = -30f;
	}

	/// <summary>The project root, two folders above this source file (builds may go elsewhere).</summary>
	static string FindRoot([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
	}
}
