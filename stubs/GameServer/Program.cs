// Start of the stand-in game server: dotnet run --project stubs/GameServer -- <port> [data.json]
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		GameServer server = new GameServer(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
		server.Start();
		Console.WriteLine("GameServer listening on http://127.0.0.1:" + args[0] + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
