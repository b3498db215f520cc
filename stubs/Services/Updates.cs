// Stand-in for the update service: http://www.norvavio.org/version.txt, the newest version of the
// player, answered with the content of version.txt in the served folder (404 when there is none).
using System;
using System.IO;
using System.Net;

namespace Services
{
    public class Updates : IService
    {
        public bool Serve(HttpListenerContext context, string folder)
        {
            Uri url = context.Request.Url;
            string file = Path.Combine(folder, "version.txt");
            if (url.Host != "www.norvavio.org" || url.AbsolutePath != "/version.txt" || !File.Exists(file))
                return false;
            Program.Reply(context, "text/plain; charset=utf-8", File.ReadAllBytes(file));
            return true;
        }
    }
}
