// Stand-in game server: the console program. Options: --data <folder> (default: the data folder beside this
// project), --http-port 8480, --lobby-port 8481, --world-port 8482.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			string data = Path.Combine(AppContext.BaseDirectory, "data");
			int http = 8480, lobby = 8481, world = 8482;
			for (int i = 0; i + 1 < args.Length; i += 2) {
				switch (args[i]) {
				case "--data": data = args[i + 1]; break;
				case "--http-port": http = int.Parse(args[i + 1]); break;
				case "--lobby-port": lobby = int.Parse(args[i + 1]); break;
				case "--world-port": world = int.Parse(args[i + 1]); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return;
				}
			}
			StandInServer server = StandInServer.Start(data, http, lobby, world);
			Console.WriteLine("Stand-in game server: web http://" + StandInServer.Host + ":" + server.HttpPort + "/, lobby " + server.LobbyPort
				+ ", world " + server.WorldPort + ", data " + Path.GetFullPath(data));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
