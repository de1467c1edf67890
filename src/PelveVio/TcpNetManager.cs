using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace PelveVio
{
	/// <summary>
	/// One TCP connection to a server (LowHostNet: the host, W2FrontServerNet: the front server).
	/// Initialize starts the connect; the socket work runs on background threads, which only queue
	/// what happened (connected, one whole received frame, closed). Process, called every frame on
	/// the main thread, hands the queue over in order: the connected and closed callbacks, and each
	/// frame through DecryptPacket (when its header says encrypted) and OnRecvMessage. Send builds
	/// and writes a frame at once.
	///
	/// Frame: NetHeader (u16 length of the whole frame, u8 encrypted flag), then the body. A sent
	/// body is what InitializePacket writes (the sequence number), then the request's RPC, then
	/// FinalizePacket; when the request asks for encryption, EncryptPacket runs over the body and the
	/// flag is set if it changed anything (it does not before the cipher key has come).
	/// </summary>
	public abstract class TcpNetManager
	{
		/// <summary>
		/// The largest frame: the header's length is 16 bits.
		/// </summary>
		private const int MaxFrameSize = 0xffff;

		/// <summary>
		/// One socket and its state. A new Initialize makes a new connection, and what the old one
		/// still queues is dropped.
		/// </summary>
		private class Connection
		{
			public Socket					m_socket;
			public ConnectAsyncObject		m_connectObject = new ConnectAsyncObject();
			public RecvAsyncObject			m_recvObject = new RecvAsyncObject();
			public bool						m_connected;
			/// <summary>
			/// 1 once the socket is closed; only the first closer queues NE_Closed.
			/// </summary>
			public int						m_closed;
			/// <summary>
			/// Closed by DisConnect, so its NE_Closed is still reported after it stopped being the
			/// current connection.
			/// </summary>
			public bool						m_disconnected;
		}

		private struct NetEvent
		{
			public ENetEventType			m_type;
			public Connection				m_connection;
			public byte[]					m_frame;
		}

		private Connection					m_connection;
		private Queue<NetEvent>				m_events = new Queue<NetEvent>();
		private Action						m_onConnected;
		private Action						m_onClosed;

		public TcpNetManager()
		{
		}

		public void SetOnConnectedAction(Action action)
		{
			m_onConnected = action;
		}

		public void SetOnClosedAction(Action action)
		{
			m_onClosed = action;
		}

		/// <summary>
		/// Starts connecting to address (an IP address or a host name) and port. An open connection
		/// is closed first without a closed callback. Returns false when the connect cannot even be
		/// started; a connect that fails later is reported as closed. The connected callback runs
		/// from Process.
		/// </summary>
		public virtual bool Initialize(string address, ushort port)
		{
			CloseConnection(m_connection);
			m_connection = null;

			Connection connection = new Connection();
			try
			{
				connection.m_socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
				connection.m_socket.NoDelay = true;
				connection.m_connectObject.Set(connection.m_socket);
				m_connection = connection;
				connection.m_socket.BeginConnect(address, port, OnConnect, connection);
			}
			catch (Exception)
			{
				CloseConnection(connection);
				m_connection = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Closes the connection; the closed callback runs from Process.
		/// </summary>
		public void DisConnect()
		{
			Connection connection = m_connection;
			if (connection == null)
			{
				return;
			}
			m_connection = null;
			connection.m_disconnected = true;
			if (CloseConnection(connection))
			{
				Enqueue(ENetEventType.NE_Closed, connection, null);
			}
		}

		/// <summary>
		/// Builds the request's frame and writes it to the socket. Nothing is sent while the
		/// connection is not open. One Send at a time, from any thread (the front server's ping
		/// goes out from a pool thread), so sequence numbers, the cipher and the frames keep order.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Send<T>(T snd) where T : ISND
		{
			Connection connection = m_connection;
			if (connection == null || !connection.m_connected)
			{
				return;
			}

			int size = snd.GetBufferSize();
			SendBuffer buffer = (size <= SendBuffer.DefaultSize) ? ObjPoolMgr.sendBufferPool.Allocate() : new SendBuffer(size);
			PacketWriter ar = new PacketWriter(buffer);
			ar.PreBuild();
			InitializePacket(ref ar);
			snd.RPC(ref ar);
			FinalizePacket(ref ar);
			ar.PostBuild();

			if (snd.IsEncrypt() == 1)
			{
				int headerSize = NetHeader.GetSizeOf();
				int bodySize = buffer.m_length - headerSize;
				byte[] plain = new byte[bodySize];
				Buffer.BlockCopy(buffer.m_buffer, buffer.Offset + headerSize, plain, 0, bodySize);
				EncryptPacket(ref ar);
				for (int i = 0; i < bodySize; ++i)
				{
					if (plain[i] != buffer.m_buffer[buffer.Offset + headerSize + i])
					{
						ar.m_netHeader.m_encrypted = 1;
						ar.PostBuild();
						break;
					}
				}
			}

			try
			{
				int sent = 0;
				while (sent < buffer.m_length)
				{
					sent += connection.m_socket.Send(buffer.m_buffer, buffer.Offset + sent, buffer.m_length - sent, SocketFlags.None);
				}
			}
			catch (Exception)
			{
				if (CloseConnection(connection))
				{
					Enqueue(ENetEventType.NE_Closed, connection, null);
				}
			}

			if (size <= SendBuffer.DefaultSize)
			{
				ObjPoolMgr.sendBufferPool.Free(buffer);
			}
		}

		/// <summary>
		/// Runs on the main thread every frame: hands over everything the socket threads queued
		/// since the last call, in order. now is not used.
		/// </summary>
		public void Process(uint now)
		{
			while (true)
			{
				NetEvent ev;
				lock (m_events)
				{
					if (m_events.Count == 0)
					{
						return;
					}
					ev = m_events.Dequeue();
				}

				switch (ev.m_type)
				{
				case ENetEventType.NE_Connected:
					if (ev.m_connection == m_connection && m_onConnected != null)
					{
						m_onConnected();
					}
					break;
				case ENetEventType.NE_Recv:
					if (ev.m_connection == m_connection)
					{
						NetHeader header = new NetHeader();
						header.SetBytes(ev.m_frame, 0);
						if (header.m_encrypted == 1)
						{
							DecryptPacket(ev.m_frame, ev.m_frame.Length);
						}
						OnRecvMessage(ev.m_frame, ev.m_frame.Length);
					}
					break;
				case ENetEventType.NE_Closed:
					if (ev.m_connection == m_connection || ev.m_connection.m_disconnected)
					{
						if (ev.m_connection == m_connection)
						{
							m_connection = null;
						}
						if (m_onClosed != null)
						{
							m_onClosed();
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Writes what goes first in every frame's body.
		/// </summary>
		protected virtual void InitializePacket(ref PacketWriter ar)
		{
		}

		/// <summary>
		/// Writes what goes last in every frame's body.
		/// </summary>
		protected virtual void FinalizePacket(ref PacketWriter ar)
		{
		}

		/// <summary>
		/// Encrypts the body of a built frame in place (from Offset + header to the end).
		/// </summary>
		protected virtual void EncryptPacket(ref PacketWriter ar)
		{
		}

		/// <summary>
		/// Decrypts the body of a received frame of size bytes in place (from the header to size).
		/// </summary>
		protected virtual void DecryptPacket(byte[] buffer, int size)
		{
		}

		/// <summary>
		/// Handles one received frame of size bytes, header included. False means it was not
		/// understood.
		/// </summary>
		protected abstract bool OnRecvMessage(byte[] buffer, int size);

		private void Enqueue(ENetEventType type, Connection connection, byte[] frame)
		{
			NetEvent ev = new NetEvent();
			ev.m_type = type;
			ev.m_connection = connection;
			ev.m_frame = frame;
			lock (m_events)
			{
				m_events.Enqueue(ev);
			}
		}

		/// <summary>
		/// Closes the connection's socket; true only for the call that closed it.
		/// </summary>
		private bool CloseConnection(Connection connection)
		{
			if (connection == null || System.Threading.Interlocked.Exchange(ref connection.m_closed, 1) != 0)
			{
				return false;
			}
			try
			{
				if (connection.m_connected)
				{
					connection.m_socket.Shutdown(SocketShutdown.Both);
				}
			}
			catch (Exception)
			{
			}
			if (connection.m_socket != null)
			{
				connection.m_socket.Close();
			}
			return true;
		}

		private void OnConnect(IAsyncResult result)
		{
			Connection connection = (Connection)result.AsyncState;
			try
			{
				connection.m_socket.EndConnect(result);
			}
			catch (Exception)
			{
				if (CloseConnection(connection))
				{
					Enqueue(ENetEventType.NE_Closed, connection, null);
				}
				return;
			}

			connection.m_connected = true;
			Enqueue(ENetEventType.NE_Connected, connection, null);
			connection.m_recvObject.Set(connection.m_socket, new byte[MaxFrameSize], 0);
			BeginReceive(connection);
		}

		private void BeginReceive(Connection connection)
		{
			RecvAsyncObject recv = connection.m_recvObject;
			try
			{
				connection.m_socket.BeginReceive(recv.RecvBuffer, recv.Offset, recv.RecvBuffer.Length - recv.Offset, SocketFlags.None, OnReceive, connection);
			}
			catch (Exception)
			{
				if (CloseConnection(connection))
				{
					Enqueue(ENetEventType.NE_Closed, connection, null);
				}
			}
		}

		/// <summary>
		/// Cuts whole frames off the received bytes and queues them; a partial frame stays at the
		/// front of the buffer for the next receive.
		/// </summary>
		private void OnReceive(IAsyncResult result)
		{
			Connection connection = (Connection)result.AsyncState;
			RecvAsyncObject recv = connection.m_recvObject;
			int received;
			try
			{
				received = connection.m_socket.EndReceive(result);
			}
			catch (Exception)
			{
				received = 0;
			}
			if (received <= 0)
			{
				if (CloseConnection(connection))
				{
					Enqueue(ENetEventType.NE_Closed, connection, null);
				}
				return;
			}

			byte[] data = recv.RecvBuffer;
			int filled = recv.Offset + received;
			int headerSize = NetHeader.GetSizeOf();
			int start = 0;
			NetHeader header = new NetHeader();
			while (filled - start >= headerSize)
			{
				header.SetBytes(data, start);
				int length = header.m_length;
				if (length < headerSize)
				{
					// Not a frame this side can read: the stream cannot be followed any further.
					if (CloseConnection(connection))
					{
						Enqueue(ENetEventType.NE_Closed, connection, null);
					}
					return;
				}
				if (filled - start < length)
				{
					break;
				}
				byte[] frame = new byte[length];
				Buffer.BlockCopy(data, start, frame, 0, length);
				Enqueue(ENetEventType.NE_Recv, connection, frame);
				start += length;
			}
			if (start > 0)
			{
				Buffer.BlockCopy(data, start, data, 0, filled - start);
			}
			recv.Offset = filled - start;
			BeginReceive(connection);
		}
	}
}
