using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// Windows Forms, libVLC and the web proxy are shared by the whole process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyroLia.Tests
{
    /// <summary>
    /// Paths of the sample media and a local run of the services stand-in (stubs/Services).
    /// </summary>
    public static class TestSupport
    {
        /// <summary>
        /// A file under tests/data.
        /// </summary>
        public static string Data(string name)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "data", name));
        }

        /// <summary>
        /// A new empty folder under the system's temporary folder.
        /// </summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "cyrolia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Starts the services stand-in on a free port, serving the folder, and sends this process's
        /// web requests through it, as http_proxy does for the program.
        /// </summary>
        public static HttpListener StartServices(string folder)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener listener = Services.Program.Start(port, folder);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            return listener;
        }
    }
}
