using System;

namespace PelveVio
{
	/// <summary>
	/// The head of every frame, both ways: u16 m_length (the whole frame in bytes, this header
	/// included, little-endian), then u8 m_encrypted (1 when the bytes after the header went through
	/// the sender's Arc4 stream, 0 when they are plain). The header itself is never encrypted.
	/// </summary>
	public class NetHeader
	{
		public UInt16		m_length;
		public byte			m_encrypted;

		public NetHeader()
		{
			m_length = 0;
			m_encrypted = 0;
		}

		public static int GetSizeOf()
		{
			return 3;
		}

		public byte[] GetBytes()
		{
			byte[] bytes = new byte[GetSizeOf()];
			bytes[0] = (byte)(m_length & 0xff);
			bytes[1] = (byte)(m_length >> 8);
			bytes[2] = m_encrypted;
			return bytes;
		}

		/// <summary>
		/// Reads a header back from GetSizeOf() bytes at offset.
		/// </summary>
		public void SetBytes(byte[] buffer, int offset)
		{
			m_length = (UInt16)(buffer[offset] | (buffer[offset + 1] << 8));
			m_encrypted = buffer[offset + 2];
		}
	}
}
