// Stand-in for the game's servers (login server and game servers): logs every request and answers from a replies file; it computes no game rule.
//
// Start:  dotnet run --project stubs/GameServer -- REPLIES_FILE PORT [PORT ...] [--log FILE]
//   e.g.  dotnet run --project stubs/GameServer -- stubs/GameServer/replies/login.txt 7001 7002
// It listens on 127.0.0.1 on every PORT (login port and game port serve alike) and speaks the
// client's framing (src/Message.cs): packet = int body length, short code, body; numbers
// big-endian; string = short byte length + UTF-8 bytes.
//
// Log (stdout and FILE, default GameServer.log): one line per request, its code, name and fields
// decoded by the layouts of requests.txt (from the client's Put calls), the rest of the body as
// hex; then one line per reply sent.
//
// Replies file: one reply per line, "REQUEST -> REPLY field field ...", fields in wire order, each
// "type:value" with type byte, sbyte, short, int, long, float, string or hex (raw bytes); a string
// with spaces is quoted ("a b", \" and \\ escape). Every line of a request code is sent, in file
// order, each time that request arrives; a request without a line gets no answer. # starts a
// comment line. {PORT} stands for the last PORT given (the game port; GameRun fills in its own).
// Example:  600 -> 10600 short:0 int:-1 byte:3 short:0 short:0
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace StandIn
{
	public class GameServer
	{
		private readonly Dictionary<short, List<KeyValuePair<short, byte[]>>> replies = new Dictionary<short, List<KeyValuePair<short, byte[]>>>();
		private readonly Dictionary<short, string[]> layouts = new Dictionary<short, string[]>();
		private readonly List<TcpListener> listeners = new List<TcpListener>();
		private readonly List<TcpClient> clients = new List<TcpClient>();
		private readonly TextWriter logFile;
		private readonly object logLock = new object();

		public GameServer(string repliesFile, string logPath, string port)
		{
			LoadReplies(repliesFile, port);
			string requests = Path.Combine(AppContext.BaseDirectory, "requests.txt");
			if (File.Exists(requests))
			{
				LoadLayouts(requests);
			}
			if (logPath != null)
			{
				logFile = new StreamWriter(logPath, true, new UTF8Encoding(false)) { AutoFlush = true };
			}
		}

		public static int Main(string[] args)
		{
			List<int> ports = new List<int>();
			string repliesFile = null;
			string logPath = "GameServer.log";
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--log" && i + 1 < args.Length)
				{
					logPath = args[++i];
				}
				else if (repliesFile == null)
				{
					repliesFile = args[i];
				}
				else
				{
					ports.Add(int.Parse(args[i]));
				}
			}
			if (repliesFile == null || ports.Count == 0)
			{
				Console.Error.WriteLine("usage: GameServer REPLIES_FILE PORT [PORT ...] [--log FILE]");
				return 1;
			}
			GameServer server = new GameServer(repliesFile, logPath, ports[ports.Count - 1].ToString());
			foreach (int port in ports)
			{
				server.Listen(port);
			}
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>Listens on 127.0.0.1:port (0 = a free port) and returns the port.</summary>
		public int Listen(int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			lock (listeners)
			{
				listeners.Add(listener);
			}
			int bound = ((IPEndPoint)listener.LocalEndpoint).Port;
			Log("listening on 127.0.0.1:" + bound);
			Thread thread = new Thread(() => Accept(listener, bound));
			thread.IsBackground = true;
			thread.Start();
			return bound;
		}

		/// <summary>Stops listening and drops the connected clients, as a server going down.</summary>
		public void Stop()
		{
			lock (listeners)
			{
				foreach (TcpListener listener in listeners)
				{
					listener.Stop();
				}
				listeners.Clear();
				clients.ForEach(c => c.Close());
				clients.Clear();
			}
		}

		private void Accept(TcpListener listener, int port)
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					lock (listeners)
					{
						clients.Add(client);
					}
					Thread thread = new Thread(() => Serve(client, port));
					thread.IsBackground = true;
					thread.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private void Serve(TcpClient client, int port)
		{
			Log("[" + port + "] client connected");
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					byte[] header = new byte[6];
					while (ReadFully(stream, header))
					{
						int length = ReadInt(header, 0);
						short code = (short)((header[4] << 8) | header[5]);
						byte[] body = new byte[length];
						if (!ReadFully(stream, body))
						{
							break;
						}
						Log("[" + port + "] " + code + " " + Describe(code, body));
						List<KeyValuePair<short, byte[]>> list;
						if (!replies.TryGetValue(code, out list))
						{
							continue;
						}
						foreach (KeyValuePair<short, byte[]> reply in list)
						{
							stream.Write(reply.Value, 0, reply.Value.Length);
							Log("[" + port + "]   -> " + reply.Key + " (" + (reply.Value.Length - 6) + " bytes)");
						}
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
				// Stop closed the connection between two reads.
			}
			Log("[" + port + "] client closed");
		}

		private static bool ReadFully(Stream stream, byte[] buffer)
		{
			int offset = 0;
			while (offset < buffer.Length)
			{
				int n = stream.Read(buffer, offset, buffer.Length - offset);
				if (n <= 0)
				{
					return false;
				}
				offset += n;
			}
			return true;
		}

		private static int ReadInt(byte[] b, int i)
		{
			return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
		}

		/// <summary>Name and fields by the request's layout, as far as the body holds them; the rest as hex.</summary>
		private string Describe(short code, byte[] body)
		{
			StringBuilder sb = new StringBuilder();
			string[] layout;
			int pos = 0;
			if (layouts.TryGetValue(code, out layout))
			{
				sb.Append(layout[0]);
				for (int i = 1; i < layout.Length; i++)
				{
					string value = ReadField(layout[i], body, ref pos);
					if (value == null)
					{
						break;
					}
					sb.Append(' ').Append(layout[i]).Append(':').Append(value);
				}
			}
			else
			{
				sb.Append('?');
			}
			if (pos < body.Length)
			{
				sb.Append(" hex:").Append(Convert.ToHexString(body, pos, body.Length - pos));
			}
			return sb.ToString();
		}

		private static string ReadField(string type, byte[] b, ref int pos)
		{
			int size = type == "byte" || type == "sbyte" ? 1 : type == "short" ? 2 : type == "int" || type == "float" ? 4 : type == "long" ? 8 : type == "string" ? 2 : -1;
			if (size < 0 || pos + size > b.Length)
			{
				return null;
			}
			string value;
			switch (type)
			{
			case "byte": value = b[pos].ToString(); break;
			case "sbyte": value = ((sbyte)b[pos]).ToString(); break;
			case "short": value = ((short)((b[pos] << 8) | b[pos + 1])).ToString(); break;
			case "int": value = ReadInt(b, pos).ToString(); break;
			case "float": value = BitConverter.Int32BitsToSingle(ReadInt(b, pos)).ToString(CultureInfo.InvariantCulture); break;
			case "long": value = (((long)ReadInt(b, pos) << 32) | (uint)ReadInt(b, pos + 4)).ToString(); break;
			default:
				int n = (b[pos] << 8) | b[pos + 1];
				if (pos + 2 + n > b.Length)
				{
					return null;
				}
				value = "\"" + Encoding.UTF8.GetString(b, pos + 2, n).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
				size = 2 + n;
				break;
			}
			pos += size;
			return value;
		}

		private void LoadLayouts(string path)
		{
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				string[] layout = new string[parts.Length - 1];
				Array.Copy(parts, 1, layout, 0, layout.Length);
				layouts[short.Parse(parts[0])] = layout;
			}
		}

		private static readonly Regex Field = new Regex("(\\w+):(\"(?:[^\"\\\\]|\\\\.)*\"|\\S*)");

		private void LoadReplies(string path, string port)
		{
			int lineNo = 0;
			foreach (string raw in File.ReadAllLines(path))
			{
				lineNo++;
				string line = raw.Trim().Replace("{PORT}", port);
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				int arrow = line.IndexOf("->");
				if (arrow < 0)
				{
					throw new FormatException(path + ":" + lineNo + ": no \"->\"");
				}
				short request = short.Parse(line.Substring(0, arrow).Trim());
				string rest = line.Substring(arrow + 2).Trim();
				int space = rest.IndexOf(' ');
				short reply = short.Parse(space < 0 ? rest : rest.Substring(0, space));
				MemoryStream body = new MemoryStream();
				if (space >= 0)
				{
					string fields = rest.Substring(space);
					foreach (Match m in Field.Matches(fields))
					{
						WriteField(body, m.Groups[1].Value, m.Groups[2].Value, path + ":" + lineNo);
					}
				}
				List<KeyValuePair<short, byte[]>> list;
				if (!replies.TryGetValue(request, out list))
				{
					list = new List<KeyValuePair<short, byte[]>>();
					replies[request] = list;
				}
				// Each reply is framed once, here: body length, reply code, body.
				MemoryStream packet = new MemoryStream();
				WriteBig(packet, body.Length, 4);
				WriteBig(packet, reply, 2);
				body.WriteTo(packet);
				list.Add(new KeyValuePair<short, byte[]>(reply, packet.ToArray()));
			}
		}

		private static void WriteField(MemoryStream s, string type, string value, string where)
		{
			switch (type)
			{
			case "byte": s.WriteByte(byte.Parse(value)); break;
			case "sbyte": s.WriteByte((byte)sbyte.Parse(value)); break;
			case "short": WriteBig(s, short.Parse(value), 2); break;
			case "int": WriteBig(s, int.Parse(value), 4); break;
			case "long": WriteBig(s, long.Parse(value), 8); break;
			case "float": WriteBig(s, BitConverter.SingleToInt32Bits(float.Parse(value, CultureInfo.InvariantCulture)), 4); break;
			case "hex": s.Write(Convert.FromHexString(value)); break;
			case "string":
				if (value.StartsWith("\""))
				{
					value = Regex.Replace(value.Substring(1, value.Length - 2), "\\\\(.)", "$1");
				}
				byte[] b = Encoding.UTF8.GetBytes(value);
				WriteBig(s, b.Length, 2);
				s.Write(b);
				break;
			default:
				throw new FormatException(where + ": unknown field type " + type);
			}
		}

		private static void WriteBig(MemoryStream s, long v, int size)
		{
			for (int i = size - 1; i >= 0; i--)
			{
				s.WriteByte((byte)(v >> (8 * i)));
			}
		}

		private void Log(string line)
		{
			line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
			lock (logLock)
			{
				Console.WriteLine(line);
				if (logFile != null)
				{
					logFile.WriteLine(line);
				}
			}
		}
	}
}
