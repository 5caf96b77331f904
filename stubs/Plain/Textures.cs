// Engine stand-in (not Unity): Texture, Texture2D (pixels kept in memory; EncodeToPNG writes a real PNG), TextureFormat and Sprite.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3,
		RGBA32 = 4,
		RGB565 = 7,
		R16 = 9
	}

	public class Texture : Object {
		[SerializeField] internal int m_Width;
		[SerializeField] internal int m_Height;
	}

	public class Texture2D : Texture {
		readonly TextureFormat m_Format;
		// RGBA, 8 bits a channel, rows from the bottom (y = 0) up, as Unity counts them; made when first needed.
		byte[] m_Pixels;

		// A blank 1x1 texture (the placeholder Resources makes for one nobody registered).
		internal Texture2D() : this(1, 1, TextureFormat.RGBA32, false) {
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
			if (width < 0 || height < 0) {
				throw new ArgumentException("Texture2D: width and height must not be negative");
			}
			m_Width = width;
			m_Height = height;
			m_Format = textureFormat;
			name = "";
		}

		bool HasAlpha {
			get { return m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565 && m_Format != TextureFormat.R16; }
		}

		byte[] Pixels {
			get {
				if (m_Pixels == null) {
					m_Pixels = new byte[checked(m_Width * m_Height * 4)];
				}
				return m_Pixels;
			}
		}

		// There is no rendered screen: the pixels read are blank (opaque black).
		public void ReadPixels(Rect source, int destX, int destY) {
			ReadPixels(source, destX, destY, true);
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
			int w = (int)source.width;
			int h = (int)source.height;
			byte[] p = Pixels;
			for (int y = Math.Max(destY, 0); y < Math.Min(destY + h, m_Height); y++) {
				for (int x = Math.Max(destX, 0); x < Math.Min(destX + w, m_Width); x++) {
					int i = (y * m_Width + x) * 4;
					p[i] = 0;
					p[i + 1] = 0;
					p[i + 2] = 0;
					p[i + 3] = 255;
				}
			}
		}

		// Nothing is drawn: there is nothing to upload.
		public void Apply() {
		}

		// The pixels as a PNG file: 8-bit RGB for formats without alpha, 8-bit RGBA otherwise.
		public byte[] EncodeToPNG() {
			return Png.Encode(Pixels, m_Width, m_Height, HasAlpha);
		}
	}

	// A minimal PNG writer: one IDAT chunk, filter 0 on every row, zlib-compressed.
	internal static class Png {
		public static byte[] Encode(byte[] rgba, int width, int height, bool alpha) {
			int channels = alpha ? 4 : 3;
			int rowBytes = width * channels;
			byte[] raw = new byte[checked((rowBytes + 1) * height)];
			int o = 0;
			// PNG rows go from the top; the texture's row 0 is the bottom.
			for (int y = height - 1; y >= 0; y--) {
				raw[o++] = 0;
				int src = y * width * 4;
				for (int x = 0; x < width; x++) {
					raw[o++] = rgba[src];
					raw[o++] = rgba[src + 1];
					raw[o++] = rgba[src + 2];
					if (alpha) {
						raw[o++] = rgba[src + 3];
					}
					src += 4;
				}
			}

			byte[] compressed;
			using (MemoryStream ms = new MemoryStream()) {
				using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Fastest, true)) {
					z.Write(raw, 0, raw.Length);
				}
				compressed = ms.ToArray();
			}

			using (MemoryStream png = new MemoryStream()) {
				png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
				byte[] ihdr = new byte[13];
				WriteBE(ihdr, 0, (uint)width);
				WriteBE(ihdr, 4, (uint)height);
				ihdr[8] = 8;
				ihdr[9] = (byte)(alpha ? 6 : 2);
				ihdr[10] = 0;
				ihdr[11] = 0;
				ihdr[12] = 0;
				WriteChunk(png, "IHDR", ihdr);
				WriteChunk(png, "IDAT", compressed);
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		static void WriteBE(byte[] b, int at, uint v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] data) {
			byte[] head = new byte[8];
			WriteBE(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) {
				head[4 + i] = (byte)type[i];
			}
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc32.Update(0xFFFFFFFFu, head, 4, 4);
			crc = Crc32.Update(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			WriteBE(tail, 0, crc);
			s.Write(tail, 0, 4);
		}
	}

	public class Sprite : Object {
		[SerializeField] Texture2D m_Texture;

		// A blank sprite (the placeholder for one nobody registered): a 1x1 texture of its own.
		public Sprite() {
			m_Texture = new Texture2D(1, 1);
		}

		public Texture2D texture {
			get { return m_Texture; }
		}
	}
}
