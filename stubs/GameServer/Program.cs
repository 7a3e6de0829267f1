// Stand-in for the game's server: the console start of GameServer.Server (--port N, 0 = a free port; --data DIR for users.json).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 8080;
			string dataFolder = Directory.GetCurrentDirectory();
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
				{
					port = int.Parse(args[i + 1]);
				}
				else if (args[i] == "--data")
				{
					dataFolder = args[i + 1];
				}
			}

			Server server = new Server();
			Console.WriteLine("[GameServer] listening on " + server.Start(port, dataFolder));

			// Runs until Ctrl+C or the process is told to end.
			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
			quit.WaitOne();
			server.Stop();
		}
	}
}
