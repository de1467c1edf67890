namespace PelveVio
{
	/// <summary>
	/// The byte buffer one outgoing frame is written into. PacketWriter reads it as
	/// StreamBuffer/Length and the EncryptPacket overrides as m_buffer/m_length (passed by ref, so it
	/// is a field); both names are the same storage. Buffers come from ObjPoolMgr.sendBufferPool.
	/// </summary>
	public class SendBuffer : IPoolableObject
	{
		/// <summary>
		/// The size every request asks for in GetBufferSize().
		/// </summary>
		public const int DefaultSize = 2048;

		public byte[]		m_buffer;
		public int			m_length;

		private int			m_offset;

		public SendBuffer() : this(DefaultSize)
		{
		}

		public SendBuffer(int size)
		{
			m_buffer = new byte[size];
			m_offset = 0;
			m_length = 0;
		}

		public byte[] StreamBuffer
		{
			get { return m_buffer; }
		}

		/// <summary>
		/// Where the frame starts in StreamBuffer.
		/// </summary>
		public int Offset
		{
			get { return m_offset; }
		}

		/// <summary>
		/// The capacity in bytes from Offset.
		/// </summary>
		public int Size
		{
			get { return m_buffer.Length - m_offset; }
		}

		/// <summary>
		/// The bytes written so far; PacketWriter sets it after every write.
		/// </summary>
		public int Length
		{
			get { return m_length; }
			set { m_length = value; }
		}

		public void Initialize()
		{
			m_length = 0;
		}

		public void Uninitialize()
		{
			m_length = 0;
		}
	}
}
