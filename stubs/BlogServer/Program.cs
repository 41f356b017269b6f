// A stand-in for the blog server the program was written against, which can't be had: a small working
// server on 127.0.0.1 that answers the SOAP calls and REST GETs the program and its helper make, from a
// real store (shared/docs/server.md). Run: mono BlogServer.exe PORT [storefile|-] [latestversion]
// A store file keeps everything across restarts; without one (or with "-") the store lives in memory.
// latestversion is the client version checkForUpdatedClientVersion offers as newer (kept in the store).
using System;
using System.Threading;

namespace BlogServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: mono BlogServer.exe PORT [storefile|-] [latestversion]");
                Environment.Exit(2);
            }
            Server server = new Server(args.Length > 1 && args[1] != "-" ? args[1] : null);
            if (args.Length > 2)
            {
                server.Store.LatestVersion = args[2];
                server.Store.Save();
            }
            server.Start(int.Parse(args[0]));
            Console.WriteLine("Blog server stand-in on http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
