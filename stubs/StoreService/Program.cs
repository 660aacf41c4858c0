// Stand-in for the store web service: starts the local store server (see StoreServer).
using System;
using System.Threading;

namespace StoreService
{
    public static class Program
    {
        /// <summary>
        /// Usage: StoreService.exe [port|0] [data file]. Runs until the process is stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 0;
            var dataFile = args.Length > 1 ? args[1] : StoreServer.DefaultDataFile;
            using (var server = new StoreServer(dataFile, port))
            {
                server.Start();
                Console.WriteLine("Store service listening on {0}", server.RootUri);
                Console.WriteLine("  service locator: {0} (key: {1})", server.LocatorUri, server.ApiKey);
                Console.WriteLine("  store base:      {0}", server.StoreBaseUri);
                Console.Out.Flush();
                Thread.Sleep(Timeout.Infinite);
            }

            return 0;
        }
    }
}
