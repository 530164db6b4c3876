// Stand-in for Unity's Texture2D: a blank texture (the placeholder for missing art) whose
// EncodeToPNG gives a real PNG of its pixels.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		readonly byte[] pixels;

		/// <summary>Every pixel is clear: RGBA 0, 0, 0, 0.</summary>
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			// Nothing writes pixels after this, so every PNG comes out fully clear; Unity's
			// Texture2D can be changed with SetPixels and Apply.
			pixels = new byte[width * height * 4];
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal))
			{
				for (int y = 0; y < height; y++)
				{
					zlib.WriteByte(0);
					zlib.Write(pixels, y * width * 4, width * 4);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;	// bits per channel
			header[9] = 6;	// RGBA
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(MemoryStream png, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
			data.CopyTo(body, 4);
			byte[] number = new byte[4];
			BigEndian(number, 0, (uint)data.Length);
			png.Write(number, 0, 4);
			png.Write(body, 0, body.Length);
			BigEndian(number, 0, Crc(body));
			png.Write(number, 0, 4);
		}

		static void BigEndian(byte[] bytes, int at, uint value)
		{
			for (int i = 0; i < 4; i++) bytes[at + i] = (byte)(value >> (24 - 8 * i));
		}

		static uint Crc(byte[] bytes)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}
	}
}
