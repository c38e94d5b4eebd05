// Part of the stand-in for Unity's immediate-mode GUI and input: textures and fonts (nothing is drawn or uploaded).
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	// Unity's numbering.
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear = false)
		{
			this.format = format;
			Resize(width, height);
		}

		void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }

		// Uploads the pixels to the GPU in Unity; here they already are the texture.
		public void Apply() { }

		// Copies from the screen; nothing is rendered, so the screen is black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 1f));
		}

		// An 8-bit RGBA PNG of the pixels (row 0 is the bottom one, as in Unity).
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++)
					{
						Color c = pixels[y * width + x];
						z.Write(new[] { Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a) });
					}
				}
			}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 6;
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float v) { return (byte)(Mathf.Clamp01(v) * 255f + 0.5f); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[data.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
			}
			BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~crc);
			s.Write(b);
		}

		// Takes the size of a PNG or JPG image (its pixels are not decoded); false (texture unchanged) for anything else.
		public bool LoadImage(byte[] data)
		{
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
				return true;
			}
			if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
			for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + (data[i + 2] << 8 | data[i + 3]))
			{
				byte m = data[i + 1];
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
				{
					Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]);
					return true;
				}
			}
			return false;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		// Nothing is rendered, so there is no buffer to make, free or clear.
		public bool Create() { return true; }
		public void Release() { }
		public void DiscardContents() { }
	}

	public class Font : Object
	{
	}
}
