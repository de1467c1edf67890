// Stand-in game server: starts the front and host listeners on 127.0.0.1, keeps the connections and drives keep-alive.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Server
{
	/// <summary>
	/// The running stand-in servers. <c>StandInServer.Start(20000, 0)</c> starts the front server
	/// on 20000 and the host on a free port (FR2C_W2_SERVER_INFO tells the client which); port 0
	/// for both lets tests run several at once. Stop() closes everything.
	/// </summary>
	public class StandInServer
	{
		public const int DefaultFrontPort = 20000;

		/// <summary>
		/// The console program's host port (tests pass 0 for a free one).
		/// </summary>
		public const int DefaultHostPort = 20001;

		private TcpListener					m_frontListener;
		private TcpListener					m_hostListener;
		private List<ServerConnection>		m_connections = new List<ServerConnection>();
		private List<Thread>				m_threads = new List<Thread>();
		private volatile bool				m_stopping;

		/// <summary>
		/// All accounts and the server-wide data; lock State.SyncRoot to read or change it from
		/// outside a handler.
		/// </summary>
		public ServerState State { get; private set; }

		public int FrontPort { get; private set; }
		public int HostPort { get; private set; }

		/// <summary>
		/// How often the host sends HS2C_KEEP_ALIVE and the front FR2C_PONG (30 s).
		/// </summary>
		public TimeSpan KeepAliveInterval = TimeSpan.FromSeconds(30);

		/// <summary>
		/// Where the frames and errors are written; null is quiet.
		/// </summary>
		public Action<string> Log = Console.WriteLine;

		/// <summary>
		/// Starts both servers on 127.0.0.1; a port of 0 takes a free one (see FrontPort,
		/// HostPort).
		/// </summary>
		public static StandInServer Start(int frontPort, int hostPort)
		{
			StandInServer server = new StandInServer();
			server.State = new ServerState();
			server.State.LoadData(System.IO.Path.Combine(AppContext.BaseDirectory, ServerState.DataFileName));
			server.m_frontListener = new TcpListener(IPAddress.Loopback, frontPort);
			server.m_hostListener = new TcpListener(IPAddress.Loopback, hostPort);
			server.m_frontListener.Start();
			server.m_hostListener.Start();
			server.FrontPort = ((IPEndPoint)server.m_frontListener.LocalEndpoint).Port;
			server.HostPort = ((IPEndPoint)server.m_hostListener.LocalEndpoint).Port;
			server.StartThread("stand-in front accept", delegate { server.AcceptLoop(server.m_frontListener, true); });
			server.StartThread("stand-in host accept", delegate { server.AcceptLoop(server.m_hostListener, false); });
			server.StartThread("stand-in tick", server.TickLoop);
			return server;
		}

		/// <summary>
		/// Closes the listeners and every connection.
		/// </summary>
		public void Stop()
		{
			m_stopping = true;
			m_frontListener.Stop();
			m_hostListener.Stop();
			List<ServerConnection> connections;
			lock (m_connections)
			{
				connections = new List<ServerConnection>(m_connections);
			}
			for (int i = 0; i < connections.Count; ++i)
			{
				connections[i].Close();
			}
			for (int i = 0; i < connections.Count; ++i)
			{
				connections[i].Join();
			}
			for (int i = 0; i < m_threads.Count; ++i)
			{
				if (m_threads[i] != Thread.CurrentThread)
				{
					m_threads[i].Join(2000);
				}
			}
		}

		/// <summary>
		/// The open host sessions (for pushes to other players, e.g. chat). Call under the state
		/// lock.
		/// </summary>
		public List<HostSession> HostSessions()
		{
			List<HostSession> sessions = new List<HostSession>();
			lock (m_connections)
			{
				for (int i = 0; i < m_connections.Count; ++i)
				{
					HostSession session = m_connections[i] as HostSession;
					if (session != null && !session.IsClosed)
					{
						sessions.Add(session);
					}
				}
			}
			return sessions;
		}

		public void Trace(string text)
		{
			Action<string> log = Log;
			if (log != null)
			{
				log("[server] " + text);
			}
		}

		internal void Remove(ServerConnection connection)
		{
			lock (m_connections)
			{
				m_connections.Remove(connection);
			}
		}

		private void StartThread(string name, ThreadStart start)
		{
			Thread thread = new Thread(start);
			thread.IsBackground = true;
			thread.Name = name;
			m_threads.Add(thread);
			thread.Start();
		}

		private void AcceptLoop(TcpListener listener, bool front)
		{
			while (!m_stopping)
			{
				Socket socket;
				try
				{
					socket = listener.AcceptSocket();
				}
				catch (Exception)
				{
					break;
				}
				ServerConnection connection;
				if (front)
				{
					connection = new FrontSession(this, socket);
				}
				else
				{
					connection = new HostSession(this, socket);
				}
				lock (m_connections)
				{
					if (m_stopping)
					{
						socket.Close();
						break;
					}
					m_connections.Add(connection);
				}
				connection.StartReceiving();
			}
		}

		private void TickLoop()
		{
			while (!m_stopping)
			{
				Thread.Sleep(100);
				List<ServerConnection> connections;
				lock (m_connections)
				{
					connections = new List<ServerConnection>(m_connections);
				}
				lock (State.SyncRoot)
				{
					State.CloseSeasons();
					DateTime now = DateTime.UtcNow;
					for (int i = 0; i < connections.Count; ++i)
					{
						if (!connections[i].IsClosed)
						{
							connections[i].Tick(now);
						}
					}
				}
			}
		}
	}
}
