using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a binary file under Resources/ in order: big-endian int, short and float, single bytes,
/// and strings written as an unsigned short byte length followed by UTF-8 bytes.
/// </summary>
public class ReadFile
{
	protected byte[] data;
	protected int pos;

	public ReadFile(string path)
	{
		data = ((TextAsset)Resources.Load(path, typeof(TextAsset))).bytes;
	}

	protected ReadFile(byte[] bytes)
	{
		data = bytes;
	}

	public byte GetByte()
	{
		return data[pos++];
	}

	public short GetShort()
	{
		pos += 2;
		return (short)(data[pos - 2] << 8 | data[pos - 1]);
	}

	public int GetInt()
	{
		pos += 4;
		return data[pos - 4] << 24 | data[pos - 3] << 16 | data[pos - 2] << 8 | data[pos - 1];
	}

	public float GetFloat()
	{
		return BitConverter.Int32BitsToSingle(GetInt());
	}

	public string GetString()
	{
		int len = (ushort)GetShort();
		pos += len;
		return Encoding.UTF8.GetString(data, pos - len, len);
	}

	public void Close()
	{
		data = null;
	}
}
