// Stand-in for UnityEngine.Texture, Texture2D, TextureWrapMode and FilterMode: textures keep their
// size, sampling settings and (Texture2D) their pixels in memory; EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2,
	}

	/// <summary>Base of all textures: size and sampling settings.</summary>
	public class Texture : Object
	{
		protected int m_width;
		protected int m_height;

		public virtual int width { get { return m_width; } }
		public virtual int height { get { return m_height; } }

		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	/// <summary>A texture whose pixels the code can read and write (rows from the bottom, as Unity).</summary>
	public class Texture2D : Texture
	{
		private Color[] m_pixels;

		/// <summary>A new texture; here its pixels start as (0, 0, 0, 0).</summary>
		public Texture2D(int width, int height)
		{
			if (width < 0 || height < 0)
				throw new ArgumentException("Texture2D size must not be negative");
			m_width = width;
			m_height = height;
			m_pixels = new Color[width * height];
		}

		/// <summary>All pixels, row by row from the bottom left (a copy).</summary>
		public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }

		/// <summary>Writes a block of pixels, row by row from its bottom left; colors needs blockWidth * blockHeight entries.</summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			CheckBlock(x, y, blockWidth, blockHeight);
			if (colors == null || colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height");
			for (int l_row = 0; l_row < blockHeight; l_row++)
				Array.Copy(colors, l_row * blockWidth, m_pixels, (y + l_row) * m_width + x, blockWidth);
		}

		private void CheckBlock(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_width || y + blockHeight > m_height)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + m_width + " or " + y + " + " + blockHeight + " > " + m_height + ")");
		}

		/// <summary>Uploads the pixels to the GPU in Unity; nothing to do here.</summary>
		public void Apply() { }

		/// <summary>The texture as a PNG file (8-bit RGBA, top row first as PNG wants).</summary>
		public byte[] EncodeToPNG()
		{
			return PngEncoder.Encode(m_width, m_height, m_pixels);
		}

		internal override Object CloneAsset()
		{
			Texture2D l_copy = (Texture2D)base.CloneAsset();
			l_copy.m_pixels = (Color[])m_pixels.Clone();
			return l_copy;
		}
	}

	/// <summary>Minimal PNG writer: one IDAT chunk, zlib-compressed scanlines without filtering.</summary>
	internal static class PngEncoder
	{
		private static uint[] s_crcTable;

		public static byte[] Encode(int a_width, int a_height, Color[] a_pixels)
		{
			byte[] l_raw = new byte[a_height * (1 + a_width * 4)];
			int l_offset = 0;
			for (int l_row = a_height - 1; l_row >= 0; l_row--)
			{
				l_raw[l_offset++] = 0; // filter type None
				for (int l_column = 0; l_column < a_width; l_column++)
				{
					Color32 l_color = a_pixels[l_row * a_width + l_column];
					l_raw[l_offset++] = l_color.r;
					l_raw[l_offset++] = l_color.g;
					l_raw[l_offset++] = l_color.b;
					l_raw[l_offset++] = l_color.a;
				}
			}

			byte[] l_compressed;
			using (MemoryStream l_buffer = new MemoryStream())
			{
				using (ZLibStream l_zlib = new ZLibStream(l_buffer, CompressionLevel.Optimal, true))
					l_zlib.Write(l_raw, 0, l_raw.Length);
				l_compressed = l_buffer.ToArray();
			}

			using (MemoryStream l_png = new MemoryStream())
			{
				l_png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] l_header = new byte[13];
				WriteBigEndian(l_header, 0, (uint)a_width);
				WriteBigEndian(l_header, 4, (uint)a_height);
				l_header[8] = 8;  // bit depth
				l_header[9] = 6;  // colour type RGBA
				l_header[10] = 0; // deflate
				l_header[11] = 0; // adaptive filtering
				l_header[12] = 0; // no interlace
				WriteChunk(l_png, "IHDR", l_header);
				WriteChunk(l_png, "IDAT", l_compressed);
				WriteChunk(l_png, "IEND", new byte[0]);
				return l_png.ToArray();
			}
		}

		private static void WriteChunk(Stream a_stream, string a_type, byte[] a_data)
		{
			byte[] l_length = new byte[4];
			WriteBigEndian(l_length, 0, (uint)a_data.Length);
			a_stream.Write(l_length, 0, 4);
			byte[] l_typeAndData = new byte[4 + a_data.Length];
			for (int i = 0; i < 4; i++)
				l_typeAndData[i] = (byte)a_type[i];
			Buffer.BlockCopy(a_data, 0, l_typeAndData, 4, a_data.Length);
			a_stream.Write(l_typeAndData, 0, l_typeAndData.Length);
			byte[] l_crc = new byte[4];
			WriteBigEndian(l_crc, 0, Crc32(l_typeAndData));
			a_stream.Write(l_crc, 0, 4);
		}

		private static void WriteBigEndian(byte[] a_buffer, int a_offset, uint a_value)
		{
			a_buffer[a_offset] = (byte)(a_value >> 24);
			a_buffer[a_offset + 1] = (byte)(a_value >> 16);
			a_buffer[a_offset + 2] = (byte)(a_value >> 8);
			a_buffer[a_offset + 3] = (byte)a_value;
		}

		private static uint Crc32(byte[] a_data)
		{
			if (s_crcTable == null)
			{
				uint[] l_table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					l_table[n] = c;
				}
				s_crcTable = l_table;
			}
			uint l_crc = 0xFFFFFFFFu;
			foreach (byte b in a_data)
				l_crc = s_crcTable[(l_crc ^ b) & 0xFF] ^ (l_crc >> 8);
			return l_crc ^ 0xFFFFFFFFu;
		}
	}
}
