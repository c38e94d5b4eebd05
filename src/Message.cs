using System;
using System.Text;
using System.Buffers.Binary;

/// <summary>
/// One request or reply. Wire framing (client, login server and game server alike, over TCP; the
/// login goes to MessageHandler.loginHost:loginPort this way, not over HTTP):
/// each packet is int body length, short code, then the body; all numbers big-endian; a string is a
/// short byte length (read unsigned) then UTF-8 bytes; float is IEEE 754 single; GetFlatbuffers reads
/// an int length then that many bytes as a FlatBuffers buffer. Codes below 0 never travel: NetManager
/// queues them as local connection events (NET_*) so they reach the main thread in order with replies.
/// </summary>
public class Message
{
	public const short NET_CONNECTED = -1;
	public const short NET_CONNECT_FAILED = -2;
	public const short NET_DISCONNECTED = -3;
	public const short NET_SOCKET_ERROR = -4;

	/// <summary>Results of the guild prop use reply that GuildManager reads under Message.</summary>
	public const short PROPS_NOEXIST = -3;
	public const short USEPROPS_LOWLV = -5;

	/// <summary>Reply codes awaited under a name (MessageHandler.EnableSendingStatus).</summary>
	public enum MessageReturnType
	{
		GetFashionInfo = MessageInfo6.S2C_GET_FASHION_INFO,
	}

	public short type;
	private byte[] data;
	private int length;
	private int pos;

	public Message(short type)
	{
		this.type = type;
		data = new byte[64];
	}

	public Message(short type, byte[] body)
	{
		this.type = type;
		data = body;
		length = body.Length;
	}

	/// <summary>Queues the message on the net manager; it goes out with the next flush.</summary>
	public void Send()
	{
		Control.netManager.Send(this);
	}

	/// <summary>The whole packet: header then body.</summary>
	public byte[] ToBytes()
	{
		byte[] packet = new byte[6 + length];
		BinaryPrimitives.WriteInt32BigEndian(packet, length);
		BinaryPrimitives.WriteInt16BigEndian(packet.AsSpan(4), type);
		Array.Copy(data, 0, packet, 6, length);
		return packet;
	}

	private Span<byte> Grow(int n)
	{
		if (length + n > data.Length)
		{
			Array.Resize(ref data, Math.Max(data.Length * 2, length + n));
		}
		length += n;
		return data.AsSpan(length - n, n);
	}

	private ReadOnlySpan<byte> Take(int n)
	{
		if (pos + n > length)
		{
			throw new IndexOutOfRangeException("message " + type + " read past its end");
		}
		pos += n;
		return new ReadOnlySpan<byte>(data, pos - n, n);
	}

	public void PutByte(byte v) { Grow(1)[0] = v; }
	public void PutShort(short v) { BinaryPrimitives.WriteInt16BigEndian(Grow(2), v); }
	public void PutInt(int v) { BinaryPrimitives.WriteInt32BigEndian(Grow(4), v); }
	public void PutLong(long v) { BinaryPrimitives.WriteInt64BigEndian(Grow(8), v); }

	public void PutString(string v)
	{
		byte[] b = Encoding.UTF8.GetBytes(v ?? string.Empty);
		BinaryPrimitives.WriteUInt16BigEndian(Grow(2), (ushort)b.Length);
		b.CopyTo(Grow(b.Length));
	}

	public byte GetByte() { return Take(1)[0]; }
	public sbyte GetSByte() { return (sbyte)Take(1)[0]; }
	public short GetShort() { return BinaryPrimitives.ReadInt16BigEndian(Take(2)); }
	public int GetInt() { return BinaryPrimitives.ReadInt32BigEndian(Take(4)); }
	public long GetLong() { return BinaryPrimitives.ReadInt64BigEndian(Take(8)); }
	public float GetFloat() { return BinaryPrimitives.ReadSingleBigEndian(Take(4)); }

	public string GetString()
	{
		int n = BinaryPrimitives.ReadUInt16BigEndian(Take(2));
		return Encoding.UTF8.GetString(Take(n));
	}

	public FlatBuffers.ByteBuffer GetFlatbuffers()
	{
		int n = GetInt();
		return new FlatBuffers.ByteBuffer(Take(n).ToArray());
	}
}
