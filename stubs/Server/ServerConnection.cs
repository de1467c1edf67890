// Stand-in game server: one client connection (front or host): frames, sequence numbers, the RC4 key exchange, sending replies and pushes.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using PelveVio;

namespace Server
{
	/// <summary>
	/// Writes one message body (a packet's Serialize, e.g. <c>pkt.Serialize</c>).
	/// </summary>
	public delegate void PacketBody(ref PacketWriter ar);

	/// <summary>
	/// The wire as the client's TcpNetManager, NetHeader and the two nets fix it.
	/// Client to server: NetHeader (u16 whole length, u8 encrypted flag), then u32 sequence number
	/// (1 on the first frame of a connection), u16 head (0), u16 code, payload. Server to client:
	/// NetHeader, u16 head, u16 code, then i32 task id when head is 1 (the reply that ends a task),
	/// payload. The body after the header goes through the sender's Arc4 stream when the flag is 1.
	/// After CIPHER_KEY every frame this side sends is encrypted.
	/// </summary>
	public abstract class ServerConnection
	{
		/// <summary>
		/// The header's length is 16 bits.
		/// </summary>
		public const int MaxFrameSize = 0xffff;

		private static int			ms_keyCounter;

		protected StandInServer		m_server;
		private Socket				m_socket;
		private Thread				m_thread;
		private object				m_sendLock = new object();
		private Arc4				m_encryptModule;
		private Arc4				m_decryptModule;
		private uint				m_lastSequence;
		private bool				m_closed;

		protected ServerConnection(StandInServer server, Socket socket)
		{
			m_server = server;
			m_socket = socket;
			m_socket.NoDelay = true;
		}

		/// <summary>
		/// "front" or "host", for the log.
		/// </summary>
		protected abstract string Name { get; }

		/// <summary>
		/// Handles one request; reader stands after the code. Runs under the state lock.
		/// </summary>
		protected abstract void Dispatch(ushort code, ref PacketReader reader);

		/// <summary>
		/// Called about ten times a second under the state lock (keep-alive).
		/// </summary>
		public virtual void Tick(DateTime now)
		{
		}

		/// <summary>
		/// Called once when the connection is gone, under the state lock.
		/// </summary>
		protected virtual void OnClosed()
		{
		}

		public bool IsClosed
		{
			get { return m_closed; }
		}

		public void StartReceiving()
		{
			m_thread = new Thread(ReceiveLoop);
			m_thread.IsBackground = true;
			m_thread.Name = "stand-in " + Name;
			m_thread.Start();
		}

