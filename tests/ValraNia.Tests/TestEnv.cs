using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace ValraNia.Tests
{
    /// <summary>
    /// What the program's start does before any job: log4net configured (RPALog reads the
    /// appenders once).
    /// </summary>
    internal static class TestEnv
    {
        public static readonly string BaseDir = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);

        [ModuleInitializer]
        internal static void Init()
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(BaseDir, "log4net.config")));
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "valrania-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
