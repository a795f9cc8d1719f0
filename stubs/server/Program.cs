// Stand-in for the business service at the ServiceUrl setting, which can't be had here.
// A small working replacement: `mono ValraNia.StubServer.exe PORT [seed.json]` serves http://127.0.0.1:PORT.
using System;
using System.Threading;

namespace ValraNia.StubServer
{
    public class Program
    {
        /// <summary>
        /// Port from the first argument (8090 without one); an optional second argument names the seed file.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            ServiceStub server = new ServiceStub();
            server.Start(port, args.Length > 1 ? args[1] : null);
            Console.WriteLine("[server] listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
