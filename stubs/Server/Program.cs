// Stand-in game server: the console program: `Server [frontPort [hostPort]]` (defaults 20000 and 20001; 0 takes a free port) runs until Ctrl+C.
using System;
using System.Globalization;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int frontPort = StandInServer.DefaultFrontPort;
			int hostPort = StandInServer.DefaultHostPort;
			if (args.Length > 0)
			{
				frontPort = int.Parse(args[0], CultureInfo.InvariantCulture);
			}
			if (args.Length > 1)
			{
				hostPort = int.Parse(args[1], CultureInfo.InvariantCulture);
			}

			StandInServer server = StandInServer.Start(frontPort, hostPort);
			Console.WriteLine("stand-in servers on 127.0.0.1: front " + server.FrontPort + ", host " + server.HostPort);

			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				done.Set();
			};
			done.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
