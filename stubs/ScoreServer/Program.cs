// Stand-in for the leaderboard web server: `dotnet run --project stubs/ScoreServer -- PORT` serves
// http://127.0.0.1:PORT/board/ until killed. Not the real service.
using System;
using System.Threading;

namespace ScoreServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5080;
			if (args.Length > 0 && !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: ScoreServer PORT");
				return 2;
			}
			var server = new ScoreBoardServer();
			server.Start(port);
			Console.WriteLine("ScoreServer listening on " + server.Url + "/");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
