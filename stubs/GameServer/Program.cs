// Stand-in for the game's server: starts Server on 127.0.0.1 at the port given (8089 by default).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
            var server = new Server(port);
            server.Start();
            Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/1");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
