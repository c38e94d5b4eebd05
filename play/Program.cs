// The start: does Unity's part and nothing more. It points the engine stand-in at the data folder,
// creates a GameObject with Control, and runs frames, with input from an optional script.
//   dotnet run --project play -- [--script FILE] [--frames N] [--data DIR] [--run DIR]
// Script lines: frames N | click X Y | click TEXT | touch X Y | drag X1 Y1 X2 Y2 STEPS | type N TEXT
//   | key NAME | screen | quit
// When the game quits (Application.Quit), no more frames run and the program ends.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string script = null, data = null, run = null;
		int frames = 300;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--script") script = args[i + 1];
			else if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
			else if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--run") run = args[i + 1];
		}
		string root = FindRoot();
		PlayerLoop.Setup(data ?? Path.Combine(root, "Resources"), run ?? Path.Combine(root, "run"));
		new GameObject("Control").AddComponent<Control>();
		if (script == null)
		{
			if (Frames(frames))
				PrintScreen();
			return 0;
		}
		foreach (string raw in File.ReadAllLines(script))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			switch (w[0])
			{
				case "frames":
					if (!Frames(int.Parse(w[1]))) return 0;
					break;
				case "click":
					if (w.Length == 3 && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y)) Host.Click(x, y);
					else if (!Host.Click(line.Substring(6).Trim(' '))) Console.WriteLine("click: nothing drawn with text '" + line.Substring(6).Trim(' ') + "'");
					break;
				case "touch": Host.Touch(float.Parse(w[1]), float.Parse(w[2])); break;
				case "drag":
					float[] d = Array.ConvertAll(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1..], float.Parse);
					Host.Drag(d[0], d[1], d[2], d[3], (int)d[4]);
					break;
				case "type": Host.Type(int.Parse(w[1]), w.Length > 2 ? w[2] : ""); break;
				case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
				case "screen": PrintScreen(); break;
				case "quit": return 0;
				default: Console.WriteLine("unknown script line: " + line); break;
			}
		}
		return 0;
	}

	// Runs n frames; false (after saying so) once the game has quit.
	static bool Frames(int n)
	{
		for (int i = 0; i < n && !PlayerLoop.QuitRequested; i++)
			Host.Frames(1);
		if (PlayerLoop.QuitRequested)
			Console.WriteLine("the game quit (Application.Quit)");
		return !PlayerLoop.QuitRequested;
	}

	static void PrintScreen()
	{
		Console.WriteLine("--- screen");
		foreach (Host.Drawn d in Host.LastFrame)
			Console.WriteLine($"{d.Kind} \"{d.Text}\" at ({d.Rect.x:0},{d.Rect.y:0},{d.Rect.width:0},{d.Rect.height:0})");
	}

	// The project root: the folder above this source file's folder.
	static string FindRoot([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), ".."));
	}
}