		/// <summary>
		/// Closes the socket; the receive thread ends and OnClosed runs.
		/// </summary>
		public void Close()
		{
			lock (m_sendLock)
			{
				if (m_closed)
				{
					return;
				}
				m_closed = true;
			}
			try
			{
				m_socket.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			m_socket.Close();
		}

		public void Join()
		{
			if (m_thread != null && m_thread != Thread.CurrentThread)
			{
				m_thread.Join(2000);
			}
		}

		/// <summary>
		/// Sends the reply that ends the client's task: head 1 and the task id from the request.
		/// </summary>
		protected void SendReply(uint taskId, ushort code, PacketBody body)
		{
			SendFrame(1, code, taskId, body);
		}

		/// <summary>
		/// Sends a message that goes to the client's receiver (head 0): pushes and companion lists.
		/// </summary>
		protected void SendPush(ushort code, PacketBody body)
		{
			SendFrame(0, code, 0, body);
		}

		private void SendFrame(ushort head, ushort code, uint taskId, PacketBody body)
		{
			SendBuffer buffer = new SendBuffer(MaxFrameSize);
			PacketWriter ar = new PacketWriter(buffer);
			ar.PreBuild();
			ar.Write(head);
			ar.Write(code);
			if (head == 1)
			{
				ar.Write((int)taskId);
			}
			if (body != null)
			{
				body(ref ar);
			}

			lock (m_sendLock)
			{
				if (m_closed)
				{
					return;
				}
				int headerSize = NetHeader.GetSizeOf();
				if (m_encryptModule != null)
				{
					m_encryptModule.Encrypt(ref buffer.m_buffer, ref buffer.m_buffer, headerSize, ar.CurrentIndex - headerSize);
					ar.m_netHeader.m_encrypted = 1;
				}
				ar.PostBuild();
				m_server.Trace(Name + " -> " + head + " " + CodeName(code) + (head == 1 ? " task " + taskId : ""));
				try
				{
					int sent = 0;
					while (sent < buffer.m_length)
					{
						sent += m_socket.Send(buffer.m_buffer, sent, buffer.m_length - sent, SocketFlags.None);
					}
				}
				catch (Exception)
				{
					m_closed = true;
					try
					{
						m_socket.Close();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// The key exchange: a fresh 16-byte session key, sent (in clear, as code) encrypted with
		/// the special key the index names, the way the client's CIPHER_KEY handler undoes it
		/// (makeBody gives the CIPHER_KEY packet of that index and key bytes);
		/// from then on both directions use their own Arc4 stream over that session key.
		/// </summary>
		protected void SendCipherKey(ushort code, Func<short, List<byte>, PacketBody> makeBody)
		{
			int n = Interlocked.Increment(ref ms_keyCounter);
			short index = (short)(n % 30);
			byte[] key = new byte[16];
			for (int i = 0; i < key.Length; ++i)
			{
				key[i] = (byte)(n * 131 + i * 29 + 17);
			}

			byte[] special = Arc4SpecialKey.Get(index);
			Arc4 keyCrypt = new Arc4(ref special, Arc4SpecialKey.size);
			byte[] sent = (byte[])key.Clone();
			keyCrypt.Encrypt(ref sent, ref sent, 0, sent.Length);
			List<byte> cipherKey = new List<byte>(sent);

			SendPush(code, makeBody(index, cipherKey));

			lock (m_sendLock)
			{
				m_encryptModule = new Arc4(ref key, key.Length);
				byte[] key2 = (byte[])key.Clone();
				m_decryptModule = new Arc4(ref key2, key2.Length);
			}
		}

		/// <summary>
		/// The protocol name of a code, for the log.
		/// </summary>
		protected abstract string CodeName(ushort code);

		private void ReceiveLoop()
		{
			int headerSize = NetHeader.GetSizeOf();
			byte[] head = new byte[headerSize];
			NetHeader header = new NetHeader();
			try
			{
				while (true)
				{
					if (!ReadExactly(head, 0, headerSize))
					{
						break;
					}
					header.SetBytes(head, 0);
					int length = header.m_length;
					if (length < headerSize + 8)
					{
						m_server.Trace(Name + ": bad frame length " + length);
						break;
					}
					byte[] frame = new byte[length];
					Buffer.BlockCopy(head, 0, frame, 0, headerSize);
					if (!ReadExactly(frame, headerSize, length - headerSize))
					{
						break;
					}
					if (header.m_encrypted == 1)
					{
						if (m_decryptModule == null)
						{
							m_server.Trace(Name + ": encrypted frame before the key");
							break;
						}
						m_decryptModule.Decrypt(ref frame, ref frame, headerSize, length - headerSize);
					}

					PacketReader reader = new PacketReader(ref frame, headerSize, length - headerSize);
					uint sequence;
					ushort messageHead;
					ushort code;
					reader.Read(out sequence);
					reader.Read(out messageHead);
					reader.Read(out code);
					if (sequence != m_lastSequence + 1)
					{
						m_server.Trace(Name + ": sequence " + sequence + " after " + m_lastSequence);
					}
					m_lastSequence = sequence;
					m_server.Trace(Name + " <- " + CodeName(code));

					lock (m_server.State.SyncRoot)
					{
						try
						{
							Dispatch(code, ref reader);
						}
						catch (Exception e)
						{
							m_server.Trace(Name + ": " + CodeName(code) + " failed: " + e);
						}
					}
				}
			}
			catch (Exception e)
			{
				if (!m_closed)
				{
					m_server.Trace(Name + ": " + e.Message);
				}
			}
			Close();
			lock (m_server.State.SyncRoot)
			{
				OnClosed();
			}
			m_server.Remove(this);
		}

		private bool ReadExactly(byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				int read = m_socket.Receive(buffer, offset, count, SocketFlags.None);
				if (read <= 0)
				{
					return false;
				}
				offset += read;
				count -= read;
			}
			return true;
		}
	}
}
