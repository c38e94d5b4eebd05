using System.IO;
using UnityEngine;

/// <summary>
/// Reads a data table (ti_*.dat) in the ReadFile layout: the copy installed or downloaded into
/// Resource.S_DIR + "d/" when there is one, else the one shipped under Resources/Data/.
/// </summary>
public class FileIO : ReadFile
{
	public FileIO(string name, bool isRead) : base(Load(name))
	{
	}

	static byte[] Load(string name)
	{
		string file = Resource.S_DIR + "d/" + name;
		if (File.Exists(file))
		{
			return File.ReadAllBytes(file);
		}
		TextAsset asset = (TextAsset)Resources.Load("Data/" + Path.GetFileNameWithoutExtension(name), typeof(TextAsset));
		return asset == null ? null : asset.bytes;
	}

	/// <summary>
	/// False when the table is in neither place.
	/// </summary>
	public bool CheckFile()
	{
		return data != null;
	}
}
